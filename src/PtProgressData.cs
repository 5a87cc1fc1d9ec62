/*
 * Reads rows from the ptprogress table the same way as the code list reader: GetList appends an
 * optional raw condition after "WHERE 1 = 1", runs it through modCommon.My_SELECT and wraps each
 * row in a PtProgressModel. GetModel returns the first one.
 */
using System;

namespace lanviNix
{
    public class PtProgressData
    {
        public static PtProgressModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            // With no rows the caller gets new PtProgressModel() instead of null, so emptiness
            // must be judged by its contents.
            if (list.Count <= 0) return new PtProgressModel();

            return list[0];
        }

        public static System.Collections.Generic.List<PtProgressModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            System.Collections.Generic.List<PtProgressModel> ptProgressList = new System.Collections.Generic.List<PtProgressModel>();
            string sql = $@"
    SELECT {fromQuery} FROM ptprogress
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                sql += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    ptProgressList.Add(new PtProgressModel(dr));
                }
            }

            dt.Dispose();

            return ptProgressList;
        }
    }
}
