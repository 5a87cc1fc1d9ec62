// Stand-in for the cspEMRJupsu screen module, loaded by file name: the reception screen (FormManager.ShowJupsuWithPatient), as a window naming the patient.
using System.Reflection;

namespace cspEMRJupsu
{
    public class clsEMRJupsu
    {
        public void ShowJupsuWithPatient(object mUsrR, string chart) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, chart);
    }
}
