/*
 * Turns one row of input into an object with no null fields: strings default to "", numbers to 0
 * and var to 100 empty strings, so callers can compare and index without null checks. InputData
 * builds one per result row, and its lookups return a default instance when nothing matches.
 */
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// One row of the input table (free-form entry sheets): keys, header kind, the 100 values
    /// in_var1..in_var100 (var[0]..var[99]) and in_etc1..10. A missing column, or no row at all,
    /// leaves the field "" (Auto and Dup 0).
    /// </summary>
    public class InputModel
    {
        public int Auto { get; set; }
        public string Gubun { get; set; } = "";
        /// <summary>"0" 본문, "1" 항목명, "3" 그룹</summary>
        public string Header { get; set; } = "";
        public string Chart { get; set; } = "";
        public string Ymd { get; set; } = "";
        public string Time { get; set; } = "";
        public int Dup { get; set; }
        public string RL { get; set; } = "";
        public string section { get; set; } = "";
        public string user { get; set; } = "";
        /// <summary>
        /// Slot i maps to column in_var(i+1). The setter accepts any array, but the constructors
        /// and the loops in InputData index it up to 99.
        /// </summary>
        public string[] var { get; set; } = new string[100];
        public string etc1 { get; set; } = "";
        public string etc2 { get; set; } = "";
        public string etc3 { get; set; } = "";
        public string etc4 { get; set; } = "";
        public string etc5 { get; set; } = "";
        public string etc6 { get; set; } = "";
        public string etc7 { get; set; } = "";
        public string etc8 { get; set; } = "";
        public string etc9 { get; set; } = "";
        public string etc10 { get; set; } = "";
        public string TrustText { get; set; } = "";

        public InputModel()
        {
            // new string[100] starts out as nulls, so filling it with "" lets the CompareString
            // calls and string.Join in InputData treat untouched slots as empty text.
            for (int i = 0; i < var.Length; i++)
                var[i] = "";
        }

        public InputModel(DataRow dR) : this()
        {
            if (dR == null)
                return;
            // Concatenating "" turns DBNull into "" before trimming, and a column left out of a
            // partial SELECT such as GetModel("in_dup", ...) also reads as "".
            string col(string name) => dR.Table.Columns.Contains(name) ? Strings.Trim(dR[name] + "") : "";

            // Val reads the leading number and gives 0 for "", so "42" becomes 42 and a missing
            // in_auto leaves Auto at 0.
            Auto = (int)Conversion.Val(col("in_auto"));
            Gubun = col("in_gubun");
            Header = col("in_header");
            Chart = col("in_chart");
            Ymd = col("in_ymd");
            Time = col("in_time");
            Dup = (int)Conversion.Val(col("in_dup"));
            RL = col("in_rl");
            section = col("in_section");
            user = col("in_user");
            for (int i = 0; i < var.Length; i++)
                var[i] = col($"in_var{i + 1}");
            etc1 = col("in_etc1");
            etc2 = col("in_etc2");
            etc3 = col("in_etc3");
            etc4 = col("in_etc4");
            etc5 = col("in_etc5");
            etc6 = col("in_etc6");
            etc7 = col("in_etc7");
            etc8 = col("in_etc8");
            etc9 = col("in_etc9");
            etc10 = col("in_etc10");
            TrustText = col("in_trust");
        }
    }
}
