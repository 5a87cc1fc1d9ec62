/*
 * Connects the chart screen to tablets. It runs a background listener that passes each tablet call
 * to a given action, writes a call record for this computer when a chart is opened here, and shows
 * a patient's tablet images for a date in an external viewer. While the passed action runs,
 * _chartCalled is set, and CallChart writes nothing during that time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ConvenientLib;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class CsTablet
    {
        private CsTabletCallChart _callChart;
        private bool _chartCalled;

        public CsTablet()
        {

        }

        /// <summary>
        /// 진료차트 테블릿 콜차트 Thread 시작
        /// </summary>
        /// <param name="callAction"></param>
        public void LoadChartFromTabletCalled(Action<TabletCallModel> callAction)
        {
            // Stops the listener from any earlier call, so calling this again restarts the
            // listener instead of adding a second one.
            Dispose();

            if (SettingsBool.진료실_UseTabletCallChart)
            {
                _callChart = new CsTabletCallChart();
                _callChart.Start(tc =>
                {
                    _chartCalled = true;
                    callAction(tc);
                    _chartCalled = false;
                });
            }
        }

        /// <summary>
        /// 콜차트 종료
        /// </summary>
        public void Dispose()
        {
            // Does nothing when no listener was started. Clearing the field lets a later start
            // begin fresh.
            _callChart?.Dispose();
            _callChart = null;
        }

        /// <summary>
        /// 이미지 뷰어
        /// </summary>
        /// <param name="parentForm">부모폼</param>
        /// <param name="chart">차트번호</param>
        /// <param name="ymd">접수일자</param>
        public void ShowViewer(Form parentForm, string chart, string ymd)
        {
            // The setting is comma-separated and only its first item counts: "Y,..." turns the
            // viewer on. A missing setting becomes "N", so nothing is shown.
            string[] tabletdata = (modCommon.clientSetupRead("0002", "101")?.Split(new char[] {','}) ?? new string[]{"N"});

            if ((tabletdata[0]).Equals("Y", StringComparison.Ordinal))
            {
                // Any viewer that is already open is closed first, even when no images are found
                // below.
                CsForm.CloseByName("frmImageViewer_MDI", "frmImageViewer");
                
                var tpList = TabletPatientData.GetList("tp_auto", $"AND tp_chart = '{MySqlHelper.EscapeString(chart ?? string.Empty)}' AND tp_ymd = '{MySqlHelper.EscapeString(ymd ?? string.Empty)}'");
                if (tpList.Count == 0)
                {
                    return;
                }

                var tpKeys = tpList.Select(x => x.Auto);
                // Keys 5 and 9, for example, give "ti_tpauto IN (5,9)".
                var tiList = TabletImageData.GetList("ti_image", $"AND ti_tpauto IN ({string.Join(",", tpKeys)})");
                // Rows with no image data are dropped before they are turned into bitmaps.
                var imgList = tiList.FindAll(x => x.Image != null);
                var images = imgList.Select(x => x.GetBitmap()).ToArray();

                NewLateBinding.LateCall(modCommon.DllRef("cspImage.exe", "Viewer", images, 0, parentForm), null, "Show", new object[] { }, null, null, null, true);
            }
        }

        /// <summary>
        /// 콜차트 화면
        /// </summary>
        /// <param name="chart">차트번호</param>
        /// <param name="ymd">접수일자</param>
        /// <param name="yuhyung">유형</param>
        /// <param name="jinchal">진찰료</param>
        public void CallChart(string chart, string ymd, string yuhyung, string jinchal)
        {
            // Skipped while a tablet call is being handled, and when the emr tablet_call table is
            // not present.
            if (!_chartCalled && TableManagement.Instance.Exists("emr", "tablet_call"))
            {
                TabletCallData.Replace(new TabletCallModel {Computer = lanviNix.My.MyProject.Computer.Name, Chart = chart, Ymd = ymd, Yuhyung = yuhyung, Jinchal = jinchal});
            }
        }
    }
}
