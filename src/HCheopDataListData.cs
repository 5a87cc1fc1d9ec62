/*
 * Runs a SELECT on hcheopdatalist built from caller text, using modCommon's shared connection, and
 * maps each row to an HCheopDataListModel; GetModel builds on GetList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// hcheopdatalist 데이터 조회
    /// </summary>
    public class HCheopDataListData
    {
        #region [조회 - 모델]

        public static HCheopDataListModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<HCheopDataListModel> list = GetList(fromQuery, whereQuery);
            // All matching rows are read before the first one is taken; if there are none, the
            // type's default value is returned.
            if (list.Count <= 0)
            {
                return default(HCheopDataListModel);
            }
            return list[0];
        }

        #endregion

        #region [조회 - 리스트]

        public static List<HCheopDataListModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<HCheopDataListModel> list = new List<HCheopDataListModel>();
            // WHERE 1 = 1 lets whereQuery be appended as is, so it should start with a connector,
            // e.g. " AND x = 1".
            string text = $"\r\nSELECT {fromQuery} FROM hcheopdatalist\r\nWHERE 1 = 1 ";

            // VB comparison treats null and "" as equal, so both run the query without a filter.
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                text += whereQuery;
            }

            using (IDataReader dr = modCommon.MyReader(modCommon.myCon, text, modCommon.WSREC.DBDir))
            {
                while (dr.Read())
                {
                    list.Add(new HCheopDataListModel(dr));
                }
            }

            return list;
        }

        #endregion
    }
}
