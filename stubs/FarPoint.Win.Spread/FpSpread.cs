// Stand-in for FarPoint Spread (FarPoint.Win.Spread): the grid control; draws the active sheet, takes clicks, keys and in-place edits.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread : Control
    {
        /// <summary>
        /// Header row height and row header width are fixed here, while Spread takes them from its
        /// header rows and columns, which can be resized.
        /// </summary>
        private const int HeaderRowHeight = 20, RowHeaderWidth = 35;
        private static readonly TextCellType DefaultCellType = new TextCellType();
        private readonly VScrollBar vBar = new VScrollBar();
        private readonly HScrollBar hBar = new HScrollBar();
        private readonly InputMap inputMap = new InputMap();
        private int activeSheetIndex;
        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        private ScrollBarPolicy vPolicy, hPolicy;
        private bool allowCellOverflow;
        private Control editor;
        private SheetView editSheet;
        private ICellType editType;
        private int editRow, editColumn, dragRow = -1, dragColumn;

        private struct Band
        {
            public int Index, Pos, Size;
        }

        public FpSpread()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Sheets = new SheetViewCollection(this);
            vBar.Visible = hBar.Visible = false;
            vBar.Scroll += (s, e) => { if (ActiveSheet != null) { ActiveSheet.TopRow = vBar.Value; Invalidate(); } };
            hBar.Scroll += (s, e) => { if (ActiveSheet != null) { ActiveSheet.LeftColumn = hBar.Value; Invalidate(); } };
            Controls.Add(vBar);
            Controls.Add(hBar);
            Sheets.Add(new SheetView());
        }

        public event CellClickEventHandler CellClick;
        public event EditorNotifyEventHandler ComboCloseUp;
        public event DialogKeyEventHandler DialogKey;

        public SheetViewCollection Sheets { get; }
        public SheetView ActiveSheet => activeSheetIndex < Sheets.Count ? Sheets[activeSheetIndex] : null;
        public bool RetainSelectionBlock { get; set; } = true;
        /// <summary>
        /// Only stored here, and no sheet tab strip is drawn, whereas Spread shows tabs for its
        /// sheets according to this policy.
        /// </summary>
        public TabStripPolicy TabStripPolicy { get; set; }

        public int ActiveSheetIndex
        {
            get => activeSheetIndex;
            set { EndEdit(true); activeSheetIndex = value; SheetChanged(ActiveSheet); }
        }

        public bool AllowCellOverflow { get => allowCellOverflow; set { allowCellOverflow = value; Invalidate(); } }
        public BorderStyle BorderStyle { get => borderStyle; set { borderStyle = value; Invalidate(); } }
        public ScrollBarPolicy VerticalScrollBarPolicy { get => vPolicy; set { vPolicy = value; SheetChanged(ActiveSheet); } }
        public ScrollBarPolicy HorizontalScrollBarPolicy { get => hPolicy; set { hPolicy = value; SheetChanged(ActiveSheet); } }

        public float ZoomFactor
        {
            get => ActiveSheet?.ZoomFactor ?? 1f;
            set { if (ActiveSheet != null) ActiveSheet.ZoomFactor = value; }
        }

        /// <summary>
        /// The mode is ignored here and every mode shares one map, while Spread keeps a separate
        /// input map for each mode.
        /// </summary>
        public InputMap GetInputMap(InputMapMode mode) => inputMap;

        /// <summary>
        /// Viewport indexes are ignored here, and this one and the setters below act on the sheet's
        /// single view, while Spread can split the view into several row and column viewports.
        /// </summary>
        public int GetViewportTopRow(int rowViewportIndex) => ActiveSheet?.TopRow ?? 0;

        public void SetViewportTopRow(int rowViewportIndex, int row)
        {
            var sv = ActiveSheet;
            if (sv == null) return;
            sv.TopRow = Math.Max(0, Math.Min(row, sv.RowCount - 1));
            SheetChanged(sv);
        }

        public void SetViewportLeftColumn(int columnViewportIndex, int column)
        {
            var sv = ActiveSheet;
            if (sv == null) return;
            sv.LeftColumn = Math.Max(0, Math.Min(column, sv.ColumnCount - 1));
            SheetChanged(sv);
        }

        internal void SheetChanged(SheetView sheet)
        {
            if (sheet == null || sheet != ActiveSheet) return;
            UpdateScrollBars();
            Invalidate();
        }

        // ---- layout ----

        private float Zoom => ActiveSheet?.ZoomFactor ?? 1f;
        private int OriginX(SheetView sv) => sv.RowHeader.Visible ? RowHeaderWidth : 0;
        private int OriginY(SheetView sv) => sv.ColumnHeader.Visible ? sv.HeaderStore.Rows.Count * HeaderRowHeight : 0;

        private Size ViewSize
        {
            get
            {
                int w = ClientSize.Width - (vBar.Visible ? vBar.Width : 0), h = ClientSize.Height - (hBar.Visible ? hBar.Height : 0);
                return new Size((int)(w / Zoom), (int)(h / Zoom));
            }
        }

        private List<Band> RowBands(SheetView sv, int limit)
        {
            var list = new List<Band>();
            int y = OriginY(sv);
            for (int r = Math.Max(0, sv.TopRow); r < sv.RowCount && y < limit; r++)
            {
                var d = sv.Store.Rows[r];
                if (!d.Visible) continue;
                list.Add(new Band { Index = r, Pos = y, Size = (int)d.Height });
                y += (int)d.Height;
            }
            return list;
        }

        private List<Band> ColumnBands(SheetView sv, int limit)
        {
            var list = new List<Band>();
            int x = OriginX(sv);
            for (int c = Math.Max(0, sv.LeftColumn); c < sv.ColumnCount && x < limit; c++)
            {
                var d = sv.ColumnList[c];
                if (!d.Visible) continue;
                list.Add(new Band { Index = c, Pos = x, Size = (int)d.Width });
                x += (int)d.Width;
            }
            return list;
        }

        /// <summary>Cell bounds in unzoomed units (spans included), or empty when not in view.</summary>
        private Rectangle CellBounds(SheetView sv, int row, int column)
        {
            var span = sv.GetSpanCell(row, column) ?? new CellRange(row, column, 1, 1);
            var rows = RowBands(sv, ViewSize.Height).Where(b => b.Index >= span.Row && b.Index < span.Row + span.RowCount).ToList();
            var cols = ColumnBands(sv, ViewSize.Width).Where(b => b.Index >= span.Column && b.Index < span.Column + span.ColumnCount).ToList();
            if (rows.Count == 0 || cols.Count == 0) return Rectangle.Empty;
            return new Rectangle(cols[0].Pos, rows[0].Pos, cols.Sum(b => b.Size), rows.Sum(b => b.Size));
        }

        private void EnsureVisible(SheetView sv, int row, int column)
        {
            var view = ViewSize;
            if (row < sv.TopRow) sv.TopRow = row;
            while (sv.TopRow < row && !RowBands(sv, view.Height).Any(b => b.Index == row && b.Pos + b.Size <= view.Height)) sv.TopRow++;
            if (column < sv.LeftColumn) sv.LeftColumn = column;
            while (sv.LeftColumn < column && !ColumnBands(sv, view.Width).Any(b => b.Index == column && b.Pos + b.Size <= view.Width)) sv.LeftColumn++;
            SheetChanged(sv);
        }

        private void UpdateScrollBars()
        {
            var sv = ActiveSheet;
            if (sv == null) return;
            int totalH = OriginY(sv) + (int)sv.Store.Rows.Where(r => r.Visible).Sum(r => r.Height);
            int totalW = OriginX(sv) + (int)sv.ColumnList.Where(c => c.Visible).Sum(c => c.Width);
            bool v = vPolicy == ScrollBarPolicy.Always || (vPolicy == ScrollBarPolicy.AsNeeded && (totalH * Zoom > ClientSize.Height || sv.TopRow > 0));
            bool h = hPolicy == ScrollBarPolicy.Always || (hPolicy == ScrollBarPolicy.AsNeeded && (totalW * Zoom > ClientSize.Width || sv.LeftColumn > 0));
            SetBar(vBar, v, sv.RowCount, sv.TopRow);
            SetBar(hBar, h, sv.ColumnCount, sv.LeftColumn);
            vBar.SetBounds(ClientSize.Width - vBar.Width, 0, vBar.Width, ClientSize.Height - (h ? hBar.Height : 0));
            hBar.SetBounds(0, ClientSize.Height - hBar.Height, ClientSize.Width - (v ? vBar.Width : 0), hBar.Height);
        }

        private static void SetBar(ScrollBar bar, bool visible, int count, int value)
        {
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, count - 1);
            bar.LargeChange = 1;
            bar.Value = Math.Max(0, Math.Min(value, bar.Maximum));
            bar.Visible = visible;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        // ---- painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            var sv = ActiveSheet;
            if (sv != null)
            {
                var state = g.Save();
                g.ScaleTransform(Zoom, Zoom);
                PaintSheet(g, sv);
                g.Restore(state);
            }
            if (borderStyle == BorderStyle.FixedSingle) ControlPaint.DrawBorder(g, ClientRectangle, Color.DimGray, ButtonBorderStyle.Solid);
            else if (borderStyle == BorderStyle.Fixed3D) ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            base.OnPaint(e);
        }

        private void PaintSheet(Graphics g, SheetView sv)
        {
            var view = ViewSize;
            var rows = RowBands(sv, view.Height);
            var cols = ColumnBands(sv, view.Width);
            var items = new List<(Rectangle rect, int row, int col)>();
            var mergedTo = new Dictionary<int, int>();
            for (int i = 0; i < rows.Count; i++)
                foreach (var cb in cols)
                {
                    int r = rows[i].Index, c = cb.Index;
                    var span = sv.GetSpanCell(r, c);
                    if (span != null && (span.Row != r || span.Column != c)) continue;
                    if (mergedTo.TryGetValue(c, out int until) && r <= until) continue;
                    var rect = span != null ? CellBounds(sv, r, c) : new Rectangle(cb.Pos, rows[i].Pos, cb.Size, rows[i].Size);
                    if (span == null && sv.ColumnList[c].Merge == MergePolicy.Always)
                    {
                        string text = sv.Cells[r, c].Text;
                        int j = i;
                        while (text.Length > 0 && j + 1 < rows.Count && sv.Cells[rows[j + 1].Index, c].Text == text) j++;
                        mergedTo[c] = rows[j].Index;
                        rect.Height = rows[j].Pos + rows[j].Size - rect.Top;
                    }
                    items.Add((rect, r, c));
                }

            using (var grid = new Pen(Color.LightGray))
                foreach (var it in items)
                {
                    var d = sv.Store.Get(it.row, it.col, false);
                    if (d != null && !d.BackColor.IsEmpty)
                        using (var b = new SolidBrush(d.BackColor)) g.FillRectangle(b, it.rect);
                    if (IsSelected(sv, it.row, it.col))
                        using (var b = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight))) g.FillRectangle(b, it.rect);
                    g.DrawLine(grid, it.rect.Right - 1, it.rect.Top, it.rect.Right - 1, it.rect.Bottom - 1);
                    g.DrawLine(grid, it.rect.Left, it.rect.Bottom - 1, it.rect.Right - 1, it.rect.Bottom - 1);
                }

            foreach (var it in items) PaintContent(g, sv, it.rect, it.row, it.col, cols);
            foreach (var it in items)
                (sv.Store.Get(it.row, it.col, false)?.Border as ComplexBorder)?.Paint(g, it.rect);

            var active = items.FirstOrDefault(it => it.row == sv.ActiveRowIndex && it.col == sv.ActiveColumnIndex);
            if (Focused && editor == null && !active.rect.IsEmpty)
                using (var pen = new Pen(Color.Black, 2)) g.DrawRectangle(pen, active.rect.X + 1, active.rect.Y + 1, active.rect.Width - 3, active.rect.Height - 3);

            PaintHeaders(g, sv, rows, cols);
        }

        private void PaintContent(Graphics g, SheetView sv, Rectangle rect, int row, int col, List<Band> cols)
        {
            var d = sv.Store.Get(row, col, false);
            if (d == null) return;
            var inner = Rectangle.Inflate(rect, -2, -1);
            if (d.Value is Image img)
            {
                float scale = Math.Min(1f, Math.Min((float)inner.Width / img.Width, (float)inner.Height / img.Height));
                g.DrawImage(img, inner.X, inner.Y, img.Width * scale, img.Height * scale);
                return;
            }
            var font = d.Font ?? Font;
            using (var brush = new SolidBrush(d.ForeColor.IsEmpty ? ForeColor : d.ForeColor))
            {
                if (d.CellType is CheckBoxCellType)
                {
                    int size = Math.Min(13, inner.Height);
                    ControlPaint.DrawCheckBox(g, inner.X, inner.Y + (inner.Height - size) / 2, size, size, CheckBoxCellType.IsChecked(d.Value) ? ButtonState.Checked : ButtonState.Normal);
                    inner = new Rectangle(inner.X + size + 3, inner.Y, Math.Max(0, inner.Width - size - 3), inner.Height);
                }
                string text = d.CellType is CheckBoxCellType checkType ? checkType.Caption ?? "" : (d.CellType ?? DefaultCellType).Format(d.Value);
                if (text.Length == 0) return;
                var tt = d.CellType as TextCellType;
                bool wrap = tt != null && (tt.WordWrap || tt.Multiline);
                if (allowCellOverflow && !wrap)
                {
                    int need = (int)g.MeasureString(text, font).Width;
                    foreach (var cb in cols.Where(b => b.Pos >= rect.Right))
                    {
                        if (inner.Width >= need || !SheetView.IsEmpty(sv.Store.Get(row, cb.Index, false)?.Value)) break;
                        inner.Width += cb.Size;
                    }
                }
                using (var fmt = new StringFormat { LineAlignment = wrap ? StringAlignment.Near : StringAlignment.Center, Trimming = StringTrimming.None })
                {
                    if (!wrap) fmt.FormatFlags = StringFormatFlags.NoWrap;
                    g.DrawString(text, font, brush, inner, fmt);
                }
            }
        }

        private void PaintHeaders(Graphics g, SheetView sv, List<Band> rows, List<Band> cols)
        {
            int ox = OriginX(sv), oy = OriginY(sv), headerRows = sv.HeaderStore.Rows.Count;
            using (var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            using (var back = new SolidBrush(SystemColors.Control))
            using (var text = new SolidBrush(SystemColors.ControlText))
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                void Box(Rectangle r, string s, bool hot)
                {
                    g.FillRectangle(hot ? SystemBrushes.ControlLight : back, r);
                    g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                    g.DrawString(s, Font, text, r, fmt);
                }
                if (sv.ColumnHeader.Visible)
                    for (int hr = 0; hr < headerRows; hr++)
                        foreach (var cb in cols)
                        {
                            string s = sv.ColumnHeader.Cells[hr, cb.Index].Text;
                            if (s.Length == 0 && hr == headerRows - 1) s = ColumnName(cb.Index);
                            Box(new Rectangle(cb.Pos, hr * HeaderRowHeight, cb.Size, HeaderRowHeight), s, cb.Index == sv.ActiveColumnIndex);
                        }
                if (sv.RowHeader.Visible)
                    foreach (var rb in rows)
                        Box(new Rectangle(0, rb.Pos, RowHeaderWidth, rb.Size), (rb.Index + 1).ToString(), rb.Index == sv.ActiveRowIndex);
                if (ox > 0 && oy > 0) Box(new Rectangle(0, 0, ox, oy), "", false);
            }
        }

        private static string ColumnName(int index)
        {
            string s = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26) s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }

        /// <summary>Block selections are shaded; a single selected cell shows only the active-cell frame.</summary>
        private static bool IsSelected(SheetView sv, int row, int col) =>
            (sv.Selections.Count > 1 || sv.Selections.Any(s => s.RowCount > 1 || s.ColumnCount > 1)) && sv.Selections.Any(s => s.Contains(row, col));

        // ---- mouse ----

        private enum Area { None, Cell, ColumnHeader, RowHeader }

        private Area HitTest(SheetView sv, Point p, out int row, out int col)
        {
            row = col = -1;
            float x = p.X / Zoom, y = p.Y / Zoom;
            var view = ViewSize;
            if (x >= view.Width || y >= view.Height) return Area.None;
            foreach (var b in ColumnBands(sv, view.Width)) if (x >= b.Pos && x < b.Pos + b.Size) col = b.Index;
            foreach (var b in RowBands(sv, view.Height)) if (y >= b.Pos && y < b.Pos + b.Size) row = b.Index;
            if (y < OriginY(sv))
            {
                row = (int)(y / HeaderRowHeight);
                return col >= 0 ? Area.ColumnHeader : Area.None;
            }
            if (x < OriginX(sv)) return row >= 0 ? Area.RowHeader : Area.None;
            if (row < 0 || col < 0) return Area.None;
            var span = sv.GetSpanCell(row, col);
            if (span != null) { row = span.Row; col = span.Column; }
            return Area.Cell;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            EndEdit(true);
            var sv = ActiveSheet;
            if (sv == null) return;
            var area = HitTest(sv, e.Location, out int row, out int col);
            if (area == Area.ColumnHeader)
                CellClick?.Invoke(this, new CellClickEventArgs(row, col, e.Button, true));
            else if (area == Area.RowHeader && e.Button == MouseButtons.Left)
            {
                sv.SetActiveCell(row, Math.Max(0, sv.ActiveColumnIndex));
                sv.AddSelection(row, 0, 1, sv.ColumnCount);
            }
            else if (area == Area.Cell)
            {
                CellClick?.Invoke(this, new CellClickEventArgs(row, col, e.Button, false));
                if (e.Button != MouseButtons.Left) return;
                if ((ModifierKeys & Keys.Shift) != 0 && dragRow >= 0) { ExtendSelection(sv, row, col); return; }
                var keep = (ModifierKeys & Keys.Control) != 0 ? sv.GetSelections() : new CellRange[0];
                sv.SetActiveCell(row, col);
                sv.Selections.AddRange(keep);
                sv.AddSelection(row, col, 1, 1);
                dragRow = row;
                dragColumn = col;
                var cell = sv.Cells[row, col];
                if (cell.CellType is CheckBoxCellType)
                    cell.Value = !CheckBoxCellType.IsChecked(cell.Value);
                else if (cell.CellType != null && !(cell.CellType is TextCellType))
                    BeginEdit(null, true);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var sv = ActiveSheet;
            if (sv == null || e.Button != MouseButtons.Left || dragRow < 0 || editor != null) return;
            if (HitTest(sv, e.Location, out int row, out int col) == Area.Cell) ExtendSelection(sv, row, col);
        }

        private void ExtendSelection(SheetView sv, int row, int col)
        {
            var range = new CellRange(Math.Min(row, dragRow), Math.Min(col, dragColumn), Math.Abs(row - dragRow) + 1, Math.Abs(col - dragColumn) + 1);
            if (sv.Selections.Count > 0) sv.Selections.RemoveAt(sv.Selections.Count - 1);
            sv.Selections.Add(range);
            sv.Changed();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var sv = ActiveSheet;
            if (sv != null && e.Button == MouseButtons.Left && HitTest(sv, e.Location, out _, out _) == Area.Cell) BeginEdit(null, false);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ActiveSheet != null) SetViewportTopRow(0, ActiveSheet.TopRow - e.Delta / 40);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        // ---- keys ----

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            var key = keyData & Keys.KeyCode;
            if (key == Keys.Enter && editor is TextBox tb && tb.Multiline) return base.ProcessDialogKey(keyData);
            if (key == Keys.Enter || key == Keys.Tab || (key == Keys.Escape && editor != null))
            {
                HandleKey(keyData);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && editor == null)
            {
                e.Handled = HandleKey(e.KeyData);
                if (e.KeyCode == Keys.Down && e.Alt) e.SuppressKeyPress = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && editor == null && !char.IsControl(e.KeyChar))
            {
                BeginEdit(e.KeyChar.ToString(), false);
                e.Handled = true;
            }
        }

        /// <summary>Runs the key map, ends editing on Enter/Tab/Escape, raises DialogKey, then moves the active cell.</summary>
        private bool HandleKey(Keys keyData)
        {
            var sv = ActiveSheet;
            if (sv == null) return false;
            var key = keyData & Keys.KeyCode;
            bool shift = (keyData & Keys.Shift) != 0;
            // Any mapped keystroke is consumed here, but only ClipboardCopy does anything, while
            // Spread performs whichever action the map names.
            if (editor == null && inputMap.Map.TryGetValue(new Keystroke(key, keyData & Keys.Modifiers), out var action))
            {
                if (action == SpreadActions.ClipboardCopy) CopyToClipboard(sv);
                return true;
            }
            if (editor != null) EndEdit(key != Keys.Escape);
            int row = sv.ActiveRowIndex, col = sv.ActiveColumnIndex;
            DialogKey?.Invoke(this, new DialogKeyEventArgs(key));
            if (sv != ActiveSheet || row != sv.ActiveRowIndex || col != sv.ActiveColumnIndex) return true;
            int page = Math.Max(1, RowBands(sv, ViewSize.Height).Count - 1);
            switch (key)
            {
                case Keys.Enter: case Keys.Down: Move(sv, 1, 0); break;
                case Keys.Up: Move(sv, -1, 0); break;
                case Keys.Tab: Move(sv, 0, shift ? -1 : 1); break;
                case Keys.Right: Move(sv, 0, 1); break;
                case Keys.Left: Move(sv, 0, -1); break;
                case Keys.PageDown: Move(sv, page, 0); break;
                case Keys.PageUp: Move(sv, -page, 0); break;
                case Keys.Home: Move(sv, 0, -sv.ColumnCount); break;
                case Keys.End: Move(sv, 0, sv.ColumnCount); break;
                case Keys.F2: BeginEdit(null, false); break;
                case Keys.Delete:
                    if (row < sv.RowCount && col < sv.ColumnCount) sv.Cells[row, col].Value = null;
                    break;
                default:
                    if (key == Keys.Down && (keyData & Keys.Alt) != 0) BeginEdit(null, true);
                    return false;
            }
            return true;
        }

        private void Move(SheetView sv, int dRow, int dCol)
        {
            int row = Step(sv.ActiveRowIndex, dRow, sv.RowCount, i => sv.Store.Rows[i].Visible);
            int col = Step(sv.ActiveColumnIndex, dCol, sv.ColumnCount, i => sv.ColumnList[i].Visible);
            if (row < 0 || col < 0) return;
            var span = sv.GetSpanCell(sv.ActiveRowIndex, sv.ActiveColumnIndex);
            if (span != null && dRow > 0) row = Step(span.Row + span.RowCount - 1, 1, sv.RowCount, i => sv.Store.Rows[i].Visible);
            if (span != null && dCol > 0) col = Step(span.Column + span.ColumnCount - 1, 1, sv.ColumnCount, i => sv.ColumnList[i].Visible);
            sv.SetActiveCell(row, col);
            sv.AddSelection(row, col, 1, 1);
            dragRow = row;
            dragColumn = col;
            EnsureVisible(sv, row, col);
        }

        /// <summary>Moves up to |delta| visible steps from index; stays in range.</summary>
        private static int Step(int index, int delta, int count, Func<int, bool> visible)
        {
            if (count == 0) return -1;
            int result = Math.Max(0, Math.Min(index, count - 1)), dir = Math.Sign(delta);
            for (int i = result + dir, left = Math.Abs(delta); left > 0 && i >= 0 && i < count; i += dir)
                if (visible(i)) { result = i; left--; }
            return result;
        }

        private void CopyToClipboard(SheetView sv)
        {
            var range = sv.Selections.Count > 0 ? sv.Selections[sv.Selections.Count - 1] : new CellRange(sv.ActiveRowIndex, sv.ActiveColumnIndex, 1, 1);
            var lines = Enumerable.Range(range.Row, range.RowCount).Where(r => r < sv.RowCount)
                .Select(r => string.Join("\t", Enumerable.Range(range.Column, range.ColumnCount).Where(c => c < sv.ColumnCount).Select(c => sv.Cells[r, c].Text)));
            try { Clipboard.SetText(string.Join("\r\n", lines)); } catch (Exception) { }
        }

        // ---- editing ----

        private void BeginEdit(string initialText, bool dropDown)
        {
            var sv = ActiveSheet;
            if (editor != null || sv == null) return;
            int row = sv.ActiveRowIndex, col = sv.ActiveColumnIndex;
            if (row < 0 || col < 0 || row >= sv.RowCount || col >= sv.ColumnCount) return;
            var cell = sv.Cells[row, col];
            var type = cell.CellType ?? DefaultCellType;
            var ctl = type.GetEditorControl(cell.Value);
            if (ctl == null) return;
            EnsureVisible(sv, row, col);
            var r = CellBounds(sv, row, col);
            ctl.SetBounds((int)(r.X * Zoom) + 1, (int)(r.Y * Zoom) + 1, Math.Max(10, (int)(r.Width * Zoom) - 2), Math.Max(10, (int)(r.Height * Zoom) - 2));
            var font = cell.Font ?? Font;
            ctl.Font = Zoom == 1f ? font : new Font(font.FontFamily, font.Size * Zoom, font.Style);
            ctl.ImeMode = ImeMode;
            editor = ctl;
            editSheet = sv;
            editType = type;
            editRow = row;
            editColumn = col;
            Controls.Add(ctl);
            ctl.BringToFront();
            ctl.Focus();
            if (initialText != null && ctl is TextBox tb)
            {
                tb.Text = initialText;
                tb.SelectionStart = tb.TextLength;
            }
            ctl.Leave += (s, e) => BeginInvoke((Action)(() => { if (editor == ctl && !(ctl is ComboBox cb && cb.DroppedDown)) EndEdit(true); }));
            if (ctl is ComboBox combo)
            {
                combo.DropDownClosed += Editor_DropDownClosed;
                if (dropDown) combo.DroppedDown = true;
            }
        }

        private void Editor_DropDownClosed(object sender, EventArgs e)
        {
            var ctl = (Control)sender;
            if (ctl != editor) return;
            var value = editType.GetEditorValue(ctl);
            if (editRow < editSheet.RowCount && editColumn < editSheet.ColumnCount) editSheet.Cells[editRow, editColumn].Value = value;
            ComboCloseUp?.Invoke(this, new EditorNotifyEventArgs(editRow, editColumn, ctl));
            BeginInvoke((Action)(() => { if (editor == ctl) EndEdit(false); }));
        }

        private void EndEdit(bool commit)
        {
            var ctl = editor;
            if (ctl == null) return;
            editor = null;
            if (commit && editRow < editSheet.RowCount && editColumn < editSheet.ColumnCount)
                editSheet.Cells[editRow, editColumn].Value = editType.GetEditorValue(ctl);
            bool hadFocus = ctl.ContainsFocus;
            Controls.Remove(ctl);
            ctl.Dispose();
            if (hadFocus) Focus();
            Invalidate();
        }
    }
}
