// Stand-in for FarPoint Spread (FarPoint.Win.Spread): a sheet that keeps its cells, rows, columns, headers, spans and selections.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Keeps a sheet's cells, header cells, row and column settings, selections and spans in
    /// in-memory stores. The Cell, Row and Column objects handed out are views that read and write
    /// those stores. Every setter reports the change to the owning FpSpread through
    /// SheetView.Changed.
    /// </summary>
    internal class CellData
    {
        public object Value, Tag;
        public ICellType CellType;
        public Color BackColor, ForeColor;
        public Font Font;
        public IBorder Border;

        public CellData Copy(bool dataOnly) => dataOnly ? new CellData { Value = Value } : (CellData)MemberwiseClone();
    }

    internal class RowData
    {
        public readonly Dictionary<int, CellData> Cells = new Dictionary<int, CellData>();
        public float Height = 20f;
        public bool Visible = true, PageBreak;
    }

    internal class ColumnData
    {
        public float Width = 60f;
        public bool Visible = true;
        public object Tag;
        public MergePolicy Merge;
    }

    internal class CellStore
    {
        public readonly List<RowData> Rows = new List<RowData>();
        public int ColumnCount;

        public void SetRowCount(int count)
        {
            while (Rows.Count < count) Rows.Add(new RowData());
            if (Rows.Count > count) Rows.RemoveRange(count, Rows.Count - count);
        }

        public void SetColumnCount(int count)
        {
            ColumnCount = count;
            foreach (var row in Rows)
                foreach (var key in row.Cells.Keys.Where(k => k >= count).ToList()) row.Cells.Remove(key);
        }

        public CellData Get(int row, int column, bool create)
        {
            var cells = Rows[row].Cells;
            if (!cells.TryGetValue(column, out var data) && create) cells[column] = data = new CellData();
            return data;
        }
    }

    public class Cells
    {
        internal readonly CellStore Store;
        internal readonly SheetView Sheet;

        internal Cells(object parent, CellStore store, SheetView sheet)
        {
            Parent = parent;
            Store = store;
            Sheet = sheet;
        }

        public object Parent { get; }

        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || row >= Store.Rows.Count) throw new ArgumentOutOfRangeException(nameof(row));
                if (column < 0 || column >= Store.ColumnCount) throw new ArgumentOutOfRangeException(nameof(column));
                return new Cell(this, row, column);
            }
        }
    }

    /// <summary>One cell of a sheet or header; reads and writes go to the sheet's storage.</summary>
    public class Cell
    {
        private readonly Cells owner;
        internal readonly int RowIndex, ColumnIndex;

        internal Cell(Cells owner, int row, int column)
        {
            this.owner = owner;
            RowIndex = row;
            ColumnIndex = column;
        }

        public Cells Parent => owner;
        internal CellData Data => owner.Store.Get(RowIndex, ColumnIndex, false);

        private void Set(Action<CellData> set)
        {
            set(owner.Store.Get(RowIndex, ColumnIndex, true));
            owner.Sheet.Changed();
        }

        public object Value { get => Data?.Value; set => Set(d => d.Value = value); }
        public object Tag { get => Data?.Tag; set => Set(d => d.Tag = value); }
        public ICellType CellType { get => Data?.CellType; set => Set(d => d.CellType = value); }
        public Color BackColor { get => Data?.BackColor ?? Color.Empty; set => Set(d => d.BackColor = value); }
        public Color ForeColor { get => Data?.ForeColor ?? Color.Empty; set => Set(d => d.ForeColor = value); }
        public Font Font { get => Data?.Font; set => Set(d => d.Font = value); }
        public IBorder Border { get => Data?.Border; set => Set(d => d.Border = value); }

        public string Text => CellType?.Format(Value) ?? TextCellType.FormatValue(Value);
    }

    public class Row
    {
        private readonly SheetView sheet;
        private readonly int first, last;

        internal Row(SheetView sheet, int first, int last)
        {
            this.sheet = sheet;
            this.first = first;
            this.last = last;
        }

        private RowData Data => sheet.Store.Rows[first];

        private void Set(Action<RowData> set)
        {
            for (int r = first; r <= last; r++) set(sheet.Store.Rows[r]);
            sheet.Changed();
        }

        public bool Visible { get => Data.Visible; set => Set(d => d.Visible = value); }
        public float Height { get => Data.Height; set => Set(d => d.Height = value); }
        public bool PageBreak { get => Data.PageBreak; set => Set(d => d.PageBreak = value); }
    }

    public class Rows
    {
        private readonly SheetView sheet;
        internal Rows(SheetView sheet) { this.sheet = sheet; }
        public Row this[int index] => this[index, index];

        public Row this[int first, int last]
        {
            get
            {
                if (first < 0 || last >= sheet.RowCount || first > last) throw new ArgumentOutOfRangeException(nameof(first));
                return new Row(sheet, first, last);
            }
        }
    }

    public class Column
    {
        private readonly SheetView sheet;

        internal Column(SheetView sheet, int index)
        {
            this.sheet = sheet;
            Index = index;
        }

        public int Index { get; }
        private ColumnData Data => sheet.ColumnList[Index];

        private void Set(Action<ColumnData> set)
        {
            set(Data);
            sheet.Changed();
        }

        public bool Visible { get => Data.Visible; set => Set(d => d.Visible = value); }
        public float Width { get => Data.Width; set => Set(d => d.Width = value); }
        public object Tag { get => Data.Tag; set => Set(d => d.Tag = value); }

        /// <summary>The text of the column header's last row.</summary>
        public string Label
        {
            get => sheet.HeaderStore.Rows.Count == 0 ? "" : sheet.ColumnHeader.Cells[sheet.HeaderStore.Rows.Count - 1, Index].Text;
            set => sheet.ColumnHeader.Cells[sheet.HeaderStore.Rows.Count - 1, Index].Value = value;
        }
    }

    public class Columns
    {
        private readonly SheetView sheet;
        internal Columns(SheetView sheet) { this.sheet = sheet; }

        public Column this[int index]
        {
            get
            {
                if (index < 0 || index >= sheet.ColumnCount) throw new ArgumentOutOfRangeException(nameof(index));
                return new Column(sheet, index);
            }
        }

        /// <summary>The column whose Tag is the given text, or null.</summary>
        public Column this[string tag]
        {
            get
            {
                int i = sheet.ColumnList.FindIndex(c => c.Tag != null && c.Tag.ToString() == tag);
                return i < 0 ? null : new Column(sheet, i);
            }
        }
    }

    public class ColumnHeader
    {
        private readonly SheetView sheet;
        private bool visible = true;

        internal ColumnHeader(SheetView sheet)
        {
            this.sheet = sheet;
            Cells = new Cells(this, sheet.HeaderStore, sheet);
        }

        public Cells Cells { get; }
        public Columns Columns => sheet.Columns;
        public bool Visible { get => visible; set { visible = value; sheet.Changed(); } }

        public int RowCount
        {
            get => sheet.HeaderStore.Rows.Count;
            set { sheet.HeaderStore.SetRowCount(Math.Max(0, value)); sheet.Changed(); }
        }
    }

    public class RowHeader
    {
        private readonly SheetView sheet;
        private bool visible = true;
        internal RowHeader(SheetView sheet) { this.sheet = sheet; }
        public bool Visible { get => visible; set { visible = value; sheet.Changed(); } }
    }

    public class SheetView
    {
        internal readonly CellStore Store = new CellStore(), HeaderStore = new CellStore();
        internal readonly List<ColumnData> ColumnList = new List<ColumnData>();
        internal readonly List<CellRange> Selections = new List<CellRange>(), Spans = new List<CellRange>();
        internal int TopRow, LeftColumn;
        internal string SheetName = "Sheet1";
        public PrintInfo PrintInfo { get; set; } = new PrintInfo();
        private float zoomFactor = 1f;

        public SheetView()
        {
            Cells = new Cells(this, Store, this);
            Rows = new Rows(this);
            Columns = new Columns(this);
            ColumnHeader = new ColumnHeader(this);
            RowHeader = new RowHeader(this);
            HeaderStore.SetRowCount(1);
            RowCount = 3;
            ColumnCount = 3;
        }

        public FpSpread FpSpread { get; internal set; }
        public Cells Cells { get; }
        public Rows Rows { get; }
        public Columns Columns { get; }
        public ColumnHeader ColumnHeader { get; }
        public RowHeader RowHeader { get; }
        public int ActiveRowIndex { get; private set; }
        public int ActiveColumnIndex { get; private set; }
        public int SelectionCount => Selections.Count;

        internal void Changed() => FpSpread?.SheetChanged(this);

        public int RowCount
        {
            get => Store.Rows.Count;
            set { Store.SetRowCount(Math.Max(0, value)); Changed(); }
        }

        public int ColumnCount
        {
            get => ColumnList.Count;
            set
            {
                value = Math.Max(0, value);
                while (ColumnList.Count < value) ColumnList.Add(new ColumnData());
                if (ColumnList.Count > value) ColumnList.RemoveRange(value, ColumnList.Count - value);
                Store.SetColumnCount(value);
                HeaderStore.SetColumnCount(value);
                Changed();
            }
        }

        public float ZoomFactor
        {
            get => zoomFactor;
            set { zoomFactor = value > 0 ? value : 1f; Changed(); }
        }

        /// <summary>Makes the cell active and clears the selections.</summary>
        public void SetActiveCell(int row, int column)
        {
            ActiveRowIndex = row;
            ActiveColumnIndex = column;
            Selections.Clear();
            Changed();
        }

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            Selections.Add(new CellRange(row, column, rowCount, columnCount));
            Changed();
        }

        public CellRange[] GetSelections() => Selections.ToArray();
        public CellRange GetSelection(int index) => Selections[index];

        public void AddRows(int row, int count)
        {
            Store.Rows.InsertRange(row, Enumerable.Range(0, count).Select(i => new RowData()));
            Changed();
        }

        public void RemoveRows(int row, int count)
        {
            Store.Rows.RemoveRange(row, count);
            if (ActiveRowIndex >= RowCount) ActiveRowIndex = Math.Max(0, RowCount - 1);
            Changed();
        }

        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            var copy = new CellData[rowCount, columnCount];
            for (int r = 0; r < rowCount; r++)
                for (int c = 0; c < columnCount; c++)
                    copy[r, c] = Store.Get(fromRow + r, fromColumn + c, false)?.Copy(dataOnly);
            for (int r = 0; r < rowCount; r++)
                for (int c = 0; c < columnCount; c++)
                {
                    var cells = Store.Rows[toRow + r].Cells;
                    if (copy[r, c] != null) cells[toColumn + c] = copy[r, c];
                    else cells.Remove(toColumn + c);
                }
            Changed();
        }

        /// <summary>The last row holding a value that is not empty, or -1.</summary>
        public int GetLastNonEmptyRow(NonEmptyItemFlag flag)
        {
            for (int r = RowCount - 1; r >= 0; r--)
                if (Store.Rows[r].Cells.Values.Any(d => !IsEmpty(d.Value))) return r;
            return -1;
        }

        internal static bool IsEmpty(object value) => value == null || value is DBNull || (value is string s && s.Length == 0);

        /// <summary>The span that holds the cell, or null.</summary>
        public CellRange GetSpanCell(int row, int column) => Spans.Find(s => s.Contains(row, column));

        public void SetColumnMerge(int column, MergePolicy policy)
        {
            ColumnList[column].Merge = policy;
            Changed();
        }

        /// <summary>Sorts all rows by one column: numbers by value, other values as text, empty cells last.</summary>
        public void SortRows(int column, bool ascending, bool showIndicator)
        {
            object Key(RowData r) => r.Cells.TryGetValue(column, out var d) && !IsEmpty(d.Value) ? d.Value : null;
            int Compare(RowData a, RowData b)
            {
                object x = Key(a), y = Key(b);
                if (x == null || y == null) return x == null ? (y == null ? 0 : 1) : -1;
                int c = IsNumber(x) && IsNumber(y) ? Convert.ToDouble(x).CompareTo(Convert.ToDouble(y))
                    : string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
                return ascending ? c : -c;
            }
            var sorted = Store.Rows.Select((r, i) => (r, i)).ToList();
            sorted.Sort((a, b) => Compare(a.r, b.r) is int c && c != 0 ? c : a.i.CompareTo(b.i));
            Store.Rows.Clear();
            Store.Rows.AddRange(sorted.Select(t => t.r));
            Changed();
        }

        private static bool IsNumber(object v) => v is int || v is long || v is short || v is double || v is float || v is decimal || v is byte;
    }

    public class SheetViewCollection
    {
        private readonly FpSpread owner;
        internal readonly List<SheetView> List = new List<SheetView>();
        internal SheetViewCollection(FpSpread owner) { this.owner = owner; }

        public SheetView this[int index] => List[index];
        public int Count => List.Count;

        internal void Add(SheetView sheet)
        {
            sheet.FpSpread = owner;
            List.Add(sheet);
            owner.SheetChanged(sheet);
        }

        internal void Clear()
        {
            foreach (var s in List) s.FpSpread = null;
            List.Clear();
        }
    }
}
