/*
 * Reads rows of the hyh table into HyhModel values. GetList builds a SELECT from a caller-supplied
 * column list and an optional extra condition, runs it through modCommon.My_SELECT on the shared
 * connection, and maps every returned row through the HyhModel constructor. GetModel returns the
 * first mapped row, or a default value when nothing matched.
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
    /// One hyh row with trimmed text fields; hasData is false only in a default value, which lets
    /// callers of GetModel tell that no row was found.
    /// </summary>
    public struct HyhModel {
        public string code;
        public string gubun;
        public string hcode;
        public string ycode;
        public int seq;
        public string kormyung;
        public string hmyung;
        public bool hasData;

        public HyhModel(DataRow dRc) {
            // Returns null for a column absent from the result, so a narrow fromQuery still builds
            // a model; null or DBNull concatenated with "" becomes an empty string.
            object NZ(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            code = (NZ("yh_code") + "").Trim();
            gubun = (NZ("yh_gubun") + "").Trim();
            hcode = (NZ("yh_hcode") + "").Trim();
            ycode = (NZ("yh_ycode") + "").Trim();
            // A missing column yields null, which Conversions.ToInteger turns into 0.
            seq = Conversions.ToInteger(NZ("yh_seq"));
            kormyung = (NZ("yh_kormyung") + "").Trim();
            hmyung = (NZ("yh_hmyung") + "").Trim();
            hasData = true;
        }
    }

    public class HyhData {
        public HyhData() : base() {
        }
        public static HyhModel GetModel(string fromQuery = "*", string whereQuery = null) {
            List<HyhModel> list = GetList(fromQuery, whereQuery);
            return (list.Count > 0)? list[0]: default(HyhModel);
        }
        public static List<HyhModel> GetList(string fromQuery = "*", string whereQuery = null) {
            List<HyhModel> list = new List<HyhModel>();
            // The always-true 1 = 1 lets whereQuery be appended as-is when it starts with AND,
            // e.g. " AND yh_seq > 0".
            string strQuery = string.Format(@"
    SELECT {0} FROM hyh
WHERE 1 = 1 ", fromQuery);
            if (whereQuery != null)
                strQuery += whereQuery;
            DataTable dT = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
            if (dT.Rows.Count > 0) {
                foreach (DataRow dRc in dT.Rows)
                    list.Add(new HyhModel(dRc));
            }
            dT.Dispose();
            return list;
        }
    }
}
