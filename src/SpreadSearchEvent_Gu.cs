/*
 * Turns clicked cells of one grid column into a fixed-list drop-down. The Spread override hooks
 * CellClick. A left click on a non-header cell in Column gives that cell a combo cell type, which
 * is built on first use and cached in xv. Clear sets Spread to null, which unhooks the handler,
 * and then zeroes the sheet index and column.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using GrapeCity.Win.Spread.InputMan.CellType;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class SpreadSearchEvent_Gu : SpreadSearchEvent
    {
        public SpreadSearchEvent_Gu(
            FarPoint.Win.Spread.FpSpread spread,
            int activeSheetIndex,
            int column)
        {
            Spread = spread;
            ActiveSheetIndex = activeSheetIndex;
            Column = column;
            return;
        }

        /// <summary>
        /// Built on the first qualifying click and reused afterwards, so every converted cell
        /// shares this one combo instance and its items.
        /// </summary>
        private GrapeCity.Win.Spread.InputMan.CellType.GcComboBoxCellType xv;

        /// <summary>
        /// Every assignment, including the constructor's and Clear's null, moves the CellClick
        /// handler from the old grid to the new one. A new delegate instance still detaches the old
        /// subscription because removal compares target and method.
        /// </summary>
        protected override FpSpread Spread
        {
            get => base.Spread;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new FarPoint.Win.Spread.CellClickEventHandler(Spread_CellClick);
                var prevSpread = base.Spread;
                if (prevSpread != null)
                {
                    prevSpread.CellClick -= eventHandler;
                }

                base.Spread = value;
                var currentSpread = base.Spread;
                if (currentSpread != null)
                {
                    currentSpread.CellClick += eventHandler;
                }
            }
        }

        private void Spread_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Header clicks and other columns are ignored, and in this column only the left button
            // acts.
            if (e.ColumnHeader == false && e.Column == Column)
            {
                var currentSheet = Spread.Sheets[ActiveSheetIndex];
                if (e.Button == MouseButtons.Left)
                {
                    if (xv == null)
                    {
                        string[] cboItems = new string[] 
                        { "0 급  여", "1 보험100%", "2 비급여", "3 100/100", "5 삭  제", 
                          "6 삭제(공상제외)", "7 자보환자납부액", "8 Free(지원실미전송)", "9 Free", "A 100/50",
                          "B 100/80", "D 100/30", "E 100/90"
                        };

                        // The thirteen entries are added in cboItems order, each as a one-value
                        // row of the single column.
                        var controller = new clsSpread.GcComboCellController(150, 600, 0, 0);
                        controller.ColumnAdd("G", 150);
                        controller.ItemsAdd(new object[] { cboItems[0] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[1] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[2] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[3] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[4] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[5] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[6] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[7] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[8] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[9] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[10] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[11] }, default(Color), default(Color));
                        controller.ItemsAdd(new object[] { cboItems[12] }, default(Color), default(Color));

                        xv = controller.gcComboCellType;
                    }

                    // Only the clicked row's cell changes; other cells in the column keep their
                    // type until they are clicked.
                    currentSheet.Cells[e.Row, Column].CellType = xv;
                }

                currentSheet = null;
            }

            return;
        }

        public override void Clear()
        {
            // Going through the overridden setter, not base.Spread, is what unhooks CellClick.
            Spread = null;
            ActiveSheetIndex = 0;
            Column = 0;
            return;
        }
    }
}
