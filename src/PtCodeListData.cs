/*
 * Reads rows from the ptcodelist table and turns each into a PtCodeListModel struct. GetList
 * builds the SELECT from a caller-given column list and an optional raw condition, runs it through
 * modCommon.My_SELECT and copies every row into a struct. GetModel calls GetList and keeps only
 * the first result.
 */
namespace lanviNix
{
    public class PtCodeListData
    {
        /// <summary>
        /// With no rows this returns a default struct whose strings are null and ints are 0. Loaded
        /// rows differ: their strings are never null.
        /// </summary>
        public static PtCodeListModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            if (list.Count <= 0) return new PtCodeListModel();

            return list[0];
        }

        public static System.Collections.Generic.List<PtCodeListModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            System.Collections.Generic.List<PtCodeListModel> ptCodeList = new System.Collections.Generic.List<PtCodeListModel>();
            string sql = $@"
    SELECT {fromQuery} FROM ptcodelist
WHERE 1 = 1 ";
            // The fixed "WHERE 1 = 1" lets whereQuery be appended verbatim, so it must start with
            // a connective, e.g. " AND pcl_code = 'A1'".
            if (whereQuery != null)
            {
                sql += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    ptCodeList.Add(new PtCodeListModel(dr));
                }
            }

            dt.Dispose();

            return ptCodeList;
        }
    }

    public struct PtCodeListModel
    {
        public string code;
        public string @base;
        public string baseetc;
        public string name;
        public int term;
        public int pspertime;
        public int psperterm;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;

        public PtCodeListModel(System.Data.DataRow dRc)
        {
            // Returns null for columns not in the result. A narrow fromQuery such as "pcl_code"
            // still builds a struct, with the other strings empty and the ints converted from null
            // to 0.
            System.Func<string, object> getData = colNm => {
                if (!dRc.Table.Columns.Contains(colNm))
                {
                    return null;
                }

                return dRc[colNm];
            };

            // Appending "" turns null into "" before Trim, so " A1 " becomes "A1".
            code = (getData("pcl_code") + "").Trim();
            @base = (getData("pcl_base") + "").Trim();
            baseetc = (getData("pcl_baseetc") + "").Trim();
            name = (getData("pcl_name") + "").Trim();
            term = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(getData("pcl_term"));
            pspertime = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(getData("pcl_pspertime"));
            psperterm = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(getData("pcl_psperterm"));
            username = (getData("pcl_username") + "").Trim();
            etc1 = (getData("pcl_etc1") + "").Trim();
            etc2 = (getData("pcl_etc2") + "").Trim();
            etc3 = (getData("pcl_etc3") + "").Trim();
        }
    }
}
