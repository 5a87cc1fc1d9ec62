/*
 * Reads rows from a per-code log table, named emrflog plus mrfCode, and turns each one into an
 * EMRF_Model. GetModel calls GetList and keeps only the first row, or returns the default struct,
 * whose hasData is false, when nothing matches.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class EMRFLog_Data
    {
        public EMRFLog_Data()
        {
        }

        public static EMRF_Model GetModel(string mrfCode, string fromQuery = "*", string whereQuery = null)
        {
            var modelList = GetList(mrfCode, fromQuery, whereQuery);
            return modelList.Count > 0 ? modelList[0] : default;
        }

        public static List<EMRF_Model> GetList(string mrfCode, string fromQuery = "*", string whereQuery = null)
        {
            var tableName = $"emrflog{mrfCode}";
            var totalModel = new List<EMRF_Model>();

            string selectQuery;
            DataTable dt;

            // The WHERE 1 = 1 stub lets a caller's whereQuery start with AND and be appended as
            // is.
            selectQuery = $@"
    SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";

            if (whereQuery is not null)
                selectQuery += whereQuery;

            // This query uses the "emrlog" connection key, while the form-table queries in
            // EMRF_Data use "emr".
            dt = modCommon.My_SELECT(modCommon.myCon, selectQuery, "emrlog");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                    totalModel.Add(new EMRF_Model(dRc));
            }

            dt.Dispose();

            return totalModel;
        }
    }
}
