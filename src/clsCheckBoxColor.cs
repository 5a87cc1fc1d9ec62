/*
 * Grid checkbox editor that keeps the default images and only gives its background square corners.
 */
using DevComponents.DotNetBar.SuperGrid;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxColor : GridCheckBoxXEditControl
    {
        public clsCheckBoxColor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // clsCheckBoxColor
            // 
            this.BackgroundStyle.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
            this.ResumeLayout(false);
        }
    }
}
