using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using lanviNix;

namespace lanviNix.Tests
{
    /// <summary>Helpers the test classes share (use with <c>using static lanviNix.Tests.TestDb;</c>).</summary>
    public static class TestDb
    {
        /// <summary>This year: db/load.sh makes the monthly and yearly tables (jr{Y}01, sn{Y}, emrcert{Y}, ...) for it.</summary>
        public static readonly string Y = DateTime.Now.Year.ToString();

        public static void Sql(string sql, string db = "cs2002") => modCommon.My_EXECUTE(modCommon.myCon, sql, db);
        public static long Ins(string sql, string db = "cs2002") { long a = 0; modCommon.My_EXECUTE(modCommon.myCon, sql, db, ref a); return a; }
        public static DataTable Rows(string sql, string db = "cs2002") => modCommon.My_SELECT(modCommon.myCon, sql, db);
        public static object One(string sql, string db = "cs2002") => Rows(sql, db).Rows.Cast<DataRow>().Select(r => r[0]).FirstOrDefault();
        public static long Count(string sql, string db = "cs2002") => modCommon.DpQueryFirst<long>(modCommon.myCon, sql, null, db);

        /// <summary>Runs open, gives the windows it opened (title and text boxes) and closes them.</summary>
        public static string[] Opened(Action open)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            open();
            Application.DoEvents();
            var forms = Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f)).ToList();
            var texts = forms.Select(f => f.Text + "\n" + string.Join("\n", f.Controls.OfType<TextBox>().Select(t => t.Text))).ToArray();
            forms.ForEach(f => f.Close());
            return texts;
        }

        /// <summary>Runs a call that may open a modal box, closing every modal window that shows up meanwhile.</summary>
        public static T ClosingModals<T>(Func<T> call, Action<Form> onModal = null)
        {
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    onModal?.Invoke(f);
                    if (!f.IsDisposed && f.Visible) f.Close();
                }
            };
            timer.Start();
            try { return call(); } finally { timer.Dispose(); }
        }
    }
}
