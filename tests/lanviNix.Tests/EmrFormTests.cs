using System.Linq;
using FarPoint.Win.Spread;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    [Collection("Program")]
    public class EmrFormTests
    {
        [Fact]
        public void HtmlSaveStoresTheHeaderBodyAndIndexedFieldsAndDeleteRemovesThem()
        {
            // A new form: its table and its log table are made by the first save.
            Sql("DROP TABLE IF EXISTS emrfT13A", "emr");
            Sql("DROP TABLE IF EXISTS emrflogT13A", "emrlog");
            Sql("DELETE FROM mrform WHERE mrf_code = 'T13A'; DELETE FROM emrfield WHERE ef_mrfcode = 'T13A'; DELETE FROM emrfieldlist WHERE efl_mrfcode = 'T13A'; DELETE FROM emrchartforms WHERE ecf_chart = '13000003'", "emr");
            Sql("INSERT INTO mrform SET mrf_code = 'T13A', mrf_name = 'test form', mrf_kind = 'K1', mrf_etc2 = 'S1', mrf_efgubun = 'A', mrf_yuhyogubun = '0'; INSERT INTO emrfield SET ef_index = 2, ef_mrfcode = 'T13A', ef_fieldname = 'BP', ef_row = 1, ef_col = 2, ef_dup = 1", "emr");
            var user = new cspVarSetup.clsVarSetup.userRecord { ID = "t13_doc", Name = "Doc" };
            // The installed program folder has its temp folder, where the sheet is saved before it is stored.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "temp"));
            var key = new EMRChartFormsModel { Saup = "01", Chart = "13000003", Yuhyung = "1", Jinchal = "1", mrfCode = "T13A" };
            using (var spr = new FpSpread())
            {
                spr.Sheets[0].RowCount = 5; spr.Sheets[0].ColumnCount = 5;
                spr.Sheets[0].Cells[1, 2].Value = "120/80";
                Assert.True(ClosingModals(() => EMRFormData.HTML.Save(spr, ref key, "20260103", user)));
                key.Auto = System.Convert.ToInt64(One("SELECT ecf_auto FROM emrchartforms WHERE ecf_chart = '13000003'", "emr"));
                Assert.True(ClosingModals(() => EMRFormData.HTML.Save(spr, ref key, "20260103", user)));   // an edit replaces the body
            }
            long auto = System.Convert.ToInt64(One("SELECT ecf_auto FROM emrchartforms WHERE ecf_chart = '13000003'", "emr"));
            Assert.Equal(1L, Count($"SELECT COUNT(*) FROM emrfT13A WHERE emrf_ecfauto = {auto}", "emr"));
            Assert.True(Count($"SELECT COUNT(*) FROM emrflogT13A WHERE emrf_ecfauto = {auto}", "emrlog") > 0);
            var saved = EMRChartFormsData.GetModel(auto);
            // The form's scan type and kind are taken from mrform on every save and come back as Etc1 and Etc2.
            Assert.Equal(new[] { "S1", "K1", "test form" }, new[] { saved.Etc1, saved.Etc2, saved.mrfName });
            Assert.Equal("120/80", One($"SELECT efl_fieldvalue FROM emrfieldlist WHERE efl_ecfauto = {auto} AND efl_fieldname = 'BP'", "emr"));

            // Saved anew over the day's form (answered yes): the record keeps the save date.
            var anew = new EMRChartFormsModel { Saup = "01", Chart = "13000003", Yuhyung = "1", Jinchal = "1", mrfCode = "T13A" };
            using (var spr = new FpSpread())
                Assert.True(ClosingModals(() => EMRFormData.HTML.Save(spr, ref anew, "20260103", user), f => f.DialogResult = System.Windows.Forms.DialogResult.Yes));
            Assert.Equal("20260103", One("SELECT ecf_ymd FROM emrchartforms WHERE ecf_chart = '13000003' ORDER BY ecf_auto DESC LIMIT 1", "emr"));

            EMRFormData.HTML.Delete("T13A", user, auto);
            Assert.Null(One($"SELECT ecf_auto FROM emrchartforms WHERE ecf_auto = {auto}", "emr"));
            Assert.Null(One($"SELECT efl_auto FROM emrfieldlist WHERE efl_ecfauto = {auto}", "emr"));
            Assert.Null(One($"SELECT emrf_ecfauto FROM emrfT13A WHERE emrf_ecfauto = {auto}", "emr"));
        }

        [Fact]
        public void IncompleteDtUlSaveUpdatesTheRowItsKeyNames()
        {
            Sql("DELETE FROM incompletedtul WHERE dul_chart = '13000004'", "cs2002");
            var ul = new IncompleteDtUlModel { Chart = "13000004", Ymd = "20260104", Mrfcode = "T13A", Title = "first" };
            ul.Save();
            long auto = ul.Auto;
            Assert.True(auto > 0);
            // A loaded row (its key set) that is saved again keeps its key and stays one row.
            ul.Title = "second";
            ul.Save();
            Assert.Equal(auto, ul.Auto);
            Assert.Equal(1L, System.Convert.ToInt64(One("SELECT COUNT(*) FROM incompletedtul WHERE dul_chart = '13000004'", "cs2002")));
            Assert.Equal("second", One("SELECT dul_title FROM incompletedtul WHERE dul_chart = '13000004'", "cs2002"));
            // A key left 0 finds the stored row by chart, date and form.
            var again = new IncompleteDtUlModel { Chart = "13000004", Ymd = "20260104", Mrfcode = "T13A", Title = "third" };
            again.Save();
            Assert.Equal(auto, again.Auto);
        }
    }
}
