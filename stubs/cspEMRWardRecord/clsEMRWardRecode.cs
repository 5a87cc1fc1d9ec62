// Stand-in for the cspEMRWardRecord screen module, loaded by file name: nursing records, work list, kardex and catheter screens (FormManager), as windows naming what they were given.
using System.Reflection;

namespace cspEMRWardRecord
{
    // FormManager passes CalYmd by name and Missing.Value in the places marked "skipped".
    public class clsEMRWardRecode : cspRefInterface.ICspEMRWardRecord
    {
        // IRef.CspEMRWardRecord: FormManager.Show처방바코드출력 prints the order barcodes.
        public void MixPrint(object mUsrR, string chart, string weibgu, string pgName, bool hanbang, int gubun)
            => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, chart, weibgu, pgName, hanbang, gubun);

        public void NsApp(object suRec, object con, object mUsrR, string etc1, object skipped, int emrSign, string emrSignAuto, string etc2, string Chart = "", string CalYmd = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR, etc1, skipped, emrSign, emrSignAuto, etc2, Chart, CalYmd);

        public void NsNHApp(object suRec, object con, object mUsrR, string etc1, object skipped, int emrSign, string emrSignAuto, string etc2, string CalYmd = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR, etc1, skipped, emrSign, emrSignAuto, etc2, CalYmd);

        public void WorkList(object suRec, object con, string ymd, string saup, string jinchal, object mUsrR, string appPath, bool hanbang, int emrSign, string emrSignAuto, string etc, string CalYmd = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, ymd, saup, jinchal, mUsrR, appPath, hanbang, emrSign, emrSignAuto, etc, CalYmd);

        public void EMRKardex(object suRec, object con, string saup, object mUsrR, string appPath, object skipped, int emrSign, string emrSignAuto, string etc, string Chart = "", string CalYmd = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, saup, mUsrR, appPath, skipped, emrSign, emrSignAuto, etc, Chart, CalYmd);

        public void NsDRGShow(string chart, object mUsrR, int emrSign, string emrSignAuto, string etc)
            => StandIn.Open(MethodBase.GetCurrentMethod(), chart, mUsrR, emrSign, emrSignAuto, etc);

        public void NtpCode(object suRec, object con, object mUsrR, string basePath, int emrSign, string emrSignAuto, object etc)
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR, basePath, emrSign, emrSignAuto, etc);

        public void CatheterMng(object con, object mUsrR, string Chart, string IbYmd, string Bs, string Saup, string Weibgu, string Yuhyung, string Jinchal)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, mUsrR, Chart, IbYmd, Bs, Saup, Weibgu, Yuhyung, Jinchal);
    }
}
