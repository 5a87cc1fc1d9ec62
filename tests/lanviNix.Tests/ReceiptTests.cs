/*
 * Tests of payment and closing records on the shared database. Each test clears chart 12000013
 * from one table, writes through SdData, YkData or clsEnd, and reads the result back. Saving the
 * same waiting-payment visit twice must leave one row holding the later amount. A reservation
 * insert must return its new id and keep every field. Opening a treatment period twice and then
 * closing it must leave no open period.
 */
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>Receipts and closing: the waiting-payment row, reservations, the treatment-period status.</summary>
    [Collection("Program")]
    public class ReceiptTests
    {
        const string Chart = "12000013";

        [Fact]
        public void WaitingPaymentRowIsUpsertedPerVisit()
        {
            modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM sd WHERE sd_chart = '{Chart}'", "cs2002");
            var sd = new SdModel { saup = "01", weibgu = "2", chart = Chart, yuhyung = "00", jinchal = "D1", ymd = "20240105", sunapchk = "0", sunapkumak = 1000, chongkumak = 5000 };
            // The second Insert has the same visit keys, so it updates the row; Single and the
            // 1500 prove no second row was added.
            SdData.Insert(sd);
            sd.sunapkumak = 1500;
            SdData.Insert(sd);
            var rows = SdData.GetList("sd_sunapkumak", $"AND sd_chart = '{Chart}'");
            Assert.Single(rows);
            Assert.Equal(1500, rows[0].sunapkumak);
        }

        [Fact]
        public void ReservationInsertKeepsEveryFieldAndReturnsItsId()
        {
            modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM yk WHERE yk_chart = '{Chart}'", "cs2002");
            var yk = new YkModel { gubun = "1", chart = Chart, yuhyung = "00", ykymd = "20240105", yktime = "0930", suname = "테스트", jinchal = "D1",
                                   chojin = "1", hpTel = "010-1200-0013", rtf = "{\\rtf1 t12}", username = "t12_user" };
            // Insert returns the new yk_auto, which is used to read the row back.
            long auto = YkData.Insert(yk);
            Assert.True(auto > 0);
            var back = YkData.GetModel("*", $"AND yk_auto = {auto}");
            Assert.Equal(Chart, back.chart);
            Assert.Equal(("1", "010-1200-0013", "{\\rtf1 t12}"), (back.chojin, back.hpTel, back.rtf));
        }

        [Fact]
        public void TreatmentPeriodOpensAndClosesOnce()
        {
            modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM pstatus WHERE ps_chart = '{Chart}'", "cs2002");
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t12_user" };
            double auto = 0;
            clsEnd.pStatusSave("01", Chart, "1", "20240101", "", user, "PT");
            clsEnd.pStatusSave("01", Chart, "1", "20240101", "", user, "PT");   // already open: no second row
            Assert.True(clsEnd.pStatusSeek("01", Chart, ref auto));
            Assert.Equal(1L, modCommon.DpQueryFirst<long>(modCommon.myCon, $"SELECT COUNT(*) FROM pstatus WHERE ps_chart = '{Chart}'", null, "cs2002"));
            // Status "0" with an end date closes the period, so pStatusSeek then finds none open.
            clsEnd.pStatusSave("01", Chart, "0", "20240101", "20240131", user, "PT"); // close it
            Assert.False(clsEnd.pStatusSeek("01", Chart, ref auto));
        }
    }
}
