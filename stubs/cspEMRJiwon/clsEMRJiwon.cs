// Stand-in for the cspEMRJiwon screen module, loaded by file name: lab, radiology and support-room screens (FormManager), as windows naming what they were given.
using System.Reflection;

namespace cspEMRJiwon
{
    public class clsEMRJiwon
    {
        // gubun "03" lab, "05" radiology, "09" reading results.
        public void JiwonResult(object mUsrR, bool hanbang, string gubun, string ymd, string jinsu, object jr, object wj, object owner)
            => StandIn.Show(new System.Windows.Forms.Form(), owner, MethodBase.GetCurrentMethod(), new[] { mUsrR, hanbang, gubun, ymd, jinsu, jr, wj, owner });

        public void LabReceiptShow(object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR);

        public void JiwonGae(object mUsrR, bool hanbang) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, hanbang);

        public void JiwonResultList(object mUsrR, bool hanbang, string weibgu) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, hanbang, weibgu);

        public void OutLabUpLoad(object suRec, object con, object mUsrR, string appPath) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR, appPath);

        public void OutLabDownLoad(object suRec, object con, object mUsrR, string appPath) => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, mUsrR, appPath);

        public void InstrOrderList(object con, object suRec, object kwaSuRec, object mUsrR, string appPath, string pgName)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, mUsrR, appPath, pgName);

        public void PtScheduleList(object con, object suRec, object kwaSuRec, object mUsrR, string appPath, string pgName)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, mUsrR, appPath, pgName);
    }
}
