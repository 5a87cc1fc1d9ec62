// Stand-in for the cspStat screen module, loaded by file name: the statistics screens (clsStat.FormLoad), as a window naming the report code and the user.
using System.Reflection;

namespace cspStat
{
    public class clsStat
    {
        public void TongMain_sub(object userStructrue, string code) => StandIn.Open(MethodBase.GetCurrentMethod(), userStructrue, code);
    }
}
