/*
 * Queries a table named by the caller and turns each row into an SnModel. GetModel returns the
 * first result of GetList. Querying, row conversion and disposal follow the same steps as SkData.
 */
using System.Collections.Generic;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SnData
    {

        public SnData()
        {

        }

        /// <summary>
        /// 상병번호 모델 조회
        /// </summary>
        /// <param name="snTbl"></param>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SnModel GetModel(string snTbl, string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(snTbl, fromQuery, whereQuery);
            if(list.Count > 0)
            {
                return list[0];
            }
            else
            {
                // With no rows the default value of SnModel is returned instead of an exception,
                // so callers must check it before use.
                return default;
            }
        }

        /// <summary>
        /// 상병번호 모델 리스트 조회
        /// </summary>
        /// <param name="snTbl"></param>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SnModel> GetList(string snTbl, string fromQuery = "*", string whereQuery = null)
        {
            var list = new List<SnModel>();

            // "WHERE 1 = 1 " lets a whereQuery beginning with AND be appended directly. Without a
            // whereQuery every row of the table is returned.
            string sql = $@"
    SELECT {fromQuery} FROM {snTbl}
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                sql += whereQuery;
            }

            var dt = My_SELECT(myCon, sql, WSREC.DBDir);

            if(dt.Rows.Count > 0)
            {
                foreach(DataRow dr in dt.Rows)
                {
                    list.Add(new SnModel(dr));
                }
            }

            // Each row has been turned into an SnModel before the table is released.
            dt.Dispose();

            return list;
        }

    }

}
