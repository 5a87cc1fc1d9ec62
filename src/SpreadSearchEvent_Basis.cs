/*
 * Turns a cell in one column of a spreadsheet into a drop-down of fixed choices when it is
 * left-clicked. Assigning Spread moves the CellClick handler from the previous sheet control to
 * the new one. Clear detaches the handler by setting Spread to null. The drop-down cell type is
 * built once on first use, and the same instance is reused for every clicked row.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using GrapeCity.Win.Spread.InputMan.CellType;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class SpreadSearchEvent_Basis : SpreadSearchEvent
    {
        public SpreadSearchEvent_Basis(FpSpread spread, int activeSheetIndex, int column)
        {
            this.Spread = spread;
            this.ActiveSheetIndex = activeSheetIndex;
            this.Column = column;
        }

        private GcComboBoxCellType GetGcComboCellType()
        {
            var controller = new clsSpread.GcComboCellController(140, 600);
            controller.ColumnAdd("Basis", 140);
            controller.ItemsAdd(new object[] { "  적용안함" });
            controller.ItemsAdd(new object[] { "B 기준처방" });
            controller.ItemsAdd(new object[] { "H 임의처방,단미제" });
            controller.ItemsAdd(new object[] { "A 가미제" });
            controller.ItemsAdd(new object[] { "S 감미제" });

            return controller.gcComboCellType;
        }

        /// <summary>
        /// Cached across clicks and rows; Clear does not reset it.
        /// </summary>
        private GcComboBoxCellType gcComboCellType_;

        protected override FpSpread Spread
        {
            get => base.Spread;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate instance still removes the earlier subscription, because
                // delegates compare equal by target and method.
                var Spread_CellClickHandler = new CellClickEventHandler(Spread_CellClick);
                if (this.Spread != null)
                    this.Spread.CellClick -= Spread_CellClickHandler;
                base.Spread = value;
                if (this.Spread != null)
                    this.Spread.CellClick += Spread_CellClickHandler;
            }
        }

        private void Spread_CellClick(object sender, CellClickEventArgs e)
        {
            // Header clicks and other columns are ignored. Only the left button assigns the
            // drop-down; other buttons change nothing.
            if (!e.ColumnHeader && e.Column == this.Column)
            {
                var workSheet = this.Spread.Sheets[this.ActiveSheetIndex];

                if (e.Button == MouseButtons.Left)
                {
                    if (gcComboCellType_ == null)
                        gcComboCellType_ = GetGcComboCellType();
                    workSheet.Cells[e.Row, this.Column].CellType = gcComboCellType_;
                }
            }
        }

        public override void Clear()
        {
            this.Spread = null;
            this.ActiveSheetIndex = 0;
            this.Column = 0;
        }
    }
}
