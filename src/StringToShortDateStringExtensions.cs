/*
 * Converts stored text to a date or time string for display, or to "" when there is nothing to
 * show.
 */
using System;

namespace lanviNix
{
    public static class StringToShortDateStringExtensions
    {
        public static object ToShortDateString(string value)
        {
            DateTime dt = DateTime.MinValue;
            // If parsing fails, dt becomes DateTime.MinValue and the method returns "". For
            // example, "20240115" gives "2024-01-15", but "00010101" also gives "".
            DateTime.TryParseExact(value, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dt);
            if (DateTime.Compare(dt, DateTime.MinValue) != 0)
            {
                return dt.ToString("yyyy-MM-dd");
            }
            else
            {
                return "";
            }
        }

        public static string ToShortTimeString(string value)
        {
            // Blank input returns "" without calling getDate.
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            else
            {
                // The value from getDate is formatted as a 24-hour "HH:mm" time.
                return modCommon.getDate(value, DateTime.MinValue).ToString("HH:mm");
            }
        }
    }

}
