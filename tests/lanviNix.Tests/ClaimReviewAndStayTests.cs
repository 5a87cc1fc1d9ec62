/*
 * Checks claim-code lookups, stay lookups, dispensing checks and fall-assessment grading against
 * the test database, all on chart C. Each database test deletes its rows for C, inserts its own
 * rows and deletes them again in finally. The WSREC and BaseListR settings a test changes are
 * saved and restored in the same finally. SeekH calls hmCodeSeekH and joins its four codes with
 * Kumak1 and Kumak4 so that one string shows every result.
 */
using System;
using System.Drawing;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>cls*/clsCalcModule jobs: review-format claim codes, stay lookups, dispensing checks, nursing scores.</summary>
    [Collection("Program")]
    public class ClaimReviewAndStayTests
    {
        /// <summary>
        /// Every row inserted by this class uses this chart, so deleting by chart removes only this
        /// class's rows.
        /// </summary>
        const string C = "23000001";

        // hmCodeSeekH as the review-participation claim calls it; returns "hCode/mCode/ehCode/emCode/Kumak1/Kumak4".
        static string SeekH(string ymd, string hCode, string mCode, string gu, string sw5 = "", string ltcdrg = "", string sde = "E")
        {
            // The four amounts start at 1, 2, 3 and 4 so the result shows which one moved. For
            // example, "/4/0" means Kumak4's 4 went into Kumak1 and Kumak4 became 0.
            string eh = "", em = "", u = "0", gasan = "1";
            double k1 = 1, k2 = 2, k3 = 3, k4 = 4;
            clsCalcModule.hmCodeSeekH(sde, ymd, "00", "0", ref hCode, ref mCode, ref eh, ref em, ref k1, ref k2, ref k3, ref k4, ref u, "", ref gu, ref gasan, "", "", ltcdrg, "", "", "", sw5);
            return $"{hCode}/{mCode}/{eh}/{em}/{k1}/{k4}";
        }

        [Fact]
        public void ReviewFormatClaimLinesTakeTheLongTermDrgTableOnlyFromItsStartDate()
        {
            // With no flags, the line keeps item 02/10 and all amounts are unchanged.
            Assert.Equal("02/10/02/01/1/4", SeekH("20240101", "02", "10", ""));
            // From 2024-08-01 the long-term DRG flag sends the line to the "L" table, unless LTCDRG is "1".
            Assert.Equal("14/82/L/82/1/4", SeekH("20240901", "02", "10", "", sw5: "Y"));
            // LTCDRG "1" keeps the plain codes even after the start date.
            Assert.Equal("02/10/02/01/1/4", SeekH("20240901", "02", "10", "", sw5: "Y", ltcdrg: "1"));
            // For Gu 3 with the flag, Kumak1 becomes 3, which is Kumak3's starting value, and
            // Kumak4 stays 4.
            Assert.Equal("17/20/V/02/3/4", SeekH("20240101", "02", "10", "3", sw5: "Y"));
            // A non-covered line (Gu 2) moves its amount to Kumak1; the disk format gives no EDI codes.
            Assert.Equal("18/20/W/02/4/0", SeekH("20240101", "01", "30", "2"));
            // With sde "D", both EDI codes come back empty.
            Assert.Equal("18/20///4/0", SeekH("20240101", "01", "30", "2", sde: "D"));
        }

        /// <summary>
        /// Deletes chart C's rows from it, ich and ltcdrglist. It runs both before the test and in
        /// finally.
        /// </summary>
        static void CleanStays() => Sql($"DELETE FROM it WHERE it_chart = '{C}'; DELETE FROM ich WHERE ch_chart = '{C}'; DELETE FROM ltcdrglist WHERE ldl_chart = '{C}'");

        [Fact]
        public void StayLookupsFindReadmissionEdgesSpecialCaseStartAndOrientalStay()
        {
            CleanStays();
            // The two stays are 0101-0110 and 0110-0120, so they share the day 20240110.
            Sql($"INSERT INTO it SET it_chart = '{C}', it_ibymd = '20240101', it_teymd = '20240110'; INSERT INTO it SET it_chart = '{C}', it_ibymd = '20240110', it_teymd = '20240120'");
            // Both records have etc4 3. The kwamok-81 record is in force from 0110, and the
            // kwamok-01 record from 0115.
            Sql($"INSERT INTO ich SET ch_chart = '{C}', ch_ibymd = '20240110', ch_startymd = '20240110', ch_endymd = '', ch_jabo = '0', ch_yuhyung = '00', ch_etc4 = '3', ch_kwamok = '81'; " +
                $"INSERT INTO ich SET ch_chart = '{C}', ch_ibymd = '20240110', ch_startymd = '20240115', ch_endymd = '', ch_jabo = '0', ch_yuhyung = '00', ch_etc4 = '3', ch_kwamok = '01'");
            // This long-term DRG row starts 20240112 with code LD23, inside the 0110-0125 range
            // queried below.
            Sql($"INSERT INTO ltcdrglist SET ldl_index = '0', ldl_saup = '01', ldl_chart = '{C}', ldl_ibymd = '20240110', ldl_yuhyung = '00', ldl_startymd = '20240112', ldl_dc = '0', ldl_etc4 = 'LD23'");
            try
            {
                // The second stay starts on the day the first ends: its admission edge is a readmission, and vice versa.
                string diff = "";
                Assert.Equal("10", clsCalcModule.reIbwonIndexSeek(C, "20240110", "20240120", "20240110", "20240120", "00", ref diff));
                Assert.Equal("01", clsCalcModule.reIbwonIndexSeek(C, "20240101", "20240110", "20240101", "20240110"));
                // Asking for the day a stay ends gives that day back. On 0111 no stay ends, so the
                // result is "".
                Assert.Equal("20240110", clsCalcModule.teymdSeek(C, "20240110"));
                Assert.Equal("", clsCalcModule.teymdSeek(C, "20240111"));
                // An unbroken run of special-case (etc4 3) records moves the start back to the oldest.
                Assert.Equal("20240110", clsCalcModule.spStartymdSeek(C, "20240110", "20240120"));
                // On 0112 only the kwamok-81 record is in force, and the result is true. Without
                // the date, or before any stay, it is false.
                Assert.True(clsCalcModule.getHanbangFromIbwon(C, "20240110", "20240112"));
                Assert.False(clsCalcModule.getHanbangFromIbwon(C, "20240110"));
                Assert.False(clsCalcModule.getHanbangFromIbwon(C, "20230101"));
                Assert.Equal("LD23", clsCalcModule.getLdrgCode("01", C, "00", "20240110", "20240125"));
                // No row gives "" as before DpQuerySingle returned the default (null) instead of throwing.
                Assert.Equal("", clsCalcModule.getLdrgCode("01", C, "00", "20240110", "20240225"));
                // A date before any rows gives "".
                Assert.Equal("", clsCalcModule.getJumdangaDate("01", "10000101"));
            }
            finally { CleanStays(); }
        }

        [Fact]
        public void DispensedLineChecksCountOnlyPsychotropicsUnderLockModeOne()
        {
            // Lines go in the table for month 01 of year Y.
            string tbl = $"ch{Y}01", ymd = $"{Y}0105";
            Sql($"DELETE FROM {tbl} WHERE ch_chart = '{C}'; DELETE FROM ys WHERE ys_code IN ('T23P', 'T23N')");
            // T23P has ys_etc2 '1' and T23N has '0'. The two lines share jrauto 231 and differ in
            // jyauto.
            Sql($"INSERT INTO ys SET ys_code = 'T23P', ys_etc2 = '1'; INSERT INTO ys SET ys_code = 'T23N', ys_etc2 = '0'; " +
                $"INSERT INTO {tbl} SET ch_chart = '{C}', ch_ymd = '{ymd}', ch_gubun = '01', ch_jrauto = 231, ch_jyauto = 232, ch_yscode = 'T23P', ch_joje = 1, ch_chk = '1', ch_dc = '0', ch_outage = 0, ch_ilto = 1.5, ch_haesu = 3; " +
                $"INSERT INTO {tbl} SET ch_chart = '{C}', ch_ymd = '{ymd}', ch_gubun = '01', ch_jrauto = 231, ch_jyauto = 233, ch_yscode = 'T23N', ch_joje = 1, ch_chk = '1', ch_dc = '0', ch_outage = 0");
            var lockMode = modCommon.WSREC.JojeLockGubun;
            try
            {
                double ilto = 0; int haesu = 0;
                // With the flag false, the check passes and copies the line's ilto 1.5 and haesu 3
                // into the ref arguments.
                Assert.True(clsJiwon.YakGuk.JojeChk("T23P", 231, 232, C, ymd, false, "01", ref ilto, ref haesu));
                Assert.Equal((1.5, 3), (ilto, haesu));
                // Under lock mode "1" with the flag true, only T23P, the ys_etc2 '1' drug, counts
                // as checked.
                modCommon.WSREC.JojeLockGubun = "1";
                Assert.True(clsJiwon.YakGuk.JojeChk("T23P", 231, 232, C, ymd, true, "01", ref ilto, ref haesu));
                Assert.False(clsJiwon.YakGuk.JojeChk("T23N", 231, 233, C, ymd, true, "01", ref ilto, ref haesu));
                Assert.Equal(new[] { "향정", "" }, new[] { clsJiwon.YakGuk.HyangCheck("T23P"), clsJiwon.YakGuk.HyangCheck("T23N") });
                Assert.True(clsJiwon.YakGuk.IsJojeChecked(C, ymd, "T23P", 231, 232));
                Assert.True(clsJiwon.YakGuk.GetChAutoFromJoje(tbl, "231", "232", "01") > 0);
                // The same line gives 0 when the fifth argument is true.
                Assert.Equal(0, clsJiwon.YakGuk.GetChAutoFromJoje(tbl, "231", "232", "01", true));
            }
            finally
            {
                modCommon.WSREC.JojeLockGubun = lockMode;
                Sql($"DELETE FROM {tbl} WHERE ch_chart = '{C}'; DELETE FROM ys WHERE ys_code IN ('T23P', 'T23N')");
            }
        }

        [Fact]
        public void LatestFallAssessmentOnOrBeforeTheDayIsGraded()
        {
            Sql($"DELETE FROM fixedform WHERE ff_chart = '{C}'");
            // The scores are 10 on 0101, 55 on 0102 and 5 on 0106. For the day 0105, 0106 is later
            // and 0101 is older, so 55 is the latest score on or before 0105.
            foreach (var (ymd, score) in new[] { ("0101", "10"), ("0102", "55"), ("0106", "5") })
                Sql($"INSERT INTO fixedform SET ff_chart = '{C}', ff_gubun = 'A1', ff_ymd = '{Y}{ymd}', ff_time = '101010', ff_ibymd = '{Y}0101', ff_score = '{score}', ff_dc = '0', ff_sebugubun = '0'");
            var (common, fall) = (modCommon.WSREC.UseCommonForm, modCommon.BaseListR.FixedForm_FallGubun);
            // These settings select the common-form path and fall type "1" that the inserted rows
            // use.
            modCommon.WSREC.UseCommonForm = true; modCommon.BaseListR.FixedForm_FallGubun = "1";
            try
            {
                var dt = clsFixedForm.GetDatatable_FixedForm($"{Y}0105", new[] { C });
                Color color = default; int days = 0, score = 0; DateTime written = default; string grade = "";
                Assert.True(clsFixedForm.GetData_FixedForm(dt, "낙상", C, $"{Y}0105", $"{Y}0101", ref color, ref days, ref written, ref score, ref grade));
                // Score 55 is graded "고", with days 4.
                Assert.Equal((55, "고", 4), (score, grade, days));
                // Chart C has no 욕창 assessment, so this lookup finds nothing.
                Assert.False(clsFixedForm.GetData_FixedForm(dt, "욕창", C, $"{Y}0105", $"{Y}0101", ref color, ref days, ref written, ref score, ref grade));
            }
            finally
            {
                (modCommon.WSREC.UseCommonForm, modCommon.BaseListR.FixedForm_FallGubun) = (common, fall);
                Sql($"DELETE FROM fixedform WHERE ff_chart = '{C}'");
            }
        }
    }
}
