/*
 * Links several spreadsheet columns to drop-downs built from database lookups. Clicking a cell in
 * one of the listed columns gives it a drop-down of entries for the row's code when that code's
 * hmcode starts with "04". Otherwise the cell type is removed. When a drop-down closes with a
 * value selected, the records linked to that value are written in sequence order. They fill the
 * clicked column and the listed columns to its right, and each cell gets a name as its value and
 * the linked code as its Tag. Assigning Spread moves the CellClick handler between sheet controls,
 * and Clear detaches it.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using GrapeCity.Win.Spread.InputMan.CellType;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class SpreadSearchEvent_Hyul : SpreadSearchEvent
    {
        public SpreadSearchEvent_Hyul(FpSpread spread, int activeSheetIndex, int[] columns, int ysCodeColumn)
        {
            this.Spread = spread;
            this.ActiveSheetIndex = activeSheetIndex;
            this.Columns = columns;
            this.YsCodeColumn = ysCodeColumn;
        }

        internal override void Spread_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            var code = Conversions.ToString(((GcComboBox)clsSpread.GcComboCellController.GetGcComboBoxEditingControl(e)).SelectedValue);
            if (Operators.CompareString(code, "", false) != 0)
            {
                // Only records with hy_index 1 are used, and their hy_seq order decides which
                // column each record lands in.
                List<HyskModel> list = HyskData.GetList("hy_skcode", string.Format("AND hy_code = '{0}' AND hy_index = '1' ORDER BY hy_seq", code));
                if (list.Count != 0)
                {
                    // Only listed columns to the right of the clicked one receive the later
                    // records, so columns to the left are never overwritten.
                    var columns = Columns.ToList().FindAll(x => x > e.Column);
                    var sheet = Spread.Sheets[ActiveSheetIndex];
                    var setSpreadSkCode = new Action<int, int, string>((row, col, skCode) =>
                        {
                            // Each written cell needs one more lookup, to fetch the name for the
                            // linked code.
                            sheet.Cells[row, col].Value = HhyData.GetModel("hy_myung", string.Format("AND hy_code = '{0}'", skCode)).myung;
                            sheet.Cells[row, col].Tag = skCode;
                        });

                    // Adding the clicked column and sorting puts it first, so record 0 lands in
                    // the clicked cell. Example: Columns {3, 5, 7} and a close-up in column 5 give
                    // [5, 7], so records 0 and 1 go to columns 5 and 7.
                    columns.Add(e.Column);
                    columns.Sort();
                    for (int i = 0; i < list.Count; i++)
                    {
                        var column = modCommon.get(columns, i);
                        if (column >= e.Column)
                            setSpreadSkCode(e.Row, column, list[i].skcode);
                    }
                }
            }
        }

        private GcComboBoxCellType GetGcComboCellType(string ysCode)
        {
            // Returns null for an empty code or when no entries exist, and the click handler then
            // leaves the cell with no custom type.
            if (Operators.CompareString(ysCode, "", false) == 0)
                return null;
            // Entries are sorted by yh_hmyung, so the list shows them in name order, with the code
            // and name as its two visible columns.
            var list = HyhData.GetList("yh_hcode, yh_hmyung", string.Format("AND yh_code = '{0}' AND yh_gubun = 'A' ORDER BY yh_hmyung", ysCode.Replace("'", "''")));
            if (list.Count == 0)
                return null;
            var controller = new clsSpread.GcComboCellController(270, 300, 1);
            controller.ColumnAdd("코드", 70);
            controller.ColumnAdd("명칭", 200);
            foreach (var model in list)
            {
                controller.ItemsAdd(new object[] { model.hcode, model.hmyung });
            }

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

        private void Spread_CellClick(object sender, CellClickEventArgs e)
        {
            // Any column in Columns qualifies, and the drop-down goes on the clicked column
            // itself.
            if (!e.ColumnHeader && this.Columns.Contains(e.Column))
            {
                var sheet = this.Spread.Sheets[this.ActiveSheetIndex];

                var code = Strings.Trim(Conversions.ToString(sheet.Cells[e.Row, this.YsCodeColumn].Value));
                if (Operators.CompareString(code, "", false) != 0)
                {
                    var ys = YsData.GetModel("ys_hmcode", string.Format("AND ys_code = '{0}'", code.Replace("'", "''")));
                    // Only the first two characters of hmcode are tested here.
                    if (Operators.CompareString(Strings.Left(ys.hmcode, 2), "04", false) == 0)
                    {
                        sheet.Cells[e.Row, e.Column].CellType = GetGcComboCellType(code);
                        return;
                    }
                }
                // Reached for blank codes and for other hmcode prefixes. It removes any drop-down
                // left on that cell from an earlier click.
                sheet.Cells[e.Row, e.Column].CellType = null;
            }
        }

        public override void Clear()
        {
            this.Spread = null;
            this.ActiveSheetIndex = 0;
            this.Columns = null;
            this.YsCodeColumn = 0;
        }
    }
}
