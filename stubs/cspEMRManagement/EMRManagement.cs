// Stand-in for the cspEMRManagement / pelnodexEMRManagement screen module, loaded by file name: chart viewer and reading-permission screens (FormManager, clsRead), as windows naming what they were given.
using System.Reflection;
using System.Windows.Forms;

// clsRead reloads an open frmEMRViewer in place only when its product name is cspEMRManagement.
[assembly: AssemblyProduct("cspEMRManagement")]

namespace cspEMRManagement
{
    public class clsEMRManagement
    {
        // Modal: the caller checks the reading permission again once it closes.
        public void ShowDialogRequest(object mUsrR, string chart, object owner) => StandIn.Dialog(MethodBase.GetCurrentMethod(), mUsrR, chart, owner);

        // clsRead passes Ibymd, FormCodes, startYmd, endYmd and weibgu by name.
        public void EMRViewer(object owner, object mUsrR, string Chart, string Ibymd = "", string[] FormCodes = null, string startYmd = null, string endYmd = null, string weibgu = "")
            => StandIn.Show(new frmEMRViewer(), owner, MethodBase.GetCurrentMethod(), new[] { owner, mUsrR, Chart, Ibymd, FormCodes, startYmd, endYmd, weibgu });

        public void Permit(object mUsrR, object owner = null) => StandIn.Show(new Form(), owner, MethodBase.GetCurrentMethod(), new[] { mUsrR, owner });

        public void Request(object mUsrR, string chart) => StandIn.Open(MethodBase.GetCurrentMethod(), mUsrR, chart);
    }

    // The chart viewer; clsRead finds it by name among the open forms and reloads it with ChartLoading.
    public class frmEMRViewer : Form
    {
        public frmEMRViewer() { Name = "frmEMRViewer"; }

        public void ChartLoading(string Chart, string Ibymd, bool reload, string startYmd = null, string endYmd = null)
            => StandIn.Show(this, null, MethodBase.GetCurrentMethod(), new object[] { Chart, Ibymd, reload, startYmd, endYmd });
    }
}
