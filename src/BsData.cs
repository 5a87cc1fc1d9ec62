/*
 * Reads rows of the bs table into BsModel values. GetList builds a SELECT from a caller-supplied
 * column list and an optional raw condition, runs it through modCommon.My_SELECT on the shared
 * myCon connection and WSREC.DBDir, and wraps each returned row in a BsModel. GetModel calls
 * GetList and keeps the first entry, and BsModel copies each bs_ column it finds into a trimmed
 * string field.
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
    public class BsData
    {
        /// <summary>
        /// Falls back to default(BsModel) when no row matches; that value has null strings, whereas
        /// a loaded row always holds at least "" in each field.
        /// </summary>
        public static BsModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var result = GetList(fromQuery, whereQuery);

            if (result.Count > 0) { return result[0]; }
            else { return default; }
        }

        public static List<BsModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<BsModel> result = new List<BsModel>();

            // WHERE 1 = 1 lets whereQuery be appended with no separator, so it must bring its own
            // leading space and AND, e.g. " AND bs_dong = '101'" gives "WHERE 1 = 1  AND bs_dong =
            // '101'".
            string nQuery = string.Format(@"
    SELECT {0} FROM bs
WHERE 1 = 1 ", fromQuery);
            // VB string comparison treats null and "" as equal, so both skip the append and every
            // row of bs is returned.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                nQuery += whereQuery;
            }
            var iRow = modCommon.My_SELECT(modCommon.myCon, nQuery, modCommon.WSREC.DBDir);

            if (iRow.Rows.Count > 0)
            {
                foreach (DataRow dRow in iRow.Rows)
                {
                    result.Add(new BsModel(dRow));
                }
            }

            iRow.Dispose();

            return result;

        }

    }

    public struct BsModel
    {
        public string dong;
        public string sil;
        public string symd;
        public string eymd;
        public string bed;
        public string sex;
        public string chamgo;
        public string username;
        public string gubun;
        public string yewe;
        public string yscode;
        public string etc1;
        public string etc2;
        public string etc3;

        public BsModel(DataRow dRc)
        {
            this = default(BsModel);
            // col yields null rather than throwing for a column the SELECT left out, so a narrow
            // fromQuery such as "bs_dong, bs_sil" leaves the other fields as "".
            Func<string, object> col = (string colNm) => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;


            // Concatenating with "" turns null and DBNull into "", and Trim then strips padding,
            // e.g. "101  " becomes "101".
            this.dong = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_dong"), "")));
            this.sil = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_sil"), "")));
            this.symd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_symd"), "")));
            this.eymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_eymd"), "")));
            this.bed = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_bed"), "")));
            this.sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_sex"), "")));
            this.chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_chamgo"), "")));
            this.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_username"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_gubun"), "")));
            this.yewe = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_yewe"), "")));
            this.yscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_yscode"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("bs_etc3"), "")));
        }
    }
}
