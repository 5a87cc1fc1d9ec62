// Stand-in for DevComponents SuperGrid (DevComponents.DotNetBar.SuperGrid): the check-box cell editor the clsCheckBox* editors derive from.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.SuperGrid
{
    /// <summary>Check box that draws the image set for its current state, when one is set.</summary>
    public class GridCheckBoxXEditControl : CheckBox
    {
        private Image imageChecked, imageUnChecked, imageIndeterminate;

        /// <summary>
        /// Never painted here, though the DotNetBar check box draws its BackgroundStyle.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Image CheckBoxImageChecked { get => imageChecked; set { imageChecked = value; Invalidate(); } }
        public Image CheckBoxImageUnChecked { get => imageUnChecked; set { imageUnChecked = value; Invalidate(); } }
        public Image CheckBoxImageIndeterminate { get => imageIndeterminate; set { imageIndeterminate = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img = CheckState == CheckState.Checked ? imageChecked
                : CheckState == CheckState.Unchecked ? imageUnChecked : imageIndeterminate;
            if (img == null)
            {
                base.OnPaint(e);
                return;
            }
            base.OnPaintBackground(e);
            e.Graphics.DrawImage(img, 0, (Height - img.Height) / 2, img.Width, img.Height);
            var r = new Rectangle(img.Width + 2, 0, Width - img.Width - 2, Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
