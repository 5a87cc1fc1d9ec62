using ConvenientLib.DI;

namespace lanviNix;
// DI를 간단하게 호출할 수 있는 확장 메서드 선언
public static class DIExtensions
{
    /// <summary>
    /// Presenter 인스턴스화하고 주입 & 실행한다.
    /// </summary>
    /// <typeparam name="TView">IViewBase를 상속받은 IView 객체타입</typeparam>
    /// <typeparam name="TPresenter">PresenterBase를 상속받은 Presenter의 객체타입</typeparam>
    /// <param name="view">IView 객체타입(인스턴스화하지 않음)</param>
    public static TPresenter CreatePresenter<TView, TPresenter, TArgs>(TView view, TArgs? args)
        where TView : class, IViewBase
        where TPresenter : PresenterBase<TView, TArgs>
    {
        var presenter = Bootstrapper.GetRequiredService<TPresenter>();
        presenter.SetView(view);
        presenter.Initialize(args);
        return presenter;
    }

    /// <summary>
    /// Presenter 인스턴스화하고 주입 & 실행한다.
    /// </summary>
    /// <typeparam name="TView">IViewBase를 상속받은 IView 객체타입</typeparam>
    /// <typeparam name="TPresenter">PresenterBase를 상속받은 Presenter의 객체타입</typeparam>
    /// <param name="view">IView 객체타입(인스턴스화하지 않음)</param>
    public static TPresenter CreatePresenter<TView, TPresenter>(TView view)
        where TView : class, IViewBase
        where TPresenter : PresenterBase<TView>
    {
        var presenter = Bootstrapper.GetRequiredService<TPresenter>();
        presenter.SetView(view);
        presenter.Initialize();
        return presenter;
    }
}
