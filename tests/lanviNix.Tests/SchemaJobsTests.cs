/*
 * Checks that data-access helpers read and write the tables and databases their SQL names. Each
 * fact seeds rows through TestDb's Sql and Ins helpers, calls the helper, and asserts on its
 * return value or on rows read back with Count, One or Rows. Most facts first delete or REPLACE
 * their own keyed rows so that reruns start from the same data. Ym, the current year-month,
 * supplies the dates and picks the monthly jr table, so the seeded rows follow the clock. Shared
 * settings changed on modCommon are put back at the end.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using lanviNix;
using MySql.Data.MySqlClient;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Jobs that rest on db/: the tables, columns, keys and databases that their SQL names.</summary>
    [Collection("Program")]
    public class SchemaJobsTests
    {
        /// <summary>
        /// Six digits in yyyyMM form. Appending a two-digit day gives the yyyyMMdd dates used
        /// below, and jr{Ym} names the current month's table in mis01.
        /// </summary>
        static readonly string Ym = DateTime.Now.ToString("yyyyMM");

        [Fact]
        public void DrugReviewCriteriaAreReadFromMedinfoAndHmedinfo()
        {
            // T30M carries m_etc1 = '1' with criteria text. T30N leaves m_etc1 empty, which gives
            // the case where the check returns false.
            Sql("REPLACE INTO medinfo (m_code, m_simsagijun, m_etc1) VALUES ('T30M', '1일 2회 이내', '1'), ('T30N', '기준', '')");
            // The same code appears in hmedinfo with different text, so the true-argument call
            // below shows that the boolean switches the lookup from medinfo to hmedinfo.
            Sql("REPLACE INTO hmedinfo (m_code, m_simsagijun, m_etc1) VALUES ('T30M', '한방 기준', '1')");
            string msg = "";
            // msg is passed by ref and comes back holding m_simsagijun when the check passes.
            Assert.True(CsChk.MedinfoEtc1Chk(false, "T30M", ref msg));
            Assert.Equal("1일 2회 이내", msg);
            Assert.True(CsChk.MedinfoEtc1Chk(true, "T30M", ref msg));
            Assert.Equal("한방 기준", msg);
            Assert.False(CsChk.MedinfoEtc1Chk(false, "T30N", ref msg));
            Sql("REPLACE INTO medinfo (m_code, m_simsagijun, m_etc1) VALUES ('T30O', NULL, '1')");    // a flagged drug without its criteria text
            // The flag alone decides the result. A NULL m_simsagijun comes back as an empty msg,
            // not as null.
            Assert.True(CsChk.MedinfoEtc1Chk(false, "T30O", ref msg));
            Assert.Equal("", msg);
        }

        [Fact]
        public void PatientInfoDifferenceIsReadFromTheEligibilityMessage()
        {
            // Deletes by the name used below so that the inserted row is the only match.
            Sql("DELETE FROM nmessage2 WHERE msg2_suname = 't30 환자'");
            // Encryptsql's result is spliced into the SQL unquoted, so it yields an SQL expression
            // rather than a literal. patientDiffSeek is given the plain number, so the lookup has
            // to apply the same transform to match.
            Sql($"INSERT INTO nmessage2 SET msg2_ymd = '{Ym}01', msg2_jumin = {modCommon.Encryptsql("9001011000000")}, msg2_suname = 't30 환자', msg2_etc44 = 'Y'");
            Assert.True(CsChk.patientDiffSeek($"{Ym}01", "9001011000000", "t30 환자"));
            // The same person on a day with no message row is not found.
            Assert.False(CsChk.patientDiffSeek($"{Ym}02", "9001011000000", "t30 환자"));
        }

        [Fact]
        public void DrugFormulaComesBackWithItsDoses()
        {
            Sql("DELETE FROM ysformula WHERE yf_yscode = 'T30F'");
            // The yf_symd..yf_eymd range spans any Ym day. The last four columns are the values
            // expected back through the ref parameters, in the same order.
            Sql("INSERT INTO ysformula (yf_index, yf_yscode, yf_symd, yf_eymd, yf_formula, yf_fixed, yf_basedose, yf_etc1, yf_etc2) VALUES ('0', 'T30F', '20200101', '99991231', 'W*2', '1', '50', '3', '5')");
            string fixedDose = "", baseDose = "", yTime = "", addDose = "";
            // The return value is yf_formula. fixedDose, baseDose, yTime and addDose are filled
            // from yf_fixed, yf_basedose, yf_etc1 and yf_etc2.
            Assert.Equal("W*2", clsCalcModule.getYsFormula("0", "T30F", $"{Ym}01", ref fixedDose, ref baseDose, ref yTime, ref addDose));
            Assert.Equal(("1", "50", "3", "5"), (fixedDose, baseDose, yTime, addDose));
        }

        [Fact]
        public void HerbalClaimsAreFoundAndDeletedByVisitInTheKoreanMedicineDatabase()
        {
            string ymd = Ym + "03";
            string hanbang = modCommon.WKSREC[1].kSetup11;
            // kSetup11 on the WKSREC entry at index 1 is set to "Y" for these checks; the saved
            // value is written back at the end.
            modCommon.WKSREC[1].kSetup11 = "Y";
            Sql("DELETE FROM hcheopdata WHERE cd_chart = '30000001'");
            Sql("DELETE FROM herbsrx WHERE rx_chart = '30000001'");
            // The jr rows live in the mis01 database, while hcheopdata and herbsrx go to the
            // default one.
            Sql($"DELETE FROM jr{Ym} WHERE jr_chart = '30000001'", "mis01");
            // Ins returns the new row's auto id. That id links cd_jrauto and rx_jrauto to this
            // visit.
            long jr = Ins($"INSERT INTO jr{Ym} SET jr_chart = '30000001', jr_ymd = '{ymd}', jr_weibgu = '1', jr_yuhyung = '00', jr_jinchal = '1', jr_dc = ''", "mis01");
            Sql($"INSERT INTO hcheopdata SET cd_jrauto = {jr}, cd_jyauto = 1, cd_chart = '30000001', cd_ymd = '{ymd}', cd_saup = '01', cd_status = '1', cd_notsubmit = '', cd_dc = ''");
            Sql($"INSERT INTO herbsrx SET rx_jrauto = {jr}, rx_jyauto = 1, rx_chart = '30000001', rx_ymd = '{ymd}', rx_saup = '01', rx_send = '1'");
            Assert.True(clsCalcModule.herbsCarIsSubmit("01", "1", "30000001", "00", "1", ymd));
            // herbsIsSubmit takes a from and a to date; both are the same day here.
            Assert.True(HerbsRxRepository.herbsIsSubmit("01", "1", "30000001", "00", "1", ymd, ymd));
            // Changing only the fifth argument from "1" to "2" makes the lookup miss, so that
            // argument takes part in matching the visit.
            Assert.False(clsCalcModule.herbsCarIsSubmit("01", "1", "30000001", "00", "2", ymd));
            Assert.True(clsCalcModule.herbsCarDelete("01", "1", "30000001", "00", "1", ymd));
            // herbsCarDelete removes the hcheopdata row. The herbsrx row is cleared by hand on the
            // next line, and the jr row is left in mis01.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM hcheopdata WHERE cd_chart = '30000001'"));
            Sql("DELETE FROM herbsrx WHERE rx_chart = '30000001'");
            modCommon.WKSREC[1].kSetup11 = hanbang;
        }

        [Fact]
        public void ReadingRequestLogCopiesTheRequestEachTime()
        {
            // re_auto from Ins is cast to int because ReadingLogSave takes an int.
            long auto = Ins("INSERT INTO reading SET re_chart = '30000002', re_request_id = 't30_user'");
            cls열람.ReadingLogSave("U", (int)auto, "t30_user");
            cls열람.ReadingLogSave("P", (int)auto, "t30_user");
            // Each save adds its own readinglog row. Ordering by re_logauto shows that the rows
            // were added in call order, with the gubun passed to each call.
            Assert.Equal(new[] { "U", "P" }, Rows($"SELECT re_loggubun FROM readinglog WHERE re_auto = {auto} ORDER BY re_logauto").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void KoreanMedicineDrugNamesAreReadFromHyj()
        {
            Sql("DELETE FROM hyj WHERE ys_code = 'T30H'");
            Sql("INSERT INTO hyj (ys_code, jk_kormyung) VALUES ('T30H', '한약')");
            // Both helpers, given true, read the name from hyj rather than from the table used
            // otherwise.
            Assert.Equal("한약", clsCommon.yjKormyungSeek("T30H", true));
            Assert.Equal("한약", YjData.GetModel("*", " AND ys_code = 'T30H'", true).kormyung);
        }

        [Fact]
        public void DiseaseCodesAreReadFromTheCodeServerThroughOdbc()
        {
            // WSREC is assigned back in finally, after the connection settings below have been
            // changed.
            var saved = modCommon.WSREC;
            OdbcConnection con = null;
            try
            {
                // Points ServerConnect at the local server. It returns "Y" once the ODBC
                // connection to database suga on port 3306 opens.
                modCommon.WSREC.Setup66 = "localhost"; modCommon.WSREC.Setup68 = "lanvinix"; modCommon.WSREC.Setup69 = "lanvinix";
                Assert.Equal("Y", modCommon.ServerConnect(ref con, "3306", "suga"));
                // The row is seeded through TestDb into suga and read back through the ODBC
                // connection, so both paths reach the same table.
                Sql("REPLACE INTO icd (icd_code, icd_myung) VALUES ('T30I', '상병 30')", "suga");
                Assert.Equal("상병 30", IcdData.GetModel("*", " AND icd_code = 'T30I'", con).myung);
            }
            finally
            {
                modCommon.WSREC = saved;
                con?.Close();
            }
        }

        [Fact]
        public void TestDatabaseConnectionOpens()
        {
            MySqlConnection con = null;
            // tbLoad opens the connection through the ref parameter, and the using block then
            // closes it.
            modCommon.tbLoad(ref con);
            using (con)
            {
                Assert.Equal(System.Data.ConnectionState.Open, con.State);
                Assert.Equal("test", con.Database);
            }
        }

        [Fact]
        public void DetailListOfAnIncompleteRecordIsUpdatedInPlace()
        {
            // Delete clears rows left by earlier runs, so the concatenation sees only what the two
            // saves leave.
            IncompleteDtLiModel.Delete(30003);
            new IncompleteDtLiModel { Dulauto = 30003, Kind = "K", Text = "first" }.Save();
            new IncompleteDtLiModel { Dulauto = 30003, Kind = "K", Text = "second" }.Save();
            // GROUP_CONCAT would give "first,second" if the second save added a row. A single
            // "second" shows that the row with the same Dulauto and Kind was overwritten.
            Assert.Equal("second", One("SELECT GROUP_CONCAT(dli_text) FROM incompletedtli WHERE dli_dulauto = 30003"));
        }
    }
}
