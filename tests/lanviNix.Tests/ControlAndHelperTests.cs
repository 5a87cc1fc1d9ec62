/*
 * Exercises the application's UI helpers, grid helpers, messaging, file and shared-memory
 * utilities against real WinForms controls and the test database. Private reflection helpers read
 * non-public fields and invoke protected handlers, so tests can simulate clicks and key presses
 * without user input. Database tests delete their own rows first, insert their data, and delete
 * those rows again in finally blocks, so a failed run leaves nothing behind. The class is in the
 * xUnit "Program" collection, so its tests do not run in parallel with other tests in that
 * collection that share process-wide statics such as modCommon.WSREC and the open forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FarPoint.Win.Spread;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;

namespace lanviNix.Tests
{
    /// <summary>Tab helpers, editors, dialogs, grid helpers, messages, files.</summary>
    [Collection("Program")]
    public class ControlAndHelperTests
    {
        /// <summary>
        /// Covers public and non-public instance members; static members are not reached with these
        /// flags.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Reads an instance field by name regardless of visibility and casts it; a wrong name
        /// gives a null FieldInfo and throws, and a wrong T throws on the cast.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);
        /// <summary>
        /// Picks the first method with the given name and parameter count, so overloads with equal
        /// counts are not told apart by type; used to reach protected handlers such as OnMouseUp
        /// and ProcessDialogKey.
        /// </summary>
        static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        /// <summary>
        /// Builds a tab control that fills the form, with one tab per name: Name as given and Text
        /// upper-cased, so tests can tell name lookups (lower case) from displayed text (upper
        /// case).
        /// </summary>
        static DevComponents.DotNetBar.TabControl Tabs(Form form, params string[] names)
        {
            var tc = new DevComponents.DotNetBar.TabControl { Dock = DockStyle.Fill };
            foreach (var n in names) tc.Tabs.Add(new TabItem { Name = n, Text = n.ToUpper() });
            form.Controls.Add(tc);
            return tc;
        }

        [Fact]
        public void TabFixingPinsOnRightClickAndUnpinsOnSecondClickOrSelection()
        {
            using (var form = new Form())
            {
                var tc = Tabs(form, "a", "b", "c");
                // Showing the form creates handles and lays out the tabs, which GetTabRect needs
                // to return real rectangles.
                form.Show();
                var fixing = new TabFixing(tc);
                // Simulates a right-button release at the centre of tab i through the protected
                // OnMouseUp, which is where TabFixing reacts.
                Action<int> rightUp = i =>
                {
                    var r = tc.GetTabRect(i);
                    Call(tc, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
                };
                // The first right-click selects the tab and pins it: a marker is put in front of
                // its text and its index is recorded.
                rightUp(1);
                Assert.Same(tc.Tabs[1], tc.SelectedTab);
                Assert.Equal("☆\0B", tc.Tabs[1].Text);
                Assert.True(fixing.isTabFixing);
                Assert.Equal(1, fixing.fixingTabIndex);
                // A second right-click on the pinned tab unpins it and restores the plain text.
                rightUp(1);
                Assert.Equal("B", tc.Tabs[1].Text);
                Assert.False(fixing.isTabFixing);
                // Pin again, then select another tab: the selection change also unpins, and every
                // text returns to its plain form.
                rightUp(1);
                tc.SelectedTab = tc.Tabs[2];
                Assert.Equal(new[] { "A", "B", "C" }, tc.Tabs.Select(t => t.Text));
                Assert.False(fixing.isTabFixing);
            }
        }

        [Fact]
        public void TabMovingRestoresSavedOrderAndHiddenTabs()
        {
            using (var form = new Form())
            {
                var tc = Tabs(form, "a", "b", "c");
                form.Show();
                int shown = 0;
                // The callback counts how often the show-all action runs; the empty object array
                // is passed as given.
                var moving = new TabMoving(form, tc, new object[0], () => shown++);
                // The saved format is name,visibility pairs joined by '|'. Here "C" matches tab
                // "c" regardless of case, "gone" names no tab and is skipped, and tab "b", absent
                // from the string, ends up after the listed ones and stays visible.
                moving.Load("C,1|a,0|gone,1");
                Assert.Equal(new[] { "c", "a", "b" }, tc.Tabs.Select(t => t.Name));
                Assert.False(tc.Tabs[1].Visible);
                // The saved string uses the tabs' own names in their current order, with 1 for
                // visible and 0 for hidden.
                Assert.Equal("c,1|a,0|b,1", moving.GetSaveString());
                // The context menu is private. Its Tag names the tab the menu was opened on, so
                // setting Tag mimics right-clicking tab b.
                var menu = Field<ContextMenuStrip>(moving, "ctms");
                menu.Tag = tc.Tabs[2];
                menu.Items[0].PerformClick(); // 탭 숨기기
                Assert.False(tc.Tabs[2].Visible);
                Assert.Equal("c,1|a,0|b,0", moving.GetSaveString());
                menu.Items[1].PerformClick(); // 탭 모두보기
                Assert.True(tc.Tabs.All(t => t.Visible));
                // Only the show-all item runs the callback, and it runs once.
                Assert.Equal(1, shown);
                Assert.Equal("c,1|a,1|b,1", moving.GetSaveString());
                // Dispose is called explicitly before the form itself is disposed.
                moving.Dispose();
            }
        }

        [Fact]
        public void CheckBoxEditorsCarryTheirImages()
        {
            // The five colours in their two-state variant.
            var two = new DevComponents.DotNetBar.SuperGrid.GridCheckBoxXEditControl[]
                { new clsCheckBoxBlue(), new clsCheckBoxGreen(), new clsCheckBoxOrange(), new clsCheckBoxRed(), new clsCheckBoxSky() };
            // The same five colours in a three-state variant, which must also carry an
            // indeterminate image.
            var three = new DevComponents.DotNetBar.SuperGrid.GridCheckBoxXEditControl[]
                { new clsCheckBoxBlue_ThreeState(), new clsCheckBoxGreen_ThreeState(), new clsCheckBoxOrange_ThreeState(), new clsCheckBoxRed_ThreeState(), new clsCheckBoxSky_ThreeState() };
            foreach (var c in two.Concat(three))
            {
                Assert.NotNull(c.CheckBoxImageChecked);
                Assert.NotNull(c.CheckBoxImageUnChecked);
            }
            Assert.All(two, c => Assert.False(c.ThreeState));
            Assert.All(three, c => Assert.True(c.ThreeState && c.CheckBoxImageIndeterminate != null));
            // Each colour has its own images.
            Func<Image, long> sum = img => { var b = (Bitmap)img; long t = 0; for (int x = 0; x < b.Width; x++) for (int y = 0; y < b.Height; y++) t += b.GetPixel(x, y).ToArgb(); return t; };
            // Sums the ARGB value of every pixel in each checked image; five distinct sums mean no
            // two two-state colours share the same checked bitmap.
            Assert.Equal(5, two.Select(c => sum(c.CheckBoxImageChecked)).Distinct().Count());
        }

        [Fact]
        public void KcViewFillsTheGridAndColoursOutOfRangeValues()
        {
            // WSREC is process-wide settings state. It is saved here and restored in finally, so
            // later tests see the original values.
            var saved = modCommon.WSREC;
            // Clears any leftover range row for code 15 before inserting a known one.
            Sql("DELETE FROM baselist WHERE bl_gubun = '기초검사' AND bl_code = '15'");
            try
            {
                var ws = modCommon.WSREC;
                ws.KichoGum0 = "t15체온"; ws.KichoGum1 = "";
                // SuRec is a struct, so its fields are set through SetValueDirect on a typed
                // reference to the local copy. FieldInfo.SetValue would box the struct and change
                // only the boxed copy. The updated copy is then written back to WSREC.
                for (int i = 2; i < 10; i++) typeof(cspVarSetup.clsVarSetup.SuRec).GetField("KichoGum" + i).SetValueDirect(__makeref(ws), "항목" + i);
                modCommon.WSREC = ws;
                // Stores the name and range for code 15; the colours asserted below show 38 acting
                // as the upper limit and 35 as the lower.
                clsBaseList.Replace("기초검사", "15", "t15체온", "38", "35", "1");
                var spread = new FpSpread();
                var sv = spread.Sheets[0];
                sv.ColumnCount = 13;
                string[] tags = { "검사일자", "시간", "UserName" };
                // The first three columns carry fixed tags, and columns 3 to 12 are tagged kc1 to
                // kc10, which SetColumnHeader and SetSheetData look up by tag.
                for (int i = 0; i < 13; i++) sv.Columns[i].Tag = i < 3 ? tags[i] : "kc" + (i - 2);
                sv.RowCount = 1;
                // Column kc1 takes its label from KichoGum0. kc2 is hidden because KichoGum1 is
                // empty, while kc3, which has a name, stays visible.
                KcData.View.SetColumnHeader(sv);
                Assert.Equal("t15체온", sv.Columns["kc1"].Label);
                Assert.False(sv.Columns["kc2"].Visible);
                Assert.True(sv.Columns["kc3"].Visible);
                var list = new List<KcModel>
                {
                    new KcModel { ymd = "20240206", kctime = "0930", username = "t15", kc1 = "36" },
                    new KcModel { ymd = "20240205", kctime = "1400", kc1 = "34" },
                    new KcModel { ymd = "20240204", kctime = "1400", kc1 = "39" },
                    new KcModel { ymd = "20240203", kctime = "1400", kc1 = "36.5" },
                };
                // Data rows start at row 1. The test expects at least five rows, dates as
                // yyyy-MM-dd, times as HH:mm, and each row's model in the first cell's Tag.
                KcData.View.SetSheetData(sv, list);
                int kc1 = sv.Columns["kc1"].Index;
                Assert.True(sv.RowCount >= 5);
                Assert.Equal("2024-02-06", sv.Cells[1, 0].Value);
                Assert.Equal("09:30", sv.Cells[1, 1].Value);
                Assert.Equal("t15", sv.Cells[1, 2].Value);
                Assert.Equal(list[0], (KcModel)sv.Cells[1, 0].Tag);
                // Against the 35..38 range, 36 stays black, 34 is below and turns blue, and 39 is
                // above and turns red.
                Assert.Equal(new[] { Color.Black, Color.Blue, Color.Red }, new[] { 1, 2, 3 }.Select(r => sv.Cells[r, kc1].ForeColor));
                // 36.5 lies inside the range, so it is not red, and its text is kept as stored.
                Assert.NotEqual(Color.Red, sv.Cells[4, kc1].ForeColor);
                Assert.Equal("36.5", sv.Cells[4, kc1].Value);
            }
            finally
            {
                modCommon.WSREC = saved;
                // Removes the range row inserted above, so the baselist table is as it was before
                // the test.
                Sql("DELETE FROM baselist WHERE bl_gubun = '기초검사' AND bl_code = '15'");
            }
        }

        [Fact]
        public void MessageBoxReturnsThePressedButtonAndHidesMissingOnes()
        {
            // The third button text is null; the last argument is passed as given.
            using (var box = new frmMessageBox("저장", "저장할까요?", "예", "아니오", null, 1))
            {
                // A missing button collapses its layout column to width 0, while a given button's
                // column keeps a width.
                Assert.Equal(0f, Field<TableLayoutPanel>(box, "tlpnl").ColumnStyles[2].Width);
                Assert.NotEqual(0f, Field<TableLayoutPanel>(box, "tlpnl").ColumnStyles[1].Width);
                box.Show();
                // Lets the shown form finish loading before its text box is read.
                Application.DoEvents();
                Assert.Equal("저장할까요?", Field<TextBoxX>(box, "txt").Text);
                Field<ButtonX>(box, "btn2").PerformClick();
                // Clicking the second button records SelectButton2 and hides the box.
                Assert.Equal(frmMessageBox.CsMessageResult.SelectButton2, box.Result);
                Assert.False(box.Visible);
            }
        }

        [Fact]
        public void ReconnectDialogWaitsForTheConnectionAndReturnsTrue()
        {
            int calls = 0;
            string message = null;
            // The dialog runs on a worker thread. The callback reports success at once and, while
            // the dialog is open, captures its message text.
            var run = Task.Run(() => FormManager.Show재연결시도(() =>
            {
                calls++;
                message = Application.OpenForms.OfType<lanviNix.Common.Users.frmReConnect>().FirstOrDefault()?.Message;
                return true;
            }));
            // Waits up to 15 s for the dialog to finish on its own.
            bool closed = run.Wait(15000);
            // A hung dialog would end Fail after 30 s, which exits the process: pump so that it ends Connected.
            for (int i = 0; !closed && i < 1500 && !run.Wait(10); i++) Application.DoEvents();
            // closed holds only the result of the first wait, so a dialog that ended only during
            // the pumping still fails here.
            Assert.True(closed, "reconnect dialog did not close while its caller waited");
            Assert.True(run.Result);
            // A successful first attempt means the connection check runs exactly once.
            Assert.Equal(1, calls);
            Assert.StartsWith("서버연결이 불안정해 재연결을 시도합니다", message);
            // No reconnect form may stay open afterwards.
            Assert.Empty(Application.OpenForms.OfType<lanviNix.Common.Users.frmReConnect>());
        }

        [Fact]
        public void ProgressControllersShowPercentOfTheCount()
        {
            var bar = new ProgressBarX();
            // The controller sets the bar to a 0..100 percent scale.
            var ctl = new CsBarController(bar);
            Assert.Equal(100, bar.Maximum);
            ctl.Show();
            // 1 of 3 gives 33: the percent is cut to a whole number, not rounded up.
            ctl.Progress(1, 3, "1/3");
            Assert.Equal(33, bar.Value);
            Assert.Equal("1/3", bar.Text);
            // Hiding also resets the value to 0.
            ctl.Hide();
            Assert.False(bar.Visible);
            Assert.Equal(0, bar.Value);

            var bar2 = new ProgressBarX();
            var x = new CsProgressBarXController(bar2);
            x.Visible(true);
            // Each SetValue call advances an internal count against the total of 4, so three calls
            // give 3/4 = 75 percent.
            x.SetValue(4); x.SetValue(4); x.SetValue(4);
            Assert.Equal(75, bar2.Value);
            x.SetText("3/4");
            Assert.True(bar2.TextVisible);
            x.Visible(false);
            // Hiding resets the internal count.
            Assert.Equal(0, x.count);

            var seen = new List<string>();
            // Each Progress call on a total of 4 reports 25, 50, 75 and then 100. The first step
            // is Start, the last is Finish, and the rest are Proceeding.
            using (var pm = new ProgressManagement(4, (s, e) => seen.Add($"{e.State}:{e.Percent}:{e.IsPercentChanged}")))
                for (int i = 0; i < 4; i++) pm.Progress();
            Assert.Equal(new[] { "Start:25:True", "Proceeding:50:True", "Proceeding:75:True", "Finish:100:True" }, seen);

            using (var owner = new Form { Size = new Size(600, 400) })
            {
                owner.Show();
                // Takes a snapshot of the open forms, so the progress form created by csBar can be
                // found as the only new one.
                var before = Application.OpenForms.Cast<Form>().ToList();
                var bar3 = new csBar("t15");
                bar3.Show(owner);
                // 2 of 5 is shown as "2 / 5" in a label; the null text and false flag are passed
                // as given.
                bar3.Progress(2, 5, null, false);
                var frm = Application.OpenForms.Cast<Form>().Single(f => !before.Contains(f));
                Assert.Equal("t15", frm.Text);
                Assert.Contains(frm.Controls.OfType<Label>(), l => l.Text == "2 / 5");
                bar3.Close();
                // Closing the bar disposes its form.
                Assert.True(frm.IsDisposed);
            }
        }

        [Fact]
        public void ImageControllerRotatesScalesAndFitsSizes()
        {
            var ctl = new CsImageController(new Bitmap(40, 20));
            // Rotating the 40x20 image right swaps its sides to 20x40.
            ctl.SetRotate(CsImageController.Rotate.right);
            Assert.Equal(new Size(20, 40), ctl.GetImage().Size);
            // 50 percent halves both sides of the rotated image, giving 10x20.
            ctl.SetScale(50);
            Assert.Equal(new Size(10, 20), ctl.GetImage().Size);
            // A 1000 percent request yields 60x120, three times the rotated size, so the test
            // expects the scale to stop at 300 percent.
            ctl.SetScale(1000);
            Assert.Equal(new Size(60, 120), ctl.GetImage().Size);
            ctl.Dispose();
            // Fitting 400x200 into 100x100 must stay under 100 on both sides but be more than 90
            // wide, leaving a small margin.
            var shrunk = CsImageController.GetStretchAndScaleSize(new Size(400, 200), new Size(100, 100));
            Assert.True(shrunk.Width < 100 && shrunk.Height < 100 && shrunk.Width > 90);
            // Fitting into 1000x1000 grows the image; the 2:1 aspect keeps the height at 500 or
            // less while the width comes close to the full 1000.
            var grown = CsImageController.GetStretchAndScaleSize(new Size(400, 200), new Size(1000, 1000));
            Assert.True(grown.Width <= 1000 && grown.Width > 980 && grown.Height <= 500);
        }

        [Fact]
        public void SpreadRememberKeepsOrderAndFocusAcrossARefill()
        {
            var spread = new FpSpread();
            var sv = spread.Sheets[0];
            sv.RowCount = 4; sv.ColumnCount = 2;
            string[] keys = { "k3", "k1", "k4", "k2" };
            // Rows are keyed by column 0 in an unsorted order, and column 1 holds a value tied to
            // each key.
            for (int r = 0; r < 4; r++) { sv.Cells[r, 0].Value = keys[r]; sv.Cells[r, 1].Value = "v" + keys[r]; }
            sv.SetActiveCell(2, 1);
            // Remember is keyed by column 0. FixRows(true) records the row order by key and the
            // active cell, and FixRows(false) puts them back.
            var remember = new clsSpread.Remember(sv, 0);
            remember.FixRows(true);
            // Sorting and moving the active cell simulate a refill that changes both.
            sv.SortRows(0, true, false);
            sv.SetActiveCell(0, 0);
            remember.FixRows(false);
            // The original key order returns with each value still beside its key (vk1 on row 1),
            // no rows added or lost, and the active cell back at row 2, column 1.
            Assert.Equal(keys, Enumerable.Range(0, 4).Select(r => sv.Cells[r, 0].Value));
            Assert.Equal("vk1", sv.Cells[1, 1].Value);
            Assert.Equal(4, sv.RowCount);
            Assert.Equal(2, sv.ActiveRowIndex);
            Assert.Equal(1, sv.ActiveColumnIndex);

            sv.AddSelection(3, 0, 1, 1);
            sv.AddSelection(0, 0, 2, 1);
            // Selections over row 3 and over rows 0..1 give the distinct rows in ascending order.
            Assert.Equal(new[] { 0, 1, 3 }, clsSpread.GetSelection_RowList(sv));
            sv.SetActiveCell(2, 0); // clears the selections
            // With no selection left, only the active row is returned.
            Assert.Equal(new[] { 2 }, clsSpread.GetSelection_RowList(sv));
        }

        [Fact]
        public void CodeColumnEnterRaisesTheCodeBundleOrClearsTheCell()
        {
            // Clears rows left from earlier runs before inserting the codes used below.
            Sql("DELETE FROM yj WHERE ys_code IN ('T15Y01', '00015001', 'T15Y02')");
            Sql("DELETE FROM ys WHERE ys_code IN ('T15Y01', '00015001', 'T15Y02')");
            Sql("DELETE FROM mc WHERE mc_code = 'T15M01'");
            try
            {
                // T15Y01 is active, 00015001 has a stop date after the search date 20240301, and
                // T15Y02 has one before it, so only T15Y02 counts as stopped.
                Sql("INSERT INTO yj (ys_code, jk_kormyung, jk_bogu, ys_jungji) VALUES ('T15Y01', 't15약', '1', ''), ('00015001', 't15검사', '0', '20250101'), ('T15Y02', 't15중지', '0', '20240101')");
                // The dosage row for T15Y01, which the raised event carries as ilto, Haesu,
                // Chongto and Yongbup.
                Sql("INSERT INTO ys (ys_code, ys_ilto, ys_haesu, ys_day, ys_yongbup) VALUES ('T15Y01', 1.5, 3, '5', 'PO')");
                Sql("INSERT INTO mc (mc_code, mc_hmcode, mc_myung, mc_jungji) VALUES ('T15M01', '99', 't15묶음', '')");
                using (var form = new Form())
                {
                    var spread = new FpSpread { Dock = DockStyle.Fill };
                    form.Controls.Add(spread);
                    form.Show();
                    var sv = spread.Sheets[0];
                    sv.RowCount = 5; sv.ColumnCount = 3;
                    // The search handles column 1 of sheet 0. SetEvent_YsCode takes the search
                    // date 20240301, and false is passed as given.
                    var search = new Event_SpreadCodeSearch(spread, 0);
                    search.SetEvent_YsCode(1, "20240301", false);
                    var got = new List<Event_SpreadCodeSearch.DataStruct>();
                    search.SprKeyEnter += got.Add;
                    // Types a code into column 1 of the row, makes that cell active, and sends
                    // Enter through the protected ProcessDialogKey. It then returns whatever is
                    // left in the cell.
                    Func<int, string, object> enter = (row, code) =>
                    {
                        sv.Cells[row, 1].Value = code;
                        sv.SetActiveCell(row, 1);
                        Call(spread, "ProcessDialogKey", Keys.Enter);
                        return sv.Cells[row, 1].Value;
                    };
                    enter(0, "T15Y01");
                    // A short numeric code is padded with zeros to eight digits, so 15001 finds
                    // 00015001.
                    enter(1, "15001");
                    // A stopped code and an unknown code both clear the cell and raise nothing.
                    Assert.Null(enter(2, "T15Y02"));
                    Assert.Null(enter(3, "T15NONE"));
                    enter(4, "T15M01");
                    // Each event carries its kind, code, name and the row it was typed on; the mc
                    // code is raised as a bundle rather than as a price item.
                    Assert.Equal(new[] { "약수가/T15Y01/t15약/0", "약수가/00015001/t15검사/1", "묶음/T15M01/t15묶음/4" },
                        got.Select(d => $"{d.DataGubun}/{d.Code}/{d.Myung}/{d.sprRow}"));
                    // The dosage values come from the ys row (ys_day '5' becomes Chongto 5), and
                    // Gu comes from jk_bogu.
                    Assert.Equal((1.5, 3, 5, "PO", "1"), (got[0].ilto, got[0].Haesu, got[0].Chongto, got[0].Yongbup, got[0].Gu));
                    // A name search (".name") raises its single match as a pick and gives several as a drop-down.
                    var picked = new List<string>();
                    search.SprComboCloseUp += d => picked.Add(d.Code);
                    // With a single name match, the pick is raised through SprComboCloseUp, not
                    // SprKeyEnter.
                    enter(0, ".t15약");
                    Assert.Equal(new[] { "T15Y01" }, picked);
                    // Two matches turn the cell into a drop-down holding both.
                    enter(1, ".t15");
                    var drop = Assert.IsType<GrapeCity.Win.Spread.InputMan.CellType.GcComboBoxCellType>(sv.Cells[1, 1].CellType);
                    Assert.Equal(2, drop.Items.Count);
                    // After Dispose, the Enter key no longer raises SprKeyEnter, so the count
                    // stays at three.
                    search.Dispose();
                    enter(0, "T15Y01");
                    Assert.Equal(3, got.Count);
                }
            }
            finally
            {
                Sql("DELETE FROM yj WHERE ys_code IN ('T15Y01', '00015001', 'T15Y02')");
                Sql("DELETE FROM ys WHERE ys_code IN ('T15Y01', '00015001', 'T15Y02')");
                Sql("DELETE FROM mc WHERE mc_code = 'T15M01'");
            }
        }

        [Fact]
        public void BillingColumnClickGivesTheCategoryDropDown()
        {
            using (var form = new Form())
            {
                var spread = new FpSpread { Dock = DockStyle.Fill };
                form.Controls.Add(spread);
                form.Show();
                var sv = spread.Sheets[0];
                sv.RowCount = 3; sv.ColumnCount = 3;
                // Makes column 2 of sheet 0 the billing-kind column.
                new Event_SpreadCodeSearch(Event_SpreadCodeSearch.Kind.Gu).Setting(spread, 0, 2);
                // The stand-in raises CellClick on a mouse-down over a cell.
                var handler = (MulticastDelegate)typeof(FpSpread).GetField("CellClick", Any).GetValue(spread);
                // The CellClick delegate is read from its field and invoked directly, simulating a
                // left click on row 1, column 2.
                handler.DynamicInvoke(spread, new CellClickEventArgs(1, 2, MouseButtons.Left, false));
                var type = Assert.IsType<GrapeCity.Win.Spread.InputMan.CellType.GcComboBoxCellType>(sv.Cells[1, 2].CellType);
                // The clicked cell gets a 13-item drop-down, while the neighbouring column is left
                // alone.
                Assert.Equal(13, type.Items.Count);
                Assert.Null(sv.Cells[1, 1].CellType);
                handler.DynamicInvoke(spread, new CellClickEventArgs(2, 2, MouseButtons.Left, false));
                // A click on another row reuses the same cell type instance instead of building a
                // new one.
                Assert.Same(type, sv.Cells[2, 2].CellType);
            }
        }

        [Fact]
        public void StationComboFillerListsStationsAndKeepsTheChoice()
        {
            Sql("DELETE FROM bsbase WHERE bsb_station IN ('Y5', 'Z5')");
            try
            {
                // Two stations are inserted, so both should appear in the combo as "code name".
                Sql("INSERT INTO bsbase (bsb_index, bsb_station, bsb_stationname) VALUES ('1', 'Y5', 't15병동1'), ('1', 'Z5', 't15병동2')");
                var cmb = new ComboBoxEx();
                // With true, an all-stations entry with code 00 leads the list.
                modCommon.ComboSet_Station(cmb, true);
                Assert.Equal("00 전체", cmb.Items[0].ToString());
                Assert.Contains("Z5 t15병동2", cmb.Items.Cast<object>().Select(i => i.ToString()));
                // Selects by the code in segment 0 of the item text.
                csCombo.SelectedValue(cmb, 0, "Z5");
                Assert.Equal("Z5 t15병동2", cmb.SelectedItem.ToString());
                // Refilling the combo keeps the earlier choice, Z5.
                modCommon.ComboSet_Station(cmb, true);
                Assert.Equal("Z5", csCombo.SelectedValue(cmb));

                var dev = new DevExpress.XtraEditors.ComboBoxEdit();
                // The DevExpress combo follows the same rules, here without the all-stations
                // entry.
                modCommon.ComboSet_Station(dev, false);
                csCombo.SelectedValueDev(dev, 0, "Y5");
                modCommon.ComboSet_Station(dev, false);
                Assert.Equal("Y5", csCombo.SelectedValueDev(dev));
                // A null value leaves nothing selected, so reading back gives null.
                csCombo.SelectedValueDev(dev, 0, null);
                Assert.Null(csCombo.SelectedValueDev(dev));
            }
            finally { Sql("DELETE FROM bsbase WHERE bsb_station IN ('Y5', 'Z5')"); }
        }

        [Fact]
        public void MessagesReachTheWorkstationsOfTheDepartment()
        {
            // A shared SQL list of the four test workstation names, reused in every cleanup.
            const string pcs = "('t15_pc1', 't15_pc2', 't15_pc3', 't15_pc4')";
            Sql("DELETE FROM computer WHERE computer_name IN " + pcs);
            Sql("DELETE FROM me WHERE me_susin IN " + pcs);
            Sql("DELETE FROM addorder WHERE ad_chart = '15000001'");
            Sql("DELETE FROM bsbase WHERE bsb_ward = 't15'");
            try
            {
                // computer_bigo pairs a code with a station: pc1 and pc2 carry Q5, pc3 carries
                // only 03, and pc4 carries 11 with Z5.
                Sql("INSERT INTO computer (computer_name, computer_bigo) VALUES ('t15_pc1', '06Q5'), ('t15_pc2', '06Q5'), ('t15_pc3', '03'), ('t15_pc4', '11Z5')");
                Sql("INSERT INTO bsbase (bsb_index, bsb_ward, bsb_station) VALUES ('2', 't15', 'Z5')");
                var me = new MeMessageManager("20240101", "it's t15");
                // Collects the workstations tied to Q5, which the assertion below shows to be pc1
                // and pc2 only.
                me.AddComputerNamesOfJinchal("Q5");
                me.SendMessage();
                // Text containing single quotes must survive the insert unchanged; 11 with Z5
                // reaches pc4.
                MeData.Add("t15 '둘'", "20240102", "11", "Z5");
                var got = MeData.GetList("*", "AND me_susin IN " + pcs + " ORDER BY me_susin");
                Assert.Equal(new[] { "t15_pc1/20240101/it's t15", "t15_pc2/20240101/it's t15", "t15_pc4/20240102/t15 '둘'" },
                    got.Select(m => $"{m.susin}/{m.ymd}/{m.neyong}"));
                // Every message records this machine as its sender, compared ignoring case.
                Assert.All(got, m => Assert.Equal(Environment.MachineName, m.songsin, true));

                var jr = new cspCalculateStructure.clsCalculateStructure.jrRecord { Chart = "15000001", Ymd = "20240101", Jinchal = "01", Suname = "t15환자", Time = "0900" };
                var add = new AddOrderMessageManager(jr, "t15_user");
                // This call must insert nothing, as the row count below checks.
                add.SendMessage(AddOrderMessageKind.병동, "추가", "", null);
                Assert.Equal(0, Rows("SELECT * FROM addorder WHERE ad_chart = '15000001'").Rows.Count);
                // In this data, the ward message reaches pc4 through the ward t15 to station Z5
                // row inserted above, prefixed with Y, and the list is joined as A/B/ with a
                // trailing slash.
                add.SendMessage(AddOrderMessageKind.병동, "병동 추가", "t15012301", new List<string> { "A", "B" });
                // The lab message goes under index 03, its targets include pc3, and with no list
                // etc2 is empty.
                add.SendMessage(AddOrderMessageKind.검사실, "검사 추가");
                var ads = Rows("SELECT ad_index, ad_bscode, ad_etc1, ad_etc2, ad_message, ad_suname FROM addorder WHERE ad_chart = '15000001' ORDER BY ad_auto").Rows.Cast<System.Data.DataRow>().ToList();
                Assert.Equal(2, ads.Count);
                // Rows come back in ad_auto order, so the ward message is first, with ad_index 00.
                Assert.Equal(new object[] { "00", "t15012301", "Yt15_pc4", "A/B/", "병동 추가", "t15환자" }, ads[0].ItemArray);
                Assert.Equal("03", ads[1]["ad_index"]);
                Assert.Contains("Yt15_pc3", ((string)ads[1]["ad_etc1"]).Split('|'));
                Assert.Equal("", ads[1]["ad_etc2"]);
            }
            finally
            {
                Sql("DELETE FROM computer WHERE computer_name IN " + pcs);
                Sql("DELETE FROM me WHERE me_susin IN " + pcs);
                Sql("DELETE FROM addorder WHERE ad_chart = '15000001'");
                Sql("DELETE FROM bsbase WHERE bsb_ward = 't15'");
            }
        }

        [Fact]
        public void NameStickerLayoutIsSavedAndReadBack()
        {
            // The code contains a single quote, doubled in this SQL, so saving and reading must
            // handle the quoting.
            Sql("DELETE FROM baselist WHERE bl_gubun = 'CustomNameBandPrint' AND bl_code = 't15''a'");
            try
            {
                var list = new List<CustomNamePrintModel>
                {
                    new CustomNamePrintModel { text = "{차트번호}", xValue = 1.5f, yValue = 2f, fontSize = 9, barCode = true },
                    new CustomNamePrintModel { text = "{수진자명}", xValue = 10f, yValue = 0.25f, fontSize = 12, barCode = false },
                };
                // The list is turned into XML and stored under the code.
                CustomNamePrintRepository.Save("t15'a", CustomNamePrintRepository.GetXml_FromNpList(list));
                // Reading back gives models equal to the saved ones; an unknown code gives an
                // empty list.
                Assert.Equal(list, CustomNamePrintRepository.GetNpListByCode("t15'a"));
                Assert.Empty(CustomNamePrintRepository.GetNpListByCode("t15none"));
                // JSON that lacks yValue still parses, and the fields that are present come
                // through as written.
                var parsed = CustomNamePrintModel.ParseToEnumerable("[{\"text\":\"{병실:1}\",\"xValue\":3.5,\"fontSize\":8,\"barCode\":true}]").Single();
                Assert.Equal(("{병실:1}", 3.5f, 8, true), (parsed.text, parsed.xValue, parsed.fontSize, parsed.barCode));
            }
            finally { Sql("DELETE FROM baselist WHERE bl_gubun = 'CustomNameBandPrint' AND bl_code = 't15''a'"); }
        }

        [Fact]
        public void ChartPrintFindsTheVisitTypeInTheMonthTable()
        {
            // Y is the test year from TestDb, and each month has its own kb table; this one is
            // January.
            string del = $"DELETE FROM kb{Y}01 WHERE kb_chart = '15000001'";
            // The third argument, jin01, is passed as given to each statement.
            modCommon.My_EXECUTE(modCommon.myCon, del, "jin01");
            try
            {
                // kb_yuhyung is stored with spaces around it.
                modCommon.My_EXECUTE(modCommon.myCon, $"INSERT INTO kb{Y}01 (kb_saup, kb_chart, kb_ymd, kb_jinchal, kb_yuhyung) VALUES ('01', '15000001', '{Y}0105', '01', ' 04 ')", "jin01");
                string yuhyung = null;
                // A match trims the value to 04 and returns true.
                Assert.True(new ChPrintManager("01", "15000001", Y + "0105", "01").TryGetYuhyung(ref yuhyung));
                Assert.Equal("04", yuhyung);
                // There is no row for visit 02, so the result is false and the ref value is set to
                // empty.
                Assert.False(new ChPrintManager("01", "15000001", Y + "0105", "02").TryGetYuhyung(ref yuhyung));
                Assert.Equal("", yuhyung);
                yuhyung = "x";
                // For a 1990 date nothing is found; false is returned and the ref value is left as
                // it was.
                Assert.False(new ChPrintManager("01", "15000001", "19900105", "01").TryGetYuhyung(ref yuhyung));
                Assert.Equal("x", yuhyung);
            }
            finally { modCommon.My_EXECUTE(modCommon.myCon, del, "jin01"); }
        }

        [Fact]
        public void DeletedFileMovesToTheDeletedFilesFolder()
        {
            // Deleted files go into a DeletedFiles folder beside the executable.
            var deleted = Path.Combine(Application.StartupPath, "DeletedFiles");
            // A stale subfolder that Delete is expected to remove.
            Directory.CreateDirectory(Path.Combine(deleted, "t15_old"));
            var file = Path.Combine(Application.StartupPath, "t15_del.txt");
            File.WriteAllText(file, "t15");
            // Removes earlier copies, so exactly one moved file is found below.
            foreach (var f in Directory.GetFiles(deleted, "t15_del.txt*")) File.Delete(f);
            // The moved copy keeps the file name as a prefix of its own name, and keeps the
            // content.
            new CsFile(Application.StartupPath + "\\t15_del.txt").Delete();
            Assert.False(File.Exists(file));
            // Exactly one moved file exists, and it holds the original text.
            Assert.Equal("t15", File.ReadAllText(Assert.Single(Directory.GetFiles(deleted, "t15_del.txt*"))));
            Assert.False(Directory.Exists(Path.Combine(deleted, "t15_old")));
            // Deleting a missing file with false throws no exception.
            new CsFile(file).Delete(false); // a missing file is no error
        }

        [Fact]
        public void SharedMemoryCarriesTextAndValues()
        {
            // Text round-trips through the named mapping for the key.
            CsMemory.SetMappedFile(CsMemory.Key.optometry_key, "t15 검안");
            Assert.Equal("t15 검안", CsMemory.GetMappedFile(CsMemory.Key.optometry_key));
            CsMemory.SetMappedFile(CsMemory.Key.optometry_key, "t15");                              // a shorter text leaves nothing of the longer one
            Assert.Equal("t15", CsMemory.GetMappedFile(CsMemory.Key.optometry_key));
            CsMemory.SetMappedFile(CsMemory.Key.optometry_key, "");
            Assert.Equal("", CsMemory.GetMappedFile(CsMemory.Key.optometry_key));
            // Numeric values are read back with the same type they were written as.
            CsMemory.SetMapped(CsMemory.Key.CALL_MANAGER_MAIN_WINDOW_HANDLE, 1515L);
            Assert.Equal(1515L, CsMemory.GetMapped<long>(CsMemory.Key.CALL_MANAGER_MAIN_WINDOW_HANDLE));
        }

        [Fact]
        public void FormsCloseByName()
        {
            // One form whose name matches and must close, and one that must stay open.
            var a = new Form { Name = "frmImageViewer" };
            var b = new Form { Name = "frmT15Keep" };
            a.Show(); b.Show();
            try
            {
                // Name matching ignores case, so FRMIMAGEVIEWER closes frmImageViewer; the other
                // name matches no open form.
                CsForm.CloseByName("FRMIMAGEVIEWER", "frmImageViewer_MDI");
                Assert.True(a.IsDisposed);
                Assert.False(b.IsDisposed);
                // With this first argument, the listed form is not closed.
                CsForm.CloseByName("t15 other company", new[] { "frmT15Keep" });
                Assert.False(b.IsDisposed);
            }
            finally { b.Close(); }
        }
    }
}
