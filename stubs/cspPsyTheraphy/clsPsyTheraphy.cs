// Stand-in for the cspPsyTheraphy screen module, loaded by file name: psychotherapy screens (FormManager), as windows naming the screen and what it was given.
using System.Reflection;

namespace cspPsyTheraphy
{
    public class clsPsyTheraphy
    {
        public void ShowPsyBatchSign(object mUsrR, string emrDocSignAuto) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, emrDocSignAuto);

        public void SingleTheraphyLoad(object mUsrR, string emrSignAuto, string psyGubun, string jinchal, string ymd, string weibgu, string chart)
            => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, emrSignAuto, psyGubun, jinchal, ymd, weibgu, chart);

        // The isolation/restraint list; the caller passes (0, null, user).
        public void AllConfClick(object sender, object e, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), sender, e, mUsrR);
    }
}
