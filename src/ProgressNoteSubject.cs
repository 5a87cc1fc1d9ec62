/*
 * Sends progress text to subscribed observers, each stored with an optional parent control. All
 * public Notify and NotifyWithColor overloads lead to the private Notify, and the flag picks
 * UpdateProgress or UpdateProgressWithColor. The concurrent dictionary lets observers subscribe or
 * unsubscribe while a notify loop is walking it, without the walk throwing.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;

namespace lanviNix
{
    public class ProgressNoteSubject : IProgressNoteSubject
    {
        private readonly ConcurrentDictionary<IProgressNoteObserver, Control> _observerDict;
        public ProgressNoteSubject()
        {
            _observerDict = new ConcurrentDictionary<IProgressNoteObserver, Control>();
        }

        public bool HasObservers => _observerDict.Count > 0;

        public void Subscribe(IProgressNoteObserver observer)
        {
            Subscribe(null, observer);
        }

        public void Subscribe(Control parentControl, IProgressNoteObserver observer)
        {
            // TryAdd leaves an observer that is already present unchanged, so subscribing again
            // with another control keeps the first control.
            _observerDict.TryAdd(observer, parentControl);
        }

        public void Unsubscribe(IProgressNoteObserver observer)
        {
            // Removing an observer that was never added has no effect.
            _observerDict.TryRemove(observer, out _);
        }

        public void Notify(string progress)
        {
            Notify(null, progress);
        }

        public void Notify(Control parentControl, string progress)
        {
            Notify(parentControl, progress, false);
        }

        public void NotifyWithColor(string progress)
        {
            NotifyWithColor(null, progress);
        }

        public void NotifyWithColor(Control parentControl, string progress)
        {
            Notify(parentControl, progress, true);
        }

        private void Notify(Control parentControl, string progress, bool withColor)
        {
            foreach (KeyValuePair<IProgressNoteObserver, Control> kv in _observerDict)
            {
                Control cc = kv.Value;
                // A null parentControl reaches every observer. A given control reaches only
                // observers stored with that same control, so observers added without a control
                // get broadcasts only.
                if (parentControl == null || cc == parentControl)
                {
                    if (withColor)
                    {
                        kv.Key.UpdateProgressWithColor(progress);
                    }
                    else
                    {
                        kv.Key.UpdateProgress(progress);
                    }
                }
            }
        }
    }
}
