/*
 * Reads rows of the hysk table into HyskModel values. GetList assembles a SELECT from the given
 * column list plus optional condition text, runs it with modCommon.My_SELECT on the shared
 * connection and converts each row. GetModel keeps only the first result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix {
    /// <summary>
    /// Has no hasData flag, so an empty result from GetModel is a default value whose strings are
    /// null and whose seq is 0.
    /// </summary>
    public struct HyskModel {
        public string code;
        public string index;
        public string skcode;
        public int seq;
        public string etc1;
        public string etc2;
        public string etc3;

        public HyskModel(DataRow dRc) {
            // A column missing from the result reads as null; concatenating with "" then maps null
            // and DBNull to an empty string before Trim.
            object NZ(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            code = (NZ("hy_code") + "").Trim();
            index = (NZ("hy_index") + "").Trim();
            skcode = (NZ("hy_skcode") + "").Trim();
            // Conversions.ToInteger turns a null from a missing column into 0.
            seq = Conversions.ToInteger(NZ("hy_seq"));
            etc1 = (NZ("hy_etc1") + "").Trim();
            etc2 = (NZ("hy_etc2") + "").Trim();
            etc3 = (NZ("hy_etc3") + "").Trim();
        }
    }

    public class HyskData {
        public HyskData() : base() {
        }
        public static HyskModel GetModel(string fromQuery = "*", string whereQuery = null) {
            List<HyskModel> list = GetList(fromQuery, whereQuery);
            return (list.Count > 0)? list[0]: default(HyskModel);
        }
        public static List<HyskModel> GetList(string fromQuery = "*", string whereQuery = null) {
            List<HyskModel> list = new List<HyskModel>();
            // whereQuery is appended after 1 = 1 without a separator, so it must begin with a
            // space and AND.
            string strQuery = string.Format(@"
    SELECT {0} FROM hysk
WHERE 1 = 1 ", fromQuery);
            if (whereQuery != null)
                strQuery += whereQuery;
            DataTable dT = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
            if (dT.Rows.Count > 0) {
                foreach (DataRow dRc in dT.Rows)
                    list.Add(new HyskModel(dRc));
            }
            dT.Dispose();
            return list;
        }
    }
}
