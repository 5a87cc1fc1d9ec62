// ConvenientLib: the maker's general helper library. Extensions on readers, strings and byte arrays.
using System;
using System.Data;
using System.Drawing;
using System.IO;

namespace ConvenientLib.Common.Extensions
{
    public static class DataRecordExtensions
    {
        /// <summary>The named column's value of the current row; DBNull gives null.</summary>
        public static object Get(this IDataRecord dr, string name)
        {
            object value = dr[name];
            return value is DBNull ? null : value;
        }

        /// <summary>True when the reader has a column of that name (case-insensitive).</summary>
        public static bool HasColumn(this IDataRecord dr, string name)
        {
            for (int i = 0; i < dr.FieldCount; i++)
                if (string.Equals(dr.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
    }

    public static class StringExtensions
    {
        /// <summary>The first length characters (all of a shorter text); null stays null.</summary>
        public static string Left(this string text, int length) => text == null ? null : text.Length <= length ? text : text.Substring(0, Math.Max(length, 0));
    }

    public static class ByteArrayExtensions
    {
        /// <summary>The image encoded in the bytes (any format GDI+ reads); null or empty gives null.</summary>
        public static Bitmap ToBitmap(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            using (var ms = new MemoryStream(bytes))
            using (var image = Image.FromStream(ms))
                return new Bitmap(image);
        }
    }
}
