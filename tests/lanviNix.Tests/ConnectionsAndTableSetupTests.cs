/*
 * Checks the program's infrastructure against the database server. It covers per-call and shared
 * connections, the readonly log and engine changes, routine and trigger creation, table creation
 * from templates, local preference storage, error and audit logs, patient-change logs, grants and
 * small helper utilities. Fixtures go through TestDb's Sql and One helpers, which are imported
 * statically. Most fixtures sit in cs2002, and log tables sit in cs2002log. Rows carry t16 or
 * 16-prefixed markers and are deleted before and after use.
 */
using System;
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Connections, schema routines, table setup, local settings and the error log.</summary>
    [Collection("Program")]
    public class ConnectionsAndTableSetupTests
    {
        [Fact]
        public void PerCallConnectionsReachTheHospitalServerFromTheClientSettings()
        {
            // The accessor is created for the hospital-server connection type and the cs2002
            // database.
            var dp = DapperAccessor.Create(ConnectionType.HospServer, "cs2002");
            dp.DpExecute("DELETE FROM loginlog WHERE ll_user = 't16_dp'");
            // For this insert DpExecute returns a positive value, and the next line uses it as the
            // row's ll_auto key.
            int auto = dp.DpExecute("INSERT INTO loginlog (ll_user, ll_program) VALUES (@u, 'p')", new { u = "t16_dp" });
            Assert.True(auto > 0);
            Assert.Equal("t16_dp", dp.DpQueryFirst<string>("SELECT ll_user FROM loginlog WHERE ll_auto = @auto", new { auto }));
            // DpQuerySingle gives null when no row matches, instead of throwing.
            Assert.Null(dp.DpQuerySingle<string>("SELECT ll_user FROM loginlog WHERE ll_auto = -1"));
            // SetDbName switches the database, and SELECT DATABASE() confirms it. The database is
            // switched back before the cleanup, because loginlog is in cs2002.
            dp.SetDbName("cs2002log");
            Assert.Equal("cs2002log", dp.DpExecuteScalar<string>("SELECT DATABASE()"));
            dp.SetDbName("cs2002");
            dp.DpExecute("DELETE FROM loginlog WHERE ll_user = 't16_dp'");

            Sql("DELETE FROM baselist WHERE bl_gubun = 't16_blob'");
            // The byte array is bound to ?1, and the next lines read the same three bytes back.
            modCommon.Execute("INSERT INTO baselist (bl_gubun, bl_code, bl_blob) VALUES ('t16_blob', 'a', ?1)", "cs2002", new byte[] { 1, 2, 3 });
            var row = modCommon.GetDataTable("SELECT bl_blob FROM baselist WHERE bl_gubun = 't16_blob'", "cs2002").Rows[0];
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])row[0]);
            Sql("DELETE FROM baselist WHERE bl_gubun = 't16_blob'");
        }

        [Fact]
        public void ReadonlyLogAndEngineChangeWorkPerTable()
        {
            Sql("DELETE FROM readonlylog WHERE table_name LIKE 't16%'");
            Assert.False(ReadonlyRepository.Exists("cs2002", "t16_ro"));
            // Replace is called twice in a row to show that repeating it for the same table does
            // not fail.
            ReadonlyRepository.Replace("cs2002", "t16_ro");
            ReadonlyRepository.Replace("cs2002", "t16_ro");
            Assert.True(ReadonlyRepository.Exists("cs2002", "t16_ro"));
            Assert.True(ReadonlyRepository.ExistsWithinLastHours("cs2002", "t16_ro"));
            // The row is backdated 7 hours. The default window no longer finds it, but a window of
            // "8" hours does.
            Sql("UPDATE readonlylog SET updated_at = NOW() - INTERVAL 7 HOUR WHERE table_name = 't16_ro'");
            Assert.False(ReadonlyRepository.ExistsWithinLastHours("cs2002", "t16_ro"));
            Assert.True(ReadonlyRepository.ExistsWithinLastHours("cs2002", "t16_ro", "8"));
            // GetTableschema gives the database that holds the table wj.
            Assert.Equal("cs2002", ReadonlyRepository.GetTableschema("wj"));
            Sql("DELETE FROM readonlylog WHERE table_name LIKE 't16%'");

            Sql("DROP TABLE IF EXISTS t16_engine");
            // The table starts on the Aria engine, so the change below to another engine can be
            // observed.
            Sql("CREATE TABLE t16_engine (id INT) ENGINE=Aria");
            ReadonlyRepository.DatabasesByAlterTable("cs2002", "t16_engine");   // DBEtc 4: compressed InnoDB
            // Engine and row format are joined into one string, so both are checked together.
            Assert.Equal("InnoDB Compressed", One("SELECT CONCAT(engine, ' ', row_format) FROM information_schema.tables WHERE table_schema = 'cs2002' AND table_name = 't16_engine'"));
            Sql("DROP TABLE IF EXISTS t16_engine");
        }

        [Fact]
        public void SchemaListsGiveRoutinesTriggersAndViews()
        {
            // CreateAll installs the routines and triggers that the lists below look for.
            new PLManager().CreateAll();
            var repo = new MySqlRepository();
            Assert.Contains("usf_bsh_conv", repo.GetFunctionNames("cs2002"));
            Assert.Contains("usp_bh_latest_ins_del", repo.GetProcedureNames("cs2002"));
            // A procedure does not show up among the functions, so each list is limited to one
            // routine type.
            Assert.DoesNotContain("usp_bh_latest_ins_del", repo.GetFunctionNames("cs2002"));
            Assert.Contains("tra_bh_ins_to_bh_latest", repo.GetTriggerNames("cs2002"));
            Sql("CREATE OR REPLACE VIEW t16_view AS SELECT 1 AS a");
            Assert.Contains("t16_view", InformationSchemaRepository.GetTables("cs2002"));
            // The result contains the view but not the base table wj.
            Assert.DoesNotContain("wj", InformationSchemaRepository.GetTables("cs2002"));
            Sql("DROP VIEW IF EXISTS t16_view");
        }

        [Fact]
        public void LatestInsuranceRowIsKeptOnePerChart()
        {
            // Once the bh_latest mechanism is installed, the inserts below keep one bh_latest row
            // per chart.
            new PLManager().CreateBhLatest();
            Sql("DELETE FROM bh WHERE bh_chart = '16000001'");
            Sql("INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung) VALUES ('16000001', '20240101', '1')");
            Sql("INSERT INTO bh (bh_chart, bh_chymd, bh_yuhyung) VALUES ('16000001', '20240301', '2')");
            var latest = modCommon.My_SELECT(modCommon.myCon, "SELECT bh_auto FROM bh_latest WHERE bh_chart = '16000001'", "cs2002");
            Assert.Single(latest.Rows);
            // The later bh_chymd row is the one kept as latest.
            Assert.Equal(One("SELECT bh_auto FROM bh WHERE bh_chart = '16000001' AND bh_chymd = '20240301'").ToString(), latest.Rows[0][0].ToString());
            Sql("DELETE FROM bh WHERE bh_chart = '16000002'");
            Sql("UPDATE bh SET bh_chart = '16000002' WHERE bh_chart = '16000001' AND bh_chymd = '20240301'");   // a row moved to another chart
            // The moved row becomes the latest entry of its new chart.
            Assert.NotNull(One("SELECT bh_auto FROM bh_latest WHERE bh_chart = '16000002'"));
            Sql("DELETE FROM bh WHERE bh_chart IN ('16000001', '16000002')");
            // Deleting every bh row of a chart removes that chart's bh_latest row as well.
            Assert.Null(One("SELECT bh_auto FROM bh_latest WHERE bh_chart = '16000001'"));
        }

        [Fact]
        public void TablesAreMadeLikeTheirLongestPrefixAndExistingOnesAreLeftAlone()
        {
            Sql("DROP TABLE IF EXISTS sn2099");
            Sql("DROP TABLE IF EXISTS gd0199");
            Sql("DELETE FROM kt WHERE kt_code = '16K1'");
            Sql("INSERT INTO kt (kt_code, kt_myung) VALUES ('16K1', '유지')");
            // kt already exists and has a row in it. t16_none has no matching template.
            modCommon.TableCreate(modCommon.myCon, "", "cs2002", new[] { "sn2099", "gd0199", "kt", "t16_none" });
            // sn2099 gets the same column count as sn, and gd0199 the same as gd01.
            Assert.Equal(One("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'cs2002' AND table_name = 'sn'"),
                One("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'cs2002' AND table_name = 'sn2099'"));
            Assert.Equal(One("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'cs2002' AND table_name = 'gd01'"),
                One("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'cs2002' AND table_name = 'gd0199'"));
            // The existing kt table and its row are left as they were.
            Assert.Equal("유지", One("SELECT kt_myung FROM kt WHERE kt_code = '16K1'"));
            Assert.False(modCommon.TableExists("cs2002", "t16_none"));
            Sql("DROP TABLE IF EXISTS sn2099");
            Sql("DROP TABLE IF EXISTS gd0199");
            Sql("DELETE FROM kt WHERE kt_code = '16K1'");
        }

        [Fact]
        public void MainTableCreationRunsThroughAndSeedsItsCodes()
        {
            int yy = DateTime.Today.Year;
            // Running the main creation twice shows that a repeat runs through without failing.
            CreateTableUtils.AddTableCreateMain();
            CreateTableUtils.AddTableCreateMain();
            Assert.True(modCommon.TableExists("cs2002", $"sn{yy}"));
            Assert.True(modCommon.TableExists("cs2002log", "memberlog"));
            Assert.True(modCommon.TableExists("emr", "tablet_call"));
            Assert.Equal("용도", modCommon.ktMyungSeek("4200"));
            // Group 11 still holds 6 rows after two runs, so the seeding does not add them twice.
            Assert.Equal(6, Convert.ToInt32(One("SELECT COUNT(*) FROM baselist WHERE bl_gubun = '11'")));
        }

        [Fact]
        public void PreferencesAreKeptInTheLocalSettingsFile()
        {
            SettingsBool.스캔폴더사용 = true;
            Assert.True(SettingsBool.스캔폴더사용);
            SettingsBool.스캔폴더사용 = false;
            Assert.False(SettingsBool.스캔폴더사용);
            // Assigning 1 reads back as -1, and the test pins that mapping.
            SettingsBool.병동_추가처방당일만표시 = 1;
            Assert.Equal(-1, SettingsBool.병동_추가처방당일만표시);
            SettingsInt.KardexFontSize = 11;
            Assert.Equal(11, SettingsInt.KardexFontSize);
            SettingsIntPtr.CallManagementWindowHandle = new IntPtr(0x1234);
            Assert.Equal(new IntPtr(0x1234), SettingsIntPtr.CallManagementWindowHandle);
            // A backslash and an apostrophe survive the round trip through the settings file.
            SettingsText.스캔폴더 = "C:\\스캔's";
            Assert.Equal("C:\\스캔's", SettingsText.스캔폴더);
            var ping = new DateTime(2024, 3, 1, 14, 5, 6);
            // A DateTime with seconds reads back equal to what was stored.
            SettingsText.SocketDaemonPingDate = ping;
            Assert.Equal(ping, SettingsText.SocketDaemonPingDate);
            SettingsBytes.Hira공인인증이미지 = new byte[] { 9, 8, 7 };
            Assert.Equal(new byte[] { 9, 8, 7 }, SettingsBytes.Hira공인인증이미지);
            SettingsStrings.SetValue("t16_list", new[] { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, SettingsStrings.GetValue("t16_list"));
            // A missing key gives null for a string array but an empty string for text.
            Assert.Null(SettingsStrings.GetValue("t16_none"));
            Assert.Equal("", SettingsText.GetValue("t16_none"));
        }

        [Fact]
        public void ErrorLogAppendsALineToTheDaysFile()
        {
            // The error log goes under the startup path, in Log, then the year, then the day, and
            // the file is named after the first argument.
            string file = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Log", DateTime.Now.ToString("yyyy"), DateTime.Now.ToString("yyyyMMdd"), "t16log.txt");
            // The file is deleted first, so the line count below covers only these two calls.
            if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
            modCommon.ErrLog("t16log", "작업", "메시지", false);
            modCommon.ErrLog("t16log", "작업", "둘째", false);
            var lines = System.IO.File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            // Fields are tab-separated, and the last two are the task and the message.
            Assert.EndsWith("\t작업\t둘째", lines[1]);
        }

        [Fact]
        public void BaselistSaveCarriesTheSignedInUserIntoRowAndLog()
        {
            // _mUsrR is static. It is swapped for a test user and restored in finally.
            var saved = clsBaseList._mUsrR;
            try
            {
                clsBaseList._mUsrR = new cspVarSetup.clsVarSetup.userRecord { ID = "t16_user", Name = "홍길동" };
                Sql("DELETE FROM baselist WHERE bl_gubun = 't16_bl'");
                Sql("DELETE FROM baselistlog WHERE bl_gubun = 't16_bl'", "cs2002log");
                // The log letters sorted give AADDU. Inserting A logs A, the unchanged repeat logs
                // nothing, the rename logs U, deleting A logs D, inserting B logs A, and the group
                // delete logs D for B.
                clsBaseList.Replace("t16_bl", "A", "이름", "e1");
                clsBaseList.Replace("t16_bl", "A", "이름", "e1");
                clsBaseList.Replace("t16_bl", "A", "이름2", "e1");
                clsBaseList.Delete("t16_bl", "A");
                clsBaseList.Replace("t16_bl", "B", "b");
                clsBaseList.Delete("t16_bl");   // the whole group's delete logs each row
                // The row's bl_user carries the signed-in user's ID.
                Assert.Equal("t16_user", One("SELECT bl_user FROM cs2002log.baselistlog WHERE bl_gubun = 't16_bl' AND bl_loggubun = 'U'"));
                var logs = modCommon.My_SELECT(modCommon.myCon, "SELECT bl_loggubun, bl_loguser, bl_logtext FROM baselistlog WHERE bl_gubun = 't16_bl'", "cs2002log");
                Assert.Equal("AADDU", string.Concat(logs.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).OrderBy(g => g)));   // the unchanged re-save is not logged
                Assert.All(logs.Rows.Cast<System.Data.DataRow>(), r => Assert.Equal("t16_user", r[1]));
                Assert.All(logs.Rows.Cast<System.Data.DataRow>(), r => Assert.Equal("A", r[2]));
                Sql("DELETE FROM baselistlog WHERE bl_gubun = 't16_bl'", "cs2002log");
            }
            finally { clsBaseList._mUsrR = saved; }
        }

        [Fact]
        public void ProgramLogRowsPileUpWithTheServerTime()
        {
            Sql("DELETE FROM programlog WHERE pl_user = 't16_user'", "cs2002log");
            // The apostrophe in the reason is stored intact.
            programLoadProcedure.programLogTableInsert("L", "t16_user", "홍길동", "t16prog", "sub", "16000001", "이유's", "", "", "", "", "", "");
            programLoadProcedure.programLogTableInsert("L", "t16_user", "홍길동", "t16prog", "sub", "16000001", "", "", "", "", "", "", "");
            var rows = modCommon.My_SELECT(modCommon.myCon, "SELECT pl_reason, pl_date, pl_computer FROM programlog WHERE pl_user = 't16_user' ORDER BY pl_auto", "cs2002log");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("이유's", rows.Rows[0][0]);
            // pl_date is filled in as a 14-character string.
            Assert.Equal(14, rows.Rows[0][1].ToString().Length);
            Sql("DELETE FROM programlog WHERE pl_user = 't16_user'", "cs2002log");
        }

        [Fact]
        public void PatientChangesAreLoggedAndReadBackFromTheLog()
        {
            Sql("DELETE FROM wj WHERE wj_chart = '16000002'");
            Sql("DELETE FROM wjlog WHERE wj_chart = '16000002'");
            Sql("INSERT INTO wj (wj_chart, wj_suname, wj_chamgo, wj_sex, wj_birthday, wj_jinchal) VALUES ('16000002', '환자', '첫 메모', 'F', '19900101', '1601')");
            // SaveLog copies the wj row that matches the clause into wjlog, together with the user
            // and program IDs.
            WjData.SaveLog(SaveLogKind.Update, "t16_user", "t16prog", " AND wj_chart = '16000002'");
            var log = clsWj.GetData_Log("16000002", "wj_chart", "wj_suname");
            Assert.Equal("환자", log.suName);
            // With the last argument true, the model reads from the log. There username holds the
            // user ID and rtf the program ID.
            var logRow = WjData.GetModel("16000002", "wj_username, wj_rtf", null, true);
            long logAuto = Convert.ToInt64(One("SELECT MAX(wj_logauto) FROM wjlog WHERE wj_chart = '16000002'"));
            Assert.Equal("t16_user", logRow.username);
            Assert.Equal("t16prog", logRow.rtf);
            Assert.Equal(1, clsWj.CheckChamgoChanged("16000002", logAuto - 1, "첫 메모\r\n"));
            Assert.Equal(1, clsWj.CheckChamgoChanged("16000002", 0, "다른 메모"));

            var info = clsWj.GetChartInfoModel("16000002", "20240101");
            // With birth year 1990, reference year 2024 and the birthday falling on the reference
            // date, the age is 34.
            Assert.Equal("34", info.age);
            Assert.Equal("2", info.weibgu);
            Assert.Equal("1601", info.jinchal);
            Assert.Equal("01", info.saup);
            Sql("DELETE FROM wj WHERE wj_chart = '16000002'");
            Sql("DELETE FROM wjlog WHERE wj_chart = '16000002'");
        }

        [Fact]
        public void ReferenceComboListsTheCodeWithoutItsGroupPrefix()
        {
            // The underscore in LIKE matches any group letter, so both the a and j rows are
            // removed.
            Sql("DELETE FROM br WHERE br_code LIKE '07_16%'");
            // The rows are an a-group row with a padded name, a j-group row, and an a-group row
            // whose br_mcode is '1'.
            Sql("INSERT INTO br (br_code, br_myung, br_mcode) VALUES ('07a1601', ' 명세 ', ''), ('07j1601', '진료', ''), ('07a1602', '안씀', '1')");
            using (var cmb = new DevExpress.XtraEditors.ComboBoxEdit())
            {
                ComboEditItemsAddExtensions.AddItemsOfMyungse(cmb, true);
                var texts = cmb.Items.Cast<object>().Select(i => i.ToString()).ToList();
                // 07a1601 is listed as "a1601" followed by the trimmed name, with the 07 prefix
                // dropped.
                Assert.Contains("a1601 명세", texts);
                // The j-group row and the row with br_mcode '1' are left out.
                Assert.DoesNotContain(texts, t => t.Contains("1602") || t.Contains("j1601"));
            }
            // GetJinryoTuples gives the j-group code and name, also without the 07 prefix.
            Assert.Contains(("j1601", "진료"), BrRepository.GetJinryoTuples());
            Sql("DELETE FROM br WHERE br_code LIKE '07_16%'");
        }
        [Fact]
        public void GrantGivesAnAccountItsRightsOnATable()
        {
            try
            {
                // The password contains a quote, so quoting is exercised together with the grant.
                CsGrant.SetGrant("SELECT, INSERT", "cs2002", "kt", "t16_grant", "p'w");
                var grants = string.Join(" ", modCommon.My_SELECT(modCommon.myCon, "SHOW GRANTS FOR 't16_grant'@'%'", "cs2002").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
                Assert.Contains("GRANT SELECT, INSERT ON `cs2002`.`kt`", grants);
            }
            finally { Sql("DROP USER IF EXISTS 't16_grant'@'%'"); }
        }

        [Fact]
        public void GuardianStaffAndPasswordLogListsReadTheirRows()
        {
            Sql("DELETE FROM bohojalist WHERE bo_chart = '16000003'");
            Sql("INSERT INTO bohojalist (bo_chart, bo_name) VALUES ('16000003', '보호자')");
            Assert.Equal("보호자", BohojaListData.GetModel("*", " AND bo_chart = '16000003'").name);
            // A chart with no row gives a null name.
            Assert.Null(BohojaListData.GetModel("*", " AND bo_chart = '16999999'").name);
            Sql("DELETE FROM bohojalist WHERE bo_chart = '16000003'");

            Sql("DELETE FROM employee WHERE emp_userid = 't16_emp'");
            Sql("INSERT INTO employee (emp_userid, emp_name) VALUES ('t16_emp', '직원')");
            Assert.Equal("직원", EmployeeData.GetModel("*", " AND emp_userid = 't16_emp'").name);
            Sql("DELETE FROM employee WHERE emp_userid = 't16_emp'");

            Sql("DELETE FROM memberlog WHERE user_id = 't16_pw'", "cs2002log");
            Sql("INSERT INTO memberlog (user_id, user_name, user_logtext) VALUES ('t16_pw', '변경', 'chg_pw'), ('t16_pw', '초기화', 'init_pw'), ('t16_pw', '기타', 'other')", "cs2002log");
            // Of the three memberlog rows, only the chg_pw and init_pw ones are counted, which
            // gives 2.
            Assert.Equal(2, MemberLogRepository.GetChangeAndInitLogs().Count(m => m.Id == "t16_pw"));
            Sql("DELETE FROM memberlog WHERE user_id = 't16_pw'", "cs2002log");
        }

        [Fact]
        public void DateRangesAndMappingHelpersGiveTheirValues()
        {
            // The week runs from Sunday to Saturday, so a Wednesday, the 6th, gives the 3rd to the
            // 9th.
            Assert.Equal((new DateTime(2024, 3, 3), new DateTime(2024, 3, 9)), DateUtils.RangeOfWeek(new DateTime(2024, 3, 6)));
            // Every month the range touches is included, so a range from January 31 to March 1
            // yields months 1, 2 and 3.
            Assert.Equal(new[] { 1, 2, 3 }, DateUtils.LoopMonthRange(new DateTime(2024, 1, 31), new DateTime(2024, 3, 1)).Select(d => d.Month));
            // The range is cut into 7-day chunks, and the last chunk is shortened to end on the
            // 10th.
            Assert.Equal(new[] { (1, 7), (8, 10) }, DateUtils.LoopDayRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 10), 7).Select(r => (r.Item1.Day, r.Item2.Day)));
            // A Sunday gets red.
            Assert.Equal(System.Drawing.Color.Red, DateUtils.GetDayColor(new DateTime(2024, 3, 3)));
            var dest = AutoMapperConfig.MapSingle<Pair, Pair>(new Pair { Code = "A", Count = 2 });
            Assert.Equal("A", dest.Code);
            var into = new Pair();
            AutoMapperUtils.Map(new Pair { Code = "B", Count = 3 }, into);
            Assert.Equal(3, into.Count);
            // The struct's public fields become columns, and each element becomes one row.
            var table = CsConvert.StructToDataTable(new[] { new PairStruct { Code = "C", Count = 4 } });
            Assert.Equal(4, table.Rows[0]["Count"]);
        }

        /// <summary>
        /// Pair exposes properties for the mapping helpers, while PairStruct exposes public fields
        /// for StructToDataTable.
        /// </summary>
        public class Pair { public string Code { get; set; } public int Count { get; set; } }
        public struct PairStruct { public string Code; public int Count; }
    }
}
