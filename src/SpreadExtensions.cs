/*
 * Turns FarPoint Spread column merging on or off for columns given by name.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using System;
using System.Linq;

namespace lanviNix
{
    public static class SpreadExtensions
    {
        public static void SetMergeAll(SheetView sv, params string[] columnNames)
        {
            foreach (string columnName in columnNames)
            {
                // Each name is looked up in the sheet's Columns collection, so it must match a
                // column name set on the sheet.
                sv.SetColumnMerge(sv.Columns[columnName].Index, MergePolicy.Always);
            }
        }

        public static void SetMergeNone(SheetView sv, params string[] columnNames)
        {
            foreach (string columnName in columnNames)
            {
                sv.SetColumnMerge(sv.Columns[columnName].Index, MergePolicy.None);
            }
        }
    }
}
