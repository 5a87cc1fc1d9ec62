// cspCalculateStructure: fills the VB Structure-style records from rows by field name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace cspCalculateStructure
{
    internal static class RecordUtil
    {
        /// <summary>Strings become "", numbers 0 (the VB Initialize of a Structure).</summary>
        internal static object Initialize(object boxed)
        {
            foreach (FieldInfo f in boxed.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType == typeof(string)) f.SetValue(boxed, "");
                else if (f.FieldType.IsPrimitive) f.SetValue(boxed, Convert.ChangeType(0, f.FieldType));
            }
            return boxed;
        }

        /// <summary>
        /// Sets each public field from column prefix + field name in lower case (or the column given in columns);
        /// columns the row does not have leave the field unchanged, DBNull gives "" or 0.
        /// </summary>
        internal static object Fill(object boxed, string prefix, Dictionary<string, string> columns, Func<string, object> get)
        {
            foreach (FieldInfo f in boxed.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string col = columns != null && columns.TryGetValue(f.Name, out var c) ? c : prefix + f.Name.ToLowerInvariant();
                object v = get(col);
                if (v == null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(boxed, v is DBNull ? "" : Convert.ToString(v, CultureInfo.InvariantCulture).Trim());
                else if (f.FieldType == typeof(double) || f.FieldType == typeof(int)) f.SetValue(boxed, Convert.ChangeType(Number(v), f.FieldType));
            }
            return boxed;
        }

        /// <summary>VB Val-like: numbers as they are, text by its leading number, anything else 0.</summary>
        internal static double Number(object v)
        {
            if (v is DBNull || v == null) return 0;
            if (v is IConvertible && !(v is string)) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            string s = v.ToString().Trim();
            int n = 0, dots = 0;
            while (n < s.Length && (char.IsDigit(s[n]) || (s[n] == '.' && dots++ == 0) || (n == 0 && (s[n] == '-' || s[n] == '+')))) n++;
            return double.TryParse(s.Substring(0, n), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
        }

        internal static object Value(DataRow dR, string column) =>
            dR.Table.Columns.Contains(column) ? dR[column] : null;

        /// <summary>
        /// The current row of a reader by column name. The values are taken once, in column order, since
        /// the program's readers (modCommon.MyReader) are sequential and cannot go back to a prior column.
        /// </summary>
        internal static Func<string, object> Values(IDataRecord reader)
        {
            var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object v = reader.GetValue(i);
                if (!row.ContainsKey(reader.GetName(i))) row[reader.GetName(i)] = v;
            }
            return column => row.TryGetValue(column, out var v) ? v : null;
        }
    }
}
