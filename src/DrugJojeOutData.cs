/*
 * Reads rows of the drugjojeout table and converts each into a DrugJojeOutModel. GetModel is a
 * thin wrapper over GetList that keeps only the first row, so both share the same query building.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class DrugJojeOutData
    {
        /// <summary>
        /// 테이블 데이터 가져오기(1행)
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static DrugJojeOutModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            // An empty result yields a default struct, not null: its strings are null and its
            // numbers zero.
            List<DrugJojeOutModel> retList = GetList(fromQuery, whereQuery);
            if (retList.Count <= 0)
            {
                return new DrugJojeOutModel();
            }

            return retList[0];
        }

        /// <summary>
        /// 테이블 데이터 가져오기(DrugJojeOutModel List타입)
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<DrugJojeOutModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<DrugJojeOutModel> retList = new List<DrugJojeOutModel>();
            // "WHERE 1 = 1" lets whereQuery be appended verbatim, so it must start with a
            // connector, e.g. "AND djo_djlauto = 7".
            string Query = $@"
    SELECT {fromQuery} FROM drugjojeout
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
                    retList.Add(new DrugJojeOutModel(dRc));
                }
            }
            // The table is disposed only after every row has been copied into a model.
            dt.Dispose();
            return retList;
        }
    }
}
