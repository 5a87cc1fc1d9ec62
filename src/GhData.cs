/*
 * Runs a SELECT on the gh table and turns each returned row into a GhModel; GetModel is GetList
 * cut to its first row.
 */
using System.Collections.Generic;
using System.Data;
using FarPoint.Win;

using MySql.Data.MySqlClient;
using Dapper;
using AutoMapper;

namespace lanviNix
{
    public class GhData
    {
        public GhData()
        {
        }

        public static GhModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var _rtn = GetList(fromQuery, whereQuery);
            // With no rows this returns default(GhModel), whose fields are all null.
            return _rtn.Count > 0 ? _rtn[0] : default;
        }

        public static List<GhModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<GhModel> items = new List<GhModel>();

            // whereQuery is appended verbatim after WHERE 1 = 1, so it must start with a connector
            // such as AND; fromQuery becomes the column list.
            string SQL = $@"
    SELECT {fromQuery} FROM gh
WHERE 1 = 1 ";

            if (whereQuery != null)
                SQL += whereQuery;

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                    items.Add(new GhModel(dr));
            }

            dt.Dispose();
            return items;
        }
    }
}
