// Stand-in for GrapeCity InputMan for Spread (GrapeCity.Win.Spread.InputMan.CellType): a multi-column drop-down cell type for FarPoint Spread.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace GrapeCity.Win.Spread.InputMan.CellType
{
    /// <summary>One list row: its sub-item values and colours.</summary>
    public class ListItemInfo
    {
        /// <summary>
        /// The cell type holds the list rows and columns. Format and the editor find a row by
        /// comparing its ValueSubItemIndex sub-item with the cell value, first with Equals and then
        /// as strings, and show its TextSubItemIndex sub-item. The editing control copies the
        /// type's settings and rows and preselects the matching row. When no row is picked,
        /// GetEditorValue returns the value the editor was opened with. An index outside a row's
        /// sub-items reads as null.
        /// </summary>
        internal readonly object[] SubItems;
        public ListItemInfo(object[] subItems) { SubItems = subItems ?? new object[0]; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        internal object SubItem(int index) => index >= 0 && index < SubItems.Length ? SubItems[index] : null;
    }

    public class ListColumnInfo
    {
        internal ListColumnInfo(string header) { Header = header; }
        internal string Header { get; }
        public int Width { get; set; } = 80;
    }

    public class ListColumnInfoCollection : List<ListColumnInfo>
    {
        public void Add(string header) { Add(new ListColumnInfo(header)); }
    }

    public class DropDownInfo
    {
        public int Width { get; set; }
    }

    /// <summary>Cell type whose editor is a drop-down list; the cell keeps the ValueSubItemIndex value and shows the TextSubItemIndex text.</summary>
    public class GcComboBoxCellType : ICellType
    {
        public DropDownInfo DropDown { get; } = new DropDownInfo();
        public int DropDownMaxHeight { get; set; }
        public List<ListItemInfo> Items { get; } = new List<ListItemInfo>();
        public ListColumnInfoCollection ListColumns { get; } = new ListColumnInfoCollection();
        public int TextSubItemIndex { get; set; }
        public int ValueSubItemIndex { get; set; }

        internal ListItemInfo Find(object value) =>
            value == null ? null : Items.FirstOrDefault(i => Equals(i.SubItem(ValueSubItemIndex), value) || Convert.ToString(i.SubItem(ValueSubItemIndex)) == Convert.ToString(value));

        public string Format(object value)
        {
            var item = Find(value);
            return Convert.ToString(item != null ? item.SubItem(TextSubItemIndex) : value);
        }

        public Control GetEditorControl(object value) => new GcComboBoxEditingControl(this, value);

        public object GetEditorValue(Control editor)
        {
            var combo = (GcComboBoxEditingControl)editor;
            return combo.SelectedIndex >= 0 ? combo.SelectedValue : combo.OriginalValue;
        }
    }

    /// <summary>A drop-down list whose items are ListItemInfo rows drawn in columns.</summary>
    public class GcComboBox : ComboBox
    {
        internal int TextSubItemIndex, ValueSubItemIndex;
        internal List<ListColumnInfo> Columns = new List<ListColumnInfo>();

        public GcComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public new object SelectedValue => (SelectedItem as ListItemInfo)?.SubItem(ValueSubItemIndex);

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count) return;
            var item = (ListItemInfo)Items[e.Index];
            bool selected = (e.State & DrawItemState.Selected) != 0;
            if (!selected && !item.BackColor.IsEmpty)
                using (var b = new SolidBrush(item.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            var fore = selected ? SystemColors.HighlightText : item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
            bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0 && Columns.Count > 0;
            if (!inList)
            {
                TextRenderer.DrawText(e.Graphics, Convert.ToString(item.SubItem(TextSubItemIndex)), Font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                return;
            }
            int x = e.Bounds.X;
            for (int i = 0; i < Columns.Count; i++)
            {
                var r = new Rectangle(x, e.Bounds.Y, Columns[i].Width, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, Convert.ToString(item.SubItem(i)), Font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += Columns[i].Width;
            }
        }
    }

    /// <summary>The in-place editor the grid shows for a GcComboBoxCellType cell.</summary>
    public class GcComboBoxEditingControl : GcComboBox
    {
        internal readonly object OriginalValue;

        internal GcComboBoxEditingControl(GcComboBoxCellType type, object value)
        {
            OriginalValue = value;
            TextSubItemIndex = type.TextSubItemIndex;
            ValueSubItemIndex = type.ValueSubItemIndex;
            Columns = type.ListColumns;
            Items.AddRange(type.Items.ToArray());
            if (type.DropDown.Width > 0) DropDownWidth = type.DropDown.Width;
            if (type.DropDownMaxHeight > 0) MaxDropDownItems = Math.Max(1, Math.Min(100, type.DropDownMaxHeight / Math.Max(1, ItemHeight)));
            var current = type.Find(value);
            if (current != null) SelectedItem = current;
        }
    }
}
