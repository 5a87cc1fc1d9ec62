// Stand-in for FarPoint Spread (FarPoint.Win.Spread.CellType): cell types that format values and make in-place editors.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>What the grid asks of a cell type: display text, an editor control and the value it holds.</summary>
    public interface ICellType
    {
        string Format(object value);
        Control GetEditorControl(object value);
        object GetEditorValue(Control editor);
    }

    public class TextCellType : ICellType
    {
        public int MaxLength { get; set; } = 255;
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; }
        public ScrollBars ScrollBars { get; set; }

        public virtual string Format(object value) => FormatValue(value);

        public virtual Control GetEditorControl(object value)
        {
            return new TextBox
            {
                BorderStyle = BorderStyle.None,
                MaxLength = MaxLength > 0 ? MaxLength : 32767,
                Multiline = Multiline,
                AcceptsReturn = Multiline,
                WordWrap = WordWrap,
                ScrollBars = Multiline ? ScrollBars : ScrollBars.None,
                Text = FormatValue(value)
            };
        }

        public virtual object GetEditorValue(Control editor) => editor.Text;

        internal static string FormatValue(object value)
        {
            if (value == null || value is DBNull || value is Image) return "";
            return Convert.ToString(value);
        }
    }

    public class CheckBoxCellType : ICellType
    {
        public string Caption { get; set; } = "";
        public string Format(object value) => IsChecked(value) ? "True" : "False";
        /// <summary>
        /// Gives no editor here, so FpSpread toggles the value on a click, while Spread's check box
        /// cell type supplies its own editor.
        /// </summary>
        public Control GetEditorControl(object value) => null;
        public object GetEditorValue(Control editor) => null;

        internal static bool IsChecked(object value)
        {
            if (value is bool b) return b;
            var s = Convert.ToString(value);
            return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
