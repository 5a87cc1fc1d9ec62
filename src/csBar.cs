/*
 * Wraps a frmBar progress form: Show can centre it on a parent, Progress passes the counts
 * through, and Close both closes and disposes it.
 */
using System;
using System.Windows.Forms;
using ConvenientLib.WinForm.Extensions;

namespace lanviNix
{
    public class csBar : IDisposable {
        private frmBar frmBar;

        public csBar(string title) {
            frmBar = new frmBar(title);
        }

        public void Show() {
            frmBar.Show();
        }

        public void Show(Form parent) {
            frmBar.MoveToCenterParent(parent);
            frmBar.Show(parent);
        }

        public void Progress(int cCnt, int rCnt, string barText = null, bool onDoEvent = true) {
            frmBar.Progress(cCnt, rCnt, barText, onDoEvent);
        }

        public void Close() {
            frmBar.Close();
            frmBar.Dispose();
        }

        /// <summary>
        /// Dispose only calls Close, so a using block closes the form at its end.
        /// </summary>
        public void Dispose() => Close();
    }
}
