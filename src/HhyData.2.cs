using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace lanviNix {
    public struct HhyModel {
        public string code;
        public string index;
        public string myung;
        public string group;
        public string groupname;
        public string etc1;
        public string etc2;
        public string etc3;

        /// <summary>
        /// NZ gives null for a missing column, and null + "" is "". Every field therefore ends up a
        /// trimmed string and is never null, even when the select list leaves out some hy_ columns.
        /// </summary>
        public HhyModel(DataRow dRc) {
            object NZ(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            code = (NZ("hy_code") + "").Trim();
            index = (NZ("hy_index") + "").Trim();
            myung = (NZ("hy_myung") + "").Trim();
            group = (NZ("hy_group") + "").Trim();
            groupname = (NZ("hy_groupname") + "").Trim();
            etc1 = (NZ("hy_etc1") + "").Trim();
            etc2 = (NZ("hy_etc2") + "").Trim();
            etc3 = (NZ("hy_etc3") + "").Trim();
        }
    }

    public class HhyData {
        public HhyData() : base() {
        }
        /// <summary>
        /// Returns the first row from GetList. When nothing matches it returns default(HhyModel),
        /// whose string fields are all null, not empty.
        /// </summary>
        public static HhyModel GetModel(string fromQuery = "*", string whereQuery = null) {
            List<HhyModel> list = GetList(fromQuery, whereQuery);
            return (list.Count > 0)? list[0]: default(HhyModel);
        }
        public static List<HhyModel> GetList(string fromQuery = "*", string whereQuery = null) {
            List<HhyModel> list = new List<HhyModel>();
            // fromQuery is pasted in as the select list. "WHERE 1 = 1" lets whereQuery be appended
            // unchanged, so whereQuery must begin with "AND ..." or another clause that can follow
            // it.
            string strQuery = string.Format(@"
    SELECT {0} FROM hhy
WHERE 1 = 1 ", fromQuery);
            if (whereQuery != null)
                strQuery += whereQuery;
            DataTable dT = modCommon.My_SELECT(modCommon.myCon, strQuery, modCommon.WSREC.DBDir);
            if (dT.Rows.Count > 0) {
                foreach (DataRow dRc in dT.Rows)
                    list.Add(new HhyModel(dRc));
            }
            dT.Dispose();
            return list;
        }
    }
}
