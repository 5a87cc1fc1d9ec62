using System;
using System.Threading;

namespace lanviNix
{
    /// <summary>
    /// Watches tablet_call once a second for a call addressed to this computer (TabletCallData.GetModel), removes it
    /// (TabletCallData.Delete) and hands it to the callback on the thread that called Start (the UI thread).
    /// </summary>
    public class CsTabletCallChart : IDisposable
    {
        private Timer _timer;
        private int _busy;

        public void Start(Action<TabletCallModel> onCall)
        {
            Dispose();
            SynchronizationContext context = SynchronizationContext.Current;
            _timer = new Timer(_ =>
            {
                if (Interlocked.Exchange(ref _busy, 1) == 1) return;
                try
                {
                    TabletCallModel call = TabletCallData.GetModel();
                    if (call == null) return;
                    TabletCallData.Delete();
                    if (context != null) context.Post(__ => onCall(call), null);
                    else onCall(call);
                }
                catch (Exception ex)
                {
                    ConvenientLib.Common.Utils.LogUtils.Save(ex.ToString());
                }
                finally
                {
                    Interlocked.Exchange(ref _busy, 0);
                }
            }, null, 1000, 1000);
        }

        public void Dispose()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
