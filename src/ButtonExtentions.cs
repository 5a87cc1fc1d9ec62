using System;
using System.Windows.Forms;
using System.Windows.Threading;

namespace lanviNix;
public static class ButtonExtentions
{
    // 클릭한 Button을 수행 완료 전까지 Disable시키고, 수행 완료 후 다시 Enable시킴
    public static void AutoLock(Control control, Action callback)
    {
        control.Enabled = false;

        // 메인 스레드 수행 큐에 이벤트를 추가함
        var dispatcher = Dispatcher.CurrentDispatcher;
        dispatcher.BeginInvoke(callback, DispatcherPriority.Background);

        // 이벤트 추가 후 실행될 이벤트를 큐에 추가함
        // 스레드가 이벤트 추가만 하고 이벤트를 처리하지 않고 대기하는 경우가 있어서 dispatcher 처리
        dispatcher.BeginInvoke(new Action(() => control.Enabled = true), DispatcherPriority.Background);
    }
}
