/*
 * Reads mrattrsitem rows into MrattrsitemModel values. GetList maps every returned row, and
 * GetModel keeps the first one or returns the default model when none match. Both methods take a
 * column list and an optional AND-prefixed condition, which is appended after WHERE 1 = 1.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class MrattrsitemData
    {
        public MrattrsitemData()
        {
        }

        public static MrattrsitemModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            var modelList = GetList(fromQuery, whereQuery);
            return modelList.Count > 0 ? modelList[0] : default;
        }

        public static List<MrattrsitemModel> GetList(string fromQuery = " * ", string whereQuery = null)
        {
            var toalModel = new List<MrattrsitemModel>();

            string selectQuery;
            DataTable dt;

            selectQuery = $@"
SELECT {fromQuery} FROM mrattrsitem
WHERE 1 = 1 ";

            if (whereQuery is not null)
                selectQuery += whereQuery;

            // The rows are read through the "emr" connection key.
            dt = modCommon.My_SELECT(modCommon.myCon, selectQuery, "emr");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                    toalModel.Add(new MrattrsitemModel(dRc));
            }

            dt.Dispose();
            return toalModel;
        }
    }
}
