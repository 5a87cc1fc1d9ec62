/*
 * Reads rows from a caller-named table and converts each into an EMRCertModel. GetModel calls
 * GetList and keeps only the first row, so both build the same query.
 */
using lanviNix;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class EMRCertData
    {
        /// <summary>
        /// 테이블 데이터 가져오기(1행)
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static EMRCertModel GetModel(string ecTbl, string fromQuery = "*", string whereQuery = null)
        {
            // With no matching row a default EMRCertModel is returned instead of null.
            List<EMRCertModel> retList = GetList(ecTbl, fromQuery, whereQuery);
            if (retList.Count <= 0)
            {
                return new EMRCertModel();
            }

            return retList[0];
        }

        /// <summary>
        /// 테이블 데이터 가져오기(EMRCertModel List타입)
        /// </summary>
        /// <param name="ecTbl"></param>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<EMRCertModel> GetList(string ecTbl, string fromQuery = "*", string whereQuery = null)
        {
            List<EMRCertModel> retList = new List<EMRCertModel>();
            // ecTbl and fromQuery are inserted into the SQL text as given, so ecTbl selects which
            // table is read; whereQuery follows "WHERE 1 = 1" verbatim and must start with a
            // connector such as "AND".
            string Query = $@"
    SELECT {fromQuery} FROM {ecTbl}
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
                    retList.Add(new EMRCertModel(dRc));
                }
            }
            dt.Dispose();
            return retList;
        }
    }
}
