/*
 * xUnit tests that run against live databases through the shared TestDb helpers (Sql, Rows, One,
 * taking an optional database name) and check five kinds of data access: fee lookups across two
 * tables, progress reporting, print-status logging, device-interface stored procedures, optometry
 * saves and self-supplied medication queries. Each test deletes its fixture rows both before and
 * after it runs, keyed on test-only codes such as T26J or chart 26000001. This means a failed
 * earlier run cannot leave rows that change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cspModels.Cs2002;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Infrastructure, fee/ledger and clinical data.</summary>
    [Collection("Program")]
    public class FeeDeviceAndOptometryTests
    {
        [Fact]
        public void FeeFindKeepsYangbangAndHanbangRowsApart()
        {
            // The two rows share code and date and differ only in ycode, so the returned ycode
            // shows which table the lookup read.
            Sql("DELETE FROM jk WHERE jk_code = 'T26J'; DELETE FROM hjk WHERE jk_code = 'T26J'");
            Sql("INSERT INTO jk SET jk_code = 'T26J', jk_ymd = '20200101', jk_ycode = 'Y26'; INSERT INTO hjk SET jk_code = 'T26J', jk_ymd = '20200101', jk_ycode = 'H26'");
            var find = new JkData.Find();
            find.SetCodeArray(new[] { "T26J" });
            // Here false selects the jk row (Y26) and true the hjk row (H26). The lookup date
            // 20240101 is later than the rows' 20200101, and the row is still expected to apply.
            find.SetData(false);
            Assert.Equal("Y26", find.GetModel("T26J", "20240101").ycode);
            // The same code and date looked up in the hanbang table must not get the cached yangbang row.
            find.SetData(true);
            Assert.Equal("H26", find.GetModel("T26J", "20240101").ycode);
            Sql("DELETE FROM jk WHERE jk_code = 'T26J'; DELETE FROM hjk WHERE jk_code = 'T26J'");
        }

        [Fact]
        public void ProgressOfAOneItemTaskReportsFinish()
        {
            var seen = new List<string>();
            // With a total of 1, a single Progress call completes the task. The expected list
            // holds only one event, so no intermediate event is raised and disposing adds none.
            using (var pm = new ProgressManagement(1, (s, e) => seen.Add($"{e.State}:{e.Percent}")))
                pm.Progress();
            Assert.Equal(new[] { "Finish:100" }, seen);
        }

        [Fact]
        public void PrintStatusUpdateIsLoggedUnderTheUpdater()
        {
            Sql("DELETE FROM printstatus WHERE ps_jyauto = 2600001");
            Sql("DELETE FROM printstatuslog WHERE ps_jyauto = 2600001", "cs2002log");
            // The second save uses the same date, jyauto and bucode, so it updates the row. Its
            // log entry is expected under UpUser, while the insert's entry is under InUser.
            PrintstatusRepository.Save(new Printstatus { Ymd = "20260101", JyAuto = 2600001, BuCode = "B1", Chk = "1", InUser = "t26_in" });
            PrintstatusRepository.Save(new Printstatus { Ymd = "20260101", JyAuto = 2600001, BuCode = "B1", Chk = "2", UpUser = "t26_up" });
            Assert.Equal("2", PrintstatusRepository.GetCheck("20260101", 2600001, "B1"));
            // Ordering by ps_loggubun puts the insert entry A before the update entry U.
            var log = Rows("SELECT ps_loggubun, ps_loguser FROM printstatuslog WHERE ps_jyauto = 2600001 ORDER BY ps_loggubun", "cs2002log")
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]).ToArray();
            Assert.Equal(new[] { "A:t26_in", "U:t26_up" }, log);
            Sql("DELETE FROM printstatus WHERE ps_jyauto = 2600001");
            Sql("DELETE FROM printstatuslog WHERE ps_jyauto = 2600001", "cs2002log");
        }

        [Fact]
        public void DeviceInterfaceProceduresAreInstalledAndWork()
        {
            Sql("DELETE FROM intfresult WHERE ir_chart = '26000001'", "interface");
            Sql("DELETE FROM wj WHERE wj_chart = '26000001'");
            Sql("INSERT INTO wj SET wj_chart = '26000001', wj_suname = '김이육'");
            // The call is made twice, so creating the interface procedures must succeed when they
            // already exist.
            new PLManager().CreateBpEqIntf();
            new PLManager().CreateBpEqIntf();
            // Each procedure adds one intfresult row tagged by ir_index (BP or BSM), with its
            // three numeric arguments in ir_value1 to ir_value3.
            Sql("CALL SP_INSERT_BP('26000001', '20260101090000', 120, 80, 70, 'D1'); CALL SP_INSERT_BSM('26000001', '20260101090000', 170, 60, 20.5, 'D2')", "interface");
            Assert.Equal("BP:120:80:70,BSM:170:60:20.5", string.Join(",", Rows("SELECT CONCAT_WS(':', ir_index, ir_value1, ir_value2, ir_value3) FROM intfresult WHERE ir_chart = '26000001' ORDER BY ir_auto", "interface")
                .Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
            // Called on the interface database, the procedure returns the wj name inserted through
            // the default connection above.
            Assert.Equal("김이육", Rows("CALL SP_SELECT_NAME('26000001')", "interface").Rows[0]["wj_suname"]);
            Sql("DELETE FROM intfresult WHERE ir_chart = '26000001'", "interface");
            Sql("DELETE FROM wj WHERE wj_chart = '26000001'");
        }

        [Fact]
        public void OptometrySavedAgainForTheSameDayKeepsItsId()
        {
            Sql("DELETE FROM optometry WHERE op_chart = '26000002'");
            // Both saves share saup, chart and date and differ only in the kind argument ("A" then
            // "B").
            long first = OptometryData.Save("01", "26000002", "Kim", "20260103", "1", "1", "1", "A", "1", "t26_opt");
            long again = OptometryData.Save("01", "26000002", "Kim", "20260103", "1", "1", "1", "B", "1", "t26_opt");
            // The second save returns the first id and overwrites op_kind instead of adding a row.
            Assert.Equal(first, again);
            Assert.Equal("B", One("SELECT op_kind FROM optometry WHERE op_chart = '26000002'"));
            Sql("DELETE FROM optometry WHERE op_chart = '26000002'");
            // Save also writes optometrylog rows, so these need clearing too.
            Sql("DELETE FROM optometrylog WHERE op_chart = '26000002'");
        }

        [Fact]
        public void SelfSuppliedMedicationRowsOfAPatient()
        {
            // The table name joins "jy", the test year Y and "01", and the table lives in the
            // jin01 database.
            string tbl = $"jy{Y}01";
            Sql($"DELETE FROM {tbl} WHERE jy_chart = '26000003'", "jin01");
            // The two rows differ only in jy_gu (8 versus 3) and in their code, and they fall
            // inside the 1 to 31 January range queried below.
            Sql($@"INSERT INTO {tbl} SET jy_saup = '01', jy_chart = '26000003', jy_weibgu = '1', jy_ymd = '{Y}0105', jy_dc = '0', jy_gu = '8', jy_hcode = '03', jy_yscode = 'T26S';
                   INSERT INTO {tbl} SET jy_saup = '01', jy_chart = '26000003', jy_weibgu = '1', jy_ymd = '{Y}0105', jy_dc = '0', jy_gu = '3', jy_hcode = '03', jy_yscode = 'T26X'", "jin01");
            var rows = JyRepository.GetSelfMedDatas("01", "26000003", "1", new DateTime(int.Parse(Y), 1, 1), new DateTime(int.Parse(Y), 1, 31));
            // Only the jy_gu = '8' row comes back.
            Assert.Equal(new[] { "T26S" }, rows.Select(r => r.ysCode).ToArray());
            Sql($"DELETE FROM {tbl} WHERE jy_chart = '26000003'", "jin01");
        }
    }
}
