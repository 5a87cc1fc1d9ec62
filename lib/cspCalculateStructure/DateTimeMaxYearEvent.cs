// cspCalculateStructure: keeps the year typed into a date input at most MaxYear.
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace cspCalculateStructure
{
    public class DateTimeMaxYearEvent
    {
        public const int MaxYear = 9999;

        /// <summary>Checks the control's text when it is validated; a year above MaxYear becomes MaxYear.</summary>
        public void SetHandler(Control dateInput)
        {
            dateInput.Validating += OnValidating;
        }

        private void OnValidating(object sender, CancelEventArgs e)
        {
            var ctrl = (Control)sender;
            Match m = Regex.Match(ctrl.Text ?? "", @"^\s*(\d+)");
            if (m.Success && (m.Groups[1].Length > 4 || int.Parse(m.Groups[1].Value) > MaxYear))
                ctrl.Text = MaxYear + ctrl.Text.Substring(m.Groups[1].Index + m.Groups[1].Length);
        }
    }
}
