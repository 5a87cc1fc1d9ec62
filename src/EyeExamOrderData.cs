/*
 * Loads eyeexamorder rows as EyeExamOrderModel values with the same SELECT-and-map steps as the
 * other exam data classes, and lists the distinct order codes.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class EyeExamOrderData
    {
        /// <summary>
        /// Primary Key인 Auto값으로 Data를 갖고오고 싶을때 사용한다.
        /// </summary>
        public static EyeExamOrderModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<EyeExamOrderModel> getList = EyeExamOrderData.GetList(fromQuery, whereQuery);
            // No match returns default, where every number is 0 and every string is null.
            return getList.Count > 0 ? getList.First() : default;
        }

        public static List<EyeExamOrderModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var rGetValue = new List<EyeExamOrderModel>();

            var SQL = $@"
SELECT {fromQuery} FROM eyeexamorder
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                SQL += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    rGetValue.Add(new EyeExamOrderModel(dRc));
                }
            }

            dt.Dispose();
            return rGetValue;
        }

        public static List<string> GetCodeList()
        {
            // Runs SELECT eeo_code FROM eyeexamorder WHERE 1 = 1 GROUP BY eeo_code, which returns
            // one row per distinct code. Only eeo_code is fetched, so the other fields of these
            // models stay 0 or empty.
            var getList = GetList("eeo_code", "GROUP BY eeo_code");

            return getList.Select(x => x.code).ToList();
        }
    }
}
