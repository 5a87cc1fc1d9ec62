/*
 * Exercises several database helpers against the shared test database: tablet call charts per
 * machine, birth notices, optometry records and their log, patient schedule rows and eye
 * measurements. Each test first deletes the rows it keys on (a fixed chart number, the mother's
 * name or the machine name). It then writes through the application's own classes and reads back
 * with SQL or the matching getters. The "Program" collection keeps these tests from running in
 * parallel with other classes that share the same static connection and settings.
 */
using System;
using System.Linq;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class TabletBirthAndOptometryTests
    {
        [Fact]
        public void TabletCallsComeAndGoByMachineAndDirection()
        {
            // Clears this machine's call rows first, so the single-row assertion below sees only
            // what this test wrote.
            Sql($"DELETE FROM tablet_call WHERE tc_computer = '{Environment.MachineName}'", "emr");
            // The desk pushes a call chart for the tablet; its own watcher does not take it back.
            new CsTablet().CallChart("13000006", "20260107", "1", "1");
            new CsTablet().CallChart("13000007", "20260107", "1", "1");   // a new call replaces the computer's earlier one
            // One row is expected for the machine, read as chart/tc_to: 13000007 with tc_to 0, and
            // the row for 13000006 is gone.
            Assert.Equal("13000007/0", Assert.Single(modCommon.My_SELECT(modCommon.myCon, $"SELECT CONCAT(tc_chart, '/', tc_to) FROM tablet_call WHERE tc_computer = '{Environment.MachineName}'", "emr").Rows.Cast<System.Data.DataRow>()).ItemArray[0]);
            // GetModel gives null even though a row for this machine exists.
            Assert.Null(TabletCallData.GetModel());
            // Removes the call again so it does not linger for the next run on the same machine.
            Sql($"DELETE FROM tablet_call WHERE tc_computer = '{Environment.MachineName}'", "emr");
        }

        [Fact]
        public void BirthNoticeIsFoundAgainByTheMotherAndBabyNumbers()
        {
            // Birth notices are cleared by the mother's name, because the insert below gives the
            // test no key to delete by.
            Sql("DELETE FROM birthinfolist WHERE bil_mothername = 't13 mother'");
            var m = new birthInfoListModel { Saup = "01", motherJumin = "9001012000000", motherName = "t13 mother", babyJumin = "2601013000000", babyName = "baby", babyBirthDay = "20260101", Status = "0", encType = modCommon.WSREC.Setup237 };
            birthInfoListProcedure.bilTableInsert(m);
            var read = new birthInfoListModel();
            // bilReadFromChart looks up the row by business code, mother number and baby number,
            // fills read through ref and returns true when a row is found.
            Assert.True(birthInfoListProcedure.bilReadFromChart(ref read, "01", "9001012000000", "2601013000000"));
            Assert.Equal(new[] { "9001012000000", "2601013000000", "baby" }, new[] { read.motherJumin, read.babyJumin, read.babyName });
        }

        [Fact]
        public void OptometryLogSaveWithoutRowsWritesNothingAndWithRowsCopiesThem()
        {
            Sql("DELETE FROM optometry WHERE op_chart = '13000009'");
            // Save returns the new row's auto number, which LogSave later takes as the id to copy.
            long auto = OptometryData.Save("01", "13000009", "Kim", "20260109", "1", "1", "1", "A", "1", "t13_opt");
            Assert.True(auto > 0);
            // Log rows for the chart are cleared after the save, so the query below sees only what
            // LogSave writes.
            Sql("DELETE FROM optometrylog WHERE op_chart = '13000009'");
            // With no ids, LogSave copies nothing and returns 0.
            Assert.Equal(0, OptometryData.LogSave("E", "t13_opt"));
            OptometryData.LogSave("P", "t13_opt", new[] { auto });
            // The copied row carries the log kind P that was passed to LogSave.
            Assert.Equal("P", modCommon.My_SELECT(modCommon.myCon, "SELECT op_loggubun FROM optometrylog WHERE op_chart = '13000009'", "cs2002").Rows[0][0]);
        }

        [Fact]
        public void PtScheduleRowsComeBackWithTheirColumns()
        {
            Sql("DELETE FROM ptschedule WHERE ps_chart = '13000010'");
            // The second row has ps_dc '1' and no start time.
            Sql("INSERT INTO ptschedule SET ps_chart = '13000010', ps_ymd = '20260110', ps_stime = '0900', ps_dc = '0'; INSERT INTO ptschedule SET ps_chart = '13000010', ps_ymd = '20260111', ps_dc = '1'");
            var rows = PtScheduleRepository.GetByYmdRange("20260110", "20260111").Where(x => x.Chart == "13000010").ToList();
            // Only the first row comes back; the other one carries ps_dc '1'.
            Assert.Single(rows);
            Assert.Equal(new[] { "20260110", "0900" }, new[] { rows[0].Ymd, rows[0].Stime });
            Assert.True(rows[0].Auto > 0);
        }

        [Fact]
        public void EyeMeasurementIsAddedChangedAndDeletedWithItsLog()
        {
            Sql("DELETE FROM eyemc WHERE em_chart = '13000011'");
            // A model without an auto number is inserted as a new row.
            EyeMcData.Save("t13_opt", new EyeMcModel { Chart = "13000011", Ymd = "20260111", R_안압 = "15" });
            var em = EyeMcData.GetModel("*", "AND em_chart = '13000011'");
            Assert.Equal("15", em.R_안압);
            em.R_안압 = "17";
            // Saving the read model again changes the same row, so the list below holds one value,
            // not two.
            EyeMcData.Save("t13_opt", em);
            Assert.Equal(new[] { "17" }, EyeMcData.GetList("*", "AND em_chart = '13000011'").Select(x => x.R_안압).ToArray());
            Assert.True(EyeMcData.Delete("t13_opt", em));
            Assert.Empty(EyeMcData.GetList("*", "AND em_chart = '13000011'"));
            // An empty model matches no row, so Delete returns false.
            Assert.False(EyeMcData.Delete("t13_opt", new EyeMcModel()));
        }
    }
}
