// Stand-in for the cspExchange screen module, loaded by file name: the stay-over list (FormManager.Show외출외박리스트), as a window naming what it was given.
using System.Reflection;

namespace cspExchange
{
    public class ClsExchange
    {
        public void stayOverList(object suRec, object kwaSuRec, object con, bool flag, object mUsrR, string etc)
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, kwaSuRec, con, flag, mUsrR, etc);
    }
}
