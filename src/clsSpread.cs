/*
 * Helpers for FarPoint Spread sheets: collecting selected rows, setting one-page-wide smart
 * printing, merging border sides into cell ranges, restoring row order and focus by a key column,
 * building a multi-column GcComboBox cell type from queried code data, marking repeated column
 * values, and rendering a sheet to bitmaps page by page. BorderController.DrawLine works out a
 * block from the selection or active cell and hands each edge to BorderSet, which merges one side
 * into each cell's existing ComplexBorder. Remember must capture state (FixRows(true),
 * SortRows_Start or FocusRow_Start) before its End methods run, because those read the keys and
 * positions it stored. SheetViewBitmapController snapshots the spread's display settings when
 * constructed and writes them back after rendering.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using Microsoft.VisualBasic;

using GrapeCity.Win.Spread.InputMan.CellType;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// Holds no state of its own; everything here is a static helper or a nested helper class.
    /// </summary>
    public class clsSpread
    {


        #region SheetView 관련

        /// <summary>
        /// Returns the distinct row indexes covered by all selection ranges, in ascending order.
        /// With no selection it falls back to the active row, and if that is also -1 the list is
        /// empty. Example: ranges rows 5..6 and 2..5 give 5, 6, then 2, 3, 4 (5 is already there),
        /// sorted to 2, 3, 4, 5, 6.
        /// </summary>
        public static List<int> GetSelection_RowList(SheetView Sv)
        {
            var RD = new List<int>();
            CellRange[] CRs = Sv.GetSelections();
            // UBound of an empty array is -1, so an empty selection array takes the active-row
            // branch.
            if (CRs != null && Information.UBound(CRs, 1) > -1)
            {
                int iLastIndex = Information.UBound(CRs, 1);
                for (int m = 0, loopTo = iLastIndex; m <= loopTo; m++)
                {
                    int s = CRs[m].Row;
                    // Inclusive last row of the range: a range starting at row 3 with RowCount 2
                    // yields rows 3 and 4.
                    int e = CRs[m].Row + CRs[m].RowCount - 1;
                    for (int j = s, loopTo1 = e; j <= loopTo1; j++)
                    {
                        // Negative indexes are skipped, and rows already added from an overlapping
                        // range are not added again.
                        if (j > -1 && !RD.Contains(j))
                            RD.Add(j);
                    }
                }
            }
            else if (Sv.ActiveRowIndex > -1)
            {
                RD.Add(Sv.ActiveRowIndex);
            }

            // Rows are appended in range order, not row order, so sorting is what makes the result
            // ascending.
            RD.Sort();
            return RD;
        }

        /// <summary>
        /// Configures smart printing to try landscape first, then scale from 100% down toward 30%
        /// in 1% steps, fitting the sheet one page wide while allowing up to 1000 pages tall.
        /// </summary>
        public static void SetSmartPrintRule(PrintInfo printInfo)
        {
            var rules = new SmartPrintRulesCollection();
            rules.Add(new LandscapeRule(ResetOption.None));
            rules.Add(new ScaleRule(ResetOption.All, 1f, 0.3f, 0.01f));
            printInfo.SmartPrintRules = rules;
            printInfo.SmartPrintPagesWide = 1;
            printInfo.SmartPrintPagesTall = 1000;
        }

        /// <summary>
        /// .net에서 한방향의 Border는 잠시후 보이지 않음.. .
        /// </summary>
        /// <param name="SpreadSheetView"></param>
        /// <param name="Row"></param>
        /// <param name="Col"></param>
        /// <param name="Row2"></param>
        /// <param name="Col2"></param>
        /// <param name="BorderSide"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <param name="Right"></param>
        /// <param name="Bottom"></param>
        public static void BorderSet(SheetView SpreadSheetView, int Row, int Col, int Row2, int Col2, ComplexBorderSide BorderSide = null, bool Left = false, bool Top = false, bool Right = false, bool Bottom = false)
        {
            ComplexBorderSide[] CBS = new ComplexBorderSide[4];
            // With no side given, a black DashDotDot line is used.
            if (BorderSide is null)
                BorderSide = new ComplexBorderSide(ComplexBorderSideStyle.DashDotDot, Color.Black);

            // Merges one side into a cell's border. It copies the four sides from the current
            // border only when its exact type is ComplexBorder; any other border starts from four
            // empty sides. It then replaces the side at index (0 left, 1 top, 2 right, 3 bottom)
            // only when the flag is true, and returns a new ComplexBorder. A false flag therefore
            // still rebuilds the border and keeps its existing sides.
            Func<IBorder, bool, int, ComplexBorder> fnSetApply = (Border, GetSideBoolean, index) =>
            {
                CBS = new ComplexBorderSide[4];
                ComplexBorder CB = Border?.GetType() == typeof(ComplexBorder) ? (ComplexBorder)Border : null;
                if (CB != null)
                {
                    CBS[0] = CB.Left;
                    CBS[1] = CB.Top;
                    CBS[2] = CB.Right;
                    CBS[3] = CB.Bottom;
                }

                if (GetSideBoolean)
                    CBS[index] = BorderSide;

                return new ComplexBorder(CBS[0], CBS[1], CBS[2], CBS[3]);
            };

            SheetView SV = SpreadSheetView;
            int loopTo = Row2;
            // For every row from Row to Row2 inclusive, the left side goes on column Col and the
            // right side on column Col2.
            for (int r = Row; r <= loopTo; r++)
            {
                SV.Cells[r, Col].Border = fnSetApply(SV.Cells[r, Col].Border, Left, 0);
                SV.Cells[r, Col2].Border = fnSetApply(SV.Cells[r, Col2].Border, Right, 2);
                // When Col2 lies inside a span, the right side is also written on the span's
                // anchor column in that row, so a merged cell carries the line too.
                var C = SV.GetSpanCell(r, Col2);
                if (C is object)
                    SV.Cells[r, C.Column].Border = fnSetApply(SV.Cells[r, C.Column].Border, Right, 2);
            }

            int loopTo1 = Col2;
            // For every column from Col to Col2, the top side goes on Row and the bottom on Row2.
            // The bottom is repeated on the anchor row of any span covering Row2.
            for (int c = Col; c <= loopTo1; c++)
            {
                SV.Cells[Row, c].Border = fnSetApply(SV.Cells[Row, c].Border, Top, 1);
                SV.Cells[Row2, c].Border = fnSetApply(SV.Cells[Row2, c].Border, Bottom, 3);
                var C = SV.GetSpanCell(Row2, c);
                if (C is object)
                    SV.Cells[C.Row, c].Border = fnSetApply(SV.Cells[C.Row, c].Border, Bottom, 3);
            }

            SV = null;
        }
        /// <summary>
        /// Tag에 키값 가진 스프레드 는 [ SortRows_Start(true) ..... SortRows_End(true) ] 사용
        /// </summary>
        public class Remember
        {
            /// <summary>
            /// Sheet whose rows are reordered and refocused; it is fixed at construction.
            /// </summary>
            private readonly SheetView sv;
            /// <summary>
            /// Column whose Value or Tag identifies a row; keys are compared as strings.
            /// </summary>
            private readonly int keyCol;
            /// <summary>
            /// Read only by FixRows to choose between Tag keys and Value keys.
            /// </summary>
            private bool isTagKey = false;
            /// <summary>
            /// Row keys in their order when SortRows_Start ran; SortRows_End rebuilds the rows in
            /// this order.
            /// </summary>
            private List<string> sortRows_Key;
            /// <summary>
            /// Key of the focused row. GetRowByFocusRowKey treats null or empty as no row to
            /// restore.
            /// </summary>
            private string focus_RowKey;
            private int focus_activeColumnIndex;
            /// <summary>
            /// Top row of viewport 0, saved at SortRows_Start.
            /// </summary>
            private int viewPortTopRow;

            public Remember(SheetView sv, int keyCol)
            {
                this.sv = sv;
                this.keyCol = keyCol;
            }

            /// <summary>
            /// isTagKey makes FixRows read keys from Tag instead of Value.
            /// </summary>
            public Remember(SheetView sv, int keyCol, bool isTagKey)
            {
                this.sv = sv;
                this.keyCol = keyCol;
                this.isTagKey = isTagKey;
            }

            /// <summary>
            /// Call FixRows(true) before a change and FixRows(false) after it. On start,
            /// FocusRow_Start runs twice because SortRows_Start also calls it, and the second call
            /// records the same state. On end, the rows are rebuilt in the saved order and the
            /// focused row is made active. The saved viewport top row is applied last, so it
            /// overrides the scrolling that FocusRow_End does.
            /// </summary>
            public void FixRows(bool start)
            {
                if (start)
                {
                    SortRows_Start(isTagKey);
                    FocusRow_Start(isTagKey);
                }
                else
                {
                    SortRows_End(isTagKey);
                    FocusRow_End(isTagKey);
                    SortRows_SetViewPortTopRow();
                }
            }

            /// <summary>
            /// Reads one row's key from the key column: Tag when TagCheck is true, otherwise Value,
            /// converted with Conversions.ToString.
            /// </summary>
            [System.Runtime.CompilerServices.IndexerName("KeyValue")]
            private string this[int Row, bool TagCheck]
            {
                get
                {
                    Cell k = sv.Cells[Row, keyCol];
                    return Conversions.ToString(TagCheck ? k.Tag : k.Value);
                }
            }

            /// <summary>
            /// Captures every row's key in the current order, the viewport's top row, and the
            /// focused row and column.
            /// </summary>
            public void SortRows_Start(bool TagCheck = false)
            {
                sortRows_Key = new List<string>();
                for (int m = 0, loopTo = sv.RowCount - 1; m <= loopTo; m++)
                    sortRows_Key.Add(this[m, TagCheck]);

                viewPortTopRow = sv.FpSpread.GetViewportTopRow(0);
                FocusRow_Start(TagCheck: TagCheck);
            }

            /// <summary>
            /// Rebuilds the saved order. It inserts as many blank rows at the top as there are
            /// rows, then for each saved key takes the first matching row at or after index rowS,
            /// copies all its columns into the next top slot and deletes it. Example: saved A,B,C
            /// with current rows C,A,B become _,_,_,C,A,B. A moves to slot 0, B to slot 1 and C to
            /// slot 2, leaving A,B,C. Rows whose key was not saved stay below the rebuilt block.
            /// </summary>
            public void SortRows_End(bool TagCheck = false)
            {
                // Nothing is restored on an empty sheet or when SortRows_Start has not captured
                // any keys.
                if (sv.RowCount == 0 || sortRows_Key == null || sortRows_Key.Count == 0)
                    return;

                // rowS is the last original index, which after the insertion below is the last
                // blank slot. The search therefore never reaches slots that are already filled.
                int rowS = sv.RowCount - 1;
                int rowE = -1;
                // Layout stays suspended while rows are inserted, copied and removed. It resumes
                // after the try block even when an exception is caught.
                sv.FpSpread.SuspendLayout();
                try
                {
                    sv.AddRows(0, sv.RowCount);
                    foreach (string key in sortRows_Key)
                    {
                        for (int rw = rowS, loopTo = sv.RowCount - 1; rw <= loopTo; rw++)
                        {
                            if (Operators.CompareString(this[rw, TagCheck], key, false) == 0)
                            {
                                rowE += 1;
                                sv.CopyRange(rw, 0, rowE, 0, 1, sv.ColumnCount, false);
                                sv.RemoveRows(rw, 1);
                                rw -= 1;
                                break;
                            }
                        }
                    }

                    // Removes every row whose key compares equal to null, which CompareString also
                    // treats as equal to an empty string. This clears blank slots left by keys
                    // that matched no row, and it also clears any real row with an empty key.
                    int rw2 = -1;
                    rowS = sv.RowCount - 1;
                    do
                    {
                        rw2 += 1;
                        if (Operators.CompareString(this[rw2, TagCheck], null, false) == 0)
                        {
                            sv.RemoveRows(rw2, 1);
                            rw2 -= 1;
                            rowS -= 1;
                        }
                    }
                    while (rw2 < rowS);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                sv.FpSpread.ResumeLayout();
            }

            /// <summary>
            /// Scrolls viewport 0 back to the top row saved by SortRows_Start.
            /// </summary>
            public void SortRows_SetViewPortTopRow()
            {
                sv.FpSpread.SetViewportTopRow(0, viewPortTopRow);
            }

            /// <summary>
            /// Makes the focused row active at the saved column and adds that one cell to the
            /// selection, without scrolling.
            /// </summary>
            public void SortRows_SetActiveCell(bool tagCheck = false)
            {
                var row = GetRowByFocusRowKey(tagCheck);
                if (row != -1)
                {
                    sv.SetActiveCell(row, focus_activeColumnIndex);
                    sv.AddSelection(row, focus_activeColumnIndex, 1, 1);
                }
            }

            /// <summary>
            /// Records the active column through modCommon.Clamp with bounds 0 and 9999, plus a row
            /// key. By default the key comes from the active row; passing key stores that value
            /// instead. If the active row is outside 0..RowCount-1, the previously stored key is
            /// kept.
            /// </summary>
            public void FocusRow_Start(bool TagCheck = false, string key = "<Default>")
            {
                focus_activeColumnIndex = modCommon.Clamp<int>(sv.ActiveColumnIndex, 0, 9999);

                if (Operators.CompareString(key, "<Default>", false) == 0)
                {
                    int activeRow = sv.ActiveRowIndex;
                    if (activeRow >= 0 && activeRow <= sv.RowCount - 1)
                        focus_RowKey = this[activeRow, TagCheck];
                }
                else
                {
                    focus_RowKey = key;
                }
            }

            /// <summary>
            /// Makes the focused row active at the saved column and scrolls viewport 0 to the
            /// active row plus TopRow. With TopRow 0 the row becomes the top visible row; with -2
            /// two rows show above it.
            /// </summary>
            public void FocusRow_End(bool TagCheck = false, int TopRow = 0)
            {
                var row = GetRowByFocusRowKey(TagCheck);
                if (row != -1)
                {
                    sv.SetActiveCell(row, focus_activeColumnIndex);
                    sv.FpSpread.SetViewportTopRow(0, sv.ActiveRowIndex + TopRow);
                }
            }

            /// <summary>
            /// Linear scan that returns the first row whose key equals focus_RowKey. It returns -1
            /// when none matches or when the key is null or empty, and with duplicate keys the
            /// first match wins.
            /// </summary>
            private int GetRowByFocusRowKey(bool tagCheck = false)
            {
                if (Operators.CompareString(focus_RowKey, "", false) == 0)
                    return -1;

                for (int i = 0, loopTo = sv.RowCount - 1; i <= loopTo; i++)
                {
                    if (Operators.CompareString(focus_RowKey, this[i, tagCheck], false) == 0)
                        return i;
                }

                return -1;
            }
        }
        /// <summary>
        /// GcCombo.GetCellType_Food(  , , , False ) ;
        /// </summary>
        public class GcCombo
        {

            /// <summary>
            /// Builds a combo cell type of food kinds and items valid on ymd. Each kind adds a
            /// header row (label, dashes, empty code) followed by its items. Text comes from
            /// sub-item 1 and the value from sub-item 2. isGuardian selects only kind "07" instead
            /// of all other kinds, and hanbang picks bc_yanghan "2" instead of "1". When no kind
            /// matches, the combo is returned with columns but no items.
            /// </summary>
            public static GcComboBoxCellType GetCellType_Food(string ymd, string yuhyung, bool isGuardian, bool hanbang)
            {
                // Maps a two-digit kind code to its display label; a null or unknown code gives an
                // empty string.
                Func<string, string> fnKindName = (Gu) =>
                {
                    string tmpGu;
                    switch (Gu ?? "")
                    {
                        case var @case when @case == "01":
                            {
                                tmpGu = "일반식";
                                break;
                            }

                        case var case1 when case1 == "02":
                            {
                                tmpGu = "치료식";
                                break;
                            }

                        case var case2 when case2 == "03":
                            {
                                tmpGu = "산모식";
                                break;
                            }

                        case var case3 when case3 == "04":
                            {
                                tmpGu = "완제품";
                                break;
                            }

                        case var case4 when case4 == "05":
                            {
                                tmpGu = "멸균식";
                                break;
                            }

                        case var case5 when case5 == "06":
                            {
                                tmpGu = "분유";
                                break;
                            }

                        case var case6 when case6 == "07":
                            {
                                tmpGu = "보호자";
                                break;
                            }

                        case var case7 when case7 == "08":
                            {
                                tmpGu = "기타";
                                break;
                            }

                        default:
                            {
                                tmpGu = "";
                                break;
                            }
                    }

                    return tmpGu;
                };
                var fnReturn = fnKindName;
                clsSpread.GcComboCellController GcB = new clsSpread.GcComboCellController(267, 600, 1, 2);
                GcB.ColumnAdd("식이종류", 60);
                GcB.ColumnAdd("식이", 200);
                GcB.ColumnAdd("코드", 50);
                var Display = new BesikCodeData.Display(ymd);
                var yangHanStr = hanbang ? "2" : "1";
                // First query: distinct kind and secode pairs at bc_index level 0 that pass the
                // filters, ordered by kind.
                var B = BesikCodeData.GetList("DISTINCT bc_gubun, bc_secode", $@"
            AND bc_index = '0'
            AND bc_gubun {(isGuardian ? "=" : "<>")} '07'
            AND bc_yanghan = '{yangHanStr}'
            AND bc_yuhyung = '{yuhyung}'
            AND '{ymd}' BETWEEN bc_startymd AND bc_endymd
            ORDER BY bc_gubun");
                if (B.Count == 0)
                    return GcB.gcComboCellType;

                foreach (var bItem in B)
                {
                    var T = bItem;
                    // Any secode other than "1" is stored as "0", so an item value is kind + "0"
                    // or "1" + item secode. Example: kind "02", secode "1" and item "15" give
                    // "02115".
                    T.secode = Operators.CompareString(T.secode, "1", false) != 0 ? "0" : T.secode;
                    // Second query: level-1 items of this kind valid on ymd, ordered by code. A
                    // kind with no items gets no header row.
                    var C = BesikCodeData.GetList("bc_secode, bc_semyung", $@"
                AND bc_index = '1' 
                AND bc_gubun = '{T.gubun}'
                AND '{ymd}' BETWEEN bc_startymd AND bc_endymd
                ORDER BY bc_secode");
                    if (C.Count > 0)
                    {
                        GcB.ItemsAdd(new object[] { fnReturn(T.gubun), "------", "" }, Color.Black, Color.LightSteelBlue);
                        foreach (var cItem in C)
                        {
                            var T2 = cItem;
                            // When the kind's secode is "1", each item label is prefixed with
                            // "선택-".
                            if (Operators.CompareString(T.secode, "1", false) == 0)
                                T2.semyung = $"선택-{T2.semyung}";

                            // Row background comes from Display.GetBackColor for the kind and item
                            // code; Color.Empty falls back to white.
                            var g = Display.GetBackColor(T.gubun, T2.secode);
                            GcB.ItemsAdd(new object[] { "", T2.semyung, T.gubun + T.secode + T2.secode }, Color.Black, g == Color.Empty ? Color.White : g);
                        }
                    }
                }
                return GcB.gcComboCellType;
            }
        }


        /// <summary>
        /// Wraps a GcComboBoxCellType so list columns and coloured rows can be added one call at a
        /// time. The finished cell type is read from the public field.
        /// </summary>
        public class GcComboCellController
        {
            public GcComboBoxCellType gcComboCellType;

            /// <summary>
            /// A zero width or zero max height leaves the cell type's own value. The sub-item
            /// indexes are always assigned, so the defaults use column 0 for both text and value.
            /// </summary>
            public GcComboCellController(int dropDownWidth = 0, int dropDownMaxHeight = 0, int textSubItemIndex = 0, int valueSubItemIndex = 0)
            {
                gcComboCellType = new GcComboBoxCellType();
                if (dropDownWidth != 0)
                    gcComboCellType.DropDown.Width = dropDownWidth;

                if (dropDownMaxHeight != 0)
                    gcComboCellType.DropDownMaxHeight = dropDownMaxHeight;

                gcComboCellType.TextSubItemIndex = textSubItemIndex;
                gcComboCellType.ValueSubItemIndex = valueSubItemIndex;
            }

            /// <summary>
            /// Adds a list column, then sets the width on the last column, which is the one just
            /// added.
            /// </summary>
            public void ColumnAdd(string title, int width)
            {
                gcComboCellType.ListColumns.Add(title);
                int _index = gcComboCellType.ListColumns.Count - 1;
                gcComboCellType.ListColumns[_index].Width = width;
            }

            /// <summary>
            /// Colours are set on the last item, which is the one just added. An omitted colour is
            /// assigned as default(Color), which is Color.Empty.
            /// </summary>
            public void ItemsAdd(object[] values, Color foreColor = default, Color backColor = default)
            {
                gcComboCellType.Items.Add(new ListItemInfo(values));
                gcComboCellType.Items[gcComboCellType.Items.Count - 1].ForeColor = foreColor;
                gcComboCellType.Items[gcComboCellType.Items.Count - 1].BackColor = backColor;
            }


            /// <summary>
            /// Returns the event's editor as a GcComboBoxEditingControl, or null when the editor is
            /// some other control.
            /// </summary>
            public static GcComboBoxEditingControl GetGcComboBoxEditingControl(EditorNotifyEventArgs e)
            {
                return e.EditingControl is GrapeCity.Win.Spread.InputMan.CellType.GcComboBoxEditingControl ? (GrapeCity.Win.Spread.InputMan.CellType.GcComboBoxEditingControl)e.EditingControl : null;
            }
        }


        public class BorderController
        {
            /// <summary>
            /// Left through Bottom are 1 to 4; OutLine means all four outer edges of the block.
            /// </summary>
            public enum LinePosition
            {
                Left = 1,
                Right,
                Top,
                Bottom,
                OutLine
            }

            private readonly FpSpread spr;

            public BorderController(FpSpread spr)
            {
                this.spr = spr;
            }

            /// <summary>
            /// Draws lines on the current block. The block is the first selection range when
            /// IsBlockedSpread is true, otherwise the active cell widened by its span. A top or
            /// left line is stored as the bottom or right side of the neighbouring row or column
            /// when one exists, and only row 0 or column 0 uses the cell's own side. In NoBorder
            /// mode the neighbour's side is written transparent and the cell's own facing side is
            /// reset with Color.Empty, so both copies of the line are cleared.
            /// </summary>
            public void DrawLine(LinePosition postion, ComplexBorderSideStyle borderStyle = ComplexBorderSideStyle.DashDotDot)
            {
                var SV = spr.ActiveSheet;
                int StartRow, StartCol, EndRow, EndCol;
                bool WhiteColor = borderStyle == ComplexBorderSideStyle.NoBorder;
                if (IsBlockedSpread(spr, spr.ActiveSheetIndex))
                {
                    // Only the first selection range is used; any further ranges are ignored.
                    var Sel = SV.GetSelection(0);
                    StartRow = (int)Sel.Row;
                    StartCol = (int)Sel.Column;
                    EndRow = (int)Sel.Row + Sel.RowCount - 1;
                    EndCol = (int)Sel.Column + Sel.ColumnCount - 1;
                }
                else
                {
                    StartRow = SV.ActiveRowIndex;
                    StartCol = SV.ActiveColumnIndex;
                    // When the active cell is in a span, the block extends by the span's row and
                    // column counts from the active cell.
                    var CRys = SV.GetSpanCell(StartRow, StartCol);
                    if (CRys is null)
                    {
                        EndRow = StartRow;
                        EndCol = StartCol;
                    }
                    else
                    {
                        EndRow = StartRow + CRys.RowCount - 1;
                        EndCol = StartCol + CRys.ColumnCount - 1;
                    }
                }

                bool L = Conversions.ToBoolean(Interaction.IIf(postion == LinePosition.Left | postion == LinePosition.OutLine, true, false));
                bool R = Conversions.ToBoolean(Interaction.IIf(postion == LinePosition.Right | postion == LinePosition.OutLine, true, false));
                bool T = Conversions.ToBoolean(Interaction.IIf(postion == LinePosition.Top | postion == LinePosition.OutLine, true, false));
                bool B = Conversions.ToBoolean(Interaction.IIf(postion == LinePosition.Bottom | postion == LinePosition.OutLine, true, false));
                // Left and Right loop over every column in the block, and Top and Bottom over
                // every row, drawing a line at each one. Example: Top on rows 2..4 draws lines
                // above rows 2, 3 and 4. For OutLine both loops run only at StartRow or StartCol,
                // and the bottom and right jump to EndRow and EndCol, so only the outer box is
                // drawn.
                int _StartRow = StartRow, _StartCol = StartCol;
                switch (postion)
                {
                    case LinePosition.Left:
                    case LinePosition.Right:
                        {
                            _StartCol = EndCol;
                            break;
                        }

                    case LinePosition.Top:
                    case LinePosition.Bottom:
                        {
                            _StartRow = EndRow;
                            break;
                        }
                }

                // NoBorder mode draws transparent lines.
                var color = WhiteColor ? Color.Transparent : Color.Black;
                for (int m = StartRow, loopTo = _StartRow; m <= loopTo; m++)
                {
                    if (T)
                    {
                        // Row 0 has no row above it, so its own top side is used.
                        if (m == 0)
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, m, StartCol, m, EndCol, new ComplexBorderSide(borderStyle, color), false, T, false, false);
                        }
                        else
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, m - 1, StartCol, m - 1, EndCol, new ComplexBorderSide(borderStyle, color), false, false, false, T);
                            if (WhiteColor)
                                clsSpread.BorderSet(spr.ActiveSheet, m, StartCol, m, EndCol, new ComplexBorderSide(borderStyle, Color.Empty), false, T, false, false);
                        }
                    }

                    if (B)
                    {
                        // For OutLine, m jumps to EndRow. That also ends the row loop, since m
                        // then exceeds _StartRow, which equals StartRow here.
                        if (postion == LinePosition.OutLine)
                            m = EndRow;
                        clsSpread.BorderSet(spr.ActiveSheet, m, StartCol, m, EndCol, new ComplexBorderSide(borderStyle, color), false, false, false, B);
                        // NoBorder mode also resets the top side of the next row, but only when
                        // that row exists.
                        if (WhiteColor & m + 1 < SV.RowCount)
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, m + 1, StartCol, m + 1, EndCol, new ComplexBorderSide(borderStyle, Color.Empty), false, B, false, false);
                        }
                    }
                }

                // Column pass, mirroring the row pass: left lines go on the right side of the
                // previous column except at column 0, and OutLine jumps n to EndCol for the right
                // edge.
                for (int n = StartCol, loopTo1 = _StartCol; n <= loopTo1; n++)
                {
                    if (L)
                    {
                        if (n == 0)
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, StartRow, n, EndRow, n, new ComplexBorderSide(borderStyle, color), L, false, false, false);
                        }
                        else
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, StartRow, n - 1, EndRow, n - 1, new ComplexBorderSide(borderStyle, color), false, false, L, false);
                            if (WhiteColor)
                                clsSpread.BorderSet(spr.ActiveSheet, StartRow, n, EndRow, n, new ComplexBorderSide(borderStyle, Color.Empty), L, false, false, false);
                        }
                    }

                    if (R)
                    {
                        if (postion == LinePosition.OutLine)
                            n = EndCol;
                        clsSpread.BorderSet(spr.ActiveSheet, StartRow, n, EndRow, n, new ComplexBorderSide(borderStyle, color), false, false, R, false);
                        if (WhiteColor & n + 1 < SV.ColumnCount)
                        {
                            clsSpread.BorderSet(spr.ActiveSheet, StartRow, n + 1, EndRow, n + 1, new ComplexBorderSide(borderStyle, Color.Empty), R, false, false, false);
                        }
                    }
                }

                SV = null;
            }

            /// <summary>
            /// Returns true when sheet nSheet has more than one selection range or its first range
            /// covers more than one row or column. No selection, or a single selected cell, returns
            /// false.
            /// </summary>
            public bool IsBlockedSpread(FpSpread Spread, int nSheet = 0)
            {
                bool rtn;
                var SV = Spread.Sheets[nSheet];
                if (SV.SelectionCount > 0 && (SV.SelectionCount > 1 || SV.GetSelection(0).RowCount > 1 || SV.GetSelection(0).ColumnCount > 1))
                {
                    rtn = true;
                }
                else
                {
                    rtn = false;
                }

                return rtn;
            }
        }

        /// <summary>
        /// Marks values that appear more than once in one column by appending a star and making the
        /// text bold.
        /// </summary>
        public class 동명이인
        {
            private readonly SheetView sv;
            /// <summary>
            /// Column whose values are checked for repeats.
            /// </summary>
            private readonly int col;

            public 동명이인(SheetView sv, int suNameCol)
            {
                this.sv = sv;
                this.col = suNameCol;
            }

            /// <summary>
            /// Does nothing unless modCommon.BaseListR.EMR인증.사용 is true. Every occurrence of a
            /// repeated trimmed value is marked, including the first. A second call adds another
            /// star, because the marked values still repeat.
            /// </summary>
            public void SetText()
            {
                if (modCommon.BaseListR.EMR인증.사용 == false)
                    return;

                var nameList = GetOverLabList();

                for (int r = 0, loopTo = sv.RowCount - 1; r <= loopTo; r++)
                {
                    Cell style = sv.Cells[r, col];
                    // Concatenating with "" turns a null cell value into an empty string before
                    // trimming.
                    var val = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(style.Value, "")));
                    if (nameList.Contains(val))
                    {
                        style.Value = val + "★";
                        style.Font = new Font(sv.FpSpread.Font, FontStyle.Bold);
                    }
                }
            }

            /// <summary>
            /// Returns a repeated value once for each extra occurrence. The first sighting goes
            /// into the seen list and later ones into the result, so A,B,A,A yields A,A. Empty
            /// values are ignored.
            /// </summary>
            private List<string> GetOverLabList()
            {
                var rtn = new List<string>();
                var _1 = new List<string>();
                for (int r = 0, loopTo = sv.RowCount - 1; r <= loopTo; r++)
                {
                    var val = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(sv.Cells[r, col].Value, "")));
                    if (Operators.CompareString(val, "", false) != 0)
                    {
                        if (_1.Contains(val))
                        {
                            rtn.Add(val);
                        }
                        else
                        {
                            _1.Add(val);
                        }
                    }
                }

                return rtn;
            }
        }

        /// <summary>
        /// Renders a sheet to bitmaps by temporarily sizing the spread to its visible rows and
        /// columns and hiding headers, scrollbars and tabs.
        /// </summary>
        public class SheetViewBitmapController
        {
            /// <summary>
            /// Snapshot of the spread settings to restore, plus the visible rows grouped by page.
            /// </summary>
            private class PropertySetting
            {
                private readonly FpSpread spread;
                private readonly SheetView sv;

                private Size size;
                private DockStyle dock;
                private BorderStyle borderStyle;
                private ScrollBarPolicy verticalScrollBarPolicy;
                private ScrollBarPolicy horizontalScrollBarPolicy;
                private TabStripPolicy tabStripPolicy;
                private bool RetainSelectionBlock;
                private float zoomFactor;
                private bool columnHeaderVisible;
                private bool rowHeaderVisible;
                /// <summary>
                /// Page number to visible row indexes. Pages start at 1 and increase at each row
                /// with PageBreak set, and that row belongs to the new page. Rows hidden at
                /// snapshot time are not recorded, so they are neither shown nor hidden later, and
                /// a page with no visible rows has no entry.
                /// </summary>
                private readonly Dictionary<int, List<int>> dicPageRows;

                /// <summary>
                /// The snapshot is taken at construction, so later changes to the spread are
                /// overwritten when ResetSpreadPropertys runs.
                /// </summary>
                public PropertySetting(SheetViewBitmapController ctr)
                {
                    dicPageRows = new Dictionary<int, List<int>>();
                    spread = ctr.Sv.FpSpread;
                    sv = ctr.Sv;
                    RememberSpreadPropertys();
                }

                private void RememberSpreadPropertys()
                {
                    size = spread.Size;
                    dock = spread.Dock;
                    borderStyle = spread.BorderStyle;
                    verticalScrollBarPolicy = spread.VerticalScrollBarPolicy;
                    horizontalScrollBarPolicy = spread.HorizontalScrollBarPolicy;
                    tabStripPolicy = spread.TabStripPolicy;
                    RetainSelectionBlock = spread.RetainSelectionBlock;
                    zoomFactor = sv.ZoomFactor;
                    columnHeaderVisible = sv.ColumnHeader.Visible;
                    rowHeaderVisible = sv.RowHeader.Visible;

                    int pageNo = 1;
                    for (int i = 0, loopTo = sv.RowCount - 1; i <= loopTo; i++)
                    {
                        if (sv.Rows[i].PageBreak)
                            pageNo += 1;

                        if (sv.Rows[i].Visible)
                        {
                            if (dicPageRows.ContainsKey(pageNo))
                            {
                                dicPageRows[pageNo].Add(i);
                            }
                            else
                            {
                                var list = new List<int>() { i };
                                dicPageRows.Add(pageNo, list);
                            }
                        }
                    }
                }

                private void RowsShow(List<int> rowList, bool visible)
                {
                    rowList.ForEach(x => sv.Rows[x].Visible = visible);
                }

                /// <summary>
                /// Write-only property: shows or hides every row recorded in the page map.
                /// </summary>
                private bool AllRowsVisible
                {
                    set
                    {
                        foreach (var rowList in dicPageRows.Values)
                            RowsShow(rowList, value);
                    }
                }

                /// <summary>
                /// Lazy iterator. Before yielding each page number, it hides all recorded rows and
                /// shows only that page's rows, so the caller must draw before asking for the next
                /// page. Pages come in the dictionary's enumeration order.
                /// </summary>
                public IEnumerable<int> PageNext()
                {
                    foreach (var item in dicPageRows)
                    {
                        int pageNo = item.Key;
                        var rowList = item.Value;

                        AllRowsVisible = false;
                        RowsShow(rowList, true);

                        yield return pageNo;
                    }
                }

                /// <summary>
                /// Scrolls to the origin, sizes the control to the visible cells, then turns off
                /// docking, the border, scrollbars, tabs and retained selection. It also sets zoom
                /// to 1 and hides both headers, all inside one suspended layout.
                /// </summary>
                public void SetSpreadPropertys()
                {
                    spread.SuspendLayout();

                    spread.SetViewportTopRow(0, 0);
                    spread.SetViewportLeftColumn(0, 0);

                    // Size counts only cell rows and columns, which matches the headers being
                    // hidden below.
                    SetSpreadSize();

                    spread.Dock = DockStyle.None;
                    spread.BorderStyle = BorderStyle.None;

                    spread.VerticalScrollBarPolicy = ScrollBarPolicy.Never;
                    spread.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
                    spread.TabStripPolicy = TabStripPolicy.Never;
                    spread.RetainSelectionBlock = false;
                    sv.ZoomFactor = 1;
                    sv.ColumnHeader.Visible = false;
                    sv.RowHeader.Visible = false;

                    spread.ResumeLayout();
                }

                /// <summary>
                /// Shows every recorded row again and restores all the saved settings.
                /// </summary>
                public void ResetSpreadPropertys()
                {
                    spread.SuspendLayout();
                    AllRowsVisible = true;

                    spread.Size = size;
                    spread.Dock = dock;
                    spread.BorderStyle = borderStyle;

                    spread.VerticalScrollBarPolicy = verticalScrollBarPolicy;
                    spread.HorizontalScrollBarPolicy = horizontalScrollBarPolicy;
                    spread.TabStripPolicy = tabStripPolicy;
                    spread.RetainSelectionBlock = RetainSelectionBlock;
                    sv.ZoomFactor = zoomFactor;
                    sv.ColumnHeader.Visible = columnHeaderVisible;
                    sv.RowHeader.Visible = rowHeaderVisible;

                    spread.ResumeLayout();
                }

                /// <summary>
                /// Sums the heights of visible rows and the widths of visible columns, rounding
                /// after each addition. Example: two rows of 20.4 give Round(20.4) = 20, then
                /// Round(40.4) = 40.
                /// </summary>
                private void SetSpreadSize()
                {
                    int w = 0, h = 0;

                    for (int i = 0, loopTo = sv.RowCount - 1; i <= loopTo; i++)
                    {
                        if (sv.Rows[i].Visible)
                            h = (int)Math.Round(h + sv.Rows[i].Height);
                    }

                    for (int i = 0, loopTo1 = sv.ColumnCount - 1; i <= loopTo1; i++)
                    {
                        if (sv.Columns[i].Visible)
                            w = (int)Math.Round(w + sv.Columns[i].Width);
                    }

                    spread.Size = new Size(w, h);
                }
            }

            /// <summary>
            /// Created in the constructor, so settings and pages are captured before any rendering.
            /// </summary>
            private readonly PropertySetting propSetting;
            private SheetView _Sv;

            private FpSpread Spread
            {
                get
                {
                    return Sv.FpSpread;
                }
            }

            private SheetView Sv
            {
                get
                {
                    return _Sv;
                }
            }

            /// <summary>
            /// Snapshots the spread's current settings and page layout immediately.
            /// </summary>
            public SheetViewBitmapController(SheetView sv)
            {
                _Sv = sv;
                propSetting = new PropertySetting(this);
            }

            /// <summary>
            /// Produces one bitmap per page. Each PageNext step leaves only that page's rows
            /// visible, then the spread is resized to them and drawn. Settings are restored once,
            /// after the loop, and the bitmaps are returned to the caller without being disposed
            /// here.
            /// </summary>
            public List<Bitmap> GetBitmapList()
            {
                var list = new List<Bitmap>();

                foreach (var x in propSetting.PageNext())
                {
                    propSetting.SetSpreadPropertys();
                    var bmp = new Bitmap(Spread.Size.Width, Spread.Size.Height);
                    Spread.DrawToBitmap(bmp, new Rectangle(0, 0, Spread.Size.Width, Spread.Size.Height));
                    list.Add(bmp);
                }

                propSetting.ResetSpreadPropertys();

                return list;
            }

            /// <summary>
            /// Draws the sheet with its current row visibility as a single image. Afterwards it
            /// restores the settings and shows all recorded rows.
            /// </summary>
            public Bitmap GetBitmap()
            {
                propSetting.SetSpreadPropertys();
                var bmp = new Bitmap(Spread.Size.Width, Spread.Size.Height);
                Spread.DrawToBitmap(bmp, new Rectangle(0, 0, Spread.Size.Width, Spread.Size.Height));
                propSetting.ResetSpreadPropertys();
                return bmp;
            }
        }

        #endregion
    }

}
