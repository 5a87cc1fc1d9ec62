/*
 * Reads rows of the hhy table through modCommon.My_SELECT into HhyModel structs, using the same
 * GetList and GetModel pattern as the other data classes. Every model field is a trimmed string,
 * and a column missing from the result becomes "".
 */
using lanviNix;
using System.Collections.Generic;
using System.Data;
using System;
using System.Linq;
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
        /// All eight fields are assigned here, so no this() call is needed.
        /// </summary>
        public HhyModel(DataRow dRc) {
            // NZ yields null for a column that is not present. Adding "" to null or to DBNull
            // gives "", so " 01 " becomes "01" and an absent column becomes "".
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

        public static HhyModel GetModel(string fromQuery = "*", string whereQuery = null) {
            var models = GetList(fromQuery, whereQuery);
            // When nothing matches, the result is the default struct, whose string fields are
            // null.
            return models.Count > 0 ? models[0] : default;
        }

        public static List<HhyModel> GetList(string fromQuery = "*", string whereQuery = null) {
            var models = new List<HhyModel>();
            var sql = $@"
    SELECT {fromQuery} FROM hhy
WHERE 1 = 1 ";
            // Only a null whereQuery skips the append, since CompareOrdinal ranks "" above null.
            // An empty fragment is appended but leaves the query unchanged.
            if (string.CompareOrdinal(whereQuery, null) != 0)
                sql += whereQuery;

            using (var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir)) {
                if (dt.Rows.Count > 0) {
                    foreach (DataRow rw in dt.Rows)
                        models.Add(new HhyModel(rw));
                }
            }
            return models;
        }
    }
}
