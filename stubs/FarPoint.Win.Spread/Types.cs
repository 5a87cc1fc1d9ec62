// Stand-in for FarPoint Spread (FarPoint.Win.Spread): enums, event arguments, print settings and key maps.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// These types only keep what their constructors or setters are given. InputMap records
    /// keystroke-to-action pairs in a dictionary, and a Keystroke equal in key and modifiers
    /// replaces the earlier action. CellRange.Contains treats Row and Column as inclusive starts
    /// and the counts as exclusive ends.
    /// </summary>
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum TabStripPolicy { AsNeeded, Always, Never }
    public enum ResetOption { None, All }
    public enum NonEmptyItemFlag { Data }
    public enum InputMapMode { WhenFocused }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column, MouseButtons button, bool columnHeader)
        {
            Row = row;
            Column = column;
            Button = button;
            ColumnHeader = columnHeader;
        }

        public int Row { get; }
        public int Column { get; }
        public MouseButtons Button { get; }
        public bool ColumnHeader { get; }
    }

    public class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(int row, int column, Control editingControl)
        {
            Row = row;
            Column = column;
            EditingControl = editingControl;
        }

        public int Row { get; }
        public int Column { get; }
        public Control EditingControl { get; }
    }

    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(Keys keyCode) { KeyCode = keyCode; }
        public Keys KeyCode { get; }
    }

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);
    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);
    public delegate void DialogKeyEventHandler(object sender, DialogKeyEventArgs e);

    public abstract class SmartPrintRule
    {
        protected SmartPrintRule(ResetOption resetOption) { ResetOption = resetOption; }
        public ResetOption ResetOption { get; }
    }

    public class LandscapeRule : SmartPrintRule
    {
        public LandscapeRule(ResetOption resetOption) : base(resetOption) { }
    }

    public class ScaleRule : SmartPrintRule
    {
        public ScaleRule(ResetOption resetOption, float startFactor, float endFactor, float interval) : base(resetOption)
        {
            StartFactor = startFactor;
            EndFactor = endFactor;
            Interval = interval;
        }

        public float StartFactor { get; }
        public float EndFactor { get; }
        public float Interval { get; }
    }

    public class SmartPrintRulesCollection : List<SmartPrintRule> { }

    public class PrintInfo
    {
        public SmartPrintRulesCollection SmartPrintRules { get; set; }
        public int SmartPrintPagesWide { get; set; }
        public int SmartPrintPagesTall { get; set; }
    }

    public static class SpreadActions
    {
        public static readonly object ClipboardCopy = "ClipboardCopy";
    }

    public class Keystroke
    {
        public Keystroke(Keys keyCode, Keys modifiers)
        {
            KeyCode = keyCode;
            Modifiers = modifiers;
        }

        public Keys KeyCode { get; }
        public Keys Modifiers { get; }
        public override bool Equals(object obj) => obj is Keystroke k && k.KeyCode == KeyCode && k.Modifiers == Modifiers;
        public override int GetHashCode() => (int)(KeyCode | Modifiers);
    }

    /// <summary>Keystrokes mapped to spread actions (SpreadActions values).</summary>
    public class InputMap
    {
        internal readonly Dictionary<Keystroke, object> Map = new Dictionary<Keystroke, object>();
        public void Put(Keystroke keystroke, object action) { Map[keystroke] = action; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public enum MergePolicy { None, Always }

    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
        internal bool Contains(int row, int column) => row >= Row && row < Row + RowCount && column >= Column && column < Column + ColumnCount;
    }
}
