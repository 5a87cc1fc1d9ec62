/*
 * Maps one database row whose columns use the pp_ prefix into a PtProgressModel value, so callers
 * read plain fields instead of doing DataRow lookups and DBNull checks. The constructor reads
 * every field through two local helpers. One of them tolerates columns that are missing from the
 * row's table. The other turns DBNull into null for the byte-array fields. Numeric columns go
 * through Visual Basic conversions, and text columns are joined with an empty string and trimmed,
 * so a row from a partial SELECT still yields a fully set value.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Because this is a value type, assigning or passing it copies the fields, but the three
    /// byte-array fields in each copy still point at the same arrays.
    /// </summary>
    public struct PtProgressModel
    {
        public long auto;
        public string ymd;
        public long chauto;
        public long plauto;
        public long psauto;
        public string saup;
        public string weibgu;
        public string chart;
        public string jcode;
        public string progress;
        public string progressrtf;

        public string yscode;
        public string ysmyung;
        public string @base;
        public string basename;
        public string baseetc;
        public string etcname;
        public string @operator;
        public string opername;
        public string suname;
        public string sex;
        public string age;
        public string bscode;
        public string dc;
        public string indate;
        public string update;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string dcuser;
        /// <summary>
        /// Each of these three is null when its column is absent or holds DBNull, and otherwise
        /// holds the array the row returned.
        /// </summary>
        public byte[] insign;
        public byte[] upsign;
        public byte[] dcsign;
        public string incert;
        public string upcert;
        public string dccert;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public PtProgressModel(DataRow dRc)
        {
            // Assigning default gives every field 0 or null first, which meets the C# rule that a
            // struct constructor assigns all fields.
            this = default(PtProgressModel);

            // Returns null instead of throwing when the row's table has no such column, so a
            // SELECT that lists only some columns still builds; a present column returns its raw
            // value, which may be DBNull.
            Func<object, object> FnVal = new Func<object, object>((colNm) =>
            {
                if (dRc.Table.Columns.Contains(colNm.ToString())) return dRc[colNm.ToString()];
                return null;
            });
            // Turns DBNull into null and passes anything else through; when FnVal returned null
            // for a missing column the result is still null, because IsDBNull(null) is false.
            Func<object, object> FnImage = new Func<object, object>((data) =>
            {
                if (Information.IsDBNull(data) == false) return data;

                return null;
            });
            // A missing column gives null, which ToLong turns into 0, but a present DBNull cannot
            // be converted and throws, so numeric columns must not be NULL when selected.
            // Fractions are rounded half to even, e.g. 2.5 becomes 2.
            auto = Conversions.ToLong(FnVal("pp_auto"));
            // This pattern is used for every text field: concatenating with "" turns null and
            // DBNull into an empty string and numbers into text, then Trim removes outer spaces,
            // e.g. "  A1 " becomes "A1", so these strings are never null.
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_ymd"), "")));
            chauto = Conversions.ToLong(FnVal("pp_chauto"));
            plauto = Conversions.ToLong(FnVal("pp_plauto"));
            psauto = Conversions.ToLong(FnVal("pp_psauto"));
            saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_saup"), "")));
            weibgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_weibgu"), "")));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_chart"), "")));
            jcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_jcode"), "")));
            progress = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_progress"), "")));
            progressrtf = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_progressrtf"), "")));

            yscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_yscode"), "")));
            ysmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_ysmyung"), "")));
            @base = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_base"), "")));
            basename = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_basename"), "")));
            baseetc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_baseetc"), "")));
            etcname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etcname"), "")));
            @operator = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_operator"), "")));
            opername = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_opername"), "")));
            suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_suname"), "")));
            sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_sex"), "")));
            age = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_age"), "")));
            bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_bscode"), "")));
            dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_dc"), "")));
            indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_indate"), "")));
            update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_update"), "")));
            dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_dcdate"), "")));
            inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_inuser"), "")));
            upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_upuser"), "")));
            dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_dcuser"), "")));
            // A value that is neither DBNull nor a byte array makes this cast throw
            // InvalidCastException.
            insign = (byte[])FnImage(FnVal("pp_insign"));
            upsign = (byte[])FnImage(FnVal("pp_upsign"));
            dcsign = (byte[])FnImage(FnVal("pp_dcsign"));
            incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_incert"), "")));
            upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_upcert"), "")));
            dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_dccert"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etc3"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FnVal("pp_etc5"), "")));
        }
    }
}
