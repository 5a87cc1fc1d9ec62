/*
 * Helpers that store and read back combo box items, with each control reached through dynamic
 * binding. Every item is a ComboStructure holding display text plus a positional array of values.
 * ItemsAdd and the SelectedValue pair use the control's own Items list. DevItemsAdd and the
 * SelectedValueDev pair use ComboBox.Properties.Items for adding, counting and searching, but
 * still read SelectedItem and set SelectedIndex on the control itself. A setter finds an item by
 * comparing one value position as text and selects it; a getter returns that position of the
 * selected item.
 */
using System;
using System.Collections.Generic;

namespace lanviNix;

public class csCombo
{
    /// <summary>
    /// ToString returns DisplayText, so the control shows the text while Value keeps any number of
    /// attached values, read back by index.
    /// </summary>
    public struct ComboStructure
    {
        public string DisplayText;
        public Object[] Value;

        public override string ToString()
        {
            return DisplayText;
        }
    }

    /// <summary>
    /// Because Value is params, ItemsAdd(cmb, "Seoul", 11, "A") stores Value {11, "A"}, and a call
    /// with no values stores an empty array.
    /// </summary>
    public static void ItemsAdd(dynamic ComboBox,
                                string DisplayText,
                                params object[] Value)
    {
        ComboStructure ComboItem = new ComboStructure();

        ComboItem.DisplayText = DisplayText;
        ComboItem.Value = Value;
        {
            var withBlock = ComboBox;
            withBlock.Items.Add(ComboItem);
        }
    }

    public static void DevItemsAdd(dynamic ComboBox,
                                   string DisplayText,
                                   params object[] Value)
    {
        ComboStructure ComboItem = new ComboStructure();

        ComboItem.DisplayText = DisplayText;
        ComboItem.Value = Value;
        {
            var withBlock = ComboBox.Properties;
            withBlock.Items.Add(ComboItem);
        }
    }

    /// <summary>
    /// Setting SelectedIndex to -1 after clearing leaves the control with no selection.
    /// </summary>
    public static void ItemsClear(dynamic ComboBox)
    {
        ComboBox.Items.Clear();
        ComboBox.SelectedIndex = -1;
    }

    /// <summary>
    /// A null item becomes a default struct with null DisplayText and Value. Every non-null item
    /// must be a ComboStructure, or the unboxing cast throws.
    /// </summary>
    public static List<ComboStructure> GetItemList(System.Windows.Forms.ComboBox ComboBox)
    {
        List<ComboStructure> ComboItemList = new List<ComboStructure>();

        foreach (var ComboItem in ComboBox.Items)
            ComboItemList.Add(ComboItem == null ? new ComboStructure() : (ComboStructure)ComboItem);
        return ComboItemList;
    }

    /// <summary>
    /// Returns null when the list is empty, the selection is not a ComboStructure, Value is null,
    /// or ValueIndex is past the upper bound; with Value {11, "A"}, index 1 gives "A" and index 2
    /// gives null.
    /// </summary>
    public static Object SelectedValueDev(dynamic ComboBox, int ValueIndex = 0)
    {
        if (ComboBox.Properties.Items.Count == 0)
            return null;
        if ((Object)ComboBox.SelectedItem is ComboStructure)
        {
            var withBlock = (ComboStructure)ComboBox.SelectedItem;
            if (withBlock.Value is { } && ValueIndex <= withBlock.Value.GetUpperBound(0))
                return withBlock.Value[ValueIndex];
            return null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// A null value clears both the selection and the text. Otherwise the first item whose value at
    /// ValueIndex matches is selected, and with no match the selection is left as it was.
    /// </summary>
    public static void SelectedValueDev(dynamic ComboBox, int ValueIndex, object value)
    {
        int X1;
        int X2;
        if (value == null)
        {
            ComboBox.SelectedIndex = -1;
            ComboBox.Text = null;
            return ;
        }
        if (ComboBox.Properties.Items.Count > 0)
        {
            X2 = ComboBox.Properties.Items.Count - 1;
            for (X1 = 0; X1 <= X2; X1++)
            {
                if (ComboBox.Properties.Items[X1] is ComboStructure)
                {
                    var withBlock = (ComboStructure)ComboBox.Properties.Items[X1];
                    if (withBlock.Value is { } && ValueIndex <= withBlock.Value.GetUpperBound(0))
                    {
                        // Comparing ToString forms lets an int 11 match a stored string "11".
                        if (withBlock.Value[ValueIndex].ToString() == value.ToString())
                        {
                            ComboBox.SelectedIndex = X1;
                            return ;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same null cases as SelectedValueDev, but counts the control's own Items.
    /// </summary>
    public static Object SelectedValue(dynamic ComboBox, int ValueIndex = 0)
    {
        if (ComboBox.Items.Count == 0)
            return null;
        if ((Object)ComboBox.SelectedItem is ComboStructure)
        {
            var withBlock = (ComboStructure)ComboBox.SelectedItem;
            if (withBlock.Value is { } && ValueIndex <= withBlock.Value.GetUpperBound(0))
                return withBlock.Value[ValueIndex];
            return null;
        }
        else
        {
            return null;
        }
    }

    public static void SelectedValue(dynamic ComboBox, int ValueIndex, object value)
    {
        int X1;
        int X2;
        if (value == null)
        {
            ComboBox.SelectedIndex = -1;
            ComboBox.Text = null;
            return ;
        }
        if (ComboBox.Items.Count > 0)
        {
            X2 = ComboBox.Items.Count - 1;
            for (X1 = 0; X1 <= X2; X1++)
            {
                if (ComboBox.Items[X1] is ComboStructure)
                {
                    var withBlock = (ComboStructure)ComboBox.Items[X1];
                    if (withBlock.Value is { } && ValueIndex <= withBlock.Value.GetUpperBound(0))
                    {
                        if (withBlock.Value[ValueIndex].ToString() == value.ToString())
                        {
                            ComboBox.SelectedIndex = X1;
                            return ;
                        }
                    }
                }
            }
        }
    }

    // VB property-accessor forms of SelectedValue(Cmb, index) / SelectedValueDev(Cmb, index), as the callers name them.
    public static Object get_SelectedValue(dynamic ComboBox, int ValueIndex = 0) => SelectedValue(ComboBox, ValueIndex);

    /// <summary>
    /// Forwards to the search overload, so a null value clears the selection instead of searching.
    /// </summary>
    public static void set_SelectedValue(dynamic ComboBox, int ValueIndex, object value) => SelectedValue(ComboBox, ValueIndex, value);

    public static Object get_SelectedValueDev(dynamic ComboBox, int ValueIndex = 0) => SelectedValueDev(ComboBox, ValueIndex);

    public static void set_SelectedValueDev(dynamic ComboBox, int ValueIndex, object value) => SelectedValueDev(ComboBox, ValueIndex, value);
}
