/*
 * Three-state grid checkbox editor that uses the green checked and unchecked images from the
 * project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxGreen_ThreeState : GridCheckBoxXEditControl
    {
        public clsCheckBoxGreen_ThreeState()
        {
            // Enabling ThreeState adds the indeterminate state, which shows the gray image set
            // below.
            this.ThreeState = true;
            this.CheckBoxImageChecked = Resources.Green_checked;
            this.CheckBoxImageUnChecked = Resources.Green_Unchecked;
            this.CheckBoxImageIndeterminate = Resources.Gray_checked;
        }
    }
}
