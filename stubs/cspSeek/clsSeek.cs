// Stand-in for the cspSeek / pelnodexSeek screen module, loaded by file name: the patient, admission and code searches
// (FormManager, CsRef, modCommon, SpreadSearchEvent_Yewe). Each search looks on this machine's database, shows the
// matches in a window to pick from and hands back the picked row by reference, laid out as the callers cut it up;
// nothing picked hands back "". The patient-group popup opens a window naming what it was given.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lanviNix;
using MySql.Data.MySqlClient;

namespace cspSeek
{
    public class clsSeek : cspRefInterface.ICspSeek
    {
        // IRef.CspSeek: modCommon.ComboSetAndChartSearch.cs opens the patient-group popup.
        public void PopUpWjBunryu(string chart, string ymd)
            => StandIn.Open(MethodBase.GetCurrentMethod(), chart, ymd);

        // Patients (wj) by chart number (digits, padded to 8) or by the start of the name; every patient when sCode
        // is blank. Hands back the chart in 1-8 and the name from 11 (modCommon.InjukSearchShow, the main window).
        // modCommon.InjukSearchShow passes 4 arguments, CsRef 6.
        public void InjukSearch(object suRec, object con, string gubun, ref string sCode, object owner = null, object point = null)
        {
            string text = (sCode ?? "").Trim();
            bool byChart = text != "" && text.All(char.IsDigit);
            var rows = Query(con, $@"SELECT wj_chart, wj_suname, wj_birthday FROM `{modCommon.WSREC.DBDir}`.wj
WHERE @text = '' OR wj_chart = @chart OR (@byChart = 0 AND wj_suname LIKE CONCAT(@text, '%')) ORDER BY wj_chart LIMIT 500",
                ("@text", text), ("@chart", byChart ? text.PadLeft(8, '0') : ""), ("@byChart", byChart ? 1 : 0));
            sCode = Pick("인적검색", rows, r => $"{r["wj_chart"]}  {r["wj_suname"]}  {r["wj_birthday"]}",
                r => Fixed(r["wj_chart"], 8) + "  " + Convert.ToString(r["wj_suname"]).Trim());
        }

        // Admissions (it): gubun "2" those discharged, otherwise those still in; for the chart in code when it holds one.
        // Hands back the chart in 1-8, two blanks, the admission date in 11-18 and the discharge date in 19-26
        // (FormManager.Show입퇴원조회, CsRef.Forms.입퇴원조회). FormManager passes 6 arguments (kind "통합"), CsRef 8.
        public void IbSearch(object suRec, object kwaSuRec, object con, string gubun, string kind, ref string code, string etc1 = "", string etc2 = "")
        {
            string db = modCommon.WSREC.DBDir, chart = (code ?? "").PadRight(8).Substring(0, 8).Trim();
            var rows = Query(con, $@"SELECT it_chart, wj_suname, it_ibymd, it_teymd FROM `{db}`.it LEFT JOIN `{db}`.wj ON wj_chart = it_chart
WHERE it_dc <> '1' AND (it_teymd <> '') = @tewon AND (@chart = '' OR it_chart = @chart) ORDER BY it_ibymd DESC, it_chart LIMIT 500",
                ("@tewon", gubun == "2" ? 1 : 0), ("@chart", chart));
            code = Pick("입퇴원조회", rows, r => $"{r["it_chart"]}  {r["wj_suname"]}  {r["it_ibymd"]}~{r["it_teymd"]}",
                r => Fixed(r["it_chart"], 8) + "  " + Fixed(r["it_ibymd"], 8) + Fixed(r["it_teymd"], 8));
        }

        // Codes of the kind (the first two characters of br_code) in hbr for gubun "H", otherwise in br.
        // Hands back "code,name", the code without its kind (SpreadSearchEvent_Yewe).
        public void BrSearch(object suRec, object con, string gubun, ref string result, string kind)
        {
            var rows = Query(con, $@"SELECT MID(br_code, 3) AS code, br_myung FROM `{modCommon.WSREC.DBDir}`.{(gubun == "H" ? "hbr" : "br")}
WHERE br_code LIKE CONCAT(@kind, '%') ORDER BY br_code", ("@kind", kind ?? ""));
            result = Pick("코드검색", rows, r => $"{r["code"]}  {r["br_myung"]}", r => $"{r["code"]},{r["br_myung"]}");
        }

        static DataTable Query(object con, string sql, params (string Name, object Value)[] parameters)
        {
            using (var cmd = new MySqlCommand(sql, con as MySqlConnection ?? modCommon.myCon))
            using (var adapter = new MySqlDataAdapter(cmd))
            {
                foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Name, p.Value);
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        static string Fixed(object value, int width) => Convert.ToString(value).Trim().PadRight(width).Substring(0, width);

        // The matches in a modal list, the first one chosen; the answer of the row picked, or "" when none is.
        static string Pick(string title, DataTable rows, Func<DataRow, string> line, Func<DataRow, string> answer)
        {
            using (var f = new Form { Text = $"{StandIn.Module} - {title} (stand-in)", Size = new Size(420, 360), StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                var ok = new Button { Text = "선택", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                list.Items.AddRange(rows.Rows.Cast<DataRow>().Select(line).ToArray<object>());
                if (list.Items.Count > 0) list.SelectedIndex = 0;
                list.DoubleClick += (s, e) => f.DialogResult = DialogResult.OK;
                f.Controls.Add(list);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                return f.ShowDialog() == DialogResult.OK && list.SelectedIndex >= 0 ? answer(rows.Rows[list.SelectedIndex]) : "";
            }
        }
    }
}
