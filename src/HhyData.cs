using lanviNix;
using System.Collections.Generic;
using System.Data;

namespace lanviNix {
    /// <summary>
    /// Reads hhy rows into HhyModel using the same query pattern as HCheopDataData.
    /// </summary>
    public class HhyData {

        /// <summary>
        /// No match returns default(HhyModel).
        /// </summary>
        public static HhyModel GetModel(string fromQuery = "*", string whereQuery = null) {
            var models = GetList(fromQuery, whereQuery);
            return models.Count > 0 ? models[0] : default;
        }

        public static List<HhyModel> GetList(string fromQuery = "*", string whereQuery = null) {
            var models = new List<HhyModel>();
            var sql = $@"
    SELECT {fromQuery} FROM hhy
WHERE 1 = 1 ";
            // A null whereQuery adds no condition; anything else is appended after "WHERE 1 = 1",
            // so it should begin with AND.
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
