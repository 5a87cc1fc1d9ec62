/*
 * Runs a SELECT against the odr table through modCommon.My_SELECT and turns each returned row into
 * an OdrModel. GetList builds the query and copies the rows, and GetModel calls it and keeps only
 * the first result.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// 오더 데이터
    /// </summary>
    public class OdrData
    {
        public OdrData()
        {
        }

        public static OdrModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var lists = GetList(fromQuery, whereQuery);
            // An empty result yields a default OdrModel whose strings are null, not the "" that a
            // constructed model holds.
            return lists.Count > 0 ? lists[0] : new OdrModel();
        }

        public static List<OdrModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var lists = new List<OdrModel>();
            var query = $"\r\n    SELECT {fromQuery} FROM odr\r\nWHERE 1 = 1 ";

            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var result = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);

            if (result.Rows.Count > 0)
            {
                foreach (DataRow row in result.Rows)
                {
                    lists.Add(new OdrModel(row));
                }
            }

            result.Dispose();
            return lists;
        }
    }
}
