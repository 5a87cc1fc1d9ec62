/*
 * Reads rows of the drugjojelist table into models, re-querying the database on each call. GetList
 * builds a SELECT from a caller-chosen column list and an optional WHERE fragment, and GetModel
 * takes the first element of that list.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class DrugJojeListData
    {
        public DrugJojeListData()
        {
        }

        public static DrugJojeListModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<DrugJojeListModel> lists = DrugJojeListData.GetList(fromQuery, whereQuery);
            if (lists.Count > 0)
            {
                return lists[0];
            }

            // A default struct signals that nothing matched; how its fields look is decided by the
            // model type.
            return new DrugJojeListModel()
            {
            };
        }

        public static List<DrugJojeListModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<DrugJojeListModel> result = new List<DrugJojeListModel>();

            // "WHERE 1 = 1" means a caller fragment is appended as is and must begin with a
            // connector such as "AND".
            string query = $@"
    SELECT {fromQuery} FROM drugjojelist
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    result.Add(new DrugJojeListModel(dr));
                }
            }
            dt.Dispose();
            return result;
        }
    }
}
