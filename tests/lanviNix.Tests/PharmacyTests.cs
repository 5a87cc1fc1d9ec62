using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Pharmacy: stopping (DC) and reducing a dispensed line.</summary>
    [Collection("Program")]
    public class PharmacyTests : System.IDisposable
    {
        public PharmacyTests() => Dispose();
        public void Dispose() => Sql($"DELETE FROM {Tbl} WHERE ch_chart = '{Chart}'");

        const string Chart = "12000015";
        static readonly string Tbl = $"ch{Y}01";

        static long Line(string dc)
        {
            long auto = 0;
            modCommon.My_EXECUTE(modCommon.myCon, $@"INSERT INTO {Tbl} (ch_gdauto, ch_jrauto, ch_jyauto, ch_chart, ch_ymd, ch_yscode, ch_ilto, ch_haesu, ch_chongto, ch_dc, ch_outage, ch_chk)
                VALUES (12, 12000015, {(dc == "1" ? 121 : 122)}, '{Chart}', '{Y}0105', 'T12YAK', 3, 3, 5, '{dc}', 0, '1')", "cs2002", ref auto);
            return auto;
        }

        static long Count(string where) => modCommon.DpQueryFirst<long>(modCommon.myCon, $"SELECT COUNT(*) FROM {Tbl} WHERE ch_chart = '{Chart}' {where}", null, "cs2002");

        [Fact]
        public void StoppedLineGetsOneDcCopyAndAReductionKeepsTheRemovedAmount()
        {
            // The order screen has stopped the line (ch_dc '1'); the pharmacy records the DC copy once.
            long stopped = Line("1");
            clsJiwon.YakGuk.DCOutageSetting(Tbl, (int)stopped, "DC", 0, 0, 0, 0, 0, 0);
            clsJiwon.YakGuk.DCOutageSetting(Tbl, (int)stopped, "DC", 0, 0, 0, 0, 0, 0);
            Assert.Equal(1, Count("AND ch_jyauto = 121 AND ch_outage = 3 AND ch_dc = '1' AND ch_chk = '0'"));

            // Reduction from 3 a day to 2: the source is marked changed, the copy holds the 1 removed.
            long line = Line("0");
            clsJiwon.YakGuk.DCOutageSetting(Tbl, (int)line, "감량", 2, 3, 5, 3, 3, 5);
            Assert.Equal(1, Count($"AND ch_auto = {line} AND ch_outage = 1"));
            Assert.Equal(1, Count("AND ch_jyauto = 122 AND ch_outage = 2 AND ch_ilto = 1 AND ch_oilto = 3"));
            // Unchanged quantities are no reduction: nothing is copied.
            clsJiwon.YakGuk.DCOutageSetting(Tbl, (int)line, "감량", 3, 3, 5, 3, 3, 5);
            Assert.Equal(2, Count("AND ch_jyauto = 122"));
        }
    }
}
