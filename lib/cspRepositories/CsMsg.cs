// cspRepositories: the EMR message box with up to three buttons.
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using cspCalculateStructure;

namespace cspRepositories.EMR
{
    public static class CsMsg
    {
        /// <summary>
        /// Shows text with buttons btn1..btn3 (null or "" leaves a button out; "($Y)" in a caption makes Y its key)
        /// and returns the button pressed, 1..3, or 0 when closed without one (as frmMessageBox.CsMessageResult).
        /// defaultIndex is the zero-based button that has the focus.
        /// </summary>
        public static int Show(string title, string text, string btn1, string btn2, string btn3, int defaultIndex)
        {
            using (var frm = new frmMyMsg())
            {
                frm.Text = title;
                frm.txtMain.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
                frm.lblText.Text = frm.txtMain.Text;
                Button[] buttons = { frm.btnText1, frm.btnText2, frm.btnText3 };
                string[] captions = { btn1, btn2, btn3 };
                int shown = 0;
                for (int i = 0; i < 3; i++)
                {
                    Button b = buttons[i];
                    // Visible reads false until the form is shown, so the caption decides.
                    b.Visible = !string.IsNullOrEmpty(captions[i]);
                    if (string.IsNullOrEmpty(captions[i])) continue;
                    Match key = Regex.Match(captions[i], @"\(\$(\w)\)");
                    b.Text = key.Success ? captions[i].Replace(key.Value, "(" + key.Groups[1].Value + ")") : captions[i];
                    if (key.Success)
                    {
                        Keys k = (Keys)char.ToUpperInvariant(key.Groups[1].Value[0]);
                        frm.KeyDown += (s, e) => { if (e.KeyCode == k) b.PerformClick(); };
                    }
                    b.Location = new Point(10 + shown++ * (b.Width + 10), b.Top);
                }
                Size size = TextRenderer.MeasureText(frm.lblText.Text, frm.lblText.Font);
                frm.ClientSize = new Size(System.Math.Min(1000, System.Math.Max(20 + shown * (frm.btnText1.Width + 10), size.Width + 40)),
                    System.Math.Min(800, size.Height + 40 + frm.pnlBtn.Height));
                frm.BtnSelect = defaultIndex + 1;
                frm.ShowDialog();
                return frm.BtnIndex;
            }
        }
    }
}
