/*
 * Registers a TClickToCallerData handler together with a function that supplies TClickCallerInfo,
 * and also calls a chart and takes the parent form's handle.
 */
using lanviNix.Hubs;
using System;

namespace lanviNix
{
    public interface ITClickCallerHubService
    {
        void CallChart();
        void Dispose();
        void RegisterHandler(Action<TClickToCallerData> handler, Func<TClickCallerInfo> callerInfoFunc);
        /// <summary>
        /// nint is native-sized, so the handle keeps its full width in both 32-bit and 64-bit
        /// processes.
        /// </summary>
        void SetParentFormHandle(nint handle);
    }
}
