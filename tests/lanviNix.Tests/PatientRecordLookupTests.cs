/*
 * Tests the look-up queries over patient records. Each test inserts rows whose chart starts with
 * 24 (bloodout keys start with T24), checks what a repository or data class returns, and removes
 * the rows again. Clean runs before and after a test so leftovers from a failed run cannot change
 * the results.
 */
using System;
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Patient record look-ups: psychiatric drugs, chuna submissions, discharges, meals, insurance records, SMS and blood-out.</summary>
    [Collection("Program")]
    public class PatientRecordLookupTests
    {
        static readonly string Ch = "ch" + Y + "01";

        void Clean()
        {
            Sql($"DELETE FROM {Ch} WHERE ch_chart LIKE '24%'");
            Sql("DELETE FROM chunalist WHERE cl_chart LIKE '24%'");
            Sql("DELETE FROM it WHERE it_chart LIKE '24%'");
            Sql("DELETE FROM bsh WHERE bsh_chart LIKE '24%'");
            Sql("DELETE FROM incomplete WHERE ic_chart LIKE '24%'");
            Sql("DELETE FROM besiklist WHERE bl_chart LIKE '24%'");
            Sql("DELETE FROM bhlog WHERE bh_chart LIKE '24%'");
            Sql("DELETE FROM bh WHERE bh_chart LIKE '24%'");
        }

        [Fact]
        public void PsyDrugCheckMatchesTheDayOrTheMonthOfTheChTable()
        {
            Clean();
            Sql($"INSERT INTO {Ch} (ch_saup, ch_chart, ch_ymd, ch_weibgu, ch_yuhyung, ch_gubun, ch_dc, ch_chk, ch_outage, ch_jinchal, ch_gdauto) VALUES ('01','24001','{Y}0105','1','1','01','0','1',0,'02', 2424)");
            // The day check matches only the inserted date, while the month check matches any date
            // in that month. So 0120 passes the month check and 0106 fails the day check.
            Assert.True(ChRepository.IsOneDayPsyDrugsCheckedExists("01", "24001", Y + "0105", "1", "1", "02"));
            Assert.True(ChRepository.IsOneMonthPsyDrugsCheckedExists("01", "24001", Y + "0120", "1", "1", "02"));
            Assert.False(ChRepository.IsOneDayPsyDrugsCheckedExists("01", "24001", Y + "0106", "1", "1", "02"));
            // FindByGdAuto finds the row through its ch_gdauto of 2424 on that date.
            Assert.Single(ChRepository.FindByGdAuto(2424, Y + "0105"));
            Clean();
        }

        [Fact]
        public void ChunaSubmissionIsFoundByVisitOrByDayRange()
        {
            Clean();
            Sql($"INSERT INTO chunalist (cl_jrauto, cl_jyauto, cl_saup, cl_ymd, cl_status, cl_dc, cl_weibgu, cl_chart, cl_yuhyung, cl_jinchal) VALUES (24,25,'01','{Y}0105','1','0','1','24001','1','02')");
            // IsSubmit matches the row's jrauto 24, jyauto 25, saup and date.
            Assert.True(ChunalistRepository.IsSubmit(24, 25, "01", Y + "0105"));
            Assert.True(ChunalistRepository.IsSubmitOnDay("01", "1", "24001", "1", "02", Y + "0105"));
            // The row holds jinchal '02', yet the call with "00" and an empty last argument still
            // finds it.
            Assert.True(ChunalistRepository.IsSubmitOnDay("01", "1", "24001", "1", "00", Y + "0105", ""));
            Clean();
        }

        [Fact]
        public void DischargedListPairsEachAdmissionWithItsWardAndIncompleteRecord()
        {
            Clean();
            Sql($"INSERT INTO it (it_chart, it_suname, it_ibymd, it_teymd) VALUES ('24001','가','{Y}0101','{Y}0110'), ('24002','나','{Y}0101','{Y}0111')");
            Sql($"INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_bscode, bsh_jinchal) VALUES ('24001','{Y}0101','{Y}0101','401','02')");
            Sql($"INSERT INTO incomplete (ic_chart, ic_ibymd, ic_note) VALUES ('24001','{Y}0101','x')");
            // Lists admissions discharged from 0110 to 0111. Only charts starting with 24 are
            // kept, sorted so the order of the pair is fixed.
            var l = ItModel.GetTewonList(Y + "0110", Y + "0111").Where(t => t.it.chart.StartsWith("24")).OrderBy(t => t.it.chart).ToList();
            Assert.Equal(2, l.Count);
            // 24001 gets its bsh ward code 401, jinchal 02 and the incomplete note x.
            Assert.Equal(("401", "02", "x"), (l[0].it.bscode, l[0].it.jinchal, l[0].ic.Note));
            // 24002 has no bsh row, so its ward code comes back empty.
            Assert.Equal("", l[1].it.bscode);
            Clean();
        }

        [Fact]
        public void MealHistoryKeepsOnlyDaysWithAMealCode()
        {
            Clean();
            Sql($"INSERT INTO besiklist (bl_saup, bl_chart, bl_ymd, bl_b_gubun) VALUES ('01','24001','{Y}0101','A'),('01','24001','{Y}0102','')");
            // Of the two days in the range, the one with an empty bl_b_gubun is dropped.
            var h = new BesikListData().GetHistoryModels("01", "24001", Y + "0101", Y + "0131", false);
            Assert.Single(h);
            Clean();
        }

        [Fact]
        public void InsuranceRecordTakesTheLatestOnOrBeforeTheDateAndLogsRows()
        {
            Clean();
            Sql($"INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung) VALUES ('24001','{Y}0101','1'),('24001','{Y}0201','2')");
            // Between the records dated 0101 and 0201, date 0115 picks 0101, the latest one not
            // after it.
            Assert.Equal("1", BhData.GetModel_LastYmd("24001", Y + "0115").yuhyung);
            // SaveLog copies the bh rows that match the condition into bhlog and returns a
            // positive value. Both rows of chart 24001 match, so two are logged.
            Assert.True(BhData.SaveLog(SaveLogKind.Update, "t24_u", "p", "AND bh_chart = '24001'") > 0);
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM bhlog WHERE bh_chart = '24001'"));
            Clean();
        }

        [Fact]
        public void SmsIsLoggedAndBloodOutIsCancelledByKeyPrefix()
        {
            Sql("DELETE FROM brsmslist WHERE sms_chart LIKE '24%'");
            Sql("DELETE FROM bloodout WHERE bo_key LIKE 'T24%'");
            long a = 0;
            // Save sets a to the new sms_auto through the ref argument, and a message containing
            // an apostrophe reads back unchanged.
            BrsmslistRepository.Save(new BrsmslistModel { Saup = "01", Chart = "24001", Msg = "it's" }, ref a);
            Assert.Equal("it's", One($"SELECT sms_msg FROM brsmslist WHERE sms_auto = {a}"));
            Sql("INSERT INTO bloodout (bo_key, bo_dc) VALUES ('T24A1','0'),('T24B1','0')");
            // Delete sets bo_dc to '1' on every key starting with T24A, while T24B1 keeps '0'.
            BloodoutRepository.Delete("T24A");
            Assert.Equal("1", One("SELECT bo_dc FROM bloodout WHERE bo_key = 'T24A1'"));
            Assert.Equal("0", One("SELECT bo_dc FROM bloodout WHERE bo_key = 'T24B1'"));
            Sql("DELETE FROM brsmslist WHERE sms_chart LIKE '24%'");
            Sql("DELETE FROM bloodout WHERE bo_key LIKE 'T24%'");
        }
    }
}
