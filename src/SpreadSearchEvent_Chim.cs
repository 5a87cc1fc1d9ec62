/*
 * Gives cells in one column a drop-down of fixed choices, but only for rows whose code maps to a
 * record with a matching hmcode. The code is read from another column and looked up through YsData
 * on each click. Rows that do not match have their cell type removed. A new drop-down type is
 * built for each qualifying click. Assigning Spread moves the CellClick handler between sheet
 * controls, and Clear detaches it.
 */
using FarPoint.Win.Spread;
using GrapeCity.Win.Spread.InputMan.CellType;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class SpreadSearchEvent_Chim : SpreadSearchEvent
    {
        public SpreadSearchEvent_Chim(FpSpread spread, int activeSheetIndex, int column, int ysCodeColumn)
        {
            this.Spread = spread;
            this.ActiveSheetIndex = activeSheetIndex;
            this.Column = column;
            this.YsCodeColumn = ysCodeColumn;
        }

        private void Spread_CellClick(object sender, CellClickEventArgs e)
        {
            if (!e.ColumnHeader && e.Column == this.Column)
            {
                FarPoint.Win.Spread.SheetView workSheet = this.Spread.Sheets[this.ActiveSheetIndex];
                // The code cell's value is trimmed, so a blank or whitespace-only code skips the
                // lookup and falls through to clearing the cell type.
                string code = Strings.Trim(Conversions.ToString(workSheet.Cells[e.Row, this.YsCodeColumn].Value));
                if (Operators.CompareString(code, "", false) != 0)
                {
                    // Single quotes are doubled so the code can sit inside the quoted SQL literal.
                    string hmcode = YsData.GetModel("ys_hmcode", string.Format("AND ys_code = '{0}'", code.Replace("'", "''"))).hmcode;
                    // Both tests must hold: characters 1-2 equal "04", and characters 3-4, counted
                    // from 1 by Mid, equal "11". So "0411..." qualifies and "0412..." does not.
                    if (Operators.CompareString(Strings.Left(hmcode, 2), "04", false) == 0 && Operators.CompareString(Strings.Mid(hmcode, 3, 2), "11", false) == 0)
                    {
                        workSheet.Cells[e.Row, this.Column].CellType = GetGcComboCellType();
                        return;
                    }
                }
                // Reached for empty codes and for non-matching hmcode values. It removes any
                // drop-down left on that cell from an earlier click.
                workSheet.Cells[e.Row, this.Column].CellType = null;
            }
        }

        private GcComboBoxCellType GetGcComboCellType()
        {
            var controller = new clsSpread.GcComboCellController(200, 300, 1);
            // The zero-width first column is not visible, so only the second column's text shows
            // in the list.
            controller.ColumnAdd("", 0);
            controller.ColumnAdd("침술", 200);
            controller.ItemsAdd(new object[] { "0", "0 적용안함" });
            controller.ItemsAdd(new object[] { "1", "1 자락술,도침술,산침술(산자법)" });
            controller.ItemsAdd(new object[] { "2", "2 사암침법,오행침법,체질침법" });
            controller.ItemsAdd(new object[] { "3", "3 화침,온침" });

            return controller.gcComboCellType;
        }

        protected override FpSpread Spread
        {
            get => base.Spread;

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var Spread_CellClickHandler = new CellClickEventHandler(Spread_CellClick);
                if (this.Spread != null)
                    this.Spread.CellClick -= Spread_CellClickHandler;
                base.Spread = value;
                if (this.Spread != null)
                    this.Spread.CellClick += Spread_CellClickHandler;
            }
        }

        public override void Clear()
        {
            this.Spread = null;
            this.ActiveSheetIndex = 0;
            this.Column = 0;
            this.YsCodeColumn = 0;
        }
    }
}
