/*
 * Checks two herbal-medicine repositories against the test database. Purchases saved through
 * HerbsInRepository feed the averaged upper price from HerbsCalcRepository.
 * HerbsRxlRepository.Save rewrites one prescription's lines and logs only the lines it drops. Each
 * test first deletes its own rows (code T12HERB, prescriptions 12000001 and 12000002), so rows
 * left by an earlier run cannot skew the sums or counts.
 */
using System.Collections.Generic;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Herbal medicine: purchases and the upper price, prescription lines.</summary>
    [Collection("Program")]
    public class HerbsTests
    {
        [Fact]
        public void PurchasesSavedThroughHerbsInFeedTheUpperPrice()
        {
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM herbsin WHERE hi_ycode = 'T12HERB'", "cs2002");
            HerbsInRepository.Save(new HerbsInModel { Ycode = "T12HERB", Ymd = "20240105", Out = "0", Amount = 4, Kumak = 10000 }, "t12_user");
            HerbsInRepository.Save(new HerbsInModel { Ycode = "T12HERB", Ymd = "20240110", Out = "0", Amount = 1, Kumak = 5000 }, "t12_user");
            // This row has Out "1". The expected 3000 shows it is left out of the average; if it
            // counted, the result would be 15001 / 14.
            HerbsInRepository.Save(new HerbsInModel { Ycode = "T12HERB", Ymd = "20240111", Out = "1", Amount = 9, Kumak = 1 }, "t12_user");
            // (10000 + 5000) / (4 + 1); the issue (hi_out '1') and rows outside the range do not count.
            Assert.Equal(3000.0, HerbsCalcRepository.GetUpperPrice("T12HERB", "20240101", "20240131"));
            // No row falls in February, and the expected result for an empty range is 0 rather
            // than a division error.
            Assert.Equal(0.0, HerbsCalcRepository.GetUpperPrice("T12HERB", "20240201", "20240228"));
        }

        [Fact]
        public void SavingPrescriptionLinesDeletesAndLogsOnlyThatPrescriptionsDroppedLines()
        {
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM herbsrxl WHERE rxl_rxauto IN (12000001, 12000002)", "cs2002");
            // The delete log lives in the cs2002log database, so it is cleared through that name.
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM herbsrxllog WHERE rxl_rxauto IN (12000001, 12000002)", "cs2002log");
            var keep = new HerbsRxlModel { Code = "T12A", Amount = 4, Danga = 10, Kumak = 40, DataState = DataState.NEW };
            var drop = new HerbsRxlModel { Code = "T12B", Amount = 2, Danga = 10, Kumak = 20, DataState = DataState.NEW };
            Assert.True(HerbsRxlRepository.Save(12000001, new List<HerbsRxlModel> { keep, drop }, "t12_user"));
            HerbsRxlRepository.Save(12000002, new List<HerbsRxlModel> { new HerbsRxlModel { Code = "T12C", Amount = 1, DataState = DataState.NEW } }, "t12_user");
            // The log is cleared again after the setup saves so that the counts below see only
            // what the second save writes.
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM herbsrxllog WHERE rxl_rxauto IN (12000001, 12000002)", "cs2002log");

            // The second save passes only this line, marked CHANGE. The dropped line is simply
            // absent from the list, and that absence is what makes Save delete and log it.
            keep.DataState = DataState.CHANGE;
            Assert.True(HerbsRxlRepository.Save(12000001, new List<HerbsRxlModel> { keep }, "t12_user"));

            Assert.Equal(1, Count("SELECT COUNT(*) FROM herbsrxl WHERE rxl_rxauto = 12000001"));
            // Prescription 12000002's line survives, so the delete is limited to the prescription
            // being saved.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM herbsrxl WHERE rxl_rxauto = 12000002"));
            // The delete log holds the dropped line only, not the lines of other prescriptions.
            Assert.Equal(1, Count($"SELECT COUNT(*) FROM cs2002log.herbsrxllog WHERE rxl_loggubun <> '' AND rxl_auto = {drop.Auto}"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM cs2002log.herbsrxllog WHERE rxl_rxauto = 12000002"));
        }
    }
}
