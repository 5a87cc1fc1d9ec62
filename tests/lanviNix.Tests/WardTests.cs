/*
 * Checks admission and bed lookups against one seeded stay of chart 12000001. Each test calls
 * Rows() first, so the tests do not depend on their order. The bed-history test turns on the
 * static BaseListR.EMR인증 setting and restores it in finally.
 */
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>Admissions, wards and beds: admission lookups and the bed history.</summary>
    [Collection("Program")]
    public class WardTests
    {
        const string Chart = "12000001";

        /// <summary>
        /// Deletes before inserting, so a rerun never stacks duplicate rows; the ich and bsh rows
        /// use the new it row's auto number as their stay id.
        /// </summary>
        static void Rows()
        {
            foreach (var (t, c) in new[] { ("it", "it_chart"), ("ich", "ch_chart"), ("bsh", "bsh_chart") })
                modCommon.My_EXECUTE(modCommon.myCon, $"DELETE FROM {t} WHERE {c} = '{Chart}'", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM bs WHERE bs_dong = '121'", "cs2002");
            long itAuto = 0;
            modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO it (it_chart, it_ibymd, it_teymd, it_fymd, it_etc10) VALUES ('{Chart}', '20240101', '20240110', '20240101', '')", "cs2002", ref itAuto);
            modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO ich (ch_itauto, ch_chart, ch_ibymd, ch_startymd, ch_endymd, ch_yuhyung) VALUES ({itAuto}, '{Chart}', '20240101', '20240101', '20240110', '00')", "cs2002");
            // Bed moves: room 1201 from 20240101 at 08:00, then room 1202 from 20240103 at 15:00.
            modCommon.My_EXECUTE(modCommon.myCon, $@"INSERT INTO bsh (bsh_itauto, bsh_chart, bsh_ibymd, bsh_ymd, bsh_time, bsh_bscode) VALUES
                ({itAuto}, '{Chart}', '20240101', '20240101', '0800', '121120101'),
                ({itAuto}, '{Chart}', '20240101', '20240103', '1500', '121120201')", "cs2002");
            // The two rooms differ only in bs_yewe, and the history test expects a different room
            // text for each.
            modCommon.My_EXECUTE(modCommon.myCon, @"INSERT INTO bs (bs_dong, bs_sil, bs_symd, bs_eymd, bs_gubun, bs_yewe) VALUES
                ('121', '1201', '20240101', '20241231', '2', '1'), ('121', '1202', '20240101', '20241231', '2', '2')", "cs2002");
        }

        [Fact]
        public void AdmissionLookupsFindTheStayAndTheBedOfADate()
        {
            Rows();
            string ib = "", te = "";
            // IbwonExists fills the admission and discharge dates through ref when a stay covers
            // the given date.
            Assert.True(clsIt.IbwonExists(Chart, "20240105", ref ib, ref te));
            Assert.Equal(("20240101", "20240110"), (ib, te));
            ib = "";
            // Only ib is reset, yet te must come back empty, so a miss clears te as well.
            Assert.False(clsIt.IbwonExists(Chart, "20240201", ref ib, ref te));
            Assert.Equal("", te);
            // TeymdSeek gives the discharge date of the stay admitted on the given date.
            Assert.Equal("20240110", clsIt.TeymdSeek(Chart, "20240101"));
            // On 20240102 the first move is in effect.
            Assert.Equal("121120101", clsIt.getBshData(Chart, "20240102", "bsh_bscode"));
            // With the admission date supplied, 20240105 returns the second move.
            Assert.Equal("121120201", clsIt.getBshData(Chart, "20240105", "bsh_bscode", "20240101"));
        }

        [Fact]
        public void BedHistoryGivesTheRoomInEffectAtTheMoment()
        {
            Rows();
            bool use = modCommon.BaseListR.EMR인증.사용;
            modCommon.BaseListR.EMR인증.사용 = true;
            try
            {
                // The history is built for the chart and queried with yyyyMMddHHmm moments.
                var h = new EMR인증.HistoryBs(Chart);
                Assert.Null(h.GetBsSilText("202312311200"));                // before the first move
                Assert.Equal("ICU", h.GetBsSilText("202401030900"));        // before the second move that day
                Assert.Equal("격리병실", h.GetBsSilText("202401031600"));   // after the move to room 1202
                Assert.Equal("격리병실", h.GetBsSilText("202401051000"));   // a later day, earlier clock time
            }
            finally { modCommon.BaseListR.EMR인증.사용 = use; }
        }
    }
}
