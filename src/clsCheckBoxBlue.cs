/*
 * Grid checkbox editor that replaces the default check images with the blue checked and unchecked
 * images from the project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxBlue : GridCheckBoxXEditControl
    {
        public clsCheckBoxBlue()
        {
            this.CheckBoxImageChecked = Resources.Blue_checked;
            this.CheckBoxImageUnChecked = Resources.Blue__unchecked;
        }
    }
}
