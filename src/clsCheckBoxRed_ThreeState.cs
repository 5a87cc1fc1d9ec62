/*
 * Three-state grid checkbox editor that uses the red checked and unchecked images from the project
 * resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxRed_ThreeState : GridCheckBoxXEditControl
    {
        public clsCheckBoxRed_ThreeState()
        {
            // Enabling ThreeState adds the indeterminate state, which shows the gray image set
            // below.
            this.ThreeState = true;
            this.CheckBoxImageChecked = Resources.Red_checked;
            this.CheckBoxImageUnChecked = Resources.Red_Unchecked;
            this.CheckBoxImageIndeterminate = Resources.Gray_checked;
        }
    }
}
