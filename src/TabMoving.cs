/*
 * Lets the user hide tabs of a tab control through a Ctrl+right-click menu, and saves and restores
 * tab order and visibility as a string. Tabs are reached only by late binding on the control's
 * Tabs collection. GetSaveString writes one "Name,flag" entry per tab, but refuses (returns null)
 * when a locked tab has left the index it had at construction. Load parses such a string, removes
 * every tab and re-adds them in saved order, then hides the ones marked hidden. hideTabiList is
 * the shared state: the menu, Load and GetSaveString all read or change it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace lanviNix
{
    public partial class TabMoving : TabBaseData
    {
        /// <summary>
        /// Callback type for the caller's own visibility rules, run after the menu shows every tab
        /// again.
        /// </summary>
        public delegate void DelegateTabVisibleFunction();
        private ContextMenuStrip ctms;
        /// <summary>
        /// Follows the Ctrl modifier from the form's KeyDown and KeyUp; e.Control is still true on
        /// KeyUp while Ctrl stays held.
        /// </summary>
        private bool ctrlKeyPressed;
        /// <summary>
        /// Snapshot of the tab objects in their order at the end of Load.
        /// </summary>
        private List<object> prevTabiList;
        /// <summary>
        /// Tabs hidden by the menu or by Load; GetSaveString writes "0" for these and "1" for all
        /// others.
        /// </summary>
        private List<object> hideTabiList;
        /// <summary>
        /// Maps each locked tab to the index it held when the constructor ran, which is the
        /// reference LockTabChanged checks against.
        /// </summary>
        private Dictionary<object, int> lockTabiDic;
        private DelegateTabVisibleFunction DelegateOfTabVisible;
        /// <summary>
        /// True only while Add_Tab is removing and re-adding tabs.
        /// </summary>
        public bool IsWorking;

        /// <summary>
        /// SetLockTabItem runs last so it reads indices from the control the base constructor
        /// received; KeyPreview lets the form see key events before focused child controls.
        /// </summary>
        public TabMoving(Form parentForm, object tabControl, object[] LockTabItems, DelegateTabVisibleFunction TabVisibleFunction) : base(parentForm, RuntimeHelpers.GetObjectValue(tabControl))
        {
            prevTabiList = new List<object>();
            hideTabiList = new List<object>();
            lockTabiDic = new Dictionary<object, int>();
            DelegateOfTabVisible = TabVisibleFunction;
            parentForm.KeyPreview = true;
            AddContextMenu();
            AddEvent(parentForm);
            SetLockTabItem(LockTabItems);
        }

        /// <summary>
        /// Ctrl + right-click on a tab opens the hide/show menu; the form's key events (KeyPreview)
        /// keep ctrlKeyPressed in step with the Ctrl key.
        /// </summary>
        private void AddEvent(Form parentForm) {
            parentForm.KeyDown += (s, e) => ctrlKeyPressed = e.Control;
            parentForm.KeyUp += (s, e) => ctrlKeyPressed = e.Control;
            // Only items of type TabItem get the handler, so any other entry in Tabs never opens
            // the menu.
            foreach (object tabi in (IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null)) {
                if (tabi is DevComponents.DotNetBar.TabItem item) {
                    item.MouseUp += MouseUpEvent;
                }
            }
        }

        private void MouseUpEvent(object sender, MouseEventArgs e) {
            // Reads the live keyboard state, not ctrlKeyPressed, to decide whether Ctrl is held.
            if (e.Button == MouseButtons.Right && My.MyProject.Computer.Keyboard.CtrlKeyDown) {
                // The clicked tab is stored in the menu's Tag so the menu item handlers know which
                // tab to act on.
                ctms.Tag = RuntimeHelpers.GetObjectValue(sender);
                ctms.Show(Cursor.Position);
            }
        }

        private void AddContextMenu() {
            ctms = new ContextMenuStrip();
            // The first item hides the clicked tab; the second item shows every tab.
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("탭 숨기기");
            toolStripMenuItem.Click += Tsmi_HideTab_Click;
            ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem("탭 모두보기");
            toolStripMenuItem2.Click += Tsmi_ShowTab_Click;
            ctms.Items.AddRange(new ToolStripItem[]
            {
                toolStripMenuItem,
                toolStripMenuItem2
            });
        }

        private void Tsmi_HideTab_Click(object s, EventArgs e) {
            object objectValue = RuntimeHelpers.GetObjectValue(ctms.Tag);
            // Locked tabs are refused with a message and stay visible, so hideTabiList never
            // contains a locked tab added here.
            if (lockTabiDic.Keys.Contains(RuntimeHelpers.GetObjectValue(objectValue))) {
                modCommon.Msg("해당 탭은 숨길 수 없습니다.!!", MessageBoxButtons.OK, MsgIcon.Information, "");
            } else {
                NewLateBinding.LateSetComplex(ctms.Tag, null, "Visible", new object[]
                {
                    false
                }, null, null, false, true);
                hideTabiList.Add(RuntimeHelpers.GetObjectValue(objectValue));
            }
        }

        /// <summary>
        /// Makes every tab visible and forgets all hidden entries; the delegate runs afterwards so
        /// it can hide tabs again by its own rules.
        /// </summary>
        private void Tsmi_ShowTab_Click(object s, EventArgs e) {
            IEnumerator enumerator = default(IEnumerator);
            try {
                enumerator = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null)).GetEnumerator();
                while (enumerator.MoveNext()) {
                    NewLateBinding.LateSet(RuntimeHelpers.GetObjectValue(enumerator.Current), null, "Visible", new object[]
                    {
                        true
                    }, null, null);
                }
            } finally {
                if (enumerator is IDisposable) {
                    (enumerator as IDisposable).Dispose();
                }
            }
            hideTabiList.Clear();
            DelegateOfTabVisible();
        }

        public void Dispose() {
            ctms.Dispose();
        }

        /// <summary>
        /// Records each given tab with its current index from Tabs.IndexOf. The copyBack array lets
        /// late binding write a ByRef argument back into array2. A repeated item makes
        /// Dictionary.Add throw ArgumentException, and a null item throws ArgumentNullException as
        /// a key.
        /// </summary>
        private void SetLockTabItem(params object[] tabItems) {
            object[] array = tabItems;
            for (int i = 0; i < array.Length; i = checked(i + 1)) {
                object objectValue = RuntimeHelpers.GetObjectValue(array[i]);
                object obj = NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null);
                string memberName = "IndexOf";
                object[] array2 = { objectValue };
                bool[] copyBack = { true };
                object rhs = NewLateBinding.LateGet(obj, null, memberName, array2, null, null, copyBack);
                bool flag = copyBack[0];
                if (flag) {
                    objectValue = RuntimeHelpers.GetObjectValue(array2[0]);
                }

                object objectValue2 = RuntimeHelpers.GetObjectValue(rhs);
                lockTabiDic.Add(RuntimeHelpers.GetObjectValue(objectValue), Conversions.ToInteger(objectValue2));
            }
        }

        /// <summary>
        /// Example: tabs A (visible) and B (hidden) give "A,1|B,0". Returns null, after the message
        /// from LockTabChanged, when a locked tab has moved.
        /// </summary>
        public string GetSaveString() {
            string result;
            if (LockTabChanged()) {
                result = null;
            } else {
                List<string> list = new List<string>();
                IEnumerator enumerator = default(IEnumerator);
                try {
                    enumerator = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null)).GetEnumerator();
                    while (enumerator.MoveNext()) {
                        object objectValue = RuntimeHelpers.GetObjectValue(enumerator.Current);
                        string text = Conversions.ToString(NewLateBinding.LateGet(objectValue, null, "Name", new object[0], null, null, null));
                        string text2 = hideTabiList.Contains(RuntimeHelpers.GetObjectValue(objectValue)) ? "0" : "1";
                        string item = string.Format("{0},{1}", text, text2);
                        list.Add(item);
                    }
                } finally {
                    if (enumerator is IDisposable) {
                        (enumerator as IDisposable).Dispose();
                    }
                }

                result = string.Join("|", list.ToArray());
            }
            return result;
        }

        /// <summary>
        /// An empty string leaves the tabs untouched but still takes the snapshot. Otherwise
        /// hideTabiList is cleared first because GetCtrlList refills it, and hiding runs only after
        /// the tabs have been re-added in their new order.
        /// </summary>
        public void Load(string saveString) {
            if (Operators.CompareString(saveString, "", false) != 0) {
                hideTabiList.Clear();
                List<object> ctrlList = GetCtrlList(saveString);
                Add_Tab(ctrlList);
                Hide_Tab();
                NewLateBinding.LateCall(tabControl, null, "Refresh", new object[0], null, null, null, true);
            }
            SetPrevTabiList();
        }

        /// <summary>
        /// Hides every tab recorded in hideTabiList; an empty list changes nothing.
        /// </summary>
        public void Hide_Tab() {
            bool flag = hideTabiList.Count == 0;
            if (!flag) {
                foreach (object item in hideTabiList) {
                    NewLateBinding
                        .LateSet(RuntimeHelpers.GetObjectValue(item), null, "Visible", new object[]
                        {
                            false
                        }, null, null);
                }
            }
        }

        /// <summary>
        /// Compares each locked tab's current index with the stored one. Example: a tab locked at
        /// index 0 that now sits at index 2 sets the result to true. With no tabs the upper bound
        /// is -1 and the loop is skipped.
        /// </summary>
        private bool LockTabChanged() {
            bool result = false;
            int num = Conversions.ToInteger(Operators.SubtractObject(NewLateBinding.LateGet(NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 1));
            checked {
                for (int i = 0; i <= num; i++) {
                    object obj = tabControl;
                    string memberName = "Tabs";
                    object[] array = { i };
                    bool[] copyBack = { true };
                    object rhs = NewLateBinding.LateGet(obj, null, memberName, array, null, null, copyBack);
                    bool flag = copyBack[0];
                    if (flag) {
                        i = Conversions.ToInteger(RuntimeHelpers.GetObjectValue(array[0]));
                    }

                    object objectValue = RuntimeHelpers.GetObjectValue(rhs);
                    bool value = lockTabiDic.ContainsKey(RuntimeHelpers.GetObjectValue(objectValue));
                    if (value) {
                        bool flag2 = Operators.ConditionalCompareObjectNotEqual(i, lockTabiDic[RuntimeHelpers.GetObjectValue(objectValue)], false);
                        if (flag2) {
                            result = true;
                        }
                    }
                }
                // The message names every locked tab by its Text, not only the ones that moved.
                bool flag3 = result;
                if (flag3) {
                    List<string> list = new List<string>();
                    Dictionary<object, int>.KeyCollection.Enumerator enumerator = default(Dictionary<object, int>.KeyCollection.Enumerator);
                    try {
                        enumerator = lockTabiDic.Keys.GetEnumerator();
                        while (enumerator.MoveNext()) {
                            object tabi = RuntimeHelpers.GetObjectValue(enumerator.Current);
                            list.Add(Conversions.ToString(NewLateBinding.LateGet(tabi, null, "Text", new object[0], null, null, null)));
                        }
                    } finally {
                        enumerator.Dispose();
                    }
                    modCommon.Msg(string.Format("{0} 탭은 위치를 변경할 수 없습니다.", string.Join(",", list.ToArray())), MessageBoxButtons.OK,
                        MsgIcon.Information, "");
                }
                return result;
            }
        }

        private void SetPrevTabiList() {
            prevTabiList.Clear();
            IEnumerator enumerator = default(IEnumerator);
            try {
                enumerator = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null)).GetEnumerator();
                while (enumerator.MoveNext()) {
                    object objectValue = RuntimeHelpers.GetObjectValue(enumerator.Current);
                    prevTabiList.Add(RuntimeHelpers.GetObjectValue(objectValue));
                }
            } finally {
                if (enumerator is IDisposable) {
                    (enumerator as IDisposable).Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the new tab order. Saved entries come first in saved order, matched by Name
        /// ignoring case; then every tab not yet listed is added in its current order. Entries
        /// whose name matches no tab are dropped. Example: saved "C,1|A,0" with tabs A, B, C gives
        /// C, A, B, with A added to hideTabiList.
        /// </summary>
        private List<object> GetCtrlList(string saveString) {
            List<object> list = new List<object>();
            List<SaveData> saveStringList = GetSaveStringList(saveString);
            checked {
                foreach (SaveData saveData in saveStringList) {
                    IEnumerator enumerator2 = default(IEnumerator);
                    try {
                        enumerator2 = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null,
                            null, null)).GetEnumerator();
                        while (enumerator2.MoveNext()) {
                            object objectValue = RuntimeHelpers.GetObjectValue(enumerator2.Current);
                            bool flag = Operators.ConditionalCompareObjectEqual(saveData.name?.ToLower(),
                                NewLateBinding.LateGet(
                                    NewLateBinding.LateGet(objectValue, null, "Name", new object[0], null, null, null), null, "ToLower", new object[0], null,
                                    null, null), false);
                            if (flag) {
                                list.Add(RuntimeHelpers.GetObjectValue(objectValue));
                                // Only the exact flag "0" marks a tab as hidden; any other value
                                // leaves it visible.
                                bool flag2 = Operators.CompareString(saveData.visible, "0", false) == 0;
                                if (flag2) {
                                    hideTabiList.Add(RuntimeHelpers.GetObjectValue(objectValue));
                                }
                            }
                        }
                    } finally {
                        if (enumerator2 is IDisposable) {
                            (enumerator2 as IDisposable).Dispose();
                        }
                    }
                }
                // This second pass keeps tabs missing from the saved string, so a tab added after
                // the string was saved still shows up.
                IEnumerator enumerator = default(IEnumerator);
                try {
                    enumerator = ((IEnumerable)NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null,
                        null, null)).GetEnumerator();
                    while (enumerator.MoveNext()) {
                        object objectValue2 = RuntimeHelpers.GetObjectValue(enumerator.Current);
                        bool flag3 = !list.Contains(RuntimeHelpers.GetObjectValue(objectValue2));
                        if (flag3) {
                            list.Add(RuntimeHelpers.GetObjectValue(objectValue2));
                        }
                    }
                } finally {
                    if (enumerator is IDisposable) {
                        (enumerator as IDisposable).Dispose();
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Count is read once before the loop, and index 0 is removed that many times, so the
        /// collection ends up empty.
        /// </summary>
        private void RemoveAll_Tab() {
            checked {
                for (int i = Conversions.ToInteger(
                         NewLateBinding.LateGet(NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null), null, "Count", new object[0], null, null,
                             null)); i >= 1; i += -1) {
                    NewLateBinding.LateCall(NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null), null, "RemoveAt", new object[]
                    {
                        0
                    }, null, null, null, true);
                }
            }
        }

        /// <summary>
        /// Empties the Tabs collection and adds the tab objects back in list order; IsWorking is
        /// true for the whole rebuild.
        /// </summary>
        private void Add_Tab(List<object> ctrlList) {
            IsWorking = true;
            RemoveAll_Tab();
            foreach (object item in ctrlList) {
                object obj = NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null);
                string memberName = "Add";
                object[] array = { RuntimeHelpers.GetObjectValue(item) };
                NewLateBinding.LateCall(obj, null, memberName, array, null, null, new[] { true }, true);
            }

            IsWorking = false;
        }

        private List<SaveData> GetSaveStringList(string saveString) {
            List<SaveData> result;
            List<SaveData> list = new List<SaveData>();
            // The string is split on "|" with binary comparison, giving one SaveData per entry.
            string[] array = Strings.Split(saveString, "|", -1, CompareMethod.Binary);

            if (array.Length != 0) {
                checked {
                    foreach (string value in array) {
                        list.Add(new SaveData(value));
                    }

                    result = list;
                }
            } else {
                result = list;
            }
            return result;
        }

        /// <summary>
        /// One parsed "name,visible" entry; modCommon.get reads the parts at positions 0 and 1 of
        /// the comma split.
        /// </summary>
        private struct SaveData
        {
            public string name;
            public string visible;

            public SaveData(string value) {
                this = default(SaveData);
                string[] array = Strings.Split(value, ",", -1, CompareMethod.Binary);
                name = modCommon.get<string>(array, 0);
                visible = modCommon.get<string>(array, 1);
            }
        }
    }
}
