/*
 * Three-state grid checkbox editor that uses the orange checked and unchecked images from the
 * project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxOrange_ThreeState : GridCheckBoxXEditControl
    {
        public clsCheckBoxOrange_ThreeState()
        {
            // Enabling ThreeState adds the indeterminate state, which shows the gray image set
            // below.
            this.ThreeState = true;
            this.CheckBoxImageChecked = Resources.Orange_checked;
            this.CheckBoxImageUnChecked = Resources.Orange_Unchecked;
            this.CheckBoxImageIndeterminate = Resources.Gray_checked;
        }
    }
}
