/*
 * Connects one screen to the event hub. It sends CallerToTClickData with the current chart and
 * date. It receives TClickToCallerData and passes it to a registered handler.
 */
using System;
using lanviNix.Hubs;

namespace lanviNix;
public class TClickCallerHubService : IDisposable, ITClickCallerHubService
{
    private readonly IEventHub _eventHub;
    private bool _isCalled = false;
    private Action<TClickToCallerData> _handler;
    private Func<TClickCallerInfo> _callerInfoFunc;
    private IntPtr _parentFormHandle;

    public TClickCallerHubService()
    {
        // Registering in the constructor means messages can arrive before RegisterHandler runs. In
        // that case _callerInfoFunc is still null and the handler call throws.
        _eventHub = Bootstrapper.GetRequiredService<IEventHub>();
        _eventHub.Register<TClickToCallerData>(this, HandleTClickToCaller);
    }

    public void RegisterHandler(Action<TClickToCallerData> handler, Func<TClickCallerInfo> callerInfoFunc)
    {
        _handler = handler;
        _callerInfoFunc = callerInfoFunc;
    }

    private void HandleTClickToCaller(TClickToCallerData data)
    {
        if (_callerInfoFunc.Invoke().Chart != data.Chart && _parentFormHandle == data.ParentFormHandle) // NOTE: 홍콩 타클릭 접수에서 상담사 메모 더블 클릭하면 내가 먼저 차트번호 보냄. 나는 데이터 받아서 차트 전송되는 것
        {
            // _isCalled stays set while the handler runs, so a CallChart triggered by the handler
            // does not echo the chart back.
            _isCalled = true;
            _handler?.Invoke(data);
            _isCalled = false;
        }
    }
    
    public void CallChart()
    {
        if (!_isCalled)
        {
            // The caller info function is called twice, once for Chart and once for Ymd, so both
            // values should come from the same state.
            _eventHub.Notify(new CallerToTClickData { Chart = _callerInfoFunc.Invoke().Chart, Ymd = _callerInfoFunc.Invoke().Ymd });
        }
    }

    public void Dispose()
    {
        _handler = null;
        _callerInfoFunc = null;
        // After Dispose, the hub no longer calls this instance.
        _eventHub.Unregister<TClickToCallerData>(this);
    }

    public void SetParentFormHandle(IntPtr handle)
    {
        _parentFormHandle = handle;
    }
}
