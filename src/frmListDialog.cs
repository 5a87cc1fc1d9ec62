/*
 * Code-behind for a borderless list-picking dialog: the select button and a list double-click
 * store the chosen item's value in SelectedValue and close, cancel clears it, and each paint draws
 * a two-pixel black frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComBase;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using lanviNix;

namespace lanviNix
{
    public partial class frmListDialog
    {
        internal string SelectedValue;

        /// <summary>
        /// 리스트 출력용 다이얼로그 폼
        /// </summary>
        public frmListDialog()
        {
            Paint += frmListDialog_Paint;
            // The pen is created lazily on first paint and released when the form is disposed.
            Disposed += (s, e) => pen?.Dispose();
            InitializeComponent();
        }

        Pen pen;

        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectedValue = lb.SelectedValue?.ToString();
            Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            SelectedValue = null;
            Close();
        }

        private void frmListDialog_Paint(object sender, PaintEventArgs e)
        {
            if (pen is null)
            {
                pen = new Pen(Color.Black, 2);
            }

            e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
        }
    }
}
