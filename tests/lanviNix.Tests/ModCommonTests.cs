using System;
using Xunit;
using lanviNix;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>modCommon jobs. Rows use chart/code prefix 22 / T22.</summary>
    [Collection("Program")]
    public class ModCommonTests
    {
        /// <summary>A new program name is registered under the next A0AA code (the schema's pronew now has the
        /// 18 columns in the order of the positional REPLACE INTO), then found with its code.</summary>
        [Fact]
        public void ProgramExist_RegistersNewNameThenFindsIt()
        {
            Sql("DELETE FROM pronew WHERE pro_myung = 'T22prog'");
            string code = "";
            Assert.False(modCommon.ProgramExist("T22prog", ref code));
            Assert.True(modCommon.ProgramExist("T22prog", ref code));
            Assert.Matches("^A0AA[0-9]{6}$", code);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM pronew WHERE pro_index = '2' AND pro_myung = 'T22prog'"));
            Sql("DELETE FROM pronew WHERE pro_myung = 'T22prog'");
        }

        /// <summary>jrInfoAdd (order save) writes the dental-department flags to jr_etc21 and the eight
        /// billing flags (a,b,d,e,c,f,g,h) to jr_etc22 of the visit's live detail rows.</summary>
        [Fact]
        public void JrInfoAdd_WritesFlagsFromSummaryNotesOrdersAndRebilling()
        {
            string ymd = Y + "0115", jr = "jr" + Y + "01", jy = "jy" + Y + "01";
            string key = "'01', '1', '22000001', '00'";
            void Clean()
            {
                Sql($"DELETE FROM {jr} WHERE jr_chart = '22000001'", "jin01");
                Sql($"DELETE FROM {jy} WHERE jy_chart = '22000001'", "jin01");
                Sql("DELETE FROM progressnote WHERE prog_chart = '22000001'");
                Sql("DELETE FROM odr WHERE or_chart = '22000001'");
            }
            Clean();
            Sql($"INSERT INTO {jy} (jy_saup, jy_weibgu, jy_chart, jy_yuhyung, jy_jinchal, jy_ymd, jy_hcode, jy_gu, jy_dc, jy_changeorder) VALUES ({key}, 'T221', '{ymd}', '03', '8', '', '1'), ({key}, 'T221', '{ymd}', '05', '', '1', '')", "jin01");
            Sql($"INSERT INTO progressnote (prog_saup, prog_weibgu, prog_chart, prog_yuhyung, prog_jinchal, prog_ymd, prog_gubun, prog_dc) VALUES ({key}, 'T221', '{ymd}', 'B', '')");
            Sql($"INSERT INTO odr (or_saup, or_chart, or_ymd, or_gubun, or_dc) VALUES ('01', '22000001', '{ymd}', 'C', '')");
            Sql($"INSERT INTO {jr} (jr_saup, jr_weibgu, jr_chart, jr_yuhyung, jr_jinchal, jr_ymd, jr_dc) VALUES ({key}, 'T221', '{ymd}', ''), ({key}, 'T222', '{ymd}', '')", "jin01");

            modCommon.jrInfoAdd("jin01", jr, jy, "01", "1", "22000001", "00", "T221", ymd);

            var r = Rows($"SELECT jr_etc21, jr_etc22 FROM {jr} WHERE jr_chart = '22000001' AND jr_jinchal = 'T221'", "jin01").Rows[0];
            Assert.Equal("001000000000000", r["jr_etc21"]);
            Assert.Equal("01101111", r["jr_etc22"]);
            Clean();
        }

        /// <summary>The latest patientstate on or before the date, one entry per character; a latest
        /// value of NULL gives no entries (not a DBNull error).</summary>
        [Fact]
        public void GetDic_PState_TakesLatestStateAndNullAsEmpty()
        {
            Sql("DELETE FROM patientstate WHERE ps_chart = '22000002'");
            Sql("INSERT INTO patientstate (ps_chart, ps_ibymd, ps_ymd, ps_value) VALUES ('22000002', '20240101', '20240102', 'AB'), ('22000002', '20240101', '20240104', 'XYZ'), ('22000002', '20240101', '20240106', NULL)");
            var dic = modCommon.GetDic_PState("22000002", "20240101", "20240105");
            Assert.Equal(new[] { "X", "Y", "Z" }, new[] { dic[1], dic[2], dic[3] });
            Assert.Empty(modCommon.GetDic_PState("22000002", "20240101", "20240107"));
            Sql("DELETE FROM patientstate WHERE ps_chart = '22000002'");
        }
    }
}
