// Stand-in for the cspDaysOrder / pelnodexDaysOrder screen module, loaded by file name: order lists by day and month, ward records and batch orders (FormManager, CsRef.PelnodexDaysOrder), as windows naming what they were given.
using System.Reflection;

namespace cspDaysOrder
{
    public class clsDaysOrder
    {
        public void orderDayList(object con, object suRec, object kwaSuRec, string jinchal, object mUsrR, string appPath, bool hanbang, string pgName)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, jinchal, mUsrR, appPath, hanbang, pgName);

        public void orderMonthList(string saup, string jinchal, object mUsrR, bool hanbang, string pgName)
            => StandIn.Open(MethodBase.GetCurrentMethod(), saup, jinchal, mUsrR, hanbang, pgName);

        public void daysWardRecord(object con, object suRec, object kwaSuRec, string etc1, object mUsrR, string etc2, bool hanbang)
            => StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, etc1, mUsrR, etc2, hanbang);

        public void jrBatchLoad(bool Hanbang, string chart, string defaultWeibgu) => StandIn.Open(MethodBase.GetCurrentMethod(), Hanbang, chart, defaultWeibgu);
    }
}
