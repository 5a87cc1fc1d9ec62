// Stand-in for DevComponents DotNetBar editors (DevComponents.Editors): IntegerInput and DateTimeInput.
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>
    /// Derives from NumericUpDown here, while DotNetBar's IntegerInput is its own input control.
    /// </summary>
    public class IntegerInput : NumericUpDown
    {
        private readonly FocusHighlighter highlight;

        public IntegerInput() { highlight = new FocusHighlighter(this); }

        public bool FocusHighlightEnabled { get => highlight.Enabled; set => highlight.Enabled = value; }
        public Color FocusHighlightColor { get => highlight.Color; set => highlight.Color = value; }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    public class DateTimeInput : DateTimePicker
    {
        private readonly FocusHighlighter highlight;

        public DateTimeInput() { highlight = new FocusHighlighter(this); }

        public bool FocusHighlightEnabled { get => highlight.Enabled; set => highlight.Enabled = value; }
        public Color FocusHighlightColor { get => highlight.Color; set => highlight.Color = value; }
    }
}
