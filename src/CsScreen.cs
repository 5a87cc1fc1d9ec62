/*
 * Places a form on a monitor other than the one the parent form is on.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Class CsScreen
    /// </summary>
    public class CsScreen
    {
        /// <summary>
        /// Sets the location 다른 모니터.
        /// </summary>
        /// <param name="parentForm">The parent form.</param>
        /// <param name="setForm">The set form.</param>
        public static void SetLocation_AnotherMonitor(Form parentForm, Form setForm)
        {
            // With a null parent or a single monitor, nothing is changed and the form keeps its
            // own start position.
            if (parentForm != null)
            {
                Screen nowScreen = Screen.FromControl(parentForm);
                Screen[] screens = Screen.AllScreens;
                if (screens != null)
                {
                    if (screens.Length > 1)
                    {
                        // Examines only indices 0 and 1. The first screen whose device name
                        // differs from the parent's screen wins.
                        int i = 0;
                        do
                        {
                            if (Operators.CompareString(screens[i].DeviceName, nowScreen.DeviceName, false) != 0)
                            {
                                // Manual start position is needed, because otherwise WinForms
                                // ignores Location when the form is shown. The form goes to the
                                // top-left corner of that screen's working area, which excludes
                                // the taskbar.
                                setForm.StartPosition = FormStartPosition.Manual;

                                setForm.Location = new System.Drawing.Point(screens[i].WorkingArea.X, screens[i].WorkingArea.Y);

                                break;
                            }
                            i++;
                        }
                        while (i <= 1);
                    }
                }
            }
        }
    }
}
