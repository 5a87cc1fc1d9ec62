// Stand-in for the cspEMRNewViewer screen module, loaded by file name: the patient check list (FormManager.Show환자체크리스트), as a window naming what it was given.
using System.Reflection;

namespace cspEMRNewViewer
{
    public class clspi
    {
        public void PatientInfoListLoad(object mUsrR, bool hanbang, string emrSignAuto) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, hanbang, emrSignAuto);
    }
}
