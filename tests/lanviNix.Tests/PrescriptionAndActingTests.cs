/*
 * Integration tests that drive the program's data, repository and calculation classes against the
 * database that the "Program" collection fixture connects. Most tests first delete the rows they
 * own (chart 20000001, codes starting with T20, user names starting with t20_), so a rerun starts
 * from the same state. Rows are written with raw SQL through Exec and Ins, then read back or
 * changed through the class under test, and the asserts compare tuples of the returned fields.
 * Visit, line, diagnosis and note tables carry a year-month suffix taken from the current date and
 * live in the jin01 database; the rest use cs2002.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>Herbal pilot data, standard prescriptions, ingredient master and prescription
    /// headers; dispensing rows; medication time slots and acting saves; the visit/order/promise-code data classes;
    /// the calculation's check-list and review-error lookups; the refusals of the saved-visit check.</summary>
    [Collection("Program")]
    public class PrescriptionAndActingTests
    {
        const string Chart = "20000001", Jin = "jin01";
        /// <summary>
        /// Ym is the current year and month, so the month-suffixed tables (jr, jy, ch, js, jc) are
        /// the ones for the month the test runs in. Ymd is the fifth day of that month.
        /// </summary>
        static readonly string Ym = DateTime.Now.ToString("yyyyMM"), Ymd = Ym + "05";
        static void Exec(string sql, string db = "cs2002") => modCommon.My_EXECUTE(modCommon.myCon, sql, db);
        /// <summary>
        /// Ins returns the value that My_EXECUTE writes to its ref argument. The tests use it as
        /// the new row's auto id: the herbal test checks it against the auto that is read back.
        /// </summary>
        static long Ins(string sql, string db = "cs2002") { long a = 0; modCommon.My_EXECUTE(modCommon.myCon, sql, db, ref a); return a; }
        /// <summary>
        /// One runs a query through DpQueryFirst with no parameters and returns the first value,
        /// converted to T.
        /// </summary>
        static T One<T>(string sql, string db = "cs2002") => modCommon.DpQueryFirst<T>(modCommon.myCon, sql, null, db);

        /// <summary>
        /// Resets the standard prescriptions. T20P has two back-to-back date ranges, each with its
        /// own name and price. T20Q has one range. All three rows share category T20C, and both
        /// T20P rows share one disease.
        /// </summary>
        static void Press()
        {
            // Both codes are deleted before they are inserted again, so T20P keeps exactly two
            // ranges on every rerun, which the lookup count relies on.
            Exec("DELETE FROM herbspress WHERE hp_code LIKE 'T20%'");
            Exec(@"INSERT INTO herbspress (hp_code, hp_name, hp_category, hp_disease, hp_danga, hp_symd, hp_eymd) VALUES
                ('T20P', '쌍화탕', 'T20C', '월경통', 1000, '20240101', '20241231'), ('T20P', '쌍화탕신', 'T20C', '월경통', 1200, '20250101', '99991231'),
                ('T20Q', '보중익기탕', 'T20C', '안면신경마비', 900, '20240101', '99991231')");
        }

        [Fact]
        public void HerbalPilotRowsTheirIngredientsAndCodeSettingsAreRead()
        {
            // The ingredient lines point at cd_auto and are found only through their header's
            // chart, so they must be deleted before the headers.
            Exec($"DELETE FROM hcheopdatalist WHERE cdl_cdauto IN (SELECT cd_auto FROM hcheopdata WHERE cd_chart = '{Chart}')");
            Exec($"DELETE FROM hcheopdata WHERE cd_chart = '{Chart}'");
            long cd = Ins($"INSERT INTO hcheopdata (cd_chart, cd_ymd, cd_index, cd_yscode, cd_syscode, cd_tyscode, cd_kumak, cd_cheop) VALUES ('{Chart}', '20240105', 2, 'T20Y', 'T20S', 'T20T', 12345.5, 20)");
            Exec($"INSERT INTO hcheopdatalist (cdl_cdauto, cdl_code, cdl_yakje, cdl_volumn, cdl_dup) VALUES ({cd}, 'T20A', '당귀', 4.5, 1), ({cd}, 'T20B', '천궁', 3, 2)");
            // GetModel takes a column list and an extra WHERE fragment that begins with AND. The
            // same pattern is used by most data classes below.
            var m = HCheopDataData.GetModel("*", $"AND cd_chart = '{Chart}'");
            Assert.Equal(((int)cd, "T20Y", 12345.5, 20), (m.auto, m.yscode, m.kumak, m.cheop));
            // A query that matches nothing still returns a model object, with chart left null,
            // rather than null.
            Assert.Null(HCheopDataData.GetModel("*", "AND cd_chart = '-'").chart);
            // The expected values show the kind decides which columns are returned: for "08",
            // yscode holds the row's cd_syscode and syscode holds cd_tyscode, while "00" gives
            // cd_yscode.
            Assert.Equal(("T20S", "T20T"), (HCheopDataData.GetCodeSettings("08").yscode, HCheopDataData.GetCodeSettings("08").syscode));   // sanjae: cd_syscode
            Assert.Equal("T20Y", HCheopDataData.GetCodeSettings("00").yscode);
            // Ordering by cdl_dup makes the asserted order T20A (dup 1) then T20B (dup 2).
            var lines = HCheopDataListData.GetList("*", $"AND cdl_cdauto = {cd} ORDER BY cdl_dup");
            Assert.Equal(new[] { ("T20A", "당귀", 4.5), ("T20B", "천궁", 3.0) }, lines.Select(l => (l.Code, l.Yakje, l.Volumn)));
            // A missing line gives a model whose Cdauto is 0.
            Assert.Equal(0, HCheopDataListData.GetModel("*", "AND cdl_cdauto = -1").Cdauto);
        }

        [Fact]
        public void StandardPrescriptionsAreLookedUpByCodeAndDate()
        {
            Press();
            // The date falls in T20P's first range, so the name, price 1000 and disease all come
            // from that row.
            Assert.Equal(("쌍화탕", 1000.0, "월경통"), (HerbsPresRepository.GetName("T20P", "20240601"), HerbsPresRepository.GetDanga("T20P", "20240601"), HerbsPresRepository.GetDisease("T20P", "20240601")));
            // DiseaseToSkCodes maps the disease text to a tuple whose Item2 holds the diagnosis
            // codes, three of them for this disease.
            Assert.Equal(new[] { "N944", "N945", "N946" }, ConvertHerbsUtils.DiseaseToSkCodes(HerbsPresRepository.GetDisease("T20P", "20240601")).Item2);
            // A date in the second range switches both the name and the price to the newer row.
            Assert.Equal(("쌍화탕신", 1200.0), (HerbsPresRepository.GetName("T20P", "20250601"), HerbsPresRepository.GetDanga("T20P", "20250601")));
            // Before any range the lookups fall back to the name "0", the price 0 and an empty
            // disease, not to nulls.
            Assert.Equal(("0", 0.0, ""), (HerbsPresRepository.GetName("T20P", "20231231"), HerbsPresRepository.GetDanga("T20P", "20231231"), HerbsPresRepository.GetDisease("T20P", "20231231")));
            Assert.Contains("T20C", HerbsPresRepository.GetCategories());
            // Category T20C has three rows but two distinct diseases, and each is listed once.
            Assert.Equal(new[] { "안면신경마비", "월경통" }, HerbsPresRepository.GetDiseases("T20C"));
            var lookup = HerbsPresRepository.GetLookupByCodes(new[] { "T20P", "T20Q" });
            // The lookup groups rows by code, one entry per date range: 2 for T20P and 1 for T20Q.
            Assert.Equal((2, 1), (lookup["T20P"].Count(), lookup["T20Q"].Count()));
            Assert.Equal("T20C", HerbsPresRepository.GetModel("T20Q").Category);
        }

        [Fact]
        public void IngredientMasterGivesTheNamesValidOnTheDayIncludingItsLastDay()
        {
            // Today is the end date of T20M's current range, so the test also covers whether the
            // end day is inclusive.
            string today = DateTime.Now.ToString("yyyyMMdd");
            Exec("DELETE FROM herbsmedbasis WHERE hmb_ycode LIKE 'T20%'");
            // T20M has an old range that has ended and a current one. T20N is open-ended. Only the
            // current rows carry sungbun T20SB.
            Exec($@"INSERT INTO herbsmedbasis (hmb_ycode, hmb_name, hmb_medname, hmb_symd, hmb_eymd, hmb_site, hmb_sitename, hmb_sungbun) VALUES
                ('T20M', '당귀', '당귀약재', '20200101', '{today}', 'T20S', '뿌리', 'T20SB'), ('T20M', '당귀(구)', '구약재', '20100101', '20191231', 'T20S', '뿌리', ''),
                ('T20N', '천궁', '천궁약재', '20200101', '99991231', 'T20S', '뿌리', 'T20SB')");
            Assert.Equal(("당귀", "당귀약재"), HerbsMedBasisRepository.GetNames("T20M"));   // a range ending today still holds today
            // An unknown code gives a pair of nulls.
            Assert.Equal(((string)null, (string)null), HerbsMedBasisRepository.GetNames("T20X"));
            Assert.Equal("당귀", HerbsMedBasisRepository.GetNameDict(new[] { "T20M", "T20N" })["T20M"]);
            // An explicit date inside the old range picks the old name instead of today's.
            Assert.Equal("당귀(구)", HerbsMedBasisRepository.GetData("T20M", "20150101").Name);
            Assert.Equal("당귀약재", HerbsMedBasisRepository.GetData("T20M").Medname);
            Assert.Equal("뿌리", HerbsMedBasisRepository.GetSiteName("T20S"));
            // Only rows with sungbun T20SB come back, so the old T20M row with an empty sungbun is
            // left out.
            Assert.Equal(new[] { "당귀", "천궁" }, HerbsMedBasisRepository.GetDatasFromSungbun("T20SB").Select(x => x.Name));
        }

        [Fact]
        public void PrescriptionHeaderIsNumberedSentCountedAndDeletedWithItsLines()
        {
            Press();
            // Lines are deleted through their header's chart before the headers themselves, as in
            // the herbal test.
            Exec($"DELETE FROM herbsrxl WHERE rxl_rxauto IN (SELECT rx_auto FROM herbsrx WHERE rx_chart = '{Chart}')");
            Exec($"DELETE FROM herbsrx WHERE rx_chart = '{Chart}'");
            // The number is read before the save and later compared with the saved header's Num,
            // so a new header for that month takes the value GetNextNum reports.
            int next = HerbsRxRepository.GetNextNum("202401");
            var rx = new HerbsRxModel { DataState = DataState.NEW, Jrauto = 20001, Jyauto = 20002, Saup = "01", Chart = Chart, Weibgu = "2", Yuhyung = "00",
                                        Ymd = "20240105", Code = "T20P", Gu = "A", Chongto = 20, Pr_meonheo = "T20LIC" };
            // DataState.NEW makes Save insert, and on success it fills rx.Auto.
            Assert.True(HerbsRxRepository.Save(rx, "t20_user"));
            Assert.True(rx.Auto > 0);
            // Switching to CHANGE makes the next Save update the same row. The new total of 25 is
            // checked on read-back.
            rx.DataState = DataState.CHANGE; rx.Chongto = 25;
            HerbsRxRepository.Save(rx, "t20_user");                                  // an update keeps the number
            var back = HerbsRxRepository.GetModel("20240105", 20001, 20002);
            // Name is not set on the model. It comes from the standard prescription T20P valid on
            // the header's date, so Press must run first.
            Assert.Equal((rx.Auto, next, "쌍화탕", 25), (back.Auto, back.Num, back.Name, back.Chongto));
            // The header is not yet sent, so herbsIsSubmit answers false.
            Assert.False(HerbsRxRepository.herbsIsSubmit(20001, 20002, "01", "20240105"));
            // UpdateSend with "1" marks the header as sent, which herbsIsSubmit then reports.
            HerbsRxRepository.UpdateSend(rx.Auto, "1", "t20_user");
            Assert.True(HerbsRxRepository.herbsIsSubmit(20001, 20002, "01", "20240105"));
            Assert.True(HerbsRxRepository.herbsIsSubmit(9, 9, "01", "20240105", true));   // none saved: the check flag answers
            // With one header on that date under license T20LIC, each of the three counts is 1.
            Assert.Equal((1, 1, 1), HerbsRxRepository.GetRxCount("20240105", "T20LIC"));
            // The disease comes from the standard prescription and the 25 from the updated header,
            // found by chart for a later date.
            Assert.Equal(("월경통", 25), HerbsRxRepository.GetDiseaseChongto(Chart, "20240301"));

            // One line is saved so DeleteWithRxl has a line to remove.
            HerbsRxlRepository.Save(rx.Auto, new List<HerbsRxlModel> { new HerbsRxlModel { Code = "T20A", Amount = 4, DataState = DataState.NEW } }, "t20_user");
            // The delete runs with 첩약건보.사용 switched on. The finally block puts the saved BaseListR
            // back even if the delete throws.
            var r = modCommon.BaseListR;
            modCommon.BaseListR.첩약건보.사용 = true;
            try { HerbsRxRepository.DeleteWithRxl("20240105", 20001, 20002, "t20_user"); }
            finally { modCommon.BaseListR = r; }
            // Both the header and its lines are gone afterwards.
            Assert.Null(HerbsRxRepository.GetModel(rx.Auto));
            Assert.Empty(HerbsRxlRepository.GetModels(rx.Auto));
        }

        [Fact]
        public void DispensingListAndOutputRowsAreRead()
        {
            // Output rows reference djl_auto and are deleted before the list rows they belong to.
            Exec($"DELETE FROM drugjojeout WHERE djo_djlauto IN (SELECT djl_auto FROM drugjojelist WHERE djl_chart = '{Chart}')");
            Exec($"DELETE FROM drugjojelist WHERE djl_chart = '{Chart}'");
            long djl = Ins($"INSERT INTO drugjojelist (djl_chart, djl_ymd, djl_yscode, djl_ilto, djl_haesu, djl_chongto) VALUES ('{Chart}', '20240105', 'T20YAK', 1.5, 3, 7)");
            Exec($"INSERT INTO drugjojeout (djo_djlauto, djo_ilto, djo_haesu, djo_chongto, djo_chk) VALUES ({djl}, 0.5, 3, 7, '1')");
            var l = DrugJojeListData.GetModel("*", $"AND djl_chart = '{Chart}'");
            Assert.Equal(((int)djl, "T20YAK", 1.5, 7), (l.auto, l.yscode, l.ilto, l.chongto));
            Assert.Equal("T20YAK", DrugJojeListData.GetList("djl_yscode", $"AND djl_chart = '{Chart}'").Single().yscode);   // columns not asked stay 0
            var o = DrugJojeOutData.GetList("*", $"AND djo_djlauto = {djl}").Single();
            // The output row is found through its djo_djlauto link to the list row.
            Assert.Equal((djl, 0.5, "1"), (o.djlauto, o.ilto, o.chk));
            // A missing output gives a model whose auto is 0 as a long.
            Assert.Equal(0L, DrugJojeOutData.GetModel("*", "AND djo_djlauto = -1").auto);
        }

        /// <summary>
        /// Builds the seven-slot array TimeStamp fills, skips index 0, and returns the six slot
        /// times. kt holds the usage rows keyed as the test describes; acting holds preset times.
        /// </summary>
        static string[] Stamp(string hCode, int haesu, string acting, Dictionary<string, string> kt)
        {
            var ts = new clsPA.TimeStampRecord[7];
            clsPA.TimeStamp(ref ts, hCode, haesu, "", false, acting, "", null, kt, null);
            return ts.Skip(1).Select(t => t.tTime).ToArray();
        }

        /// <summary>
        /// The preset acting string has six comma-separated fields, one per slot. For example,
        /// "0700,,1200,,2000," fills slots 1, 3 and 5, and its empty fields leave slots 2, 4 and 6
        /// blank.
        /// </summary>
        [Fact]
        public void MedicationTimeSlotsFollowTheUsageTimesAndTheTimesPerDay()
        {
            // Times from the usage row 25<kind><times>; a slot is filled for each dose of the day.
            Assert.Equal(new[] { "0800", "1200", "1800", "", "", "" }, Stamp("01", 3, "", new Dictionary<string, string> { ["2513"] = "080012001800" }));
            // Injections twice a day take the first and third slot; the third gets the second time.
            Assert.Equal(new[] { "0800", "", "1800", "", "", "" }, Stamp("04", 2, "", new Dictionary<string, string> { ["2542"] = "08001800" }));
            // Preset acting times of an injection fill the slots given, up to the times per day.
            Assert.Equal(new[] { "0700", "", "1200", "", "2000", "" }, Stamp("04", 3, "0700,,1200,,2000,", new Dictionary<string, string>()));
            // Oral medicine without a br row: twice a day, slots 1 and 3 from the nurse's default row 2532.
            Assert.Equal(new[] { "0900", "", "1800", "", "", "" }, Stamp("03", 2, "", new Dictionary<string, string> { ["2532"] = "0900130018002100" }));
        }

        [Fact]
        public void ActingSavesMarkTheLinesThenTheVisitAndTheOrderSheet()
        {
            // now is the fifth day of the month at 0900 in yyyyMMddHHmm form, and it is written
            // into the etc5 columns together with the user name.
            string jy = "jy" + Ym, jr = "jr" + Ym, ch = "ch" + Ym, user = "t20_nurse", now = Ymd + "0900";
            Exec($"DELETE FROM {jr} WHERE jr_chart = '{Chart}'", Jin);
            Exec($"DELETE FROM {jy} WHERE jy_chart = '{Chart}'", Jin);
            Exec($"DELETE FROM {ch} WHERE ch_chart = '{Chart}'");
            Exec($"DELETE FROM gd04 WHERE gd_chart = '{Chart}'");
            // One visit row, not stopped (jr_dc '0'), in the month table of the jin01 database.
            long jrAuto = Ins($"INSERT INTO {jr} (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_ymd, jr_dc) VALUES ('01', '1', '{Chart}', '00', '{Ymd}', '0')", Jin);
            // Inserts an injection line (jy_hcode '04') under the visit and returns its auto as a
            // string, ready for the id lists the save methods take.
            string Line(string ys) => Ins($@"INSERT INTO {jy} (jy_jrauto, jy_saup, jy_weibgu, jy_chart, jy_yuhyung, jy_ymd, jy_yscode, jy_hcode, jy_wecode, jy_gu, jy_dc)
                VALUES ({jrAuto}, '01', '1', '{Chart}', '00', '{Ymd}', '{ys}', '04', 'W', '', '0')", Jin).ToString();
            string a1 = Line("T20INJ1"), a2 = Line("T20INJ2");
            // The order sheet (gd04) and the two ch rows link the sheet, the visit and each line,
            // so the visit's status can be carried to the sheet.
            long gd = Ins($"INSERT INTO gd04 (gd_chart, gd_ymd, gd_dc) VALUES ('{Chart}', '{Ymd}', '0')");
            Exec($@"INSERT INTO {ch} (ch_gdauto, ch_jrauto, ch_jyauto, ch_chart, ch_ymd, ch_yscode, ch_gubun, ch_sebugubun, ch_dc) VALUES
                ({gd}, {jrAuto}, {a1}, '{Chart}', '{Ymd}', 'T20INJ1', '04', '', '0'), ({gd}, {jrAuto}, {a2}, '{Chart}', '{Ymd}', 'T20INJ2', '04', '', '0')");
            // Maps the visit table name to the visit autos for JrPickupSave.
            var jrs = new Dictionary<string, List<string>> { [jr] = new List<string> { jrAuto.ToString() } };
            string Visit(string col) => One<string>($"SELECT {col} FROM {jr} WHERE jr_auto = {jrAuto}", Jin);

            // Marking a line sets jy_bs and jy_dilto to 1 and stores "user<TAB>time" in jy_etc5.
            clsPA.JyPickupSave(false, Jin, Chart, "T20INJ1", new Dictionary<string, List<string>> { [jy] = new List<string> { a1 } }, 1, user, now);
            Assert.Equal(user + "\t" + now, One<string>($"SELECT jy_etc5 FROM {jy} WHERE jy_auto = {a1} AND jy_bs = 1 AND jy_dilto = 1", Jin));
            // The visit is saved after its lines because jr_etc3 is derived from them: "1" while
            // only some lines are done, "2" once all are. gd_etc1 follows the same value.
            clsPA.JrPickupSave(false, Jin, jrs, Chart, user, now);
            Assert.Equal(("1", user + "\t" + now), (Visit("jr_etc3"), Visit("jr_etc5")));          // one of two lines done
            Assert.Equal("1", One<string>($"SELECT gd_etc1 FROM gd04 WHERE gd_auto = {gd}"));

            clsPA.JyPickupSave(false, Jin, Chart, "T20INJ2", new Dictionary<string, List<string>> { [jy] = new List<string> { a2 } }, 1, user, now);
            clsPA.JrPickupSave(false, Jin, jrs, Chart, user, now);
            Assert.Equal("2", Visit("jr_etc3"));                                                    // all lines done
            Assert.Equal("2", One<string>($"SELECT gd_etc1 FROM gd04 WHERE gd_auto = {gd}"));

            // Marks the first line as acted. JrActingSave then sets jr_etc4 to "1".
            clsPA.UpdateJy(jy, Jin, "1", "1", user, now, int.Parse(a1), Ymd);                      // first line acted
            clsPA.JrActingSave(false, Jin, (int)jrAuto, Chart, Ymd);
            Assert.Equal("1", Visit("jr_etc4"));
            // The check is passed a different weibgu each time: "1" matches data, "2" does not.
            Assert.True(clsPA.ActingDataExists(Jin, jy, "01", "1", Chart, "00", "D1", Ymd));
            Assert.False(clsPA.ActingDataExists(Jin, jy, "01", "2", Chart, "00", "D1", Ymd));        // outpatients have no acting lock
        }

        [Fact]
        public void AdministrationRecordIsSavedReadBackAndUpdated()
        {
            Exec($"DELETE FROM md WHERE md_chart = '{Chart}'");
            // Chk, User and Time are indexed from 1, one per slot. Slot 1 is done at 08:00; slot 3
            // has a time but is not checked.
            var md = new clsPA.mdRecord(true) { Saup = "01", Chart = Chart, Ymd = "20240105", Haesu = 2, ilto = "1", Yongbup = "T20U", ysCode = "T20INJ", jyAuto = 20005, Username = "t20_nurse" };
            md.Chk[1] = "1"; md.User[1] = "t20_nurse"; md.Time[1] = "08:00"; md.Time[3] = "18:00";
            // InsertMd returns the new auto as a double, which mdAutoSeek must find again by
            // workplace, chart, date and line.
            double auto = clsPA.InsertMd("md", md, false, "t20_nurse", "간호사");
            Assert.Equal(auto, clsPA.mdAutoSeek("01", Chart, "20240105", 20005, false));
            // MdMaxDupSeek gives 2 here, while the record's dup read back below is 1.
            Assert.Equal(2, clsPA.MdMaxDupSeek(Chart, "20240105", false));

            var ts = new clsPA.TimeStampRecord[7];
            int dup = 0, mdAuto = 0, oHaesu = 0; string mdUser = "", oYongbup = ""; bool changed = false;
            // Same times per day (2) and same usage as saved, so changed stays false and every
            // saved time comes back.
            clsPA.MdRead(20005, "01", 2, "T20U", ref ts, Chart, "20240105", ref dup, ref mdUser, ref mdAuto, ref oHaesu, ref oYongbup, ref changed);
            Assert.Equal(((int)auto, 1, false), (mdAuto, dup, changed));
            // An empty slot reads back as "  :  ".
            Assert.Equal(new[] { "08:00", "  :  ", "18:00" }, ts.Skip(1).Take(3).Select(t => t.tTime));
            ts = new clsPA.TimeStampRecord[7];
            // Asking with 3 times per day against the saved 2 sets changed. Only checked slots
            // keep their times, so slot 3's unchecked 18:00 is dropped.
            clsPA.MdRead(20005, "01", 3, "T20U", ref ts, Chart, "20240105", ref dup, ref mdUser, ref mdAuto, ref oHaesu, ref oYongbup, ref changed);
            Assert.True(changed);                                                   // times per day changed: only done slots kept
            Assert.Equal(new[] { "08:00", "  :  ", "  :  " }, ts.Skip(1).Take(3).Select(t => t.tTime));

            // UpdateMd needs the Auto that MdRead returned, and it writes the newly checked slot 3
            // with its user.
            md.Auto = mdAuto; md.Chk[3] = "1"; md.User[3] = "t20_nurse2";
            clsPA.UpdateMd("md", md, "t20_nurse2");
            Assert.Equal("t20_nurse2", One<string>($"SELECT md_user3 FROM md WHERE md_auto = {mdAuto} AND md_chk3 = '1'"));
        }

        [Fact]
        public void VisitLineAndDiagnosisRecordsAreReadAndUpdated()
        {
            string jr = "jr" + Ym, jy = "jy" + Ym, js = "js" + Ym;
            // Clears this chart's visits, lines and diagnoses in the current month's tables.
            foreach (var (t, c) in new[] { (jr, "jr_chart"), (jy, "jy_chart"), (js, "js_chart") }) Exec($"DELETE FROM {t} WHERE {c} = '{Chart}'", Jin);
            Exec($"DELETE FROM jd WHERE jd_chart = '{Chart}'");
            long jrAuto = Ins($"INSERT INTO {jr} (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal, jr_ymd) VALUES ('01', '2', '{Chart}', '00', 'D1', '{Ymd}')", Jin);
            Assert.Equal((double)jrAuto, JrData.GetModel(Jin, jr, "*", $"AND jr_chart = '{Chart}'").Auto);
            Assert.False(JrData.Update(Jin, jr, chart: Chart));                                   // nothing to set
            // The positional keys plus a set clause make an update that affects a row, so Update
            // returns true.
            Assert.True(JrData.Update(Jin, jr, "01", Ymd, Chart, "00", "D1", "jr_etc12 = 'T20'"));
            // Only the requested column is read, which is enough for Etc12.
            Assert.Equal("T20", JrData.GetList(Jin, jr, "jr_etc12", $"AND jr_auto = {jrAuto}").Single().Etc12);
            Exec($"INSERT INTO {jy} (jy_jrauto, jy_chart, jy_ymd, jy_yscode, jy_ilto) VALUES ({jrAuto}, '{Chart}', '{Ymd}', 'T20YS', 2)", Jin);
            Assert.Equal(("T20YS", 2.0), (JyData.GetModel(Jin, jy, "*", $"AND jy_chart = '{Chart}'").ysCode, JyData.GetModel(Jin, jy, "*", $"AND jy_chart = '{Chart}'").Ilto));
            // No match gives a model with ysCode null.
            Assert.Null(JyData.GetModel(Jin, jy, "*", "AND jy_chart = '-'").ysCode);

            // Two diagnoses on the 10th (dup 2 T20B, dup 1 T20A) and one on the 20th.
            Exec($@"INSERT INTO {js} (js_saup, js_weibgu, js_chart, js_yuhyung, js_ymd, js_dup, js_skcode) VALUES
                ('01', '2', '{Chart}', '00', '{Ym}10', '2', 'T20B'), ('01', '2', '{Chart}', '00', '{Ym}10', '1', 'T20A'), ('01', '2', '{Chart}', '00', '{Ym}20', '1', 'T20C')", Jin);
            Assert.Equal(3, JsData.GetList(Jin, js, "*", $"AND js_chart = '{Chart}'").Count);
            var read = new JsData.JsRead();
            // The reader must be configured with workplace, weibgu and the chart list before
            // GetList or GetMainSkRecord.
            read.SetVariables("01", "2", false);
            read.SetCodeArray(new[] { Chart });
            // The 1–15 range leaves out the row from the 20th, and the two rows left come back
            // with dup 1 first.
            Assert.Equal(new[] { "T20A", "T20B" }, read.GetList(Chart, "00", Ym + "01", Ym + "15").Select(j => j.skCode));
            // Over the whole month the main record is the dup-1 row of the 10th.
            Assert.Equal("T20A", read.GetMainSkRecord(Chart, "00", Ym + "01", Ym + "31").skCode);

            // Check '5' is a finished visit and check '1' a waiting one, on the same day.
            Exec($@"INSERT INTO jd (jd_saup, jd_chart, jd_ymd, jd_time, jd_jinchal, jd_check, jd_sayu, jd_chojae) VALUES
                ('01', '{Chart}', '20240105', '0900', 'D1', '5', '끝남', '1'), ('01', '{Chart}', '20240105', '1000', 'D1', '1', '두통', '2')");
            Assert.Equal("2", JdData.GetDaegiModel("01", Chart, "20240105", "D1").chojae);          // the waiting visit, not the finished one
            // The reason comes from the waiting row, not from the finished one.
            Assert.Equal("두통", JdData.GetSayu("01", Chart, "20240105"));
            // The extra where clause limits the update to the waiting row.
            Assert.True(JdData.Update("01", "20240105", Chart, setQuery: "jd_sayu = '복통'", whereQuery: " AND jd_check = '1'"));
            Assert.Equal("복통", JdData.GetList("jd_sayu", chart: Chart, whereQuery: " AND jd_check = '1'").Single().sayu);
        }

        [Fact]
        public void OrderSheetStandingOrderAndStatementNotesAreReadAndKept()
        {
            Exec($"DELETE FROM gd04 WHERE gd_chart = '{Chart}'");
            Exec($"DELETE FROM odr WHERE or_chart = '{Chart}'");
            // g1 is active. The second sheet has the same visit auto but is stopped (gd_dc '1').
            long g1 = Ins($"INSERT INTO gd04 (gd_jrauto, gd_chart, gd_ymd, gd_dc) VALUES (20011, '{Chart}', '20240105', '0')");
            Ins($"INSERT INTO gd04 (gd_jrauto, gd_chart, gd_ymd, gd_dc) VALUES (20011, '{Chart}', '20240106', '1')");
            Assert.Equal(2, GdData.GetList("gd04", "*", $"AND gd_chart = '{Chart}'").Count);
            // Update takes a set clause and a where fragment.
            GdData.Update("gd04", "gd_etc2 = 'T20'", $"AND gd_auto = {g1}");
            Assert.Equal("T20", GdData.GetModel("gd04", "*", $"AND gd_auto = {g1}").etc2);
            Assert.Equal(g1, GdRepository.FindByJrAuto("04", 20011).Auto);                          // the stopped sheet is skipped
            // Over the month only g1 is listed; the stopped sheet is left out again.
            Assert.Equal(new[] { g1 }, GdRepository.FindAutoList("04", "20240101", "20240131", Chart));
            Ins($"INSERT INTO odr (or_chart, or_code, or_myung, or_ilto, or_haesu, or_dup) VALUES ('{Chart}', 'T20OR', '수액', 1.5, 2, 1)");
            var o = OdrData.GetModel("*", $"AND or_chart = '{Chart}'");
            Assert.Equal(("T20OR", 1.5, 2), (o.code, o.ilto, o.haesu));
            Assert.Null(OdrData.GetModel("*", "AND or_chart = '-'").code);

            // The repository is bound to workplace "01".
            var repo = new JcRepository("01");
            Exec($"DELETE FROM jc{Ym} WHERE jc_chart = '{Chart}'", Jin);
            // Builds a note for visit 20011 on Ymd. Only the code and the text vary.
            JcModel Note(string code, string text) => new JcModel { Jrauto = 20011, Saup = "01", Weibgu = "2", Chart = Chart, Yuhyung = "00", Jinchal = "D1", Dd = "1",
                                                                      Ymd = Ymd, Chgubun = "1", Spgubun = "1", Spcode = code, Chamgo = text };
            var a = Note("JX999", "첫째");
            // a and b both pass true and share code JX999, so b joins a's row (Dup 1). c passes
            // false with its own code and gets Dup 2.
            repo.SetJcModelDataBySetting(a, true);
            repo.Save(a);
            var b = Note("JX999", "둘째");
            repo.SetJcModelDataBySetting(b, true);                                                      // same code: same row, text appended
            repo.Save(b);
            var c = Note("JT001", "셋째");
            repo.SetJcModelDataBySetting(c, false);
            repo.Save(c);
            Assert.Equal((1, 2), (b.Dup, c.Dup));
            // Notes come back with JT001 before JX999, and appended texts are joined with CRLF.
            var notes = new JcRepository("01").GetMChamgos(Ymd, Ymd, Chart, "2", "00", "", false);
            Assert.Equal(new[] { ("JT001", "셋째"), ("JX999", "첫째\r\n둘째") }, notes.Select(n => (n.Spcode, n.Chamgo)));
            // After c is deleted, one note remains under jinchal D1.
            repo.Delete(c);
            Assert.Single(new JcRepository("01").GetMChamgos(Ymd, Ymd, Chart, "2", "00", "D1", true));

            // The first notes of a month without its table yet: the first save makes it, the second note follows it.
            Exec("DROP TABLE IF EXISTS jc209901", Jin);
            // The date is moved into the month whose table was just dropped.
            var d = Note("JX999", "넷째"); d.Ymd = "20990105";
            repo.SetJcModelDataBySetting(d, false);
            repo.Save(d);
            var e = Note("JT001", "다섯째"); e.Ymd = "20990105";
            repo.SetJcModelDataBySetting(e, false);
            repo.Save(e);
            // Numbering starts at 1 in the new table and continues to 2 for the next note.
            Assert.Equal((1, 2), (d.Dup, e.Dup));
            // The table is dropped again so the next run starts without it.
            Exec("DROP TABLE jc209901", Jin);
        }

        [Fact]
        public void PromiseCodesTheirGroupsAndLinesAreRead()
        {
            Exec("DELETE FROM mc WHERE mc_code = 'T20MC'");
            Exec("DELETE FROM mcc WHERE cc_mccode = 'T20MC'");
            Exec("DELETE FROM mce WHERE mce_code = 'T20MC'");
            Exec("INSERT INTO mc (mc_code, mc_myung, mc_jinchal) VALUES ('T20MC', '감기세트', 'D1')");
            // The groups are inserted out of dup order. The ORDER BY in the read returns them as 1
            // then 2.
            Exec("INSERT INTO mcc (cc_mccode, cc_gubun, cc_dup, cc_myung) VALUES ('T20MC', '1', 2, '처방'), ('T20MC', '1', 1, '상병')");
            Exec("INSERT INTO mce (mce_code, mce_index, mce_yscode, mce_dup, mce_ilto, mce_haesu) VALUES ('T20MC', '1', 'T20YS', 1, 1.5, 3)");
            Assert.Equal("감기세트", McData.GetModel("*", "AND mc_code = 'T20MC'").myung);
            // A missing promise code is reported through hasData false, not by a null model.
            Assert.False(McData.GetModel("*", "AND mc_code = '-'").hasData);
            Assert.Equal(new[] { (1, "상병"), (2, "처방") }, MccData.GetList("*", "AND cc_mccode = 'T20MC' ORDER BY cc_dup").Select(x => (x.dup, x.myung)));
            var e = MceData.GetModel("*", "AND mce_code = 'T20MC'");
            // ilto and haesu come back as strings ("1.5", "3") even though they were inserted as
            // numbers.
            Assert.Equal(("T20YS", 1, "1.5", "3"), (e.yscode, e.dup, e.ilto, e.haesu));
            Assert.Null(MceData.GetModel("*", "AND mce_code = '-'").code);
        }

        [Fact]
        public void PatientCheckListRecordsExceptedChildrenAndQrChecksOnly()
        {
            const string child = "1401013000000", adult = "8001011000000", ymd = "20240105";
            // Rows are matched through modCommon.Encryptsql of the number, which is placed into
            // the SQL unquoted.
            foreach (var j in new[] { child, adult }) Exec($"DELETE FROM patientchecklist WHERE pcl_jumin = {modCommon.Encryptsql(j)}");
            // Only Chart gets a patient name. 20000002 has none, so the QR call for it must be
            // refused.
            Exec($"DELETE FROM wj WHERE wj_chart IN ('{Chart}', '20000002')");
            Exec($"INSERT INTO wj (wj_chart, wj_suname) VALUES ('{Chart}', '김아이')");
            long Rows(string j) => One<long>($"SELECT COUNT(*) FROM patientchecklist WHERE pcl_jumin = {modCommon.Encryptsql(j)}");

            Assert.True(clsCalcModule.pclExist(child, ymd, Chart));                           // aged 9: excepted, recorded as 1000
            Assert.Equal("1000", One<string>($"SELECT pcl_exception FROM patientchecklist WHERE pcl_jumin = {modCommon.Encryptsql(child)}"));
            Assert.True(clsCalcModule.pclExist(child, "20250101", Chart));                    // the exception holds later on
            // The second call, for a later date, found the existing row and did not add another.
            Assert.Equal(1, Rows(child));

            Assert.False(clsCalcModule.pclExist(adult, ymd, Chart));                          // not excepted, not by QR: nothing written
            Assert.Equal(0, Rows(adult));
            Assert.False(clsCalcModule.pclExist(adult, ymd, "20000002", true, "t20_user"));   // QR, but no patient name
            Assert.True(clsCalcModule.pclExist(adult, ymd, Chart, true, "t20_user"));         // QR: an unchecked row for six months
            // The QR row's end date is six months after the visit day.
            Assert.Equal("20240705", One<string>($"SELECT pcl_eymd FROM patientchecklist WHERE pcl_jumin = {modCommon.Encryptsql(adult)}"));
            // Inside that range the row still counts. After its end date it does not.
            Assert.True(clsCalcModule.pclExist(adult, "20240601", Chart));
            Assert.False(clsCalcModule.pclExist(adult, "20240801", Chart));
        }

        [Fact]
        public void ReviewErrorLookupMatchesChartTypeCodeAndGroupAndSkipsStoppedRows()
        {
            Exec($"DELETE FROM exerrorlist WHERE eel_chart = '{Chart}'");
            // keep is active. The T20F row is stopped (eel_dc '1').
            long keep = Ins($"INSERT INTO exerrorlist (eel_chart, eel_yuhyung, eel_errorcode, eel_yscode, eel_dc) VALUES ('{Chart}', '00', 'T20E', 'T20G', '0')");
            Ins($"INSERT INTO exerrorlist (eel_chart, eel_yuhyung, eel_errorcode, eel_yscode, eel_dc) VALUES ('{Chart}', '00', 'T20F', 'T20G', '1')");
            // auto starts at -1 so the test shows that eelExist overwrites it with the matched
            // row's auto.
            double auto = -1;
            Assert.True(clsCalcModule.eelExist(Chart, "00", "T20E", ref auto, "T20G"));
            Assert.Equal(keep, (long)auto);
            Assert.True(clsCalcModule.eelExist(Chart, "00", "T20E"));
            Assert.False(clsCalcModule.eelExist(Chart, "00", "T20E", ref auto, "T20H"));
            // A failed match resets auto to 0.
            Assert.Equal(0, auto);
            // The same code under another type (07) does not match.
            Assert.False(clsCalcModule.eelExist(Chart, "07", "T20E"));
            Assert.False(clsCalcModule.eelExist(Chart, "00", "T20F"));                        // stopped
        }

        [Fact]
        public void SavedVisitCheckRefusesMissingDeletedAndConvertedVisitsWithAMessage()
        {
            string jr = "jr" + Ym;
            Exec($"DELETE FROM {jr} WHERE jr_chart = '{Chart}'", Jin);
            long live = Ins($"INSERT INTO {jr} (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal, jr_ymd, jr_dc) VALUES ('01', '2', '{Chart}', '00', 'D1', '{Ymd}', '0')", Jin);
            long gone = Ins($"INSERT INTO {jr} (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal, jr_ymd, jr_dc) VALUES ('01', '2', '{Chart}', '00', 'D1', '{Ymd}', '1')", Jin);
            // Collects the text of each message box jrExistCheck shows.
            var shown = new List<string>();
            bool Check(long auto, string weibgu = "2", string yuhyung = "00")
            {
                // jrExistCheck blocks in a modal box. This WinForms timer ticks on the box's
                // message loop every 100 ms, records the text and closes the box so the check can
                // return.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        // The private field msgbox_text is read by reflection. If it is absent,
                        // the form's caption is used.
                        shown.Add(f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                // The timer is disposed after each check so its ticks cannot close boxes from a
                // later call.
                try { return CsChk.jrExistCheck(Jin, jr, auto, "01", weibgu, Chart, yuhyung, "D1", Ymd); } finally { timer.Dispose(); }
            }
            // -1 matches no row, 413 the deleted row, 414 a weibgu of "1" against the stored "2",
            // and 415 another type. Only 416 passes, with no message, hence four texts.
            Assert.False(Check(-1));
            Assert.False(Check(gone));
            Assert.False(Check(live, weibgu: "1"));
            Assert.False(Check(live, yuhyung: "07"));
            Assert.True(Check(live));
            Assert.Equal(4, shown.Count);
            Assert.StartsWith("해당일자는 저장된 적이 없습니다.", shown[0]);
            Assert.StartsWith("해당일자는 이미 삭제되었습니다.", shown[1]);
            Assert.StartsWith("해당일자는 이미 외래로 변환되었습니다.", shown[2]);
            Assert.StartsWith("해당일자는 이미 다른 유형", shown[3]);
        }
    }
}
