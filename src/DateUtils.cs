/*
 * Date helpers that lazily yield each day or calendar month between two bounds, ascending,
 * descending or in fixed-size chunks. They also return the Sunday-to-Saturday week around a date
 * and give weekend days a display colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class DateUtils
    {
        public static (DateTime, DateTime) RangeOfWeek(DateTime dte)
        {
            // DayOfWeek counts Sunday as 0, so a Wednesday (3) yields dte-3 to dte+3; the time of
            // day is kept on both ends.
            int num = (int)dte.DayOfWeek;
            return (dte.AddDays(0 - num), dte.AddDays(6 - num));
        }
        public static IEnumerable<DateTime> LoopMonthRange(DateTime startDate, DateTime endDate)
        {
            // Months are compared as "yyyyMM" strings, so day and time are ignored. Start Jan 31
            // and end Mar 1 yields Jan 31, Feb 28 and Mar 28, because AddMonths clamps the day and
            // it stays clamped.
            for (DateTime dt = startDate; Operators.CompareString(string.Format("{0:yyyyMM}", dt), string.Format("{0:yyyyMM}", endDate), false) <= 0; dt = dt.AddMonths(1))
            {
                yield return dt;
            }
            yield break;
        }
        public static IEnumerable<DateTime> LoopMonthRangeDesc(DateTime endDate, DateTime startDate)
        {
            // Mirrors the ascending loop and stops once the month drops below startDate's month.
            for (DateTime dt = endDate; Operators.CompareString(string.Format("{0:yyyyMM}", dt), string.Format("{0:yyyyMM}", startDate), false) >= 0; dt = dt.AddMonths(-1))
            {
                yield return dt;
            }
            yield break;
        }
        public static IEnumerable<DateTime> LoopDayRange(DateTime startDate, DateTime endDate)
        {
            // Both ends are included, but the full time is compared, so an end earlier in the day
            // than the start drops that last day.
            for (DateTime dt = startDate; DateTime.Compare(dt, endDate) <= 0; dt = dt.AddDays(1.0))
            {
                yield return dt;
            }
            yield break;
        }
        public static IEnumerable<(DateTime, DateTime)> LoopDayRange(DateTime startDate, DateTime endDate, int days)
        {
            for (DateTime dt = startDate; DateTime.Compare(dt, endDate) <= 0; dt = dt.AddDays((double)days))
            {
                // Each chunk spans days dates and the last is clipped. With the 1st to the 10th
                // and days 4, the chunks are (1,4), (5,8) and (9,10).
                DateTime dtEnd = dt.AddDays((double)(days - 1));
                if (DateTime.Compare(dtEnd, endDate) > 0)
                {
                    dtEnd = endDate;
                }
                yield return (dt, dtEnd);
            }
            yield break;
        }
        public static IEnumerable<DateTime> LoopDayRangeDesc(DateTime endDate, DateTime startDate)
        {
            for (DateTime dt = endDate; DateTime.Compare(dt, startDate) >= 0; dt = dt.AddDays(-1.0))
            {
                yield return dt;
            }
            yield break;
        }
        public static Color GetDayColor(DateTime date)
        {
            // Weekdays keep the empty default Color, so callers can tell them apart from Saturday
            // blue and Sunday red.
            Color color = default(Color);
            DayOfWeek dayOfWeek = date.DayOfWeek;
            if (dayOfWeek != DayOfWeek.Sunday)
            {
                if (dayOfWeek == DayOfWeek.Saturday)
                {
                    color = Color.Blue;
                }
            }
            else
            {
                color = Color.Red;
            }
            return color;
        }
    }
}
