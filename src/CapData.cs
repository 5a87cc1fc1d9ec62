/*
 * Reads rows, including a binary cap_image column, from a table the caller names into CapModel
 * values. GetList formats a SELECT from the column list and table name, appends the optional raw
 * condition, runs it through modCommon.My_SELECT with myCon and WSREC.DBDir, and turns each row
 * into a CapModel. GetModel returns the first entry. CapModel sends its numeric and binary columns
 * through a DBNull-to-null step before conversion, and trims every other column to a string.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class CapData
    {
        /// <summary>
        /// The table is a parameter, so it must be passed here too; with no match the result is
        /// default(CapModel), whose image and strings are null and whose numbers are 0.
        /// </summary>
        public static CapModel GetModel(string tblName, string fromQuery = "*", string whereQuery = null)
        {
            var result = GetList(tblName, fromQuery, whereQuery);

            if (result.Count > 0) { return result[0]; }
            else { return default; }
        }

        public static List<CapModel> GetList(string tblName, string fromQuery = "*", string whereQuery = null)
        {
            List<CapModel> result = new List<CapModel>();

            // tblName fills {1} as written, so any table whose columns carry the cap_ prefix can
            // be read; CapModel looks only at those fixed cap_ names and ignores every other
            // column.
            string nQuery = string.Format(@"
    SELECT {0} FROM {1}
WHERE 1 = 1 ", fromQuery, tblName);
            // Null and "" compare equal in VB string comparison, so either value skips the append
            // and selects all rows.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                nQuery += whereQuery;
            }
            var iRow = modCommon.My_SELECT(modCommon.myCon, nQuery, modCommon.WSREC.DBDir);

            if (iRow.Rows.Count > 0)
            {
                foreach (DataRow dRow in iRow.Rows)
                {
                    result.Add(new CapModel(dRow));
                }
            }

            iRow.Dispose();

            return result;

        }

    }

    public struct CapModel
    {
        public long auto;
        public long caauto;
        public string chart;
        public string yuhyung;
        public string ymd;
        public string gubun;
        public string etc;
        public int no;
        public string path;
        public string index;
        public byte[] image;
        public string dc;
        public string indate;
        public string update;
        public string dcdate;
        public string inuser;
        public string upuser;
        public string dcuser;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public CapModel(DataRow dRc)
        {
            // Zeroes every field first so the struct is fully assigned before the column reads.
            this = default(CapModel);
            Func<string, object> col = (string colNm) => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
            // nvl turns DBNull into null, which ToLong and ToInteger convert to 0 and the byte[]
            // cast accepts; every other value passes through unchanged.
            Func<object, object> nvl = (object data) => Information.IsDBNull(data) ? null : data;

            // A missing or NULL cap_auto gives 0, e.g. a fromQuery of "cap_image" leaves auto and
            // caauto both 0.
            this.auto = Conversions.ToLong(nvl(col("cap_auto")));
            this.caauto = Conversions.ToLong(nvl(col("cap_caauto")));
            // Text columns skip nvl because concatenating with "" already turns null and DBNull
            // into "" before Trim.
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_chart"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_yuhyung"), "")));
            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_ymd"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_gubun"), "")));
            this.etc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc"), "")));
            // cap_no is narrowed to int, so a stored value outside the Int32 range makes ToInteger
            // throw an OverflowException.
            this.no = Conversions.ToInteger(nvl(col("cap_no")));
            this.path = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_path"), "")));
            this.index = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_index"), "")));
            // A missing or NULL cap_image yields a null array; any other value must already be a
            // byte[] or the cast throws InvalidCastException.
            this.image = (byte[])nvl(col("cap_image"));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_dc"), "")));
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_update"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_dcdate"), "")));
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_inuser"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_upuser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_dcuser"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("cap_etc5"), "")));
        }
    }
}
