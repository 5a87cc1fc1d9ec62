/*
 * Grid checkbox editor that replaces the default check images with the orange checked and
 * unchecked images from the project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxOrange : GridCheckBoxXEditControl
    {
        public clsCheckBoxOrange()
        {
            this.CheckBoxImageChecked = Resources.Orange_checked;
            this.CheckBoxImageUnChecked = Resources.Orange_Unchecked;
        }
    }
}
