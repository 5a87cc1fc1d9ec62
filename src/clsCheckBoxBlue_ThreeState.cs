/*
 * Three-state grid checkbox editor that uses the blue checked and unchecked images from the
 * project resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxBlue_ThreeState : GridCheckBoxXEditControl
    {
        public clsCheckBoxBlue_ThreeState()
        {
            // Enabling ThreeState adds the indeterminate state, which shows the gray image set
            // below.
            this.ThreeState = true;
            this.CheckBoxImageChecked = Resources.Blue_checked;
            this.CheckBoxImageUnChecked = Resources.Blue__unchecked;
            this.CheckBoxImageIndeterminate = Resources.Gray_checked;
        }
    }
}
