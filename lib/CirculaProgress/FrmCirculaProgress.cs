// CirculaProgress: the maker's progress window, a small borderless box with a turning arc while work runs.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CirculaProgress
{
    public class FrmCirculaProgress : Form
    {
        /// <summary>
        /// The 80 ms interval with 30-degree steps turns the arc once around in 12 ticks, just
        /// under a second.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 80 };
        private int angle;

        public FrmCirculaProgress()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(64, 64);
            DoubleBuffered = true;
            // Each tick moves the arc start 30 degrees, wrapping 330 back to 0, and repaints;
            // DoubleBuffered keeps these repaints from flickering.
            timer.Tick += (s, e) => { angle = (angle + 30) % 360; Invalidate(); };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The timer runs only while the form is shown, so a hidden form does no repainting.
            timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var track = new Pen(Color.Gainsboro, 6))
            using (var arc = new Pen(SystemColors.Highlight, 6))
            {
                // A 10-pixel inset keeps the 6-pixel pens inside the client area; at 64x64 the
                // ring is 44 pixels across.
                var r = new Rectangle(10, 10, ClientSize.Width - 20, ClientSize.Height - 20);
                e.Graphics.DrawEllipse(track, r);
                // A quarter-circle arc is drawn over the grey full ring, starting at the current
                // angle.
                e.Graphics.DrawArc(arc, r, angle, 90);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The form owns the timer, so the timer is disposed together with the form.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
