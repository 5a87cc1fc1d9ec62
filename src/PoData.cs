/*
 * Queries the po table through modCommon.My_SELECT and wraps each row in a PoModel. GetModel
 * returns the first row of GetList.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class PoData
    {
        public PoData()
        {

        }

        public static PoModel GetModel(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            List<PoModel> dataList = GetList(fromQuery, whereQuery);

            if (dataList.Count > 0)
            {
                return dataList[0];
            }
            // The default struct has hasData false, while every model built from a row has it
            // true, so callers can tell no match from a match.
            return new PoModel();
        }


        public static List<PoModel> GetList(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            List<PoModel> ret = new List<PoModel>();

            // whereQuery is appended after WHERE 1 = 1 as given, so it should open with AND.
            string sql = $@"
    SELECT {fromQuery} FROM po
WHERE 1 = 1 ";


            if (!(whereQuery is null))
            {
                sql += whereQuery;
            }

            DataTable dataTable = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    ret.Add(new PoModel(dataRow));
                }
            }

            dataTable.Dispose();

            return ret;
        }
    }
}
