// Stand-in for DevComponents DotNetBar: shared focus highlighting (FocusHighlightEnabled/FocusHighlightColor) of the input controls.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Paints the owner's background with Color while it has the focus.</summary>
    internal sealed class FocusHighlighter
    {
        private readonly Control owner;
        private Color saved;
        private bool active;
        public bool Enabled;
        public Color Color = Color.FromArgb(255, 255, 213);

        public FocusHighlighter(Control owner)
        {
            this.owner = owner;
            owner.Enter += (s, e) =>
            {
                if (!Enabled || active) return;
                saved = owner.BackColor;
                owner.BackColor = Color;
                active = true;
            };
            owner.Leave += (s, e) =>
            {
                if (!active) return;
                owner.BackColor = saved;
                active = false;
            };
        }
    }
}
