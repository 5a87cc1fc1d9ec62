/*
 * Grid checkbox editor that replaces the default check images with the red checked and unchecked
 * images from the project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxRed : GridCheckBoxXEditControl
    {
        public clsCheckBoxRed()
        {
            this.CheckBoxImageChecked = Resources.Red_checked;
            this.CheckBoxImageUnChecked = Resources.Red_Unchecked;
        }
    }
}
