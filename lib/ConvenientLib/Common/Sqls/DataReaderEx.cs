// ConvenientLib: the maker's general helper library. Fills models from data rows by column name.
using System.Data;

namespace ConvenientLib.Common.Sqls
{
    /// <summary>
    /// Fills an object's or struct's members from the current row of a reader. Each column goes to the member
    /// of the same name, else (separator '_' by default, '\0' for none) to the member named after its table
    /// prefix: br_code fills code or Code. DBNull gives the member type's default.
    /// </summary>
    public static class DataReaderEx
    {
        public static void SetProperties<T>(this T obj, IDataRecord dr, char separator = '_') where T : class
        {
            MemberMap.Fill(obj, dr.FieldCount, dr.GetName, dr.GetValue, separator);
        }

        public static void SetProperties(this IDataRecord dr, object obj, char separator = '_')
        {
            MemberMap.Fill(obj, dr.FieldCount, dr.GetName, dr.GetValue, separator);
        }

        public static void SetFieldsFromStruct<T>(ref this T obj, IDataRecord dr, char separator = '_') where T : struct
        {
            object boxed = obj;
            MemberMap.Fill(boxed, dr.FieldCount, dr.GetName, dr.GetValue, separator);
            obj = (T)boxed;
        }
    }

    /// <summary>The same filling from a DataRow.</summary>
    public static class DataRowEx
    {
        public static void SetProperties<T>(this T obj, DataRow row, char separator = '_') where T : class
        {
            MemberMap.Fill(obj, row.Table.Columns.Count, i => row.Table.Columns[i].ColumnName, i => row[i], separator);
        }

        public static void SetFieldsFromStruct<T>(ref this T obj, DataRow row, char separator = '_') where T : struct
        {
            object boxed = obj;
            MemberMap.Fill(boxed, row.Table.Columns.Count, i => row.Table.Columns[i].ColumnName, i => row[i], separator);
            obj = (T)boxed;
        }
    }

    /// <summary>Small value helpers used next to the row mappers.</summary>
    public static class SqlValueExtensions
    {
        /// <summary>The first length characters (all of a shorter text); null stays null.</summary>
        public static string _Left(this string text, int length) => text == null ? null : text.Length <= length ? text : text.Substring(0, length);

        /// <summary>VB Val: the number at the start of the text, 0 when there is none.</summary>
        public static double Val(this string text) => Microsoft.VisualBasic.Conversion.Val(text ?? "");

        /// <summary>A database value as a double; DBNull, null and non-numbers give 0.</summary>
        public static double ToDouble(this object value) => (double)ValueConvert.Change(value, typeof(double));
    }
}
