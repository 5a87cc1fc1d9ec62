// Stand-in for the cspCommonForm screen module, loaded by file name: the common forms (FormManager.Show공통서식), as a window naming the form and the patient.
using System.Reflection;

namespace cspCommonForm
{
    public class clsCForm
    {
        // The window that owns the opened form.
        public object Public_main { get; set; }

        public void CommonFormOpen(object mUsrR, string gubun, string chart, string emrSignAuto, string ymd, string weibgu)
            => StandIn.Show(new System.Windows.Forms.Form(), Public_main, MethodBase.GetCurrentMethod(), new object[] { mUsrR, gubun, chart, emrSignAuto, ymd, weibgu });
    }
}
