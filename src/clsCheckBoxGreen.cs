/*
 * Grid checkbox editor that replaces the default check images with the green checked and unchecked
 * images from the project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxGreen : GridCheckBoxXEditControl
    {
        public clsCheckBoxGreen()
        {
            this.CheckBoxImageChecked = Resources.Green_checked;
            this.CheckBoxImageUnChecked = Resources.Green_Unchecked;
        }
    }
}
