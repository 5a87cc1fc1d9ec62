/*
 * Runs SELECTs on the patientstate table through modCommon.My_SELECT and maps each row into a
 * PatientstateModel. GetModel just takes the first row that GetList returns.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class PatientStateData
    {
        public static PatientstateModel GetModel(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            List<PatientstateModel> dataList = GetList(fromQuery, whereQuery);

            if (dataList.Count > 0)
            {
                return dataList[0];
            }
            // No match yields a default struct whose four strings are null.
            return new PatientstateModel();
        }

        public static List<PatientstateModel> GetList(
            string fromQuery = "*", 
            string whereQuery = null)
        {
            List<PatientstateModel> ret = new List<PatientstateModel>();

            // whereQuery is appended after WHERE 1 = 1 unchanged, so it must begin with AND or a
            // similar continuation.
            string sql = $@"
    SELECT {fromQuery} FROM patientstate
WHERE 1 = 1 ";

            if (!(whereQuery is null))
            {
                sql += whereQuery;
            }

            var dataTable = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    ret.Add(new PatientstateModel(dataRow));
                }
            }
            // The table is disposed only after every row has been copied into a model.
            dataTable.Dispose();

            return ret;
        }
    }
}
