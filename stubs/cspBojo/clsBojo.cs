// Stand-in for the cspBojo screen module, loaded by file name: order-change messages and notes (FormManager), as windows naming what they were given.
using System.Reflection;

namespace cspBojo
{
    public class clsBojo
    {
        public void OrderChangeInquiry(object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR);

        public void clickmessageShow(bool show, string id) => StandIn.Open(MethodBase.GetCurrentMethod(), show, id);
    }
}
