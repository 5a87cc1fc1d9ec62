// ConvenientLib: the maker's general helper library. VB-style string helpers that accept null.
using System;
using System.Globalization;

namespace ConvenientLib.UnsafeExtension
{
    public static class StringExtension
    {
        /// <summary>The first length characters (all of a shorter text); null stays null.</summary>
        public static string Left(this string text, int length) => text == null ? null : text.Length <= length ? text : text.Substring(0, Math.Max(length, 0));

        /// <summary>VB Mid: the rest of the text from the 1-based start; null stays null, past the end gives "".</summary>
        public static string Mid(this string text, int start) => text == null ? null : start > text.Length ? "" : text.Substring(Math.Max(start, 1) - 1);

        /// <summary>The date in the text (yyyyMMdd, yyyy-MM-dd, with or without a time), else defaultValue.</summary>
        public static DateTime getDate(this string text, DateTime defaultValue)
        {
            string s = text?.Trim();
            if (string.IsNullOrEmpty(s)) return defaultValue;
            string[] formats = { "yyyyMMdd", "yyyyMMddHHmmss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd", "yyyy.MM.dd" };
            return DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : defaultValue;
        }
    }
}
