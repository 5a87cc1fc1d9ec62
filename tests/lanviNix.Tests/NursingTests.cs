/*
 * Checks nursing repositories and NstprService against the test database. It covers save-or-update
 * for several single-row tables and rebuilding a daily vital-signs row from vs readings. It also
 * covers before/after snapshots of an md row and deleting a tb list with a log. Tests clear their
 * rows (prefix 13, user t13_nurse) at the start, so leftovers from a previous run cannot affect
 * the asserts.
 */
using System;
using System.Linq;
using cspModels.Cs2002;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class NursingTests
    {
        [Fact]
        public void SaveInsertsANewRowWhenNoneExistsAndUpdatesItNextTime()
        {
            Sql("DELETE FROM toorecord WHERE tr_gdauto = 1300001");
            Sql("DELETE FROM tc WHERE tc_chart = '13000001'");
            Sql("DELETE FROM ts_head WHERE th_chart = '13000001'");
            Sql("DELETE FROM printstatus WHERE ps_jyauto = 1300001");

            ToorecordRepository.Save(new TooRecord { Gdauto = 1300001, Machine = "M1", User = "t13_nurse" });
            // Same Gdauto as the first save, so this one is expected to update that row. The read
            // below therefore finds M2, not a second row.
            ToorecordRepository.Save(new TooRecord { Gdauto = 1300001, Machine = "M2", Upuser = "t13_nurse" });
            Assert.Equal("M2", ToorecordRepository.FindByGdAuto(1300001).Machine);

            TcRepository.Save(new Tc { Chart = "13000001", Ymd = "20260101", Time = "0900", Sbp = "120", Username = "t13_nurse" });
            Assert.Equal("120", TcRepository.FindByChart("13000001", "20260101", "0900").Sbp);

            int th = TsheadRepository.SaveAndAuto(new Tshead { Chart = "13000001", Ymd = "20260101", Time = "0900", UserName = "t13_nurse" }, "t13_nurse");
            // SaveAndAuto returns the row key. Saving the same chart, date and time again returns
            // the same key, so no new row is added.
            Assert.Equal(th, TsheadRepository.SaveAndAuto(new Tshead { Chart = "13000001", Ymd = "20260101", Time = "0900", UserName = "t13_nurse" }, "t13_nurse"));

            PrintstatusRepository.Save(new Printstatus { Ymd = "20260101", JyAuto = 1300001, BuCode = "B1", Chk = "1", InUser = "t13_nurse" });
            Assert.Equal("1", PrintstatusRepository.GetCheck("20260101", 1300001, "B1"));
        }

        [Fact]
        public void SaveFromVsKeepsEachReadingInItsOwnSlotAndRebuildsTheDay()
        {
            Sql("DELETE FROM vs WHERE vs_chart = '13000002'");
            Sql("DELETE FROM nstpr WHERE ntpr_chart = '13000002'");
            // 08:00 temperature only (no blood pressure), 12:00 full reading, 13:00 glucose only.
            Sql(@"INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_dc, vs_cheon, vs_username) VALUES ('13000002', '20260102', '0800', '0', '36.5', 'n1');
                  INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_dc, vs_hulap1, vs_hulap2, vs_cheon, vs_username) VALUES ('13000002', '20260102', '1200', '0', '80', '120', '37.0', 'n2');
                  INSERT INTO vs (vs_chart, vs_ymd, vs_time, vs_dc, vs_glucose) VALUES ('13000002', '20260102', '1300', '0', '110')");
            // Admission on 20260101 and a sheet date of 20260102 give IbTerm 2 below, so the
            // admission day counts as day 1.
            var args = new NstprService.SaveFromVsArgs { Chart = "13000002", Ymd = "20260102", FIbymd = "20260101", Saup = "01", UserId = "t13_nurse" };
            // Single also fails if a run has left more than one nstpr row for the chart.
            Func<Nstpr> read = () => modCommon.DpQuery<Nstpr>(modCommon.myCon, "SELECT * FROM nstpr WHERE ntpr_chart = '13000002'").Single();

            NstprService.SaveFromVs(args);
            var n = read();
            // The 08:00 reading fills slot 1 with its blood pressure left empty. The 12:00 reading
            // takes slot 2.
            Assert.Equal(new[] { "0800", "36.5", "", "", "n1" }, new[] { n.Vstime1, n.Temperature1, n.BpHigh1, n.BpLow1, n.NurseSign1 });
            Assert.Equal(new[] { "1200", "37.0", "120", "80", "n2" }, new[] { n.Vstime2, n.Temperature2, n.BpHigh2, n.BpLow2, n.NurseSign2 });
            // The glucose-only 13:00 reading fills the glucose fields and does not take a third
            // vital-sign slot.
            Assert.Equal(new[] { "110", "1300", "" }, new[] { n.Glucose1, n.GlucoseTime1, n.Vstime3 });
            Assert.Equal(2, n.IbTerm);

            // Run again after a reading is cancelled: the same row is rebuilt, not a second one added.
            Sql("UPDATE vs SET vs_dc = '1' WHERE vs_chart = '13000002' AND vs_time = '0800'");
            // With 08:00 cancelled (vs_dc '1'), the 12:00 reading moves up to slot 1 and slot 2 is
            // emptied. The row is rebuilt from the remaining readings rather than patched.
            NstprService.SaveFromVs(args);
            n = read();
            Assert.Equal(new[] { "1200", "120", "" }, new[] { n.Vstime1, n.BpHigh1, n.Vstime2 });
        }

        [Fact]
        public void MdSnapshotsReadTheRowAndSeeAChange()
        {
            Sql("DELETE FROM md WHERE md_chart = '13000006'");
            long auto = 0;
            // The ref overload returns the new md_auto in auto, which every look-up below uses.
            modCommon.My_EXECUTE(modCommon.myCon, "INSERT INTO md SET md_chart = '13000006', md_ymd = '20260106', md_yongbup = 'TID', md_haesu = 3", "cs2002", ref auto);
            var repo = new MdRepository("md");
            Assert.Equal(new object[] { "13000006", "TID", 3 }, new object[] { repo.GetModel(auto).chart, repo.GetModel(auto).yongbup, repo.GetModel(auto).haesu });
            var cmp = new MdRepository.MdDataCompare(repo);
            cmp.SetBeforeModel(auto);
            cmp.SetAfterModel(auto);
            // Before and after snapshots of the same unchanged row compare equal.
            Assert.False(cmp.IsDataChanged);
            Sql($"UPDATE md SET md_yongbup = 'BID' WHERE md_auto = {auto}");
            // Only the after snapshot is refreshed. The before snapshot still holds TID, so the
            // BID update shows as a change.
            cmp.SetAfterModel(auto);
            Assert.True(cmp.IsDataChanged);
        }

        [Fact]
        public void TbDeleteByGubunLogsAndRemovesTheList()
        {
            Sql("DELETE FROM tb WHERE tb_gubun = 't13A'");
            Sql("DELETE FROM tblog WHERE tb_gubun = 't13A'", "cs2002log");
            TbRepository.Save(new System.Collections.Generic.List<Tb> { new Tb { Gubun = "t13A", Myung = "one", Seq = 1, Chk = "1" }, new Tb { Gubun = "t13A", Myung = "two", Seq = 2, Chk = "1" } }, "t13A", "t13_nurse");
            // Delete works by gubun and writes a log row with loggubun 'D' for each of the two
            // removed rows, checked in cs2002log below.
            TbRepository.Delete("t13A", "t13_nurse");
            Assert.Empty(modCommon.DpQuery<Tb>(modCommon.myCon, "SELECT * FROM tb WHERE tb_gubun = 't13A'"));
            Assert.Equal(2, modCommon.DpQuery<Tb>(modCommon.myCon, "SELECT * FROM tblog WHERE tb_gubun = 't13A' AND tb_loggubun = 'D'", null, "cs2002log").Count());
        }
    }
}
