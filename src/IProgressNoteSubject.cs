/*
 * Publishes progress text to IProgressNoteObserver subscribers in plain and colored forms, and
 * HasObservers reports whether any are subscribed.
 */
using System.Windows.Forms;

namespace lanviNix
{
    public interface IProgressNoteSubject
    {
        bool HasObservers { get; }

        void Subscribe(IProgressNoteObserver observer);
        void Unsubscribe(IProgressNoteObserver observer);
        
        void Notify(string progress);
        void NotifyWithColor(string progress);
        
        /// <summary>
        /// These overloads add a parent Control alongside the observer or the text, while the ones
        /// above take no control.
        /// </summary>
        void Subscribe(Control parentControl, IProgressNoteObserver observer);
        void Notify(Control parentControl, string progress);
        void NotifyWithColor(Control parentControl, string progress);
    }
}
