// Stand-in for the cspChPrint screen module, loaded by file name: the receipt print screen (ChPrintManager.ShowChPrint), as a window naming the receipt and what it was given.
using System.Reflection;

namespace cspChPrint
{
    public class clsChPrint
    {
        // The caller passes Type.Missing for opt1 to opt5.
        public void chPrint(object con, object suRec, object kwaSuRec, object reSn, object mUsrR, bool flag,
            object opt1 = null, object opt2 = null, object opt3 = null, object opt4 = null, object opt5 = null, string basePath = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, reSn, mUsrR, flag, opt1, opt2, opt3, opt4, opt5, basePath);
    }
}
