/*
 * Reads rows of the employee table and converts each into an EmployeeModel; GetModel wraps GetList
 * and keeps the first row.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class EmployeeData
    {
        /// <summary>
        /// 테이블 데이터 가져오기(1행)
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static EmployeeModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<EmployeeModel> retList = GetList(fromQuery, whereQuery);
            if (retList.Count <= 0)
            {
                // An empty result gives a default struct whose strings and sign are null, not the
                // empty strings a constructed model has.
                return new EmployeeModel();
            }

            return retList[0];
        }

        /// <summary>
        /// 테이블 데이터 가져오기(EmployeeModel List타입)
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<EmployeeModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<EmployeeModel> retList = new List<EmployeeModel>();
            // whereQuery is appended after "WHERE 1 = 1" without a separator, so it must start
            // with a connector, e.g. "AND emp_code = 'A1'"; a fromQuery that omits emp_ columns
            // leaves those fields empty.
            string Query = $@"
    SELECT {fromQuery} FROM employee
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                Query += whereQuery;
            }
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, Query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    retList.Add(new EmployeeModel(dRc));
                }
            }
            dt.Dispose();
            return retList;
        }
    }
}
