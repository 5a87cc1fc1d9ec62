/*
 * Pins a tab when the user right-clicks it without Ctrl: the tab is selected and its text gets a
 * "☆" prefix joined by a "\0" separator, while isTabFixing and fixingTabIndex record the pin.
 * Right-clicking a pinned tab strips the prefix again, and any change of the selected tab strips
 * it from every tab. Pin state lives both in the inherited fields and in the tab text itself, so
 * splitting on "\0" is how a pinned tab is recognised.
 */
using DevComponents.DotNetBar;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Windows.Forms;

namespace lanviNix
{
    /// <summary>
    /// TabFixing - 마우스 우 버튼 일반 클릭, SelectedTab이 아닐때
    /// (탭 아이템 헤더의 텍스트에 Tab.Text = '☆' & Tab.Text를 붙이고 isTabFixing = true)
    /// </summary>
    public partial class TabFixing : TabBaseData
    {
        public TabFixing(object tabControl) : base(tabControl)
        {
            AddEvent();
        }
        /// <summary>
        /// Right-click on each tab pins it; a selection change on the control clears the pins.
        /// </summary>
        private void AddEvent()
        {
            // With no tabs at construction both typed fields are null and no handler is attached;
            // tabs added later never receive the MouseUp handler.
            if (tabCtrl != null)
            {
                tabCtrl.SelectedTabChanged += TabControl_SelectedTabChanged;
                foreach (TabItem tabi in tabCtrl.Tabs)
                    tabi.MouseUp += MouseUpEvent;
            }
            else if (sTabCtrl != null)
            {
                sTabCtrl.SelectedTabChanged += SuperTabControl_SelectedTabChanged;
                foreach (TabItem tabi in sTabCtrl.Tabs)
                    tabi.MouseUp += MouseUpEvent;
            }
        }
        private void MouseUpEvent(object sender, MouseEventArgs e)
        {
            if (!My.MyProject.Computer.Keyboard.CtrlKeyDown)
            {
                object tabi = sender;
                if (e.Button == MouseButtons.Right)
                {
                    // A pinned text such as "☆\0Home" splits into exactly two parts, so a second
                    // right-click unpins it; text without the separator gives one part and goes on
                    // to pinning.
                    if (Strings.Split(Conversions.ToString(NewLateBinding.LateGet(tabi, null, "Text", new object[0], null, null, null)), "\0").Length == 2)
                    {
                        TabItemFixingClear(tabi);
                    }
                    else
                    {
                        int fixingTabIndex_OLD = Conversions.ToInteger(NewLateBinding.LateGet(tabControl, null, "SelectedTabIndex", new object[0], null, null, null));
                        // Selecting the tab raises SelectedTabChanged, which clears every pin; the
                        // star is added only after this step, so the new pin survives that clear.
                        NewLateBinding.LateSet(tabControl, null, "SelectedTab", new object[] { tabi }, null, null);
                        // If the selected tab's Name differs from the clicked tab and the index
                        // has not moved, the selection was not accepted, so the tab is left
                        // unpinned and the handler stops.
                        if (Operators.ConditionalCompareObjectNotEqual(NewLateBinding.LateGet(NewLateBinding.LateGet(tabControl, null, "SelectedTab", new object[0], null, null, null), null, "Name", new object[0], null, null, null), NewLateBinding.LateGet(tabi, null, "Name", new object[0], null, null, null), false) && Operators.ConditionalCompareObjectEqual(fixingTabIndex_OLD, NewLateBinding.LateGet(tabControl, null, "SelectedTabIndex", new object[0], null, null, null), false))
                        {
                            TabItemFixingClear(tabi);
                            return;
                        }
                        NewLateBinding.LateSet(tabi, null, "Text", new object[] { Operators.AddObject("☆\0", NewLateBinding.LateGet(tabi, null, "Text", new object[0], null, null, null)) }, null, null);
                        isTabFixing = true;
                        // Read after the selection change, so this is the clicked tab's position.
                        fixingTabIndex = Conversions.ToInteger(NewLateBinding.LateGet(tabControl, null, "SelectedTabIndex", new object[0], null, null, null));
                    }
                }
            }
        }
        private void AllTabItemFixingClear()
        {
            IEnumerator enumerator = default;
            try
            {
                enumerator = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null)).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object tabi = enumerator.Current;
                    TabItemFixingClear(tabi);
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
            // Reset even when no tab carried the mark.
            isTabFixing = false;
            fixingTabIndex = 0;
        }
        private void TabItemFixingClear(object tabi)
        {
            string[] split = Strings.Split(Conversions.ToString(NewLateBinding.LateGet(tabi, null, "Text", new object[0], null, null, null)), "\0");
            // Only marked text is rewritten; split[1] is the original text, so the flags are reset
            // just when a mark was removed.
            if (split.Length == 2)
            {
                NewLateBinding.LateSet(tabi, null, "Text", new object[] { split[1] }, null, null);
                isTabFixing = false;
                fixingTabIndex = 0;
            }
        }
        private void TabControl_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            AllTabItemFixingClear();
        }
        private void SuperTabControl_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            AllTabItemFixingClear();
        }
    }
}
