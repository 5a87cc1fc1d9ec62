/*
 * Exercises screen entry points, search windows, dialogs, drawing and scrolling controls, font
 * loading, the TClick event hub and licence writes, using real WinForms objects in the test
 * process. Module entries are checked through TestDb's Opened, whose strings, as asserted here,
 * name the module, the method and the argument text that each entry built. Modal windows are
 * driven by ClosingModals, given a callback that acts on the form while it is shown. Non-public
 * members are reached by reflection, either through Member or by invoking Control's protected On*
 * handlers directly. Facts that change shared state, such as WSREC, the setup table or hub
 * registrations, put it back in finally blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cspModels.Dtos;
using lanviNix;
using lanviNix.Hubs;
using Xunit;
using static lanviNix.Tests.TestDb;
using static cspVarSetup.clsVarSetup;

namespace lanviNix.Tests
{
    /// <summary>Screen modules, dialogs, controls, TClick hub, licence checks.</summary>
    [Collection("Program")]
    public class ScreenModuleAndDialogTests
    {
        /// <summary>
        /// The user record handed to every entry point and form below.
        /// </summary>
        static readonly userRecord User = new userRecord { ID = "t14_user", Name = "t14", Bu = "06", Part = "9" };

        /// <summary>
        /// Looks for a field first and falls back to a property with the same name. A field holding
        /// null also falls through to the property lookup. If neither member exists, GetProperty
        /// returns null and the GetValue call throws NullReferenceException.
        /// </summary>
        static T Member<T>(object o, string name) =>
            (T)(o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(o)
                ?? o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o));

        [Fact]
        public void ScreenModuleEntriesReachTheirModulesWithTheArgumentsBuilt()
        {
            // Assert.Single requires that the entry opens exactly one module.
            Assert.Contains("cspWonmu: clsWonmu.codeConvLoad", Assert.Single(Opened(() => FormManager.Show처방코드변환(User, true, "1", true))));
            // The same call is made again to check the argument text: it holds gubun = "2"
            // although the call passes "1".
            Assert.Contains("gubun = \"2\"", Opened(() => FormManager.Show처방코드변환(User, true, "1", true))[0]);
            Assert.Contains("cspEMRJiwon: clsEMRJiwon.JiwonResult", Opened(() => FormManager.Show검사결과(User, new cspCalculateStructure.clsCalculateStructure.jrRecord { Chart = "14000001" }, default, false, "20240101", "1", null))[0]);
            Assert.Contains("code = \"J0J2000020\"", Assert.Single(Opened(() => clsStat.FormLoad(User, "상병별통계", true))));
            // clsKicho.FormLoad is static and non-public, so it is found and invoked by reflection
            // with the screen name and the user.
            var kicho = typeof(clsKicho).GetMethod("FormLoad", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Contains("cspKicho: clsKicho.sk", Assert.Single(Opened(() => kicho.Invoke(null, new object[] { "상병등록", User }))));
            Assert.Contains("pelnodexWonmu: clsWonmu.BshHistory", Assert.Single(Opened(() => CsRef.Forms.전동전실리스트(User))));
            // The chart passed to the ChPrintManager constructor must show up in the argument text
            // that ShowChPrint builds.
            var print = Assert.Single(Opened(() => new ChPrintManager("01", "14000001", "20240101", "01").ShowChPrint(User, "1")));
            Assert.Contains("cspChPrint: clsChPrint.chPrint", print);
            Assert.Contains("Chart=14000001", print);
            // Refusing branches open nothing.
            Assert.Empty(Opened(() => Assert.False(FormManager.Show예약등록(new Show예약등록Dto { Chart = " ", MUsrR = User }))));
            // A statistics name that FormLoad does not know opens nothing.
            Assert.Empty(Opened(() => clsStat.FormLoad(User, "없는통계")));
        }

        // Picks the search window's row that starts with text.
        static Action<Form> Choose(string text) => f =>
        {
            // The search window must hold exactly one ListBox. FindString returns -1 when no row
            // starts with text, and that clears the selection before AcceptButton is clicked.
            var list = f.Controls.OfType<ListBox>().Single();
            list.SelectedIndex = list.FindString(text);
            f.AcceptButton.PerformClick();
        };

        [Fact]
        public void SearchModulesHandBackThePickedPatientOrAdmission()
        {
            // Both DELETE statements go in one Sql call.
            Sql("DELETE FROM wj WHERE wj_chart IN ('14000011', '14000012'); DELETE FROM it WHERE it_chart IN ('14000011', '14000012')");
            Sql("INSERT INTO wj (wj_chart, wj_suname) VALUES ('14000011', 't14검색환자'), ('14000012', 't14다른환자')");
            // 14000011 has no discharge date, while 14000012 was admitted and discharged. That
            // gives one current stay and one closed stay.
            Sql("INSERT INTO it (it_chart, it_ibymd, it_teymd, it_dc) VALUES ('14000011', '20240101', '', ''), ('14000012', '20230101', '20230110', '')");
            string code = "t14검색";
            // code carries the search text in and comes back as the chart number and the name,
            // separated by two spaces.
            ClosingModals(() => { CsRef.PelnodexSeek.ClsSeek.InjukSearch(ref code); return 0; }, Choose("14000011"));
            Assert.Equal("14000011  t14검색환자", code);
            (string chart, string iBs, string iBymd) got = default;
            // The pick reaches the callback as a (chart, iBs, iBymd) tuple, and the bool return
            // reports that a row was chosen.
            Assert.True(ClosingModals(() => FormManager.Show입퇴원조회(true, r => got = r), Choose("14000012")));   // the discharged
            Assert.Equal(("14000012", "20230101"), (got.chart, got.iBymd));
            // 입퇴원조회 returns the picked row keyed by column captions. 퇴원일자 is trimmed before
            // comparing, so it may come back padded when empty.
            var stay = ClosingModals(() => CsRef.Forms.입퇴원조회("14000011", false), Choose("14000011"));
            Assert.Equal(("14000011", "20240101", ""), (stay["차트번호"], stay["입원일자"], stay["퇴원일자"].Trim()));
            Assert.False(ClosingModals(() => FormManager.Show입퇴원조회(false, null)));   // closed with nothing picked
        }

        [Fact]
        public void ReadingViewerOpensOnceAndReloadsInPlace()
        {
            // A snapshot of the open forms taken before loading, used at the end to count the
            // forms that were added.
            var before = Application.OpenForms.Cast<Form>().ToList();
            cls열람.EMRViewerLoad(User, "14000001", "20240101");
            // The viewer is found by its form Name.
            var viewer = Application.OpenForms["frmEMRViewer"];
            try
            {
                Assert.NotNull(viewer);
                Assert.Contains("Chart = \"14000001\"", viewer.Controls.OfType<TextBox>().Single().Text);
                // A second load must reuse the same window: its title shows ChartLoading, its text
                // box shows the new chart, and only one form has been added overall.
                cls열람.EMRViewerLoad(User, "14000002", "20240102");
                Assert.Contains("ChartLoading", viewer.Text);
                Assert.Contains("Chart = \"14000002\"", viewer.Controls.OfType<TextBox>().Single().Text);
                Assert.Single(Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f)));
            }
            finally { viewer?.Close(); }
        }

        [Fact]
        public void SpreadSearchFilterSelectsTheFirstMatchingRow()
        {
            using (var owner = new Form())
            {
                var spread = new FarPoint.Win.Spread.FpSpread();
                owner.Controls.Add(spread);
                owner.Show();
                var sheet = spread.Sheets[0];
                sheet.RowCount = 3; sheet.ColumnCount = 1;
                sheet.Cells[0, 0].Value = "감기"; sheet.Cells[1, 0].Value = "두통"; sheet.Cells[2, 0].Value = "복통";
                int selected = -1;
                // SprSearchShow opens a FrmSpreadSearch tied to the sheet and column 0. The
                // handler is attached afterwards, before any search runs.
                modCommon.SprSearchShow(spread, 0, 0, FrmSpreadSearch.SelectInfo.onSelect);
                var search = Application.OpenForms.OfType<FrmSpreadSearch>().Single();
                search.CellSelected += e => selected = e.Row;
                // "통" matches 두통 and 복통 but not 감기.
                Member<TextBox>(search, "txtSearch").Text = "통";
                Member<Button>(search, "btnSearch").PerformClick();
                Assert.False(sheet.Rows[0].Visible);
                Assert.True(sheet.Rows[1].Visible && sheet.Rows[2].Visible);
                // The first matching row, index 1, is reported through CellSelected and becomes
                // the sheet's active row, while the unmatched row is hidden.
                Assert.Equal(1, selected);
                Assert.Equal(1, sheet.ActiveRowIndex);
                // After the selection the search window is either disposed or hidden.
                Assert.True(search.IsDisposed || !search.Visible);
            }
        }

        [Fact]
        public void ListDialogReturnsTheChosenItemAndNullWhenEmpty()
        {
            // The empty list is tried before the timer starts. ShowList must return null here
            // without showing anything, since a modal shown at this point would have nothing to
            // close it.
            Assert.Null(myDialog.ShowList("t14", new System.Collections.Generic.List<string>()));
            // The timer ticks on the UI message loop while ShowList runs modally. It polls every
            // 200 ms until the dialog exists, then stops itself so that it acts only once.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<frmListDialog>().FirstOrDefault();
                if (dlg == null) return;
                timer.Stop();
                Member<ListControl>(dlg, "lb").SelectedIndex = 1;
                Member<Button>(dlg, "btnSelect").PerformClick();
                // Closes the dialog if the select button left it open, so ShowList returns.
                if (dlg.Visible) dlg.Close();
            };
            timer.Start();
            Assert.Equal("두통", myDialog.ShowList("t14", new System.Collections.Generic.List<string> { "감기", "두통" }));
            timer.Dispose();
        }

        [Fact]
        public void PictureBoxDrawControllerKeepsTheImageAndTheStepsDrawnOnIt()
        {
            var bmp = new Bitmap(40, 30);
            using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
            var pic = new PictureBox { Image = bmp };
            var ctl = new PictureBoxDrawController(pic);
            // GetImage must hand back a picture of the same size and colour as the bitmap the
            // PictureBox was built with.
            var img = (Bitmap)ctl.GetImage();
            Assert.NotNull(img);
            Assert.Equal(new Size(40, 30), img.Size);
            Assert.Equal(Color.Red.ToArgb(), img.GetPixel(5, 5).ToArgb());
            // A pen stroke is a step; a later click with no draw mode keeps it.
            Action<string, int> mouse = (name, at) => typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(pic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at, at, 0) });
            ctl.SetDrawMode(PictureBoxDrawController.DrawMode.Pen);
            mouse("OnMouseDown", 5); mouse("OnMouseMove", 10); mouse("OnMouseUp", 10);
            ctl.SetDrawMode(PictureBoxDrawController.DrawMode.None);
            mouse("OnMouseDown", 12); mouse("OnMouseUp", 12);
            // The click in None mode must neither add nor drop a step, so the index stays where
            // the pen stroke left it.
            Assert.Equal(1, ctl.SelectedIndex);
            // Normal size after a clear that left no base picture.
            ctl.SetClear();
            // No assertion follows: the fact only requires that this call does not throw after
            // SetClear.
            ctl.SetSizeModeToNormal();
        }

        [Fact]
        public void DragToScrollControllerCanReattachAControlAfterRemoval()
        {
            var panel = new Panel();
            var ctl = new DragToScrollController(panel);
            var child = new Label();
            var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            // Sets OnDragged to true and fires the child's OnMouseDown. The handler counts as
            // attached when OnDragged comes back false.
            Func<bool> handled = () =>
            {
                ctl.OnDragged = true;
                onMouseDown.Invoke(child, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                return !ctl.OnDragged;
            };
            ctl.AddHandlerDragToControl(child);
            Assert.True(handled());
            ctl.RemoveHandlerDragToControl();
            // After RemoveHandlerDragToControl the child's mouse-down no longer reaches the
            // controller.
            Assert.False(handled());
            // Attaching the same child again after removal must work.
            ctl.AddHandlerDragToControl(child);
            Assert.True(handled());
        }

        [Fact]
        public void FontUtilsFamilyStaysUsableAfterReturn()
        {
            // Every face ships in the program's font folder.
            foreach (CFontFamily face in Enum.GetValues(typeof(CFontFamily))) Assert.StartsWith("NanumSquare", FontUtils.GetFamily(face).Name);
            var family = FontUtils.GetFamily(CFontFamily.NanumSquareR);
            // Running the collector and the pending finalizers before the family is used checks
            // that whatever backs it is still alive once GetFamily has returned.
            GC.Collect(); GC.WaitForPendingFinalizers();
            using (var font = new Font(family, 12f))
            using (var bmp = new Bitmap(50, 20))
            using (var g = Graphics.FromImage(bmp))
            {
                Assert.Equal(family.Name, font.FontFamily.Name);
                // A positive width shows that the font built from the family measures Hangul text.
                Assert.True(g.MeasureString("가나", font).Width > 0);
            }
        }

        [Fact]
        public void TClickHubDeliversCallsToTheRegisteredScreenOnly()
        {
            var hub = Bootstrapper.GetRequiredService<IEventHub>();
            var svc = Bootstrapper.GetRequiredService<ITClickCallerHubService>();
            // A handle value shared by the service registration and the notifications that should
            // reach it.
            var handle = new IntPtr(1414);
            var got = new System.Collections.Generic.List<string>();
            var sent = new System.Collections.Generic.List<string>();
            var key = new object();
            // Records every CallerToTClickData sent out through the hub under a private key, which
            // is later used to unregister.
            hub.Register<CallerToTClickData>(key, d => sent.Add(d.Chart + "/" + d.Ymd));
            try
            {
                svc.SetParentFormHandle(handle);
                // The handler calls CallChart while it is handling a notification, which tests
                // whether a call is sent back during handling.
                svc.RegisterHandler(d => { got.Add(d.Chart); svc.CallChart(); },
                    () => new TClickCallerInfo { Chart = "14000001", Ymd = "20240101" });
                hub.Notify(new TClickToCallerData { Chart = "14000002", ParentFormHandle = handle });
                hub.Notify(new TClickToCallerData { Chart = "14000001", ParentFormHandle = handle });
                hub.Notify(new TClickToCallerData { Chart = "14000003", ParentFormHandle = new IntPtr(99) });
                // Of the three notifications, only the first reaches the handler. The second
                // carries the chart that the info callback already reports, and the third carries
                // another handle.
                Assert.Equal(new[] { "14000002" }, got);
                Assert.Empty(sent); // a call being handled is not sent back
                svc.CallChart();
                // Outside handling, CallChart sends the chart and date returned by the info
                // callback.
                Assert.Equal(new[] { "14000001/20240101" }, sent);
            }
            finally
            {
                hub.Unregister<CallerToTClickData>(key);
                // Clears the handler and the handle so that later facts sharing the service start
                // unregistered.
                svc.RegisterHandler(null, () => new TClickCallerInfo());
                svc.SetParentFormHandle(IntPtr.Zero);
            }
        }

        [Fact]
        public void TestUpdateCheckRefuses()
        {
            Assert.False(VersionListRepository.CPMTestUpChk());
        }

        [Fact]
        public void LicenseAddWritesOneRowPerKeyAndSetupRow028()
        {
            var saved = modCommon.WSREC;
            // The current setup 028 value is read first so that it can be written back in finally.
            var old028 = modCommon.My_SELECT(modCommon.myCon, "SELECT su_value FROM setup WHERE su_kwamok = '00' AND su_no = '028'", "cs2002");
            try
            {
                clsCalcModule.licenseAdd();
                // Called twice so that any duplicate rows would show up. COUNT(*) equal to the
                // distinct count over pl_yh, pl_local, pl_gubun and pl_version means each key
                // holds one row.
                clsCalcModule.licenseAdd();
                var rows = modCommon.My_SELECT(modCommon.myCon, "SELECT COUNT(*) n, COUNT(DISTINCT pl_yh, pl_local, pl_gubun, pl_version) k FROM programlicense", "cs2002").Rows[0];
                Assert.Equal(Convert.ToInt64(rows["k"]), Convert.ToInt64(rows["n"]));
                var last = modCommon.My_SELECT(modCommon.myCon, "SELECT pl_license FROM programlicense WHERE pl_yh='0' AND pl_local='M' AND pl_gubun='L' AND pl_version='090'", "cs2002");
                // The licence text expected for this one key, which must occur exactly once.
                Assert.Equal("C07006812022101706089039020228", Assert.Single(last.Rows.Cast<System.Data.DataRow>())[0]);
                Assert.Equal("072", modCommon.WSREC.Setup77);
            }
            finally
            {
                modCommon.WSREC = saved;
                // Restores the saved value only when a 028 row existed before, escaping it for the
                // SQL string.
                if (old028.Rows.Count > 0)
                    modCommon.My_EXECUTE(modCommon.myCon, "UPDATE setup SET su_value = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(old028.Rows[0][0] + "") + "' WHERE su_kwamok = '00' AND su_no = '028'", "cs2002");
            }
        }
    }
}
