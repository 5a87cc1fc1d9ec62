// ConvenientLib: the maker's general helper library. Date range arithmetic.
using System;
using System.Collections.Generic;

namespace ConvenientLib.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>Every day covered by the ranges (start to end inclusive, time dropped), sorted, each once.</summary>
        public static List<DateTime> GetDateTimesByRanges(IEnumerable<(DateTime, DateTime)> ranges)
        {
            var days = new List<DateTime>();
            foreach (var (start, end) in ranges)
                for (DateTime d = start.Date; d <= end.Date; d = d.AddDays(1))
                {
                    days.Add(d);
                    if (d == DateTime.MaxValue.Date) break;
                }
            days.Sort();
            var result = new List<DateTime>(days.Count);
            foreach (DateTime d in days)
                if (result.Count == 0 || result[result.Count - 1] != d) result.Add(d);
            return result;
        }

        /// <summary>The days grouped into runs of consecutive days, as (first, last) pairs in date order.</summary>
        public static List<(DateTime, DateTime)> GetDateTimeRangesByList(IEnumerable<DateTime> dates)
        {
            var days = new List<DateTime>();
            foreach (DateTime d in dates) days.Add(d.Date);
            days.Sort();
            var ranges = new List<(DateTime, DateTime)>();
            foreach (DateTime d in days)
            {
                if (ranges.Count > 0)
                {
                    var (first, last) = ranges[ranges.Count - 1];
                    if ((d - last).Days <= 1)
                    {
                        if (d > last) ranges[ranges.Count - 1] = (first, d);
                        continue;
                    }
                }
                ranges.Add((d, d));
            }
            return ranges;
        }
    }
}
