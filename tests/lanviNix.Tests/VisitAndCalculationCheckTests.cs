/*
 * Every test seeds rows under chart 17000001, or 17000002 for a patient with no history, or under
 * codes marked T17, Q or 1899, and then asserts on the answers of the application's static
 * helpers. The constructor and Dispose run the same cleanup. Leftovers from a failed run are
 * therefore removed before a test, and the test's own rows are removed after it. Tests that change
 * shared settings in modCommon.WSREC or modCommon.BaseListR save the old value and restore it in
 * finally, because those settings are static and other tests in the Program collection read them.
 */
using System;
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Ward lists, first/repeat visits, calculation families,
    /// closing checks, receipt statistics, herbal codes and prices, pharmacy checks.</summary>
    [Collection("Program")]
    public class VisitAndCalculationCheckTests : IDisposable
    {
        // Each test starts and ends without the rows of this class's charts and codes.
        public VisitAndCalculationCheckTests() => Dispose();
        /// <summary>
        /// Deletes by chart, code or year: cs2002 by default, jin01 for the yearly visit and order
        /// tables, and snb_stat through SnbStatRepository.
        /// </summary>
        public void Dispose()
        {
            // Each entry is a table plus its chart column, completed into a statement such as
            // DELETE FROM it WHERE it_chart = '17000001'; the year tables use Y, the current year.
            foreach (var t in new[] { "patientgroup WHERE pg_chart", "patientstate WHERE ps_chart", "jsd WHERE jsd_chart", "stayoverlist WHERE sol_chart", "it WHERE it_chart",
                "ich WHERE ch_chart", "bsh WHERE bsh_chart", "pstatus WHERE ps_chart", "snbaseinfo WHERE sinfo_chart", "snbatch WHERE snb_chart", $"sn{Y} WHERE sn_chart",
                $"ch{Y}01 WHERE ch_chart", "drugjojelist WHERE djl_chart" })
                Sql($"DELETE FROM {t} = '{Chart}'");
            // 17000002 is removed too, since the visit classification test uses it as the patient
            // with no history.
            Sql($"DELETE FROM jr{Y}01 WHERE jr_chart IN ('{Chart}', '17000002')", "jin01");
            Sql($"DELETE FROM jy{Y}01 WHERE jy_chart = '{Chart}'", "jin01");
            // Codes are removed by the markers this class uses: dp codes starting T17, basejumsu
            // index Q, and jk rows for ZZZ91114 dated in 1899.
            Sql("DELETE FROM dp WHERE dp_code LIKE 'T17%'; DELETE FROM basejumsu WHERE bj_index = 'Q'; DELETE FROM jk WHERE jk_code = 'ZZZ91114' AND jk_ymd LIKE '1899%'");
            Sql("DELETE FROM herbscd WHERE hc_code = 'T17HC'; DELETE FROM herbscalc WHERE hc_ycode = 'T17Y'; DELETE FROM herbsroom WHERE hr_code = 'T17R'");
            // 1917 is the year the statistics test writes under.
            SnbStatRepository.DeleteByYear(1917);
        }

        const string Chart = "17000001";
        /// <summary>
        /// The closing checks read this user's ID and Part; users with other Part values are built
        /// inline where the result depends on them.
        /// </summary>
        static readonly cspVarSetup.clsVarSetup.userRecord User = new cspVarSetup.clsVarSetup.userRecord { ID = "t17_user", Part = "8" };

        [Fact]
        public void WardListsGiveTheLatestActiveGroupStateAndDischargeWaiters()
        {
            // Three group rows for one stay: A from 20240101, B from 20240110, and C from 20240115
            // marked pg_dc '1'.
            Sql($@"INSERT INTO patientgroup (pg_itauto, pg_chart, pg_ibymd, pg_psygubun, pg_ymd, pg_group, pg_dc) VALUES
                (17001, '{Chart}', '20240101', '1', '20240101', 'A', '0'), (17001, '{Chart}', '20240101', '1', '20240110', 'B', '0'),
                (17001, '{Chart}', '20240101', '1', '20240115', 'C', '1')");
            using (var groups = new PatientGroupRepository.FindGroup())
            {
                Assert.Equal("B", groups.GetLatestGroup(17001, Chart, "20240101", "1", "20240120"));   // the stopped C does not count
                // On 20240105 only A has started.
                Assert.Equal("A", groups.GetLatestGroup(17001, Chart, "20240101", "1", "20240105"));
                // Before the first row's date there is no group, so null comes back.
                Assert.Null(groups.GetLatestGroup(17001, Chart, "20240101", "1", "20231231"));
            }
            Sql($"INSERT INTO patientstate (ps_chart, ps_ibymd, ps_ymd, ps_value) VALUES ('{Chart}', '20240101', '20240101', 'S1'), ('{Chart}', '20240101', '20240110', 'S2'), ('{Chart}', '20240101', '20240201', 'S3')");
            // S3 starts after 20240120, so S2 is the latest state in effect on that date.
            Assert.Equal("S2", PatientstateModel.GetLatestModels("20240120").Single(s => s.chart == Chart).value);

            // The two jsd rows differ only in jsd_chk and date.
            Sql($"INSERT INTO jsd (jsd_saup, jsd_gubun, jsd_chk, jsd_chart, jsd_ymd) VALUES ('01', '2', '12', '{Chart}', '20240110'), ('01', '2', '10', '{Chart}', '20240111')");
            // Only the row with jsd_chk '12' comes back.
            Assert.Equal(new[] { "20240110" }, JsdRepository.GetTewonDaegiList("01").Where(j => j.Chart == Chart).Select(j => j.Ymd));
            Sql($"INSERT INTO stayoverlist (sol_itauto, sol_chart, sol_symd, sol_reason, sol_dc) VALUES (17001, '{Chart}', '20240105', '외박', '0')");
            var so = StayOverListData.GetList("*", $"AND sol_chart = '{Chart}'").Single();
            // The stay-over row keeps its stay id, start date and reason as they were inserted.
            Assert.Equal((17001L, "20240105", "외박"), (so.itauto, so.symd, so.reason));
        }

        [Fact]
        public void StayLookupsGiveThePeriodAndBedInEffect()
        {
            // Ins returns the new it row's auto number, which the ich rows use as ch_itauto;
            // it_teymd is empty, so the stay has no discharge date.
            long itAuto = Ins($"INSERT INTO it (it_chart, it_ibymd, it_teymd) VALUES ('{Chart}', '20240101', '')");
            // Two coverage periods: type 00 up to 20240110, then type 05 from 20240111 with no
            // end.
            Sql($@"INSERT INTO ich (ch_itauto, ch_chart, ch_ibymd, ch_startymd, ch_endymd, ch_yuhyung, ch_jabo, ch_gubun) VALUES
                ({itAuto}, '{Chart}', '20240101', '20240101', '20240110', '00', '0', '1'), ({itAuto}, '{Chart}', '20240101', '20240111', '', '05', '0', '1')");
            Sql($"INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_sdate, bsh_bscode, bsh_jinchal) VALUES ('{Chart}', '20240101', '20240101', '171170101', 'D1'), ('{Chart}', '20240101', '20240112', '171170202', 'D2')");
            // 20240112 falls in the second, open period, so that period's start and type come
            // back.
            Assert.Equal(("20240111", "05"), (clsIt.GetIbwonData(Chart, "20240112").startYmd, clsIt.GetIbwonData(Chart, "20240112").yuhyung));
            var stay = clsIt.GetIbwonList("20240111", Chart).Single();
            // On 20240111 the bed and jinchal still come from the first bsh row, because the D2
            // move dates from 20240112; the type is the 05 of the period that began that day.
            Assert.Equal(("171170101", "D1", "05"), (stay.bsCode, stay.jinchal, stay.yuhyung));
            var setup42 = modCommon.WSREC.Setup42;
            // Setup42 is shared static state, so it is set to N only for the period lookups and
            // restored in finally.
            modCommon.WSREC.Setup42 = "N";
            try
            {
                var p = clsIt.GetSEymd(Chart, "20240105", "1");     // inpatient: the stay from admission to the period end
                Assert.Equal(("20240101", "20240110"), (p.startYmd, p.endYmd));
                p = clsIt.GetSEymd(Chart, "20240215", "2");         // outpatient: the calendar month
                // 2024 is a leap year, so the month ends on 29 February.
                Assert.Equal(("20240201", "20240229"), (p.startYmd, p.endYmd));
            }
            finally { modCommon.WSREC.Setup42 = setup42; }
            // The nine-digit bed code is split into groups of 3, 4 and 2 digits.
            Assert.Equal("171/1701/01", clsIt.GetBsCodeStr("171170101"));
        }

        [Fact]
        public void ChojaeCheckClassifiesFirstAndRepeatVisitsByHistoryAndClock()
        {
            // A single earlier first visit (jr_chojae '1') on 5 January of this year, for Chart
            // only.
            Sql($"INSERT INTO jr{Y}01 (jr_saup, jr_chart, jr_yuhyung, jr_ymd, jr_chojae, jr_dc) VALUES ('01', '{Chart}', '00', '{Y}0105', '1', '0')", "jin01");
            // A Tuesday and a Saturday of the last January week, 15 to 25 days after the visit.
            Func<DayOfWeek, string> day = w => Enumerable.Range(20, 7).Select(d => new DateTime(int.Parse(Y), 1, d)).First(d => d.DayOfWeek == w).ToString("yyyyMMdd");
            string tue = day(DayOfWeek.Tuesday), sat = day(DayOfWeek.Saturday);
            // Check fixes every argument except chart, date, clock time, mansung and weibgu, which
            // default to 0 and 2.
            string Check(string chart, string ymd, string time, string mansung = "0", string weibgu = "2") =>
                clsJinryo.ChojaeCheck("01", chart, ymd, weibgu, "00", "01", mansung, "jr", "jin", time);
            Assert.Equal("2", Check(Chart, tue, "1000"));           // within 30 days of the last visit: repeat
            Assert.Equal("1", Check("17000002", tue, "1000"));      // no visit in the window: first
            Assert.Equal("4", Check(Chart, tue, "1900"));           // a weekday evening visit: repeat, after hours
            Assert.Equal("5", Check("17000002", sat, "1400"));      // a Saturday afternoon: first, Saturday band
            // With mansung 2, the patient with no history is still classed as a repeat visit.
            Assert.Equal("2", Check("17000002", tue, "1000", mansung: "2"));
            // With weibgu 1 instead of 2, the patient with a recent visit is classed as a first
            // visit.
            Assert.Equal("1", Check(Chart, tue, "1000", weibgu: "1"));
        }

        [Fact]
        public void SavedVisitCheckAcceptsAnUnchangedVisitAndAJinchalChangeWhereTheSiteIgnoresIt()
        {
            // The visit row is saved with jinchal D1; jrExistCheck receives its auto number and
            // the values to compare.
            long jrAuto = Ins($"INSERT INTO jr{Y}01 (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal, jr_ymd, jr_dc) VALUES ('01', '2', '{Chart}', '00', 'D1', '{Y}0105', '0')", "jin01");
            Assert.True(CsChk.jrExistCheck("jin01", $"jr{Y}01", jrAuto, "01", "2", Chart, "00", "D1", Y + "0105"));
            // A different jinchal, D2, is accepted as well.
            Assert.True(CsChk.jrExistCheck("jin01", $"jr{Y}01", jrAuto, "01", "2", Chart, "00", "D2", Y + "0105"));
        }

        [Fact]
        public void VeteranReductionSplitsThePatientShare()
        {
            // bon 10000 and pbon 2000 are the patient shares to split; the 1000 passed in the call
            // is taken off bon before the split.
            double bon = 10000, jiwon = 0, bchung = 0, pbon = 2000, pbchung = 0, exempt = 0;
            clsCalcModule.보훈감면환자계산("", "Y", ref bon, 1000, 0, ref jiwon, ref bchung, ref pbon, ref pbchung, ref exempt);
            // Worked: pbon 2000 sends 60%, 1200, to pbchung and keeps 800; exempt adds 5400 + 1200
            // = 6600.
            Assert.Equal((5400.0, 4600.0, 1200.0, 800.0, 6600.0), (bchung, bon, pbchung, pbon, exempt));   // 60% of (10000 - 1000)
            // Only bon and exempt are reset; the second call's assertions do not read bchung, pbon
            // or pbchung.
            bon = 10000; exempt = 0;
            clsCalcModule.보훈감면환자계산("S", "N", ref bon, 0, 0, ref jiwon, ref bchung, ref pbon, ref pbchung, ref exempt);
            // Worked: 90% of 10000 is 9000, which goes to jiwon, leaving bon at 1000; exempt also
            // becomes 9000.
            Assert.Equal((9000.0, 1000.0, 9000.0), (jiwon, bon, exempt));                                  // 90% support
        }

        [Fact]
        public void ReferralSurchargeComesFromTheInstitutionOrTheBaseTable()
        {
            // T17A is a gubun 01 institution whose dp_chamgo holds one rate, 15; T17B is a gubun
            // 04 hospital whose number has Q in its third place and whose dp_chamgo holds five
            // two-digit rates: 15, 20, 25, 30 and 35.
            Sql(@"INSERT INTO dp (dp_gubun, dp_code, dp_myung, dp_yoyangkiho, dp_chamgo, dp_hostype) VALUES
                ('01', 'T17A', '수탁기관', '11100017', '15', ''), ('04', 'T17B', '위탁병원', '11Q00017', '1520253035', '')");
            // Base rates 11, 12, 13, 14 and 18 for index Q, in effect from 20240101.
            Sql("INSERT INTO basejumsu (bj_index, bj_ymd, bj_gasanyul4, bj_gasanyul5, bj_gasanyul6, bj_gasanyul7, bj_gasanyul8) VALUES ('Q', '20240101', 11, 12, 13, 14, 18)");
            // A gubun 01 code takes its rate directly from dp_chamgo.
            Assert.Equal(15, clsCalcModule.dpGasanyulSeek("01", "T17A", "20240301", "00"));
            // 14 is the bj_gasanyul7 value of the Q row.
            Assert.Equal(14, clsCalcModule.dpGasanyulSeek("04", "T17B", "20240301", "07"));   // hospital type Q from the number
            // 30 is the fourth two-digit slice of 1520253035.
            Assert.Equal(30, clsCalcModule.dpGasanyulSeek("04", "T17B", "20231201", "07"));   // before 2024: dp_chamgo slice
            // An unknown code gives 0.
            Assert.Equal(0, clsCalcModule.dpGasanyulSeek("01", "T17X", "20240301", "00"));
            // The message combines the institution number, name and rate with the last argument
            // formatted as a dashed date.
            Assert.Equal("◐위탁검사의뢰기관☞ ①기관기호ː11100017 ②기관명칭ː수탁기관 ③수탁가산율ː15% ④위탁일자ː2024-03-05",
                clsCalcModule.dpMessageMaking("01", "T17A", "20240301", "00", "20240305"));
        }

        [Fact]
        public void UnitPricePerPointFollowsTheBaseCodeOfTheDateAndType()
        {
            // One jk price row dated 18990101, with 80.5 in jk_bodanga, 90 in jk_jbdanga and NULL
            // in jk_ildanga; Dispose removes it by its 1899 date.
            Sql("INSERT INTO jk (jk_code, jk_ymd, jk_bodanga, jk_jbdanga, jk_ildanga) VALUES ('ZZZ91114', '18990101', '80.5', '90', NULL)");
            var local = modCommon.WSREC.Local;
            // WSREC.Local is blanked for the lookups and restored in finally.
            modCommon.WSREC.Local = "";
            try
            {
                // Type 00 reads jk_bodanga, 80.5.
                Assert.Equal(80.5, clsCalcModule.getJumdanga("01", "18990601", "00"));
                // Type 07 reads jk_jbdanga, 90.
                Assert.Equal(90.0, clsCalcModule.getJumdanga("01", "18990601", "07"));
                Assert.Equal(70.0, clsCalcModule.getJumdanga("01", "18990601", "06", 70));   // not numeric: the given price
                Assert.Equal(70.0, clsCalcModule.getJumdanga("01", "18981231", "00", 70));   // no row yet
                // The date of the row in effect on 18990601 is that row's start, 18990101.
                Assert.Equal("18990101", clsCalcModule.getJumdangaDate("01", "18990601"));
            }
            finally { modCommon.WSREC.Local = local; }
            // jkReadFromDr maps a raw jk row onto the structure's fields.
            var jk = clsStructure.jkReadFromDr(modCommon.My_SELECT(modCommon.myCon, "SELECT * FROM jk WHERE jk_code = 'ZZZ91114' AND jk_ymd = '18990101'", "cs2002").Rows[0]);
            Assert.Equal(("ZZZ91114", 80.5), (jk.Code, jk.BoDanga));
        }

        [Fact]
        public void ClosingChecksLockClosedPatientsByPartAndCancelCompletionUnlocks()
        {
            // BaseListR and Setup153 are static, so both are saved here and restored in finally.
            var r = modCommon.BaseListR;
            var s153 = modCommon.WSREC.Setup153;
            modCommon.WSREC.Setup153 = "Y";
            modCommon.BaseListR.수납마감.사용 = true;
            try
            {
                // With no pstatus row the patient is not locked.
                Assert.Equal(FinishState.OK, PStatusData.Checking(User, "01", Chart, "1", "20240115", "").finish);
                // A closing row for January with index 0100 and status 0.
                Sql($"INSERT INTO pstatus (ps_index, ps_chart, ps_sdate, ps_edate, ps_status, ps_dc, ps_etc1) VALUES ('0100', '{Chart}', '20240101', '20240131', '0', '0', '')");
                var (finish, msg) = PStatusData.Checking(User, "01", Chart, "1", "20240115", "");
                Assert.Equal(FinishState.CanNotUpdate, finish);
                Assert.Contains("수납마감된 환자입니다.", msg);
                // 20240201 is after ps_edate, so the same row does not lock that date.
                Assert.Equal(FinishState.OK, PStatusData.Checking(User, "01", Chart, "1", "20240201", "").finish);
                // The same date gives no message for a user with Part 9, while a user with Part 1
                // gets one that starts with N.
                Assert.Null(PStatusData.GetCheckMsg(new cspVarSetup.clsVarSetup.userRecord { Part = "9" }, "01", Chart, "1", "20240115", ""));
                Assert.StartsWith("N ", PStatusData.GetCheckMsg(new cspVarSetup.clsVarSetup.userRecord { Part = "1" }, "01", Chart, "1", "20240115", ""));

                // A completed patient (0000) is locked whatever the date, until the completion is cancelled.
                Sql($"INSERT INTO pstatus (ps_index, ps_chart, ps_sdate, ps_edate, ps_status, ps_dc) VALUES ('0000', '{Chart}', '20240301', '', '0', '0')");
                // For this user the message starts with U.
                Assert.Equal("U 완료된 환자를 수정(삭제)할 권한이 없습니다.!!", PStatusData.GetCheckMsg(User, "01", Chart, "1", "20250101", ""));
                // CancelCompletion takes the user id and the chart.
                PStatusData.CancelCompletion("t17_user", Chart);
                Assert.Null(PStatusData.GetCheckMsg(User, "01", Chart, "1", "20250101", ""));
            }
            finally { modCommon.WSREC.Setup153 = s153; modCommon.BaseListR = r; }
        }

        [Fact]
        public void ReceiptStatisticsReadTheBaseInfoAndBatchesOfAPeriodAndSaveTheYearTable()
        {
            // Three monthly base rows; the February row is marked sinfo_notcalculate '1'.
            Sql($@"INSERT INTO snbaseinfo (sinfo_chart, sinfo_ymd, sinfo_lastymd, sinfo_notcalculate) VALUES
                ('{Chart}', '20240101', '20240131', '0'), ('{Chart}', '20240201', '20240229', '1'), ('{Chart}', '20240301', '20240331', '0')");
            var s251 = modCommon.WSREC.Setup251;
            try
            {
                modCommon.WSREC.Setup251 = "N";
                // The period 20240115–20240210 touches January and February but not March, and the
                // rows come back newest first.
                Assert.Equal(new[] { "20240201", "20240101" }, SnBaseInfoRepository.GetBaseList("20240115", "20240210").Where(b => b.Chart == Chart).Select(b => b.Ymd));
                modCommon.WSREC.Setup251 = "y";   // setting on: the rows marked not-to-calculate drop out
                // A lower-case y counts as on.
                Assert.Equal(new[] { "20240101" }, SnBaseInfoRepository.GetBaseList("20240115", "20240210").Where(b => b.Chart == Chart).Select(b => b.Ymd));
            }
            finally { modCommon.WSREC.Setup251 = s251; }
            // The second batch row has snb_dc '1' and is not returned.
            Sql($"INSERT INTO snbatch (snb_ym, snb_chart, snb_dc) VALUES ('202401', '{Chart}', '0'), ('202401', '{Chart}', '1')");
            Assert.Single(SnBatchRepository.GetByYm("202401").Where(b => b.Chart == Chart));

            // SaveAll writes to snb_stat, which the count below reads in consultdb.
            SnbStatRepository.SaveAll(new[] { new SnbStatModel { Chart = Chart, Year = 1917 } });
            Assert.Equal(1, Count($"SELECT COUNT(*) FROM snb_stat WHERE ss_year = 1917 AND ss_chart = '{Chart}'", "consultdb"));
            SnbStatRepository.DeleteByYear(1917);
            Assert.Equal(0, Count("SELECT COUNT(*) FROM snb_stat WHERE ss_year = 1917", "consultdb"));
        }

        [Fact]
        public void DayReceiptSumsPaymentsLessRefunds()
        {
            // Before any receipt row exists, the day sum is null.
            Assert.Null(SnRepository.GetOneDayKuamk("01", "2", Chart, "00", $"{Y}0105", "D1"));
            // Kind 1 pays 10000 cash and 5000 card with sn_dckumak 100, kind 5 returns 3000 cash,
            // and kind 6 holds 999 in each column.
            Sql($@"INSERT INTO sn{Y} (sn_saup, sn_weibgu, sn_chart, sn_yuhyung, sn_jymd, sn_sunapgu, sn_cash, sn_card, sn_dckumak) VALUES
                ('01', '2', '{Chart}', '00', '{Y}0105', '1', 10000, 5000, 100), ('01', '2', '{Chart}', '00', '{Y}0105', '5', 3000, 0, 0),
                ('01', '2', '{Chart}', '00', '{Y}0105', '6', 999, 999, 0)");
            var sn = SnRepository.GetOneDayKuamk("01", "2", Chart, "00", $"{Y}0105", "D1");
            // Worked: cash is 10000 − 3000 = 7000 and card is 5000 − 0 = 5000; the 999s are
            // ignored, and sn_dckumak changes neither sum.
            Assert.Equal((7000.0, 5000.0), (sn.Cash, sn.Card));   // the refund (5) counts negative, kinds above 5 not at all
        }

        [Fact]
        public void HerbalCodesAndPriceRangesAreUpsertedNotDuplicated()
        {
            // Both saves use code T17HC; the second changes only the name.
            HerbsCdRepository.Save(new HerbsCdModel { Code = "T17HC", YCode = "T17Y", Name = "쌍화탕", Chongto = 20 }, "t17_user");
            HerbsCdRepository.Save(new HerbsCdModel { Code = "T17HC", YCode = "T17Y", Name = "쌍화탕가미", Chongto = 20 }, "t17_user");
            // The second save updated the existing row instead of adding a new one.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM herbscd WHERE hc_code = 'T17HC'"));
            Assert.Equal("쌍화탕가미", HerbsCdRepository.GetDataFromCode("T17HC").Name);
            // Delete takes the code and the user id; CodeExists then reports false.
            HerbsCdRepository.Delete("T17HC", "t17_user");
            Assert.False(HerbsCdRepository.CodeExists("T17HC"));

            // Two price ranges open to 99991231: 100 from 20240101 and 120 from 20240301.
            HerbsCalcRepository.Save(new HerbsCalcModel { YCode = "T17Y", Symd = "20240101", Eymd = "99991231", Danga = 100 }, "t17_user");
            HerbsCalcRepository.Save(new HerbsCalcModel { YCode = "T17Y", Symd = "20240301", Eymd = "99991231", Danga = 120 }, "t17_user");
            // GetEndYmdForDangaSave supplies the end date for a range starting 20240101; saving
            // the same code and start again replaces price 100 with 110.
            HerbsCalcRepository.Save(new HerbsCalcModel { YCode = "T17Y", Symd = "20240101", Eymd = HerbsCalcRepository.GetEndYmdForDangaSave("T17Y", "20240101"), Danga = 110 }, "t17_user");
            // There are still two rows, because the third save matched the first by code and start
            // date.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM herbscalc WHERE hc_ycode = 'T17Y'"));
            // Worked: 20240229 falls in the first range (110), 20240301 in the second (120), and a
            // date before any range gives 0.
            Assert.Equal((110.0, 120.0, 0.0), (HerbsCalcRepository.GetDanga("T17Y", "20240229"), HerbsCalcRepository.GetDanga("T17Y", "20240301"), HerbsCalcRepository.GetDanga("T17Y", "20231231")));
        }

        [Fact]
        public void HerbalRoomSaveUpdatesItsRowAndRefusesAnUnchangedSave()
        {
            // err is filled through ref when a save is refused.
            string err = "";
            Assert.True(HerbsRoomRepository.Save(new HerbsRoomModel { Gubun = "1", Code = "T17R", Pr_name = "김한의" }, "t17_user", ref err));
            // The second save changes only the name for the same gubun and code, and it updates
            // the one existing row.
            Assert.True(HerbsRoomRepository.Save(new HerbsRoomModel { Gubun = "1", Code = "T17R", Pr_name = "이한의" }, "t17_user", ref err));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM herbsroom WHERE hr_code = 'T17R'"));
            Assert.Equal("이한의", HerbsRoomRepository.GetModel("1", "T17R").Pr_name);
            // Saving the same values again returns false and sets err.
            Assert.False(HerbsRoomRepository.Save(new HerbsRoomModel { Gubun = "1", Code = "T17R", Pr_name = "이한의" }, "t17_user", ref err));
            Assert.Equal("변경된 데이터가 없습니다.!!", err);
        }

        [Fact]
        public void PharmacyChecksFindReportsNimsEndsAndLiveOrderLines()
        {
            // One drugjojelist row with djl_chk '1' on the 5th.
            Sql($"INSERT INTO drugjojelist (djl_saup, djl_chart, djl_ymd, djl_weibgu, djl_yuhyung, djl_gubun, djl_dc, djl_chk) VALUES ('01', '{Chart}', '{Y}0105', '2', '00', 'A', '0', '1')");
            // A report counts only with a checked psych-drug line of the same day.
            Assert.False(DrugJojeListRepository.IsOneDayBogoExists("01", Chart, $"{Y}0105", "2", "00", "D1"));
            // The matching order line has the same saup, chart, date, weibgu and type, with
            // ch_gubun '01', ch_chk '1' and ch_dc '0'.
            Sql($"INSERT INTO ch{Y}01 (ch_saup, ch_chart, ch_ymd, ch_weibgu, ch_yuhyung, ch_gubun, ch_dc, ch_chk, ch_outage) VALUES ('01', '{Chart}', '{Y}0105', '2', '00', '01', '0', '1', 0)");
            Assert.True(DrugJojeListRepository.IsOneDayBogoExists("01", Chart, $"{Y}0105", "2", "00", "D1"));
            // A later date in the same month still finds the report of the 5th.
            Assert.True(DrugJojeListRepository.IsOneMonthBogoExists("01", Chart, $"{Y}0120", "2", "00", "D1"));
            // A term starting on the 6th leaves out the 5th, so nothing is found.
            Assert.False(DrugJojeListRepository.IsTermBogoExists("01", Chart, $"{Y}0106", $"{Y}0131", "2", "", "D1"));

            // An order row of visit 17001 with jy_etc18 '1'; Ins returns its auto number.
            long jyAuto = Ins($"INSERT INTO jy{Y}01 (jy_jrauto, jy_saup, jy_weibgu, jy_chart, jy_yuhyung, jy_ymd, jy_etc18, jy_dc) VALUES (17001, '01', '2', '{Chart}', '00', '{Y}0105', '1', '0')", "jin01");
            Assert.True(clsJiwon.YakGuk.nimsEndExist("jin01", $"jy{Y}01", "01", "2", Chart, "00", "D1", $"{Y}0105"));
            // Without inMonth, only the exact date matches.
            Assert.False(clsJiwon.YakGuk.nimsEndExist("jin01", $"jy{Y}01", "01", "2", Chart, "00", "D1", $"{Y}0106"));
            // With inMonth, a lookup on the 6th finds the row of the 5th in the same month.
            Assert.True(clsJiwon.YakGuk.nimsEndExist("jin01", $"jy{Y}01", "01", "2", Chart, "00", "D1", $"{Y}0106", inMonth: true));
            // The JyRepository instance method gives the same answer as the static one.
            Assert.True(new JyRepository().nimsEndExist("jin01", $"jy{Y}01", "01", "2", Chart, "00", "D1", $"{Y}0105"));
            Assert.True(clsPA.jyExistExceptDCFROMjrauto($"jy{Y}01", 17001, "jin01"));
            // Marking the row cancelled (jy_dc '1') hides it from both checks below.
            Sql($"UPDATE jy{Y}01 SET jy_dc = '1' WHERE jy_auto = {jyAuto}", "jin01");
            Assert.False(clsPA.jyExistExceptDCFROMjrauto($"jy{Y}01", 17001, "jin01"));
            // The lookup by auto number alone also returns false once the row is cancelled.
            Assert.False(clsJiwon.YakGuk.nimsEndExist("jin01", $"jy{Y}01", jyAuto: jyAuto));
        }
    }
}
