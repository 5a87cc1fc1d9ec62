/*
 * Builds a value-type snapshot of one data row whose columns have a "prog_" prefix. The
 * constructor looks up each field's column by name and accepts rows whose table lacks some of
 * those columns. Text columns always become trimmed strings, with absent or database-null values
 * turned into empty strings. Missing integer and date columns yield 0 and the default DateTime,
 * and the three byte-array fields end up null when their column is missing or null. The struct has
 * no behaviour beyond this one-time fill.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace lanviNix
{
    public struct ProgressNoteModel
    {
        /// <summary>
        /// Each field is read from the column named "prog_" followed by the field's name, e.g.
        /// logauto from prog_logauto. The lookup uses the string literals in the constructor, so
        /// renaming a field does not change which column it reads.
        /// </summary>
        public int logauto;
        public DateTime logdatetime;
        public string loggubun;
        public string loguser;
        public string logcomputer;
        public string logsign;
        public int auto;
        public string gubun;
        public string saup;
        public string weibgu;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string ymd;
        public string ibymd;
        public int dup;
        public string time;
        public string progress;
        public string rtf;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string dc;
        public string indate;
        public string update;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string dcuser;
        /// <summary>
        /// Because this is a struct, assigning it copies every field, but a copy's byte-array
        /// fields still refer to the same arrays as the original.
        /// </summary>
        public byte[] insign;
        public byte[] upsign;
        public byte[] dcsign;
        public string incert;
        public string upcert;
        public string dccert;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;

        /// <summary>
        /// dRc must not be null, because colValue dereferences its Table. Every field is assigned
        /// here, which C# requires of a struct constructor before it returns.
        /// </summary>
        public ProgressNoteModel(DataRow dRc)
        { 

            // Returns null instead of throwing when the row's table has no such column. This lets
            // the same model be filled from queries that select only some of the columns. A column
            // that exists but holds no value gives DBNull.Value, not null.
            Func<object, object> colValue = (colNm) =>
            {
                
                return dRc.Table.Columns.Contains(colNm.ToString()) == true ? dRc[colNm.ToString()] : null; 
            };

            // Used only for the byte-array fields. The string fields handle DBNull through
            // ConcatenateObject instead, and the integer and date fields get no such mapping.
            Func<object, object> colConv = (data) => Information.IsDBNull(data) ? null : data;

            // A missing column gives null, which Conversions.ToInteger turns into 0. So a 0 here
            // cannot tell an absent column from a stored zero.
            this.logauto        = Conversions.ToInteger(colValue("prog_logauto"));
            // A missing column yields the default DateTime (midnight, 1 January of year 1), not an
            // exception.
            this.logdatetime    = Conversions.ToDate(colValue("prog_logdatetime"));
            // Pattern for every string field: concatenating with an empty string turns null or
            // DBNull into "" and any other value into its string form, so a numeric 42 becomes
            // "42". The result is then trimmed, so " A1 " is stored as "A1", and none of these
            // fields is ever null.
            this.loggubun       = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_loggubun"), "")));
            this.loguser        = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_loguser"), "")));
            this.logcomputer    = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_logcomputer"), "")));
            this.logsign        = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_logsign"), "")));
            this.auto           = Conversions.ToInteger(colValue("prog_auto"));
            this.gubun          = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_gubun"), "")));
            this.saup           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_saup"), "")));
            this.weibgu         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_weibgu"), "")));
            this.chart          = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_chart"), "")));
            this.yuhyung        = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_yuhyung"), "")));
            this.jinchal        = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_jinchal"), "")));
            this.ymd            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_ymd"), "")));
            this.ibymd          = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_ibymd"), "")));
            // Follows the same integer rule as logauto and auto, so a missing column gives 0.
            this.dup            = Conversions.ToInteger(colValue("prog_dup"));
            this.time           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_time"), "")));
            this.progress       = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_progress"), "")));
            this.rtf            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_rtf"), "")));
            this.username       = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_username"), "")));
            this.etc1            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc1"), "")));
            this.etc2            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc2"), "")));
            this.etc3            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc3"), "")));
            this.etc4            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc4"), "")));
            this.etc5            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc5"), "")));
            this.dc             = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_dc"), "")));
            this.indate         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_indate"), "")));
            this.update         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_update"), "")));
            this.dcdate         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_dcdate"), "")));
            this.inuser         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_inuser"), "")));
            this.upuser         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_upuser"), "")));
            this.dcuser         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_dcuser"), "")));
            // This is a cast, not a conversion: a column holding anything other than a byte array
            // or DBNull throws InvalidCastException here. A missing or DBNull column gives null.
            this.insign         = (byte[])colConv(colValue("prog_insign"));
            this.upsign         = (byte[])colConv(colValue("prog_upsign"));
            this.dcsign         = (byte[])colConv(colValue("prog_dcsign"));
            this.incert         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_incert"), "")));
            this.upcert         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_upcert"), "")));
            this.dccert         = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_dccert"), "")));
            // etc6 to etc10 follow the same trimmed-string rule as etc1 to etc5, reading prog_etc6
            // to prog_etc10.
            this.etc6            = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc6"), "")));
            this.etc7           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc7"), "")));
            this.etc8           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc8"), "")));
            this.etc9           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc9"), "")));
            this.etc10           = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(colValue("prog_etc10"), "")));


        }
    }
}
