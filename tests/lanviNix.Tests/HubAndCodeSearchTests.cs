using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using lanviNix;
using lanviNix.Hubs;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>The TClick hub with linked screens, and the code search helpers.</summary>
    [Collection("Program")]
    public class HubAndCodeSearchTests
    {
        [Fact]
        public void TClickCallThatOpensOrClosesALinkedScreenKeepsTheHubWorking()
        {
            var hub = Bootstrapper.GetRequiredService<IEventHub>();
            var first = new TClickCallerHubService();
            TClickCallerHubService opened = null;
            var got = new List<string>();
            try
            {
                // The call opens another screen, which links its own T-Click service to the hub.
                first.RegisterHandler(d => { got.Add(d.Chart); if (opened == null) opened = new TClickCallerHubService(); },
                    () => new TClickCallerInfo { Chart = "25000001" });
                hub.Notify(new TClickToCallerData { Chart = "25000002" });
                // The call closes the receiving screen, which unlinks its service.
                first.RegisterHandler(d => { got.Add(d.Chart); first.Dispose(); }, () => new TClickCallerInfo { Chart = "25000001" });
                opened.RegisterHandler(d => got.Add("opened:" + d.Chart), () => new TClickCallerInfo { Chart = "25000001" });
                hub.Notify(new TClickToCallerData { Chart = "25000003" });
                Assert.Equal(new[] { "25000002", "25000003", "opened:25000003" }, got);
            }
            finally { first.Dispose(); opened?.Dispose(); }
        }

        [Fact]
        public void DisposingTheCodeSearchDetachesEveryColumnHelper()
        {
            using (var form = new Form())
            {
                var spread = new FpSpread { Dock = DockStyle.Fill };
                form.Controls.Add(spread);
                form.Show();
                spread.Sheets[0].ColumnCount = 4;
                var search = new Event_SpreadCodeSearch(spread, 0);
                search.SetEvent_Gu(1);
                search.SetEvent_Chim(2, 0);
                search.SetEvent_Hyul(new[] { 3 }, 0);
                search.Dispose();
                // No column helper may still react to clicks on the grid.
                Assert.Null(typeof(FpSpread).GetField("CellClick", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(spread));
            }
        }
    }
}
