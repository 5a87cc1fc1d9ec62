// Stand-in for the cspWonmu / pelnodexWonmu screen module, loaded by file name: admissions, bookings, rooms and code conversion screens (FormManager, CsRef.Forms), as windows naming what they were given.
using System.Reflection;

namespace cspWonmu
{
    public class clsWonmu
    {
        public void codeConvLoad(object mUsrR, string gubun, string weibgu, bool hanbang) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, gubun, weibgu, hanbang);

        public void Byungsil(object con, object suRec, object mUsrR, string basePath) => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, mUsrR, basePath);

        public void YkSearch(object con, object suRec, object kwaSuRec, object mUsrR, string ymd, string jinchal, object owner)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, mUsrR, ymd, jinchal, owner);

        // FormManager.Show예약등록 passes the patient's resident number (wjJuminSeek) in the eighth place.
        public void YeyakInsert(object suRec, object kwaSuRec, object con, string chart, string yuhyung, string ymd, string suname, string jumin, string jinchal,
            string etc1, string etc2, object mUsrR, string weibgu, string etc3, string basePath)
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, kwaSuRec, con, chart, yuhyung, ymd, suname, jumin, jinchal, etc1, etc2, mUsrR, weibgu, etc3, basePath);

        public void ItLoad(object con, object suRec, object kwaSuRec, string chart, object mUsrR, string ibymd, string etc)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, chart, mUsrR, ibymd, etc);

        public void PatientGroup(object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR);

        // kind 0: ward/room transfers, 1: department transfers.
        public void BshHistory(object mUsrR, bool flag, int kind) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, flag, kind);

        public void ShowJdWaitList(object mUsrR) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR);
    }
}
