/*
 * Reads the skmid table: GetList runs a SELECT built from a column list and a condition tail and
 * passes each returned row to the SkMidModel constructor, and GetModel returns the first result or
 * a default SkMidModel when none match.
 */
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Data;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SkMidData
    {
        public SkMidData()
        {

        }

        /// <summary>
        /// 수가중분류 정보를 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static SkMidModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var list = GetList(fromQuery, whereQuery);
            return list.Count > 0 ? list[0] : new SkMidModel();
        }

        /// <summary>
        /// 수가중분류 정보를 List로 조회해 옵니다.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<SkMidModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var retValue = new List<SkMidModel>();
            // whereQuery is appended after "WHERE 1 = 1 " and must begin with AND. The DataTable
            // is disposed once every row has been converted.
            var strSql = string.Format(@"
    SELECT {0} FROM skmid
WHERE 1 = 1 ", fromQuery);

            if (whereQuery != null)
                strSql += whereQuery;

            var dt = My_SELECT(myCon, strSql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    retValue.Add(new SkMidModel(dr));
                }
            }
            dt.Dispose();
            return retValue;
        }
    }
}
