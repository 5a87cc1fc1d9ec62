/*
 * Exercises shared look-up helpers in modCommon and several repositories and finders. It covers
 * byte-length text cutting, RTF trimming, resident-number checks with age and sex, and name,
 * address, doctor, staff, permission, bed, visit and drug-rule look-ups. Most database tests
 * delete their rows, insert a small fixture under prefix 11, assert, and delete again. The static
 * Sql and Count helpers come from TestDb.
 */
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Look-ups: text, patients, doctors, code masters.</summary>
    [Collection("Program")]
    public class LookupTests
    {
        [Fact]
        public void TextHelpersCutByBytesAndDropTheLastRtfBreak()
        {
            // The expected results imply two bytes per Hangul character: four bytes hold exactly
            // "가나". At three bytes, on the next line, the cut falls inside "나", which is kept.
            Assert.Equal("가나", modCommon.GetWordByByte("가나", 4));
            Assert.Equal("가나", modCommon.GetWordByByte("가나다", 3));   // a cut inside a Hangul character takes it whole
            Assert.Equal("ab", modCommon.GetWordByByte("abc", 2));
            // Only a trailing \par plus line break before the closing brace is removed. The next
            // two lines show that text without one comes back unchanged.
            Assert.Equal(@"{\rtf1 a\par b}", CsString.GetRTF_RemoveLastVbCrLf("{\\rtf1 a\\par b\\par" + System.Environment.NewLine + "}"));
            Assert.Equal(@"{\rtf1 a}", CsString.GetRTF_RemoveLastVbCrLf(@"{\rtf1 a}"));
            Assert.Equal(@"{\rtf1 a}", CsString.GetRTFwithColor_RemoveLastVbCrLf(@"{\rtf1 a}"));
            using (var rtb = new System.Windows.Forms.RichTextBox { Text = "ab" })
                Assert.True(modCommon.RichTextReturn(rtb));
        }

        [Fact]
        public void ResidentNumbersAreCheckedAndGiveAgeAndSex()
        {
            // The dash form is accepted; the same digits without a dash are used below.
            Assert.True(modCommon.isJuminValidate("850720-1234564"));
            Assert.False(modCommon.isJuminValidate("8507201234565"));   // check digit
            Assert.False(modCommon.isJuminValidate("8502291234560"));   // 29 February 1985
            Assert.False(modCommon.isJuminValidate("8500201234566"));   // month 00
            // Eleven digits are rejected.
            Assert.False(modCommon.isJuminValidate("85072012345"));
            // NaiGaesan returns three-digit years, a space, then two-digit months.
            Assert.Equal("038 08", modCommon.NaiGaesan("20240315", "8507201234564"));
            Assert.Equal("M", modCommon.sexSeek("8507201234564"));
            // AgeCalculate2 takes an eight-digit birth date and returns whole years. 2024 - 1985 =
            // 39, less one because 15 March comes before the 20 July birthday, gives 38.
            Assert.Equal(38, modCommon.AgeCalculate2("20240315", "19850720"));
            // The day before the birthday, in the birth month: 11 months.
            string sex = "";
            // All three age routines must agree on this case. NaiGaesan2 also fills a sex value
            // through ref, which is not checked here.
            Assert.Equal(new[] { "038 11", "038 11", "038 11" }, new[] { modCommon.NaiGaesan("20240719", "8507201234564"), modCommon.NaiGaesan2("20240719", "8507201234564", ref sex), modCommon.AgeCalculate("20240719", "19850720") });
        }

        [Fact]
        public void PatientAddressLookupGivesPostcodeAndBunji()
        {
            Sql("DELETE FROM wj WHERE wj_chart IN ('11000001')");
            // The postcode and the wj_etc13 list are padded, and the list has a blank item. The
            // asserts below therefore check trimming and that blank entries are dropped.
            Sql("INSERT INTO wj (wj_chart, wj_suname, wj_post, wj_juso, wj_bunji, wj_etc13) VALUES ('11000001', '환자', ' 12345 ', '서울시 중구', '101동 1호', 'A, ,B ')");
            string chart = "11000001", bunji = "x";
            // The postcode is returned trimmed, and the bunji comes back through the ref argument.
            Assert.Equal("12345", modCommon.injukPostSeek(modCommon.myCon, ref chart, ref bunji));
            Assert.Equal("101동 1호", bunji);
            Assert.Equal(new[] { "A", "B" }, modCommon.GetList_WjBunryu("11000001"));
            // An unknown chart gives an empty list rather than null.
            Assert.Empty(modCommon.GetList_WjBunryu("11999999"));
            chart = "11999999";
            Assert.Equal("", modCommon.injukPostSeek(modCommon.myCon, ref chart, ref bunji));
            // For an unknown chart, bunji is reset to "" rather than keeping the previous "101동
            // 1호".
            Assert.Equal("", bunji);
            Sql("DELETE FROM wj WHERE wj_chart IN ('11000001')");
        }

        [Fact]
        public void DoctorChecksFollowTheRegistrationPeriod()
        {
            Sql("DELETE FROM doctor WHERE doctor_code LIKE '11%'");
            // The doctor is valid from doctor_ymd 20200101 to doctor_jungji 20201231; the checks
            // below use one date inside and one after.
            Sql(@"INSERT INTO doctor (doctor_code, doctor_ymd, doctor_jungji, doctor_myung, doctor_saup, doctor_jinryogye, doctor_kwamok)
                   VALUES ('1101', '20200101', '20201231', '김의사', '01', '1', '01')");
            string name = "";
            Assert.Equal("01", modCommon.KwamokSeek(modCommon.myCon, "1101", "20200601", ref name));
            Assert.Equal("김의사", name);
            // On success the result is "Y" followed by saup "01", jinryogye "1", kwamok "01" and
            // the name.
            Assert.Equal("Y01011김의사", modCommon.JinchalCheck("1101", "20200601"));
            Assert.StartsWith("N ", modCommon.JinchalCheck("1101", "20210101"));
            // Outside the period KwamokSeek returns "" and also clears the name passed by ref.
            Assert.Equal("", modCommon.KwamokSeek(modCommon.myCon, "1101", "20210101", ref name));
            Assert.Equal("", name);
            string kind = "", meonheo = "";
            // Code 1199 has no row at all and is rejected the same way as an expired doctor.
            Assert.StartsWith("N ", modCommon.JinchalCheck2("1199", "20200601", ref kind, ref meonheo));

            // Find is cleared before and after, so entries left by other tests cannot answer here
            // and this fixture does not carry over.
            DoctorData.Find.Clear();
            Assert.Equal("김의사", DoctorData.Find.GetModel("1101", "20200601").myung);
            // Past the end date, a model with a null code comes back, not null itself.
            Assert.Null(DoctorData.Find.GetModel("1101", "20210101").code);   // past doctor_jungji
            DoctorData.Find.Clear();
            Sql("DELETE FROM doctor WHERE doctor_code LIKE '11%'");
        }

        [Fact]
        public void ResidentNumberColumnIsEncryptedInTheDatabase()
        {
            // Setup237 is shared static state, so it is saved here and restored in the finally
            // block.
            string saved = modCommon.WSREC.Setup237;
            try
            {
                // With "Y", Encryptsql produces an expression whose stored value differs from the
                // plain number, and wjJuminSeek reads it back decrypted.
                modCommon.WSREC.Setup237 = "Y";
                Sql("DELETE FROM wj WHERE wj_chart = '11000006'");
                Sql($"INSERT INTO wj (wj_chart, wj_jumin) VALUES ('11000006', {modCommon.Encryptsql("8507201234564")})");
                Assert.NotEqual("8507201234564", modCommon.My_SELECT(modCommon.myCon, "SELECT wj_jumin FROM wj WHERE wj_chart = '11000006'", "cs2002").Rows[0][0]);
                Assert.Equal("8507201234564", modCommon.wjJuminSeek("11000006"));
                modCommon.WSREC.Setup237 = "";
                // With the setting empty, Encryptsql only quotes the value and backslash-escapes
                // the quote. Decryptsql gives the bare column with its alias.
                Assert.Equal(@"'85\'07'", modCommon.Encryptsql("85'07"));
                Assert.Equal("wj_jumin AS j ", modCommon.Decryptsql("wj_jumin", "j"));
            }
            finally
            {
                modCommon.WSREC.Setup237 = saved;
                Sql("DELETE FROM wj WHERE wj_chart = '11000006'");
            }
        }

        [Fact]
        public void CodeNamesComeFromTheirMasters()
        {
            Sql("DELETE FROM kt WHERE kt_code IN ('16t1', '11T1')");
            Sql("DELETE FROM br WHERE br_code = '11T1'");
            Sql("DELETE FROM hbr WHERE br_code = '11T1'");
            Sql("DELETE FROM jh WHERE jh_saupkiho = '11000001'");
            Sql("DELETE FROM bsbase WHERE bsb_ward = '11W'");
            // Kwamok "t1" is expected to find the row keyed '16t1'. The name ' 코드명 ' is padded to
            // check trimming.
            Sql("INSERT INTO kt (kt_code, kt_myung) VALUES ('16t1', '내과'), ('11T1', ' 코드명 ')");
            Sql("INSERT INTO br (br_code, br_myung) VALUES ('11T1', '양방')");
            Sql("INSERT INTO hbr (br_code, br_myung) VALUES ('11T1', '한방')");
            Sql("INSERT INTO jh (jh_saupkiho, jh_hal, jh_saupmyung) VALUES ('11000001', 120, '사업장')");
            Sql("INSERT INTO bsbase (bsb_index, bsb_ward, bsb_wardname) VALUES ('2', '11W', '본관')");

            string kwamok = "t1", none = "t9", hal = "";
            Assert.Equal("내과", modCommon.KwamokNameSeek(modCommon.myCon, ref kwamok));
            // A missing kwamok code gives null, not "".
            Assert.Null(modCommon.KwamokNameSeek(modCommon.myCon, ref none));
            Assert.Equal("코드명", modCommon.ktMyungSeek("11T1"));
            Assert.Equal("양방", modCommon.brMyungSeek("11T1"));
            // The true argument switches the look-up from br to hbr, which holds a different name
            // under the same code.
            Assert.Equal("한방", modCommon.brMyungSeek("11T1", true));
            Assert.Equal("사업장", modCommon.SaupkihoNameSeek2(modCommon.myCon, "11000001", ref hal));
            Assert.Equal("0", hal);   // a rate over 100 is dropped
            // Both the index and the ward must match; ward 11X gives "".
            Assert.Equal("본관", modCommon.bsBaseNameSeek("2", "11W"));
            Assert.Equal("", modCommon.bsBaseNameSeek("2", "11X"));

            Sql("DELETE FROM kt WHERE kt_code IN ('16t1', '11T1')");
            Sql("DELETE FROM br WHERE br_code = '11T1'");
            Sql("DELETE FROM hbr WHERE br_code = '11T1'");
            Sql("DELETE FROM jh WHERE jh_saupkiho = '11000001'");
            Sql("DELETE FROM bsbase WHERE bsb_ward = '11W'");
        }

        [Fact]
        public void StaffAreFoundByRoleAndPermissionsFollowTheirFlags()
        {
            // In this LIKE pattern the backslash makes '_' literal, so only ids starting "t11_"
            // are touched.
            Sql("DELETE FROM member WHERE user_id LIKE 't11\\_%'");
            Sql("DELETE FROM authnew WHERE auth_user LIKE 't11\\_%'");
            Sql(@"INSERT INTO member (user_id, user_name, user_bu, user_jinchal, user_jungji, user_etc8) VALUES
                   ('t11_doc', ' 김의사 ', '06', '1101', '', ''), ('t11_old', '퇴직', '06', '1102', '20000101', 'x'),
                   ('t11_pt', '박치료', '20', '', '', '')");
            Sql(@"INSERT INTO authnew (auth_index, auth_user, auth_promyung, auth_auth, auth_select, auth_insert) VALUES
                   ('1', 't11_doc', 't11prog', '0', '1', '0'), ('1', 't11_pt', 't11prog', '1', '0', '0')");
            Assert.Equal("t11_doc", MemberRepository.GetDoctorMeditongId("1101", "20240101"));
            // t11_old differs in having user_jungji and user_etc8 set, and no id is returned for
            // its code.
            Assert.Equal("", MemberRepository.GetDoctorMeditongId("1102", "20240101"));
            // The stored name ' 김의사 ' comes back trimmed.
            Assert.Equal("김의사", MemberRepository.GetName("t11_doc"));
            Assert.Contains("박치료", MemberRepository.GetTooseukName());

            // Permissions are read per user and program name from authnew. t11_doc has auth_auth
            // '0' with select '1' and insert '0'.
            var doc = new AuthNewRepository(new cspVarSetup.clsVarSetup.userRecord { ID = "t11_doc" }, "t11prog");
            Assert.True(doc.IsPermission(AuthType.Select));
            Assert.False(doc.IsPermission(AuthType.Insert));
            // t11_pt has auth_auth '1' and no per-action flag set, yet Delete is granted.
            Assert.True(new AuthNewRepository(new cspVarSetup.clsVarSetup.userRecord { ID = "t11_pt" }, "t11prog").IsPermission(AuthType.Delete));
            // The same user under another program name has no row and gets no permission.
            Assert.False(new AuthNewRepository(new cspVarSetup.clsVarSetup.userRecord { ID = "t11_doc" }, "other").IsPermission(AuthType.Select));
            Sql("DELETE FROM member WHERE user_id LIKE 't11\\_%'");
            Sql("DELETE FROM authnew WHERE auth_user LIKE 't11\\_%'");
        }

        [Fact]
        public void BedHistoryIsLookedUpPerAdmission()
        {
            Sql("DELETE FROM bsh WHERE bsh_chart = '11000002'");
            // Two admissions for one chart, each with its own bed code.
            Sql(@"INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_bscode) VALUES
                   ('11000002', '20240101', '20240101', '0010101'), ('11000002', '20240201', '20240201', '0020202')");
            var find = new BshData.Find();
            find.SetCodeArray(new[] { "11000002" });
            find.SetData();
            // The middle date is the same in both calls, so the third argument, matching
            // bsh_ibymd, decides which row is returned.
            Assert.Equal("0010101", find.GetModel("11000002", "20240215", "20240101").bscode);
            Assert.Equal("0020202", find.GetModel("11000002", "20240215", "20240201").bscode);
            Sql("DELETE FROM bsh WHERE bsh_chart = '11000002'");
        }

        [Fact]
        public void VisitFinderLoadsTheChartsAskedFor()
        {
            Sql("DELETE FROM jd WHERE jd_chart = '11000003'");
            Sql("INSERT INTO jd (jd_chart, jd_ymd, jd_sayu) VALUES ('11000003', '20240301', '두통')");
            var find = new JdData.Find();
            find.SetCodeArray(new[] { "11000003" });
            find.SetData();
            // Single also checks that exactly one visit row is loaded for the chart.
            Assert.Equal("두통", find.GetList("jd_chart = '11000003'", "").Single().sayu);
            Sql("DELETE FROM jd WHERE jd_chart = '11000003'");
        }

        [Fact]
        public void DrugRuleKeepsItsUnitPriceThroughSave()
        {
            // Delete runs first, so a row left by an earlier run cannot be the one read back.
            DrRepository.Delete("11DR");
            DrRepository.save(new DrModel { Code = "11DR", Ymd = "20240101", Myung = "t11", Jumdanga = 12.5m, Ojumdanga = 3m });
            var dr = DrRepository.GetDr("11DR");
            // The fractional 12.5 must survive the save and read unchanged.
            Assert.Equal(12.5m, dr.Jumdanga);
            Assert.Equal(3m, dr.Ojumdanga);
            DrRepository.Delete("11DR");
        }

        [Fact]
        public void NameStickerPadsTheRoomNumber()
        {
            var parse = new CustomNamePrintParse(chart: "11000004", bsCode: "0010012");
            // From bsCode 0010012, format 1 keeps the room zero-padded as "0012". Format 2 writes
            // the ward and room as words without the padding.
            Assert.Equal("1/0012", parse.GetText("{병실:1}"));
            Assert.Equal("1병동 12호", parse.GetText("{병실:2}"));
        }
    }
}
