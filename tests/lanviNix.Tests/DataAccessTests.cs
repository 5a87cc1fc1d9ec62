/*
 * Runs xUnit facts against the live MySQL databases through the shared modCommon.myCon connection.
 * They cover table and column probes, installed routines and views, nested transactions, baselist
 * and setup values, secret settings, connection reopening, login and access logs, and change
 * detection between two watchers of one record. Most facts first delete rows under their own t11
 * or 11000xxx markers, so a rerun starts clean. Facts that change shared settings, such as
 * BaseListR.B2n.Use or the secret values, keep the old value and restore it in finally, because
 * other facts in the collection read the same statics.
 */
using System;
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Database access, schema checks, baselist settings, audit logs.</summary>
    [Collection("Program")]
    public class DataAccessTests
    {
        [Fact]
        public void ExistenceChecksGiveFalseWhenNoRowComesBack()
        {
            // wj and its wj_chart column are expected to exist. The t11 names match nothing, so
            // each probe must give false when no row comes back rather than throw.
            Assert.True(modCommon.TableExists("cs2002", "wj"));
            Assert.False(modCommon.TableExists("cs2002", "t11_no_table"));
            Assert.True(clsMysql.ColumnExists("cs2002", "wj", "wj_chart"));
            Assert.False(clsMysql.ColumnExists("cs2002", "wj", "wj_t11_none"));
            // The column exists but is asked for with type int(1), so a type that differs on its
            // own must also give false.
            Assert.False(clsMysql.ColumnTypeExists("cs2002", "wj", "wj_chart", "int(1)"));
            MySql.Data.MySqlClient.MySqlConnection con = modCommon.myCon;
            string dir = "cs2002", db = "cs2002", tb = "t11_no_table";
            bool create = false;
            // TableExist takes every argument by ref, so the names sit in locals. With create
            // false, the missing table must be reported as absent.
            Assert.False(modCommon.TableExist(ref con, ref dir, ref db, ref tb, ref create));
        }

        [Fact]
        public void RoutinesAreInstalledWithTheirVersionsKept()
        {
            new PLManager().CreateBsh();
            // fns maps each installed Function's name to the version recorded for it, so the two
            // asserts pin the installed versions.
            var fns = PLVersion.GetLookupOfKey()["Function"].ToDictionary(v => v.Name, v => v.Version);
            Assert.Equal(2, fns["usf_bsh_latestdata"]);
            Assert.Equal(1, fns["usf_bsh_conv"]);
            Sql("DELETE FROM bsh WHERE bsh_chart = '11000005'");
            // The row is dated 20240105 and the lookup below asks as of 20240110, so
            // usf_bsh_latestdata should return it and usf_bsh_conv should pull bscode 0030303 back
            // out.
            Sql("INSERT INTO bsh (bsh_chart, bsh_ibymd, bsh_ymd, bsh_bscode, bsh_jinchal) VALUES ('11000005', '20240101', '20240105', '0030303', '1101')");
            Assert.Equal("0030303", modCommon.DpQueryFirst<string>(modCommon.myCon,
                "SELECT usf_bsh_conv('bscode', usf_bsh_latestdata('11000005', '20240110', ''))"));
            Sql("DELETE FROM bsh WHERE bsh_chart = '11000005'");
        }

        [Fact]
        public void ViewsDroppedWhileTheLinkIsOffAreMadeAgainWhenItIsOn()
        {
            var saved = modCommon.BaseListR.B2n.Use;
            try
            {
                // Creating views with the link off first clears any B2N views, so the pass with it
                // on shows they are rebuilt and not left over.
                modCommon.BaseListR.B2n.Use = false;
                new ViewManager().CreateViews();
                Assert.DoesNotContain(ViewVersionRepository.GetAll(), v => v.Schema == "B2N");
                modCommon.BaseListR.B2n.Use = true;
                new ViewManager().CreateViews();
                Assert.Contains(ViewVersionRepository.GetAll(), v => v.Name == "NEUL_DEPT_MST" && v.State == "A" && v.Version == 15);
                var views = InformationSchemaRepository.GetTables("b2n");   // each view made can be read
                Assert.Contains("neul_dept_mst", views, StringComparer.OrdinalIgnoreCase);
                // LIMIT 0 runs each view's query without fetching rows, so a view whose SELECT no
                // longer matches its tables fails here.
                foreach (var view in views) Rows($"SELECT * FROM `{view}` LIMIT 0", "b2n");
                // The meal view reads each meal's name, calories, memo and times from besiklist.
                Sql("DELETE FROM besiklist WHERE bl_chart = '11000009'");
                // The indate 20240105113000 is expected to come out of the view as 1130, only
                // hours and minutes.
                Sql("INSERT INTO besiklist (bl_chart, bl_ymd, bl_l_gubun, bl_l_name, bl_l_calory, bl_l_indate, bl_l_memo) VALUES ('11000009', '20240105', 'L1', '일반식', '700', '20240105113000', '싱겁게')");
                Assert.Equal("일반식/700/싱겁게/1130", One("SELECT CONCAT(MEAL_CD_NM, '/', MEAL_CAL_AMT, '/', MEAL_MEMO_CONT, '/', MEAL_WRTE_TIM) FROM NEUL_MEAL_INF WHERE MEAL_PTNT_NO = '11000009'", "b2n"));
            }
            finally
            {
                // Rebuilding with the link off before the saved flag goes back leaves no B2N views
                // behind, whatever the flag was.
                modCommon.BaseListR.B2n.Use = false;
                new ViewManager().CreateViews();
                modCommon.BaseListR.B2n.Use = saved;
            }
        }

        [Fact]
        public void NestedTransactionRollsBackOnlyToItsSavepoint()
        {
            Sql("DELETE FROM baselist WHERE bl_gubun = 't11_tx'");
            // The inner call runs while the outer one is open. Its exception comes back out
            // through Assert.Throws and undoes only the inner insert, and the outer call still
            // commits 'outer'.
            modCommon.Transaction(modCommon.myCon, () =>
            {
                Sql("INSERT INTO baselist (bl_gubun, bl_code) VALUES ('t11_tx', 'outer')");
                Assert.Throws<InvalidOperationException>(() => modCommon.Transaction(modCommon.myCon, () =>
                {
                    Sql("INSERT INTO baselist (bl_gubun, bl_code) VALUES ('t11_tx', 'inner')");
                    throw new InvalidOperationException("inner fails");
                }, true));
            }, true);
            Assert.True(clsBaseList.Exists("t11_tx", "outer"));
            Assert.False(clsBaseList.Exists("t11_tx", "inner"));

            // When the outermost call fails, its insert is undone and the exception still reaches
            // the caller.
            Assert.Throws<InvalidOperationException>(() => modCommon.Transaction(modCommon.myCon, () =>
            {
                Sql("INSERT INTO baselist (bl_gubun, bl_code) VALUES ('t11_tx', 'whole')");
                throw new InvalidOperationException("outer fails");
            }, true));
            Assert.False(clsBaseList.Exists("t11_tx", "whole"));
            clsBaseList.Delete("t11_tx");
        }

        [Fact]
        public void BaselistSavesReadsLogsAndDeletes()
        {
            Sql("DELETE FROM baselist WHERE bl_gubun = 't11_bl'");
            // The name is passed with spaces around it. Seeks returns it trimmed, and Exists still
            // matches the padded form.
            clsBaseList.Replace("t11_bl", "A", " 이름 ", "e1");
            Assert.Equal("이름", clsBaseList.Seeks("t11_bl", "A"));
            Assert.Equal("e1", clsBaseList.Seeks("t11_bl", "A", "bl_etc1"));
            Assert.True(clsBaseList.Exists("t11_bl", "A", " 이름 "));
            Assert.False(clsBaseList.Exists("t11_bl", "A", "other"));
            // A missing code gives an empty string from Seeks but null from GetEncData.
            Assert.Equal("", clsBaseList.Seeks("t11_bl", "none"));
            Assert.Null(clsBaseList.GetEncData("t11_bl", "none"));
            // Only the last argument is filled, and GetEncData reads that value back.
            clsBaseList.Replace2("t11_bl", "S", "", "", "", "", "", "", "비밀");
            Assert.Equal("비밀", clsBaseList.GetEncData("t11_bl", "S"));
            clsBaseList.Delete("t11_bl", "A");
            Assert.False(clsBaseList.Exists("t11_bl", "A"));
            // Delete with only the gubun removes every code left under it, so Get_DataTable finds
            // no rows.
            clsBaseList.Delete("t11_bl");
            Assert.Equal(0, clsBaseList.Get_DataTable("t11_bl", null, "bl_code").Rows.Count);
        }

        [Fact]
        public void DepartmentSettingsAreUpdatedAndTheLogoIsRead()
        {
            Sql("DELETE FROM setup WHERE su_kwamok = '11'");
            // Row t11 takes the value updates. Row 040 is where su_image later holds the logo that
            // GetLogoImage reads.
            Sql("INSERT INTO setup (su_kwamok, su_no, su_value) VALUES ('11', 't11', 'a'), ('11', '040', '')");
            clsSaupSetup.Update("11", "t11", "b");
            Assert.Equal("b", SetupData.GetModel("su_value", " AND su_kwamok = '11' AND su_no = 't11'").value);
            // The value holds a single quote, so it reads back unchanged only if the update
            // handles quoting.
            SetupData.Update("11", "t11", "c'd");
            Assert.Equal("c'd", SetupData.GetModel("su_value", " AND su_kwamok = '11' AND su_no = 't11'").value);
            byte[] png;
            using (var bmp = new System.Drawing.Bitmap(3, 2))
            using (var ms = new System.IO.MemoryStream()) { bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png); png = ms.ToArray(); }
            // The 3×2 PNG bytes go in through ?1, and GetLogoImage for department 11 must decode
            // them back to width 3.
            modCommon.byteToBlobField(modCommon.myCon, "UPDATE setup SET su_image = ?1 WHERE su_kwamok = '11' AND su_no = '040'", "cs2002", png);
            using (var logo = SetupData.GetLogoImage("11")) Assert.Equal(3, logo.Width);
            Sql("DELETE FROM setup WHERE su_kwamok = '11'");
        }

        [Fact]
        public void SecretSettingsReadBackWhatWasWritten()
        {
            // Both secrets are read before anything is written, because the writes change shared
            // baselist rows.
            string oldPw = BaseListData.SocketDaemon.PW, oldPortal = BaseListData.검진실.포털비밀번호;
            try
            {
                BaseListData.SocketDaemon.PW = "t11-pw";
                Assert.Equal("t11-pw", BaseListData.SocketDaemon.PW);
                BaseListData.검진실.포털비밀번호 = "t11-portal";
                Assert.Equal("t11-portal", BaseListData.검진실.포털비밀번호);
                BaseListData.SocketDaemon.PW = "";
                // Writing an empty string makes the getter return null, not an empty string.
                Assert.Null(BaseListData.SocketDaemon.PW);
            }
            finally
            {
                BaseListData.SocketDaemon.PW = oldPw;
                // A portal password that read null had no row, so the row is deleted rather than
                // written back.
                if (oldPortal != null) BaseListData.검진실.포털비밀번호 = oldPortal;
                else clsBaseList.Delete("검진실", "포털비밀번호");
            }
        }

        [Fact]
        public void AClosedSharedConnectionIsReopened()
        {
            // The shared connection is closed, so DpQueryFirst must reopen it to answer, and it
            // must be left Open afterwards.
            modCommon.myCon.Close();
            Assert.Equal(1, modCommon.DpQueryFirst<int>(modCommon.myCon, "SELECT 1"));
            Assert.Equal(System.Data.ConnectionState.Open, modCommon.myCon.State);
        }

        [Fact]
        public void SignInAndSignOutAreLogged()
        {
            Sql("DELETE FROM loginlog WHERE ll_user = 't11_user'");
            // LoginLogInsert returns the new row's ll_auto. LoginLogInsert_Out takes that value to
            // stamp the sign-out on the same row.
            int auto = modCommon.LoginLogInsert(new cspVarSetup.clsVarSetup.userRecord { ID = "t11_user", Name = "홍길동", All = "1" }, "t11prog");
            Assert.True(auto > 0);
            modCommon.LoginLogInsert_Out(auto);
            var row = modCommon.My_SELECT(modCommon.myCon, $"SELECT ll_program, ll_enddate FROM loginlog WHERE ll_auto = {auto}", "cs2002").Rows[0];
            Assert.Equal("t11prog", row["ll_program"]);
            // The end time is stored as a 14-character stamp.
            Assert.Equal(14, row["ll_enddate"].ToString().Length);
            Sql("DELETE FROM loginlog WHERE ll_user = 't11_user'");
        }

        [Fact]
        public void AnotherWorkstationsSaveIsSeenAsAChange()
        {
            Sql("DELETE FROM datachanged WHERE da_key2 LIKE '11|%'");
            var dto = new DataChangedDTO { Auto = 11, Chart = "11000007", Ymd = "20240101" };
            // Two checkers on the same key and DTO behave like two workstations watching one
            // record.
            var mine = new DataChangedCheck(DataChangedKey.Input_O, dto);
            var other = new DataChangedCheck(DataChangedKey.Input_O, dto);
            Assert.False(mine.IsChanged);
            other.Save();
            Assert.False(other.IsChanged);   // its own save is the new baseline
            Assert.True(mine.IsChanged);
            Assert.Equal(1, mine.CheckedCount);
            // The pause puts a gap in time between the two saves before mine saves over other's.
            System.Threading.Thread.Sleep(5);
            mine.Save();
            Assert.False(mine.IsChanged);
            Assert.True(other.IsChanged);
            Sql("DELETE FROM datachanged WHERE da_key2 LIKE '11|%'");
        }

        [Fact]
        public void LoginAuditRowIsWrittenAndReadBack()
        {
            Sql("DELETE FROM loginacclog WHERE lal_chart = '11000001'");
            // The arguments are user, name, login auto 7, program, two action codes, chart,
            // patient name, sex and birth date. The reads below check several of them back.
            new loginAcclogData().lalRecordSetting("t11_user", "홍길동", 7, "t11prog", "R", "조회", "11000001", "환자", "M", "19800101");
            var row = loginAcclogData.GetList(whereQuery: " AND lal_chart = '11000001'").Single();
            Assert.Equal("t11_user", row.User);
            Assert.Equal("t11prog", row.Program);
            // llAuto is a double on the model, hence 7d.
            Assert.Equal(7d, row.llAuto);
            // The access time comes back as a 14-character stamp.
            Assert.Equal(14, row.Ymd.Length);
            Assert.Equal("환자", loginAcclogData.GetModel("lal_suname", " AND lal_chart = '11000001'").Suname);
        }
    }
}
