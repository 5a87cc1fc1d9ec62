/*
 * xUnit tests that run against live databases through the TestDb helpers and check several kinds
 * of data. These cover form entries with their log, inpatient insurance periods, dialysis record
 * notes, named lists, transaction rollback, chart memos, fee class bases and disease-name search.
 * Each test clears its test-only keys (T27 codes, 27000001 charts) before it starts, so leftovers
 * from an aborted run do not affect the asserts, and most clear them again at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using cspModels.Cs2002;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Form entries, insurance periods, dialysis notes, named lists, transactions, chart memos, fee classes and disease names.</summary>
    [Collection("Program")]
    public class FormAndLedgerTests
    {
        [Fact]
        public void FormEntryIsSavedUpdatedLoggedAndSoftDeleted()
        {
            Sql("DELETE FROM input WHERE in_gubun = 'T27in'; DELETE FROM inputlog WHERE in_gubun = 'T27in'");
            var d = new InputData("T27in");
            // With Auto unset, Save inserts the entry and returns its new in_auto. Once Auto is
            // set to that value, the next Save updates the same row.
            var m = new InputModel { Header = "0", Chart = "27000001", Ymd = $"{Y}0105", Time = "0900" };
            m.var[0] = "a";
            int auto = d.Save(m, "t27_user");
            Assert.True(auto > 0);
            m.Auto = auto;
            m.var[0] = "b";
            d.Save(m, "t27_user");
            Assert.Equal("b", d.GetBodyModels("27000001", $"{Y}0105").Single().var[0]);
            // GetMaxDup is 0 when the chart and date hold a single entry.
            Assert.Equal(0, InputData.GetMaxDup("27000001", $"{Y}0105"));
            // Delete keeps the row and marks it, and IsDc then reports -1 for that id.
            d.Delete(auto, "t27_user");
            Assert.Equal(-1, InputData.IsDc(auto));
            // every write is copied to inputlog under the row's own in_auto
            Assert.Equal(new[] { "A:a", "U:b", "D:b" }, Rows($"SELECT in_loggubun, in_var1 FROM inputlog WHERE in_auto = {auto} ORDER BY in_logauto").Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]).ToArray());
            Sql("DELETE FROM input WHERE in_gubun = 'T27in'; DELETE FROM inputlog WHERE in_gubun = 'T27in'");
        }

        [Fact]
        public void InpatientInsuranceTypeAndStitchedCoveragePeriod()
        {
            Sql("DELETE FROM ich WHERE ch_chart = '27000002'");
            // The three periods are 0101 to 0105 (type 01) and the back-to-back 0110 to 0115 and
            // 0116 to 0120 (both type 02), all under admission date 0101 and ch_etc9 'A'.
            foreach (var (s, e, yu) in new[] { ("0101", "0105", "01"), ("0110", "0115", "02"), ("0116", "0120", "02") })
                Sql($"INSERT INTO ich SET ch_chart = '27000002', ch_ibymd = '{Y}0101', ch_startymd = '{Y}{s}', ch_endymd = '{Y}{e}', ch_yuhyung = '{yu}', ch_jabo = '0', ch_etc4 = '3', ch_etc9 = 'A'");
            // 0103 falls in the first period and 0112 in the second. 0108 lies in the gap, so it
            // gets an empty type.
            Assert.Equal(new[] { "01", "02", "" }, new[] { "0103", "0112", "0108" }.Select(md => IchModel.GetYuhyung("27000002", $"{Y}0101", $"{Y}{md}")).ToArray());
            // 0110-0115 joins 0116-0120; 0101-0105 is cut off by the gap
            var p = IchModel.GetSpecificDatePeriod("27000002", $"{Y}0101", "A");
            Assert.Equal(($"{Y}0110", $"{Y}0120"), (p.startYmd.ToString("yyyyMMdd"), p.endYmd.ToString("yyyyMMdd")));
            Sql("DELETE FROM ich WHERE ch_chart = '27000002'");
        }

        [Fact]
        public void DialysisRecordNotesChangeIsSaved()
        {
            Sql("DELETE FROM toorecord WHERE tr_gdauto = 2700001; DELETE FROM cs2002log.toorecordlog WHERE tr_gdauto = 2700001");
            // The second save for the same gdauto carries Upuser instead of User. FindByGdAuto
            // returning n2 shows it updated the existing row.
            ToorecordRepository.Save(new TooRecord { Gdauto = 2700001, Machine = "M1", Notes = "n1", User = "t27_nurse" });
            ToorecordRepository.Save(new TooRecord { Gdauto = 2700001, Machine = "M1", Notes = "n2", Upuser = "t27_nurse" });
            Assert.Equal("n2", ToorecordRepository.FindByGdAuto(2700001).Notes);
            // The log table is named with its database prefix so that one statement on the default
            // connection clears both.
            Sql("DELETE FROM toorecord WHERE tr_gdauto = 2700001; DELETE FROM cs2002log.toorecordlog WHERE tr_gdauto = 2700001");
        }

        [Fact]
        public void NamedListWithAQuoteInANameIsSavedAndLogged()
        {
            Sql("DELETE FROM tb WHERE tb_gubun = 'T27tb'; DELETE FROM cs2002log.tblog WHERE tb_gubun = 'T27tb'");
            // The count query doubles the quote, as SQL literals require, so it matches only if
            // O'Neil was written to tblog unchanged.
            TbRepository.Save(new List<Tb> { new Tb { Gubun = "T27tb", Myung = "O'Neil", Seq = 1, Chk = "1" } }, "T27tb", "t27_nurse");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM tblog WHERE tb_gubun = 'T27tb' AND tb_myung = 'O''Neil'", "cs2002log"));
            Sql("DELETE FROM tb WHERE tb_gubun = 'T27tb'; DELETE FROM cs2002log.tblog WHERE tb_gubun = 'T27tb'");
        }

        [Fact]
        public void FailedTransactionBeginLeavesTheNextTransactionWhole()
        {
            Sql("DELETE FROM baselist WHERE bl_gubun = 't27_tx'");
            var outside = modCommon.myCon.BeginTransaction();
            try
            {
                // a transaction already open on the connection makes BeginTransaction throw
                Assert.Throws<InvalidOperationException>(() => modCommon.Transaction(modCommon.myCon, () => { }, true));
            }
            finally { outside.Rollback(); }
            // This transaction runs after the failed begin above. The body's ArgumentException
            // passes out of Transaction as it is, and the row inserted inside it must be gone
            // afterwards.
            Assert.Throws<ArgumentException>(() => modCommon.Transaction(modCommon.myCon, () =>
            {
                Sql("INSERT INTO baselist (bl_gubun, bl_code) VALUES ('t27_tx', 'x')");
                throw new ArgumentException("fails");
            }, true));
            Assert.False(clsBaseList.Exists("t27_tx", "x"));
            Sql("DELETE FROM baselist WHERE bl_gubun = 't27_tx'");
        }

        [Fact]
        public void ChartMemoIsUpsertedPerChartAndKey()
        {
            Sql("DELETE FROM sjc WHERE sjc_chart = '27000003'");
            // Both inserts use the same chart and index, so only one row remains, holding the
            // later text.
            SjcData.Insert(new SjcModel { index = "1", chart = "27000003", jc = "first" });
            SjcData.Insert(new SjcModel { index = "1", chart = "27000003", jc = "second" });
            // GetList takes a column list and a WHERE fragment that starts with AND.
            Assert.Equal(new[] { "second" }, SjcData.GetList(" * ", "AND sjc_chart = '27000003'").Select(s => s.jc).ToArray());
            Sql("DELETE FROM sjc WHERE sjc_chart = '27000003'");
        }

        [Fact]
        public void FeeClassBasesAreSavedFoundAndDeleted()
        {
            Sql("DELETE FROM sugaclassbases WHERE scb_sclass LIKE 'T27%'");
            // The row is found both through gubun plus lclass and through its sclass. After
            // Delete, FindBySClass returns null, so that delete also serves as the cleanup.
            SugaClassBasesRepository.Save(new SugaClassBases { Gubun = "2", LClass = "00", SClass = "T27S", SClassName = "검사" });
            Assert.Equal(new[] { "검사" }, SugaClassBasesRepository.Find("2", "00").Where(s => s.SClass == "T27S").Select(s => s.SClassName).ToArray());
            Assert.Equal("검사", SugaClassBasesRepository.FindBySClass("T27S").SClassName);
            SugaClassBasesRepository.Delete("T27S");
            Assert.Null(SugaClassBasesRepository.FindBySClass("T27S"));
        }

        [Fact]
        public void DiseaseNameSearchKeepsTheNewestNameOfLiveCodesOnly()
        {
            Sql("DELETE FROM sknames WHERE skn_code LIKE 'T27%'; DELETE FROM sk WHERE sk_code LIKE 'T27%'");
            // T27A has two names, and only its 20230101 one is expected. T27C's start year is one
            // after Y, so it is later than the date searched.
            Sql($@"INSERT INTO sknames (skn_code, skn_ymd, skn_kormyung, skn_engmyung, skn_ilyun) VALUES ('T27A', '20200101', 't27 옛 위염', 'old', 0),
                ('T27A', '20230101', 't27 급성 위염', 'acute', 0), ('T27B', '20200101', 't27 만성 위염', 'chronic', 0), ('T27C', '{int.Parse(Y) + 1}0101', 't27 새 위염', 'new', 0)");
            Sql("INSERT INTO sk (sk_code, sk_ymd, sk_etc1) VALUES ('T27B', '20200101', '20210101')");
            // T27B's end date has passed, T27C starts after the date asked for
            Assert.Equal(new[] { "T27A:t27 급성 위염" }, SkNamesData.GetList_Search($"{Y}0101", "위염  t27").Select(s => s.code + ":" + s.kormyung).ToArray());
            Sql("DELETE FROM sknames WHERE skn_code LIKE 'T27%'; DELETE FROM sk WHERE sk_code LIKE 'T27%'");
        }
    }
}
