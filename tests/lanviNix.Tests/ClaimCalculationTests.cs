using System.Data;
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>Claims calculation (clsCalcModule, clsStructure): one test per rule family.</summary>
    [Collection("Program")]
    public class ClaimCalculationTests
    {
        // hmCodeSeek as the calculation calls it; returns "hCode/mCode/ehCode/emCode".
        static string Seek(string yuhyung, string ymd, string hCode, string mCode, string gu, string sw5 = "", string sw18 = "", string npyn = "", string tusuk = "", string npAdd = "0")
        {
            string eh = "", em = "", u = "0", gasan = "1", dh = "", dm = "";
            double k1 = 1, k2 = 2, k3 = 3, k4 = 4;
            clsCalcModule.hmCodeSeek("E", ymd, yuhyung, "0", ref hCode, ref mCode, ref eh, ref em, ref k1, ref k2, ref k3, ref k4, ref u, "", ref gu, ref gasan, "", "",
                "", "", "", "", sw5, sw18, npyn, tusuk, npAdd, "0", "0", "0", "0", "N", false, "0", "", "", ref dh, ref dm);
            return $"{hCode}/{mCode}/{eh}/{em}";
        }

        [Fact]
        public void HmCodeSeekPicksTheRoutineByTypeDateAndFlags()
        {
            // Plain lines keep their item code; the EDI claim code follows it.
            Assert.Equal("02/10/02/01", Seek("00", "20240101", "02", "10", ""));
            // Industrial accident (08) with the long-term DRG flag from 2022-04-01: the "L" table.
            Assert.Equal("14/82/L/82", Seek("08", "20240101", "02", "10", "", sw5: "Y"));
            // 08 with the new-inclusive (WDRG) flag goes to the WDRG routine as the other types do:
            // a transfer-fee line (Gu 2) maps to 14/93, which the 2022 sanjae table never gives.
            Assert.Equal("14/93/L/93", Seek("08", "20150101", "01", "30", "2", sw18: "Y"));
            Assert.Equal("14/93/L/93", Seek("00", "20150101", "01", "30", "2", sw18: "Y"));
            // The NP flag reaches the NP rules: item 07 with the NP surcharge is group 19/X.
            Assert.Equal("19/30/X/87", Seek("00", "20240101", "07", "10", "", npyn: "Y", npAdd: "1"));
        }

        [Fact]
        public void ShortOverloadsOfTheNpAndDialysisRoutinesApplyTheFullRules()
        {
            string h = "07", m = "10", eh = "", em = "", u = "0", gu = "", gasan = "1";
            double k1 = 1, k2 = 2, k3 = 3, k4 = 4;
            // 24 arguments: the NP surcharge flag (npAddSuga "1") must not be dropped.
            clsCalcModule.EDINpHMCodeSeek("E", "00", "0", ref h, ref m, ref eh, ref em, ref k1, ref k2, ref k3, ref k4, ref u, "", ref gu, ref gasan, "", "", "", "", "", "", "1", "0", "0");
            Assert.Equal("19/30/X/87", $"{h}/{m}/{eh}/{em}");

            // 21 arguments: the dialysis routine runs (it used to call itself until the stack overflowed).
            h = "01"; m = "30"; eh = ""; em = ""; gu = "2"; k4 = 4;
            clsCalcModule.EDITusukHMCodeSeek("E", "00", "0", ref h, ref m, ref eh, ref em, ref k1, ref k2, ref k3, ref k4, ref u, "", ref gu, ref gasan, "", "", "", "", "", "");
            Assert.Equal("18", h);
            Assert.Equal(0, k4);
        }

        [Fact]
        public void DrugPriceRowMapsEveryColumnOntoItsOwnField()
        {
            var t = new DataTable();
            foreach (var c in ("ya_code ya_ymd ya_delgu ya_danga ya_tejang ya_toyeo ya_myung ya_fixed ya_danwi ya_site ya_bunryu ya_sungbun ya_junmun ya_tejanggu " +
                               "ya_dongdeung ya_daeche ya_yewe1 ya_yewe2 ya_yewe3 ya_jojegu ya_bigub ya_dur ya_age ya_agedanwi ya_cymd ya_etc1 ya_etc2 ya_etc3 ya_rarity " +
                               "ya_not ya_etc4 ya_etc5 ya_etc6 ya_equalcode ya_cfixed ya_bigo ya_etc7 ya_etc8 ya_etc9 ya_etc10 ya_multiple ya_gupyeo").Split(' '))
                t.Columns.Add(c, typeof(string));
            var r = t.NewRow();
            foreach (DataColumn c in t.Columns) r[c] = c.ColumnName.Substring(3);
            r["ya_danga"] = "120"; r["ya_tejang"] = "130";
            var ya = clsStructure.yaReadFromDr(r);
            Assert.Equal(120.0, ya.Danga);
            Assert.Equal("etc8", ya.Etc8);
            Assert.Equal("etc9", ya.Etc9);
            Assert.Equal("etc10", ya.Etc10);
        }

        [Fact]
        public void RoomClassAndDosageFormulaComeFromTheDatabase()
        {
            modCommon.My_EXECUTE(modCommon.myCon, "DELETE FROM bs WHERE bs_dong = '120' AND bs_sil IN ('1201', '1202')", "cs2002");
            modCommon.My_EXECUTE(modCommon.myCon, @"INSERT INTO bs (bs_dong, bs_sil, bs_symd, bs_eymd, bs_gubun, bs_yewe, bs_yscode, bs_etc1) VALUES
                ('120', '1201', '18990101', '18991231', '3', '0', '12345', '777'),
                ('120', '1202', '18990101', '18991231', '0', '0', '99999', '888')", "cs2002");
            string jabo = "";
            Assert.Equal("00012345", clsCalcModule.roomClassCodeSeek("1201201", "18990601", "00", ref jabo));
            Assert.Equal("00000777", jabo);
            Assert.Equal("00000777", clsCalcModule.roomClassCodeSeek("1201201", "18990601", "07", ref jabo)); // car insurance: bs_etc1
            Assert.Equal("", clsCalcModule.roomClassCodeSeek("1201202", "18990601", "00", ref jabo));   // class 0: no class fee
            Assert.Equal("3", clsCalcModule.getMaxBsGubun("18990601"));                                  // CONVERT(.., INT) runs on MariaDB

            // Dose formulas are evaluated by the server: I = daily dose, D = times, F = fixed, B = base dose.
            double ilto = 3, haesu = 2, fix = 0, baseDose = 10, add = 0; string f = "I*D+B/4", yTime = "0";
            Assert.Equal(8.5, clsCalcModule.ysFormulaCalculation(ref ilto, ref haesu, ref f, ref fix, ref baseDose, ref yTime, ref add));
            f = "I*("; // a broken formula gives 0, not an exception
            Assert.Equal(0.0, clsCalcModule.ysFormulaCalculation(ref ilto, ref haesu, ref f, ref fix, ref baseDose, ref yTime, ref add));
        }
    }
}
