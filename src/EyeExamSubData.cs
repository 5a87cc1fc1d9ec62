/*
 * Loads eyeexamsub rows as EyeExamSubModel values. GetList appends whereQuery after WHERE 1 = 1,
 * runs the query on the shared modCommon connection, copies each row into a struct and then
 * disposes the table. GetModel keeps the first result.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class EyeExamSubData
    {
        /// <summary>
        /// Primary Key인 Auto값으로 Data를 갖고오고 싶을때 사용한다.
        /// </summary>
        public static EyeExamSubModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<EyeExamSubModel> getList = EyeExamSubData.GetList(fromQuery, whereQuery);
            // With no rows the result is default, so auto and eeauto are 0 and every string is
            // null.
            return getList.Count > 0 ? getList.First() : default;
        }

        public static List<EyeExamSubModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            var rGetValue = new List<EyeExamSubModel>();

            var SQL = $@"
    SELECT {fromQuery} FROM eyeexamsub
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
                    rGetValue.Add(new EyeExamSubModel(dRc));
                }
            }

            dt.Dispose();
            return rGetValue;
        }

    }
}
