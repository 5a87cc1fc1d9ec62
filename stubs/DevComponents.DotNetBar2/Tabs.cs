// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar): TabControl and SuperTabControl, shown through a WinForms TabControl.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A tab; a hidden tab keeps its place in Tabs but its page is not shown.</summary>
    public class TabItem : Component
    {
        /// <summary>
        /// Tabs are shown as pages of a WinForms TabControl here, while a DotNetBar TabItem shows
        /// its AttachedControl panel.
        /// </summary>
        internal readonly TabPage Page = new TabPage();
        internal TabControlBase Owner;
        private bool visible = true;

        public string Name { get => Page.Name; set => Page.Name = value; }
        public string Text { get => Page.Text; set => Page.Text = value; }
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; Owner?.SyncPages(); } }

        public event MouseEventHandler MouseUp;

        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
    }

    public class TabItemCollection : Collection<TabItem>
    {
        private readonly TabControlBase owner;

        internal TabItemCollection(TabControlBase owner) { this.owner = owner; }

        protected override void InsertItem(int index, TabItem item) { item.Owner = owner; base.InsertItem(index, item); owner.SyncPages(); }
        protected override void SetItem(int index, TabItem item) { this[index].Owner = null; item.Owner = owner; base.SetItem(index, item); owner.SyncPages(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); owner.SyncPages(); }
        protected override void ClearItems() { foreach (TabItem t in this) t.Owner = null; base.ClearItems(); owner.SyncPages(); }
    }

    /// <summary>Keeps the WinForms pages in step with Tabs and reports selection changes.</summary>
    public abstract class TabControlBase : System.Windows.Forms.TabControl
    {
        private TabItem selected;
        private bool syncing;

        protected TabControlBase() { Tabs = new TabItemCollection(this); }

        public TabItemCollection Tabs { get; }

        public new TabItem SelectedTab
        {
            get => selected;
            set { if (value == null || (value.Visible && Tabs.Contains(value))) Select(value); }
        }

        public int SelectedTabIndex
        {
            get => selected == null ? -1 : Tabs.IndexOf(selected);
            set => SelectedTab = value >= 0 && value < Tabs.Count ? Tabs[value] : null;
        }

        internal void SyncPages()
        {
            syncing = true;
            TabPages.Clear();
            foreach (TabItem t in Tabs.Where(t => t.Visible)) TabPages.Add(t.Page);
            syncing = false;
            if (selected != null && selected.Visible && Tabs.Contains(selected)) base.SelectedTab = selected.Page;
            else Select(Tabs.FirstOrDefault(t => t.Visible));
        }

        private void Select(TabItem item)
        {
            if (item == selected) return;
            TabItem old = selected;
            selected = item;
            if (item != null) base.SelectedTab = item.Page;
            OnSelectedTabChanged(old, item);
        }

        protected abstract void OnSelectedTabChanged(TabItem oldTab, TabItem newTab);

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (syncing) return;
            TabPage page = base.SelectedTab;
            Select(Tabs.FirstOrDefault(t => t.Page == page));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            for (int i = 0; i < TabCount; i++)
            {
                if (!GetTabRect(i).Contains(e.Location)) continue;
                TabPage page = TabPages[i];
                Tabs.FirstOrDefault(t => t.Page == page)?.RaiseMouseUp(e);
                break;
            }
        }
    }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab) { OldTab = oldTab; NewTab = newTab; }
        public TabItem OldTab { get; }
        public TabItem NewTab { get; }
    }

    public class TabControl : TabControlBase
    {
        public event EventHandler<TabStripTabChangedEventArgs> SelectedTabChanged;

        protected override void OnSelectedTabChanged(TabItem oldTab, TabItem newTab)
            => SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs(oldTab, newTab));
    }

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(TabItem oldValue, TabItem newValue) { OldValue = oldValue; NewValue = newValue; }
        public TabItem OldValue { get; }
        public TabItem NewValue { get; }
    }

    /// <summary>
    /// Uses the same TabItem type as TabControl here, while DotNetBar's SuperTabControl holds
    /// SuperTabItem tabs.
    /// </summary>
    public class SuperTabControl : TabControlBase
    {
        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;

        protected override void OnSelectedTabChanged(TabItem oldTab, TabItem newTab)
            => SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(oldTab, newTab));
    }
}
