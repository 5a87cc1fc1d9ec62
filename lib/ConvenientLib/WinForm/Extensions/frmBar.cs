// ConvenientLib: the maker's general helper library. A small progress window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConvenientLib.WinForm.Extensions
{
    /// <summary>A borderless progress window: a caption, a bar and a line of text.</summary>
    public class frmBar : Form
    {
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Top, Height = 22 };
        private readonly Label _text = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public frmBar(string title)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 76);
            Padding = new Padding(8, 4, 8, 4);
            _title.Text = title;
            Text = title;
            Controls.Add(_text);
            Controls.Add(_bar);
            Controls.Add(_title);
        }

        /// <summary>Places the window over the middle of parent (the screen's middle without one).</summary>
        public void MoveToCenterParent(Form parent)
        {
            if (parent == null) return;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(parent.Left + (parent.Width - Width) / 2, parent.Top + (parent.Height - Height) / 2);
        }

        /// <summary>Shows current of total (text, or "current / total"); onDoEvent lets the UI thread repaint during long work.</summary>
        public void Progress(int current, int total, string text = null, bool onDoEvent = true)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Progress(current, total, text, false)));
                return;
            }
            _bar.Maximum = Math.Max(total, 1);
            _bar.Value = Math.Max(0, Math.Min(current, _bar.Maximum));
            _text.Text = text ?? $"{current} / {total}";
            if (onDoEvent) Application.DoEvents();
            else Refresh();
        }
    }
}
