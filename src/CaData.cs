/*
 * Loads rows of the ca table as CaModel values. GetList puts the optional condition after WHERE 1
 * = 1, runs the SELECT with modCommon.My_SELECT against myCon and WSREC.DBDir, and converts each
 * row in the order returned. GetModel keeps only the first of those. CaModel reads ca_auto as a
 * long and every other ca_ column as a trimmed string.
 */
using System;
using System.Collections.Generic;

using static Microsoft.VisualBasic.CompilerServices.LikeOperator;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using static lanviNix.modCommon;
using System.Data;

namespace lanviNix
{
    public class CaData
    {
        /// <summary>
        /// With no match this returns default(CaModel), where auto is 0 and every string is null; a
        /// loaded row never has null strings.
        /// </summary>
        public static CaModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var result = GetList(fromQuery, whereQuery);

            if (result.Count > 0) { return result[0]; }
            else { return default; }
        }

        public static List<CaModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<CaModel> result = new List<CaModel>();

            // whereQuery is appended directly after WHERE 1 = 1 with nothing in between, so it
            // supplies its own space and AND, e.g. " AND ca_chart = '00012'", and may end with
            // ORDER BY.
            string nQuery = string.Format(@"
    SELECT {0} FROM ca
WHERE 1 = 1 ", fromQuery);
            // A null or "" whereQuery compares equal to null here, so nothing is appended and the
            // whole table is read.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                nQuery += whereQuery;
            }
            var iRow = modCommon.My_SELECT(modCommon.myCon, nQuery, modCommon.WSREC.DBDir);

            if (iRow.Rows.Count > 0)
            {
                // Builds one CaModel per row; zero rows leave the list empty, and the caller gets
                // an empty list, never null.
                foreach (DataRow dRow in iRow.Rows)
                {
                    result.Add(new CaModel(dRow));
                }
            }

            iRow.Dispose();

            return result;

        }

    }
    public struct CaModel
    {
        public long auto;
        public string chart;
        public string yuhyung;
        public string ymd;
        public string gubun;
        public string etc;
        public string chamgo;
        public string username;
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

        public CaModel(DataRow dRc)
        {
            // Zeroes every field first so the struct is fully assigned before the per-column
            // assignments below.
            this = default(CaModel);
            // Returns null for a column missing from the result, so a partial fromQuery leaves
            // auto at 0 and the strings at "".
            Func<string, object> col = (string colNm) => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;


            // Conversions.ToLong turns null from a missing column into 0 and accepts numbers or
            // numeric strings, e.g. "15" gives 15.
            this.auto = Conversions.ToLong(col("ca_auto"));
            // Null or DBNull joined with "" becomes "", so after Trim each string field is
            // non-null, e.g. " A01 " becomes "A01".
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_chart"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_yuhyung"), "")));
            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_ymd"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_gubun"), "")));
            this.etc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc"), "")));
            this.chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_chamgo"), "")));
            this.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_username"), "")));
            this.dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_dc"), "")));
            this.indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_indate"), "")));
            this.update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_update"), "")));
            this.dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_dcdate"), "")));
            this.inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_inuser"), "")));
            this.upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_upuser"), "")));
            this.dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_dcuser"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("ca_etc5"), "")));
        }

    }
}
