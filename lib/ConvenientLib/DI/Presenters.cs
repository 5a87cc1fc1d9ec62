// ConvenientLib: the maker's general helper library. Base types for view/presenter pairs built by the DI container.
namespace ConvenientLib.DI
{
    /// <summary>Marks a view interface that a presenter drives.</summary>
    public interface IViewBase
    {
    }

    /// <summary>A presenter for one view; the container creates it, then SetView and Initialize run.</summary>
    public abstract class PresenterBase<TView> where TView : class, IViewBase
    {
        public TView View { get; private set; }

        public void SetView(TView view) => View = view;

        public virtual void Initialize()
        {
        }
    }

    /// <summary>A presenter started with arguments.</summary>
    public abstract class PresenterBase<TView, TArgs> where TView : class, IViewBase
    {
        public TView View { get; private set; }

        public void SetView(TView view) => View = view;

        public virtual void Initialize(TArgs args)
        {
        }
    }
}
