/*
 * Grid checkbox editor that replaces the default check images with the sky checked and unchecked
 * images from the project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxSky : GridCheckBoxXEditControl
    {
        public clsCheckBoxSky()
        {
            this.CheckBoxImageChecked = Resources.Sky_checked;
            this.CheckBoxImageUnChecked = Resources.Sky_Unchecked;
        }
    }
}
