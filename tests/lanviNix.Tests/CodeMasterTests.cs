/*
 * Checks the code-master lookups, colour and text helpers, doctor seeks and combo fillers against
 * a live database. Each test first deletes its own marker rows (codes starting T21 or t21_), then
 * inserts fixtures, asserts what the program's helpers return, and deletes the rows again. Every
 * statement runs through Exec on the connection held in modCommon.myCon, in the cs2002 database.
 * The xUnit "Program" collection keeps these tests from running in parallel with the other tests
 * that share that static connection and state. Png supplies a small real image for the signature
 * columns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>Code masters, code colours and texts, doctor seeks and combos.</summary>
    [Collection("Program")]
    public class CodeMasterTests
    {
        /// <summary>
        /// The connection in modCommon.myCon must already be open, because every fixture insert and
        /// cleanup in this class depends on it.
        /// </summary>
        private static void Exec(string sql) => modCommon.My_EXECUTE(modCommon.myCon, sql, "cs2002");

        /// <summary>
        /// Builds a 3 by 2 pixel bitmap as PNG bytes. The signature tests later read Width 3 and
        /// Height 2 from images decoded out of the database, which shows the bytes come back intact
        /// and are not merely non-null.
        /// </summary>
        private static byte[] Png()
        {
            using (var bmp = new Bitmap(3, 2))
            using (var ms = new System.IO.MemoryStream())
            {
                // PNG bytes carry their own format header, so a loader can decode them straight
                // from a blob column.
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // ToArray copies the whole buffer whatever the stream position is, and it runs
                // before the using blocks dispose the stream and bitmap.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Each test deletes its rows before inserting them, so it can run again after an earlier
        /// run failed and left rows behind.
        /// </summary>
        [Fact]
        public void DiseaseMastersGiveRowsLatestNamesAndTranslations()
        {
            Exec("DELETE FROM sk WHERE sk_code = 'T21A'");
            Exec("DELETE FROM sknames WHERE skn_code = 'T21A'");
            Exec("DELETE FROM skmid WHERE smd_mcode = 'T21'");
            // Three rows for one code have effective dates before, around and after the query
            // date. A latest-model lookup must return the middle row, not the newest row overall.
            Exec("INSERT INTO sk (sk_code, sk_ymd, sk_kormyung, sk_engmyung) VALUES ('T21A', '20200101', '옛이름', 'Old'), ('T21A', '20230101', '감기', 'Cold'), ('T21A', '20300101', '미래', 'Future')");
            Exec("INSERT INTO sknames (skn_code, skn_ymd, skn_kormyung, skn_engmyung) VALUES ('T21A', '20230101', '코감기', 'Rhinitis')");
            Exec("INSERT INTO skmid (smd_mcode, smd_hcode, smd_kormyung) VALUES ('T21', 'H', ' 중분류 ')");

            // The filter is a fragment that starts with AND, as in every GetModel call here. The
            // date cap plus descending order puts the row in effect first.
            Assert.Equal("감기", SkData.GetModel("sk", "*", " AND sk_code = 'T21A' AND sk_ymd <= '20240101' ORDER BY sk_ymd DESC").kormyung);
            // A code with no rows gives a model whose code is null, not a null model, so callers
            // test a field rather than the reference.
            Assert.Null(SkData.GetModel("sk", "*", " AND sk_code = 'T21Z'").code);
            Assert.Equal("Cold", SkRepository.GetLatestModel("T21A", "20240101", false).EngMyung);
            // GetLatestModel returns null when the date falls before every row, unlike
            // SkData.GetModel above.
            Assert.Null(SkRepository.GetLatestModel("T21A", "20190101", false));
            // A Korean name that matches sknames is turned into that table's English name. The
            // next line goes the other way, and the upper-case input still matches the stored
            // mixed-case English name.
            Assert.Equal("Rhinitis", SkData.ConvertKorEngMyung(new ConvertKorEngMyungDto { Code = "T21A", Ymd = "20240101", Myung = "코감기" }));
            Assert.Equal("코감기", SkData.ConvertKorEngMyung(new ConvertKorEngMyungDto { Code = "T21A", Ymd = "20240101", Myung = "RHINITIS" }));
            // UseEngSkName is global state. It is saved here and restored in finally so that a
            // failing assert cannot leave another test with the wrong setting.
            bool saved = modCommon.WSREC.UseEngSkName;
            try
            {
                modCommon.WSREC.UseEngSkName = false;   // names shown in Korean: an unknown name turns into the latest English one
                Assert.Equal("Cold", SkData.ConvertKorEngMyung(new ConvertKorEngMyungDto { Code = "T21A", Ymd = "20240101", Myung = "다른" }));
            }
            finally { modCommon.WSREC.UseEngSkName = saved; }
            // The stored name has spaces on both sides, and the model returns it trimmed.
            Assert.Equal("중분류", SkMidData.GetModel("*", " AND smd_mcode = 'T21'").kormyung);

            // These deletes are not in a finally block. After a failed assertion the rows stay
            // until the opening deletes of the next run remove them.
            Exec("DELETE FROM sk WHERE sk_code = 'T21A'");
            Exec("DELETE FROM sknames WHERE skn_code = 'T21A'");
            Exec("DELETE FROM skmid WHERE smd_mcode = 'T21'");
        }

        [Fact]
        public void DrugMastersAndPricesAreFoundByCodeAndDate()
        {
            // LIKE 'T21%' removes both drug codes, T21Y and T21N, in one statement.
            Exec("DELETE FROM ys WHERE ys_code LIKE 'T21%'");
            Exec("DELETE FROM jk WHERE jk_code = 'T21Y'");
            Exec("DELETE FROM yj WHERE ys_code = 'T21Y'");
            // T21Y differs from T21N in ys_hmcode and ys_etc3, and only T21Y also has jk and yj
            // rows. The formula and jicham checks below come out true only for T21Y.
            Exec("INSERT INTO ys (ys_code, ys_hmcode, ys_etc3) VALUES ('T21Y', '0490', '00001'), ('T21N', '0100', '0000')");
            // There are two price rows for one code. The row in effect switches from Y1 to Y2 on
            // the later row's start date.
            Exec("INSERT INTO jk (jk_code, jk_ymd, jk_ycode) VALUES ('T21Y', '20200101', 'Y1'), ('T21Y', '20240101', 'Y2')");
            Exec("INSERT INTO yj (ys_code, jk_code, jk_ymd, jk_ycode, jk_kormyung) VALUES ('T21Y', 'T21Y', '20240101', 'Y2', '약')");

            Assert.Equal("0490", YsData.GetModel("*", " AND ys_code = 'T21Y'").hmcode);
            // Find is used in the order SetCodeArray, SetData, then GetModel. Lookups are made
            // only after the batch for the listed codes has been loaded.
            var ys = new YsData.Find();
            ys.SetCodeArray(new[] { "T21Y", "T21N" });
            ys.SetData(false);
            Assert.Equal("0100", ys.GetModel("T21N").hmcode);
            // A code outside the loaded array gives an empty model with a null code.
            Assert.Null(ys.GetModel("T21Z").code);
            Assert.True(YsRepository.IsFormulaExists("T21Y"));
            Assert.False(YsRepository.IsFormulaExists("T21N"));
            Assert.True(YsRepository.IsJichamExists("T21Y"));
            Assert.False(YsRepository.IsJichamExists("T21N"));
            // A code with no ys row at all gives false; the call does not throw.
            Assert.False(YsRepository.IsJichamExists("T21Z"));

            // One day before the later row's start still resolves to Y1, and the start date itself
            // resolves to Y2, so the start date counts as included.
            Assert.Equal("Y1", JkData.GetYCode("T21Y", "20231231", false));
            Assert.Equal("Y2", JkData.GetYCode("T21Y", "20240101", false));
            var jk = new JkData.Find();
            jk.SetCodeArray(new[] { "T21Y" });
            jk.SetData(false);
            // The cached jk lookup uses the same date rule. A date before the earliest row gives a
            // model with a null ycode.
            Assert.Equal("Y1", jk.GetModel("T21Y", "20230601").ycode);
            Assert.Null(jk.GetModel("T21Y", "20190101").ycode);
            Assert.Equal("약", YjData.GetModel("*", " AND ys_code = 'T21Y'").kormyung);

            Exec("DELETE FROM ys WHERE ys_code LIKE 'T21%'");
            Exec("DELETE FROM jk WHERE jk_code = 'T21Y'");
            Exec("DELETE FROM yj WHERE ys_code = 'T21Y'");
        }

        [Fact]
        public void AcupointAndSmallCodeTablesReadTheirRows()
        {
            Exec("DELETE FROM hhy WHERE hy_code = 'T21H'");
            Exec("DELETE FROM hyh WHERE yh_code = 'T21H'");
            Exec("DELETE FROM hysk WHERE hy_code = 'T21H'");
            Exec("DELETE FROM icd WHERE icd_code = 'T21I'");
            Exec("DELETE FROM so WHERE so_code = 'T21S'");
            Exec("DELETE FROM sdr WHERE sdr_ycode = 'T21R'");
            Exec("DELETE FROM vcodeinsk WHERE vis_vcode = 'T21V'");
            // Each small table gets exactly one marker row, so each GetModel call below can only
            // return that row.
            Exec("INSERT INTO hhy (hy_code, hy_myung, hy_group) VALUES ('T21H', '합곡', 'LI')");
            Exec("INSERT INTO hyh (yh_code, yh_hcode, yh_seq) VALUES ('T21H', 'LI4', 2)");
            Exec("INSERT INTO hysk (hy_code, hy_skcode, hy_seq) VALUES ('T21H', 'M54', 3)");
            Exec("INSERT INTO icd (icd_code, icd_myung) VALUES ('T21I', '질병')");
            Exec("INSERT INTO so (so_code, so_myung) VALUES ('T21S', '소속')");
            // The sdr row is dated in 1900, so the existence check below is tested right on its
            // boundary.
            Exec("INSERT INTO sdr (sdr_ycode, sdr_ymd, sdr_hyung, sdr_myung) VALUES ('T21R', '19000101', 'H', '상대가치')");
            Exec("INSERT INTO vcodeinsk (vis_vcode, vis_skcode, vis_dup) VALUES ('T21V', 'Z23', 1)");

            Assert.Equal("LI", HhyData.GetModel("*", " AND hy_code = 'T21H'").group);
            Assert.Equal("합곡", HhyRepository.GetHyMyung("T21H"));
            Assert.Null(HhyRepository.GetHyMyung("T21Z"));
            var hyh = HyhData.GetModel("*", " AND yh_code = 'T21H'");
            // HyhData reports presence through hasData, so a missing row shows up as false rather
            // than as a null field.
            Assert.True(hyh.hasData);
            // Comparing tuples checks two fields in one assert and shows both values if it fails.
            Assert.Equal(("LI4", 2), (hyh.hcode, hyh.seq));
            Assert.False(HyhData.GetModel("*", " AND yh_code = 'T21Z'").hasData);
            var hysk = HyskData.GetModel("*", " AND hy_code = 'T21H'");
            Assert.Equal(("M54", 3), (hysk.skcode, hysk.seq));
            Assert.Equal("질병", IcdData.GetModel("*", " AND icd_code = 'T21I'").myung);
            Assert.Equal("소속", SoData.GetModel("*", " AND so_code = 'T21S'").myung);
            // SdrData returns a value that must be cast to SdrModel, and it returns null for an
            // unknown code.
            var sdr = (SdrModel)SdrRepository.SdrData("T21R");
            Assert.Equal(("H", "상대가치"), (sdr.Hyung, sdr.Myung));
            Assert.Null(SdrRepository.SdrData("T21Z"));
            // The check is true on the row's own date and false one day earlier.
            Assert.True(SdRepository.GetSdrDataExists("19000101"));
            Assert.False(SdRepository.GetSdrDataExists("18991231"));
            var vis = VcodeinskData.GetModel("*", " AND vis_vcode = 'T21V'");
            Assert.Equal(("Z23", 1), (vis.skcode, vis.dup));

            Exec("DELETE FROM hhy WHERE hy_code = 'T21H'");
            Exec("DELETE FROM hyh WHERE yh_code = 'T21H'");
            Exec("DELETE FROM hysk WHERE hy_code = 'T21H'");
            Exec("DELETE FROM icd WHERE icd_code = 'T21I'");
            Exec("DELETE FROM so WHERE so_code = 'T21S'");
            Exec("DELETE FROM sdr WHERE sdr_ycode = 'T21R'");
            Exec("DELETE FROM vcodeinsk WHERE vis_vcode = 'T21V'");
        }

        [Fact]
        public void CodeColoursFallBackToTheBlankIdAndWhiteIsDeleted()
        {
            Exec("DELETE FROM codecolor WHERE cc_table = 'T21tbl'");
            // A row with a blank Id is the colour every user falls back to when they have no row
            // of their own.
            Assert.True(CodeColorRepository.Save(new CodeColorModel { Table = "T21tbl", Code = "A", Id = "", Rgb = "10,20,30" }));
            // Saving the same table, code and Id twice keeps the later colour: the reads below
            // give 4,5,6, not 1,2,3.
            Assert.True(CodeColorRepository.Save(new CodeColorModel { Table = "T21tbl", Code = "A", Id = "t21_u", Rgb = "1,2,3" }));
            Assert.True(CodeColorRepository.Save(new CodeColorModel { Table = "T21tbl", Code = "A", Id = "t21_u", Rgb = "4,5,6" }));
            // ColorIdx 1 is a separate slot from the default index 0, so this save does not
            // overwrite the blank-Id colour 10,20,30.
            Assert.True(CodeColorRepository.Save(new CodeColorModel { Table = "T21tbl", Code = "A", Id = "", Rgb = "7,8,9", ColorIdx = 1 }));
            var colors = CodeColorRepository.GetColorSelector("T21tbl");
            // Colours are compared through ToArgb, because Color equality also compares the name
            // and known-colour state and not only the channels.
            Assert.Equal(Color.FromArgb(4, 5, 6).ToArgb(), colors["A", "t21_u"].ToArgb());
            // An Id with no row of its own falls back to the blank-Id row, so the user t21_x gets
            // 10,20,30.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), colors["A", "t21_x"].ToArgb());
            // The four-part indexer names the table and colour index and reaches the slot-1 colour
            // 7,8,9.
            Assert.Equal(Color.FromArgb(7, 8, 9).ToArgb(), colors["T21tbl", "A", "t21_x", 1].ToArgb());
            // A code with no rows at all gives Color.Empty, not a default colour.
            Assert.Equal(Color.Empty, colors["B", "t21_u"]);
            Assert.Equal(Color.FromArgb(4, 5, 6).ToArgb(), CodeColorRepository.GetColor("T21tbl", "A", "t21_u", 0).ToArgb());
            // Saving white removes the user's colour.
            Assert.True(CodeColorRepository.Save(new CodeColorModel { Table = "T21tbl", Code = "A", Id = "t21_u", Rgb = "255,255,255" }));
            // After that, GetColor returns Color.Empty for this user rather than the blank-Id
            // colour 10,20,30.
            Assert.Equal(Color.Empty, CodeColorRepository.GetColor("T21tbl", "A", "t21_u", 0));
            Exec("DELETE FROM codecolor WHERE cc_table = 'T21tbl'");
        }

        [Fact]
        public void CodeTextsAndClickColoursFollowTheirCodes()
        {
            // These helpers need no database. The same code "1" gives different texts depending on
            // the first flag.
            Assert.Equal("보류", CsText.GetJinryoGubun(true, "1"));
            Assert.Equal("전화상담", CsText.GetJinryoGubun(false, "1"));
            // An unknown code gives null here, while GetIbYuhyungText below gives an empty string,
            // so callers must handle both kinds of result.
            Assert.Null(CsText.GetJinryoGubun(true, "2"));
            Assert.Equal("양한방협진", CsText.GetSanghaeText("C"));
            // The optional second argument, with its leading space, makes the text more specific
            // than the one-argument call on the next line.
            Assert.Equal("제2형 당뇨병환자 대상자", CsText.GetNmsgDisIndex("6", " 02"));
            Assert.Equal("당뇨병환자 대상자", CsText.GetNmsgDisIndex("6"));
            Assert.Equal("노인틀니 대상자(상악)", CsText.GetNmsgDisIndex("a"));
            Assert.Equal(">AAAAAA/AAA", CsText.GetChamgoMask("MS007"));
            Assert.Equal("개인정신치료I", CsText.GetPsyString("nn001"));
            Assert.Equal("", CsText.GetIbYuhyungText("99"));
            Assert.Equal(Color.FromArgb(254, 214, 254), ClickColor.정액구분("1"));
            Assert.Equal(Color.FromArgb(192, 255, 192), ClickColor.정액구분("3"));
            // A code outside the mapping gives an empty colour.
            Assert.True(ClickColor.정액구분("9").IsEmpty);
            Assert.NotEqual(ClickColor.get_ActingColor(1), ClickColor.get_ActingColor(0));
        }

        [Fact]
        public void DoctorNamesLicencesAndSignaturesFollowTheRegistration()
        {
            Exec("DELETE FROM doctor WHERE doctor_code LIKE 'T21%'");
            // In SQL the C# string becomes t21\_%, so the underscore matches only a literal
            // underscore and not any single character.
            Exec("DELETE FROM member WHERE user_id LIKE 't21\\_%'");
            // T211 has two registrations: an earlier one closed by doctor_jungji and a later open
            // one. T212 has empty kind, jong and saup and department 80.
            Exec(@"INSERT INTO doctor (doctor_code, doctor_ymd, doctor_jungji, doctor_myung, doctor_name, doctor_meonheo, doctor_kind, doctor_jong, doctor_kwamok, doctor_saup)
                   VALUES ('T211', '20200101', '20221231', '1진료실', '김옛날', '111', 'A', '01', '01', '02'),
                          ('T211', '20230101', '', '1진료실', '김의사', '12345', 'B', '02', '03', '02'),
                          ('T212', '20200101', '', '한방실', '박한의', '9', '', '', '80', '')");
            var png = Png();
            // The PNG bytes are bound to the ?1 placeholder, and only the later T211 registration
            // gets a signature.
            modCommon.Execute("UPDATE doctor SET doctor_sign = ?1 WHERE doctor_code = 'T211' AND doctor_ymd = '20230101'", "cs2002", png);
            // One member gets a signature and one does not, so the signature lookup is tested for
            // both a present and a missing blob.
            Exec("INSERT INTO member (user_id, user_name) VALUES ('t21_sign', '서명'), ('t21_none', '없음')");
            modCommon.Execute("UPDATE member SET user_sign = ?1 WHERE user_id = 't21_sign'", "cs2002", png);

            string kwamok = "", meonheo = "", kind = "", license = "", name = "", jong = "";
            // The ref parameters receive the fields of the registration in effect on the date.
            Assert.Equal("김의사", modCommon.doctorNameSeek("T211", "20240101", ref kwamok, ref meonheo, ref kind));
            Assert.Equal(("03", "12345", "B"), (kwamok, meonheo, kind));
            Assert.Equal("김옛날", modCommon.doctorNameSeek("T211", "20210101"));
            // Before any registration the seek returns an empty string and also resets meonheo,
            // which the earlier call had set to 12345.
            Assert.Equal("", modCommon.doctorMeonheoSeek("T211", "20190101", ref meonheo));
            Assert.Equal("", meonheo);
            Assert.Equal("03", modCommon.doctorKwamokSeek("T211", "20240101"));
            Assert.Equal("1진료실", modCommon.jinchalMyungSeek("T211", "20240101", ref kwamok, ref kind, ref license));
            Assert.Equal("12345", license);
            Assert.Equal("1진료실", modCommon.jinchalMyungSeek2("T211", "20210101", ref name, ref jong, ref license, ref kwamok));
            Assert.Equal(("김옛날", "01", "111", "01"), (name, jong, license, kwamok));
            // myung starts as "keep", so the assert shows that JinchalMyung overwrites it. ymd is
            // passed by ref along with it.
            string myung = "keep", ymd = "20240101";
            modCommon.JinchalMyung(modCommon.myCon, "T211", ref myung, ref ymd);
            Assert.Equal("1진료실", myung);

            // Width 3 shows that the decoded image is the bitmap made by Png. The using block
            // disposes it.
            using (var sign = modCommon.doctorSignImageSeek("T211", "20240101")) Assert.Equal(3, sign.Width);
            // The earlier registration has no signature, so the result is null rather than an
            // exception.
            Assert.Null(modCommon.doctorSignImageSeek("T211", "20210101"));
            using (var sign = DoctorData.GetSignImage("T211", "20240101")) Assert.Equal(2, sign.Height);
            Assert.Null(DoctorData.GetSignImage("T211", "20210101"));
            using (var sign = MemberData.GetUserSignImage("t21_sign")) Assert.Equal(3, sign.Width);
            Assert.Null(MemberData.GetUserSignImage("t21_none"));

            Assert.Equal("02", DoctorData.GetSaup("T211", "20240101"));
            Assert.Equal("01", DoctorData.GetSaup("T212", "20240101"));   // no business number falls back to 01
            Assert.True(DoctorData.GetHanbang("T212", "20240101"));   // department 80 and above is oriental medicine
            Assert.False(DoctorData.GetHanbang("T211", "20240101"));
            // The two T211 registrations differ in kind, jong and kwamok, and only the later one
            // counts as psy.
            Assert.True(DoctorData.IsPsyDoctor("T211", "20240101"));
            Assert.False(DoctorData.IsPsyDoctor("T211", "20210101"));
            // Find resolves each date to the registration in effect, just like the seek methods
            // above.
            var find = new DoctorData.Find(DoctorFindType.Name);
            Assert.Equal("김옛날", find.GetDoctorModel("T211", "20220601").name);
            Assert.Equal("김의사", find.GetDoctorModel("T211", "20240101").name);
            // A date before every registration gives an empty model with a null code.
            Assert.Null(find.GetDoctorModel("T211", "20190101").code);

            Exec("DELETE FROM doctor WHERE doctor_code LIKE 'T21%'");
            Exec("DELETE FROM member WHERE user_id LIKE 't21\\_%'");
        }

        [Fact]
        public void InstitutionsAreNumberedAndASaveKeepsTheColumnsItDoesNotWrite()
        {
            Exec("DELETE FROM dp WHERE dp_gubun = 'T25'");
            var dp = new DpModel { gubun = "T25", yoyangkiho = "11100025", myung = "수탁기관" };
            // In an empty group GetNextCode gives 00001, which is the code the test reads back
            // below.
            dp.code = dp.GetNextCode("T25");
            dp.Save();
            // These columns are written outside the model, so the next save shows whether it keeps
            // them.
            Exec("UPDATE dp SET dp_chamgo = '15', dp_homepage = 'www.t25' WHERE dp_gubun = 'T25'");
            var saved = DpModel.GetModel("T25", "00001");
            saved.myung = "검사센터";
            // This Save writes the model's columns without clearing dp_chamgo or dp_homepage, as
            // the concatenated check proves.
            saved.Save();
            // CONCAT_WS joins the four columns with '|', so one string comparison checks all of
            // them.
            Assert.Equal("11100025|검사센터|15|www.t25", TestDb.One("SELECT CONCAT_WS('|', dp_yoyangkiho, dp_myung, dp_chamgo, dp_homepage) FROM dp WHERE dp_gubun = 'T25' AND dp_code = '00001'"));
            // Once 00001 exists the next code is 00002, zero-padded to five digits.
            Assert.Equal("00002", dp.GetNextCode("T25"));
            saved.Delete();
            // Delete removes the row itself, which leaves the group empty.
            Assert.Equal(0, TestDb.Count("SELECT COUNT(*) FROM dp WHERE dp_gubun = 'T25'"));
        }

        [Fact]
        public void DoctorAndCodeCombosListEachEntryOnce()
        {
            Exec("DELETE FROM doctor WHERE doctor_code LIKE 'T21%'");
            Exec("DELETE FROM baselist WHERE bl_gubun IN ('t21_cb', 't21_none')");
            Exec("DELETE FROM bsbase WHERE bsb_station = 'T21'");
            try
            {
                // a doctor re-registered without closing the first registration: both rows are valid on the date
                Exec(@"INSERT INTO doctor (doctor_code, doctor_ymd, doctor_jungji, doctor_myung, doctor_kwamok, doctor_saup)
                       VALUES ('T211', '20200101', '', '옛방', '01', 'T21'), ('T211', '20230101', '', '새방', '01', 'T21'), ('T212', '20200101', '', '한방', '81', 'T21')");
                // B is inserted before A, yet the combo below ends up with A's row selected.
                Exec("INSERT INTO baselist (bl_gubun, bl_code, bl_myung) VALUES ('t21_cb', 'B', '둘'), ('t21_cb', 'A', '하나')");
                // One station row has a name and no ward, and one ward row belongs to that
                // station.
                Exec("INSERT INTO bsbase (bsb_index, bsb_station, bsb_stationname, bsb_ward, bsb_wardname) VALUES ('1', 'T21', '본관', '', ''), ('2', 'T21', '', 'T21W', '1병동')");

                // The combos are placed on a Form and created, so that they have handles and the
                // binding context that data-bound items need.
                using (var form = new Form())
                {
                    var cmb1 = new ComboBoxEx();
                    var cmb2 = new ComboBoxEx();
                    var cmb3 = new ComboBoxEx();
                    var cmb4 = new ComboBoxEx();
                    var dong = new ComboBoxEx();
                    form.Controls.AddRange(new Control[] { cmb1, cmb2, cmb3, cmb4, dong });
                    form.CreateControl();

                    // With one open registration replaced by a newer one, only the newer room is
                    // listed. The department 81 doctor T212 is left out.
                    modCommon.jinchalComboSet1("20240101", cmb1, true);
                    // GetItemText gives the shown text whether the items are plain objects or
                    // bound rows.
                    var texts = cmb1.Items.Cast<object>().Select(cmb1.GetItemText).ToList();
                    Assert.Contains("T211 새방", texts);
                    Assert.DoesNotContain("T211 옛방", texts);
                    Assert.DoesNotContain(texts, t => t.StartsWith("T212"));
                    // jinchalComboSet1 adds the "all" entry last, while jinchalComboSet below puts
                    // it first.
                    Assert.Equal("00 전  체", texts.Last());

                    // With the extra true argument, only T212 (department 81) appears among the
                    // T21 doctors.
                    modCommon.jinchalComboSet("20240101", cmb2, true, true);
                    texts = cmb2.Items.Cast<object>().Select(i => i.ToString()).ToList();
                    Assert.Equal("00 전  체", texts[0]);
                    Assert.Equal(new[] { "T212 한방" }, texts.Where(t => t.StartsWith("T21")));
                    // ComboSaupSet3 fills the combo with DataRowView items, and their display text
                    // is in the saup column.
                    modCommon.ComboSaupSet3(cmb4, true, true);
                    Assert.Equal("00 전  체", ((System.Data.DataRowView)cmb4.Items[0])["saup"]);
                    Assert.Contains(cmb4.Items.Cast<System.Data.DataRowView>(), r => (string)r["saup"] == "T21 사업자");
                    // ComboBsbase reuses cmb4 and fills it with station code and name pairs.
                    modCommon.ComboBsbase(cmb4, true);
                    Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("T21", "본관"), cmb4.Items.Cast<object>());

                    // T211 appears exactly once, even though both of its registrations are open on
                    // the date.
                    modCommon.ComboSet_Doctor(cmb3, "20240101", false, true);
                    Assert.Single(cmb3.Items.Cast<object>(), i => i.ToString() == "T211 새방");
                    Assert.Contains(cmb3.Items.Cast<object>(), i => i.ToString() == "T212 한방");
                    modCommon.ComboSet_Saup(cmb3, "20240101", true);
                    Assert.Contains(cmb3.Items.Cast<object>(), i => i.ToString() == "T21 사업자");

                    // ComboBaseListSet fills the combo from baselist and leaves a row selected.
                    modCommon.ComboBaseListSet("t21_cb", cmb4);
                    Assert.Equal("하나", ((System.Data.DataRowView)cmb4.SelectedItem)["bl_myung"]);
                    var empty = new ComboBoxEx();
                    form.Controls.Add(empty);
                    modCommon.ComboBaseListSet("t21_none", empty);   // a code group with no rows leaves the combo empty
                    // -1 means that no item is selected.
                    Assert.Equal(-1, empty.SelectedIndex);

                    // Only the ward row is listed after the "all" entry. The station row with a
                    // blank ward is left out.
                    modCommon.ComboSet_Dong(dong, "T21", true);
                    Assert.Equal(new[] { "00 전체", "T21W 1병동" }, dong.Items.Cast<object>().Select(i => i.ToString()));
                    // The refill uses key/value pairs, and the ward code is the key of the item at
                    // index 1.
                    modCommon.ComboBsbase_sub(dong, "T21");
                    Assert.Equal("T21W", ((System.Collections.Generic.KeyValuePair<string, string>)dong.Items[1]).Key);
                }
            }
            finally
            {
                // Cleanup sits in finally, so the doctor, baselist and bsbase rows are removed
                // even when an assert fails.
                Exec("DELETE FROM doctor WHERE doctor_code LIKE 'T21%'");
                Exec("DELETE FROM baselist WHERE bl_gubun IN ('t21_cb', 't21_none')");
                Exec("DELETE FROM bsbase WHERE bsb_station = 'T21'");
            }
        }
    }
}
