/*
 * Reads rows of the icd table into IcdModel values. GetList builds a SELECT from caller text and
 * sends it either through modCommon.My_SELECT on the shared connection or, when an OdbcConnection
 * is passed, through modCommon.ODBC_SELECT on that connection. Each row is mapped field by field,
 * and GetModel returns the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace lanviNix {
    /// <summary>
    /// All fields are trimmed strings; a column absent from the query result becomes an empty
    /// string rather than failing.
    /// </summary>
    public struct IcdModel {
        public string code;
        public string myung;
        public string smal;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public IcdModel(DataRow dRc) {
            object NZ(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            code = (NZ("icd_code") + "").Trim();
            myung = (NZ("icd_myung") + "").Trim();
            smal = (NZ("icd_smal") + "").Trim();
            etc1 = (NZ("icd_etc1") + "").Trim();
            etc2 = (NZ("icd_etc2") + "").Trim();
            etc3 = (NZ("icd_etc3") + "").Trim();
            etc4 = (NZ("icd_etc4") + "").Trim();
            etc5 = (NZ("icd_etc5") + "").Trim();
        }
    }

    public class IcdData {
        public IcdData() : base() {
        }
        public static IcdModel GetModel(string fromQuery = "*", string whereQuery = null, OdbcConnection con = null) {
            List<IcdModel> list = GetList(fromQuery, whereQuery, con);
            // With no match this is default(IcdModel), whose fields are null, not empty strings.
            return (list.Count > 0)? list[0]: default(IcdModel);
        }
        public static List<IcdModel> GetList(string fromQuery = "*", string whereQuery = null, OdbcConnection con = null) {
            List<IcdModel> list = new List<IcdModel>();
            string strQuery = string.Format(@"
    SELECT {0} FROM icd
WHERE 1 = 1 ", fromQuery);
            if (whereQuery != null)
                strQuery += whereQuery;
            // A null con selects the shared connection; any other connection is queried through
            // the ODBC path with "suga" as its third argument.
            DataTable dT = (con == null) ? modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir): modCommon.ODBC_SELECT(con, strQuery, "suga");
            if (dT.Rows.Count > 0) {
                foreach (DataRow dRc in dT.Rows)
                    list.Add(new IcdModel(dRc));
            }
            dT.Dispose();
            return list;
        }
    }
}
