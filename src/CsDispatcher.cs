/*
 * Captures the dispatcher of the thread that constructs the instance. Invoke queues delegates onto
 * it at Background priority and returns the DispatcherOperation at once, not the delegate's
 * result.
 */
using System;
using System.Windows.Threading;

namespace lanviNix
{
    public class CsDispatcher
    {
        private readonly Dispatcher dp;
        private readonly DispatcherPriority priority;

        public CsDispatcher()
        {
            dp = Dispatcher.CurrentDispatcher;
            priority = DispatcherPriority.Background;
        }
        public object Invoke(Delegate method, params Object[] args)
        {
            return dp.BeginInvoke(method, priority, args);
        }
    }
}
