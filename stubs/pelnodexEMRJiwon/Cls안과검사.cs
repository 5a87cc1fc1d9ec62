// Stand-in for the pelnodexEMRJiwon screen module, loaded by file name: the eye-exam screen (CsRef.PelnodexEMRJiwon), as a window naming what it was given.
using System.Reflection;
using System.Windows.Forms;

namespace pelnodexEMRJiwon
{
    public class Cls안과검사
    {
        public void FormLoad(object mUsrR, Form parentForm, string programName, string chart, string ymd, string jinchal)
            => StandIn.Show(new Form(), parentForm, MethodBase.GetCurrentMethod(), new object[] { mUsrR, parentForm, programName, chart, ymd, jinchal });
    }
}
