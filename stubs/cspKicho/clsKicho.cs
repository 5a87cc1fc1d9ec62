// Stand-in for the cspKicho / pelnodexKicho screen module, loaded by file name: the code-master registration screens (clsKicho.FormLoad), as windows naming the screen and what it was given.
using System.Reflection;

namespace cspKicho
{
    // One method per screen; clsKicho.FormLoad picks it by the screen name and calls it late-bound.
    public class clsKicho
    {
        public void ys(object suRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR);

        public void sk(object suRec, object con, string code, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, mUsrR);

        public void Mc(object suRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR);

        public void Jh(object suRec, object con, string code, string name, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, name, mUsrR);

        public void Post(object suRec, object con, string code, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, mUsrR);

        public void kt(object suRec, object con, string code, string name, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, name, mUsrR);

        // The caller passes Missing.Value for code and name, so they keep these defaults.
        public void Br(object suRec, object con, string code = "", string name = "", object mUsrR = null) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, name, mUsrR);

        public void Edi(object suRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR);

        public void DRGBaseCodeLoad(object suRec, object con, string code, string name, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, name, mUsrR);

        public void Dp(object suRec, object con, string gubun, string code, string name, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, gubun, code, name, mUsrR);

        public void Hospital(object suRec, object kwaSuRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, kwaSuRec, con, mUsrR);

        public void Jung(object suRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR);

        public void Doctor(object suRec, object con, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR);

        public void ByungLoad(object suRec, object con, string code, string name, int gubun, object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, code, name, gubun, mUsrR);
    }
}
