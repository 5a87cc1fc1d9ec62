/*
 * Three-state grid checkbox editor that uses the sky checked and unchecked images from the project
 * resources.
 */
using DevComponents.DotNetBar.SuperGrid;
using lanviNix.My.Resources;
using System.Windows.Forms;

namespace lanviNix
{
    public class clsCheckBoxSky_ThreeState : GridCheckBoxXEditControl
    {
        public clsCheckBoxSky_ThreeState()
        {
            // Enabling ThreeState adds the indeterminate state, which shows the gray image set
            // below.
            this.ThreeState = true;
            this.CheckBoxImageChecked = Resources.Sky_checked;
            this.CheckBoxImageUnChecked = Resources.Sky_Unchecked;
            this.CheckBoxImageIndeterminate = Resources.Gray_checked;
        }
    }
}
