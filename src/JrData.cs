/*
 * Reads and updates rows of a table whose name and database the caller passes in, mapping read
 * rows to clsCalculateStructure.jrRecord. GetModel takes the first row of GetList. Update builds
 * its WHERE clause through Make_WhereQuery from optional equality filters plus free condition
 * text.
 */
using cspCalculateStructure;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class JrData
    {
        /// <summary>
        /// Returns the first row, or the default jrRecord when the query returns no rows.
        /// </summary>
        public static clsCalculateStructure.jrRecord GetModel(string database, string tableName, string fromQuery = "*", string whereQuery = null) 
        {
            List<clsCalculateStructure.jrRecord> rslt = GetList(database, tableName, fromQuery, whereQuery);
            if (rslt.Count > 0) return rslt[0];
            return default(clsCalculateStructure.jrRecord);
        }

        public static List<clsCalculateStructure.jrRecord> GetList(string database, string tableName, string fromQuery = "*", string whereQuery = null)
        {
            List<clsCalculateStructure.jrRecord> rtnList = new List<clsCalculateStructure.jrRecord>();
            string selQry = $@"
SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";
            if (whereQuery != null) selQry += whereQuery;

            // Queries the database passed by the caller rather than a fixed one.
            DataTable dt = modCommon.My_SELECT(modCommon.myCon, selQry, database);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    rtnList.Add(new clsCalculateStructure.jrRecord(dRc));
                }
            }
            dt.Dispose();
            return rtnList;
        }

        /// <summary>
        /// Returns false without touching the database when setQuery is empty; otherwise runs the
        /// UPDATE and returns true. When every filter is empty and whereQuery is null, the
        /// condition is just 1=1, which matches every row of jrTbl.
        /// </summary>
        public static bool Update(string DBName , string jrTbl, string saup = null, string ymd = null, string chart = null, string yuhyung = null, string jinchal = null, string setQuery = null, string whereQuery = null)
        {
            if (string.IsNullOrEmpty(setQuery)) return false;
            string wQry = Make_WhereQuery(saup, chart, ymd, yuhyung, jinchal, whereQuery);
            string updQry = string.Format(@" 
UPDATE {0} SET 
  {1} 
WHERE 1=1 ", jrTbl, setQuery) + wQry;

            modCommon.My_EXECUTE(modCommon.myCon, updQry, DBName);
            return true;
        }

        /// <summary>
        /// Each non-empty filter adds an AND equality with single quotes doubled, so saup "A" with
        /// the rest empty gives only jr_saup = 'A'. whereQuery is appended last and unchanged, so
        /// it can add further conditions.
        /// </summary>
        static string Make_WhereQuery(string saup, string chart, string ymd, string yuhyung, string jinchal, string whereQuery)
        {

            string wQry = "";
            if (!string.IsNullOrEmpty(saup)) wQry += $@"
AND jr_saup = '{saup.Replace("'", "''")}' ";
            if (!string.IsNullOrEmpty(chart)) wQry += $@"
AND jr_chart = '{chart.Replace("'", "''")}' ";
            if (!string.IsNullOrEmpty(ymd)) wQry += $@"
AND jr_ymd = '{ymd.Replace("'", "''")}' ";
            if (!string.IsNullOrEmpty(yuhyung)) wQry += $@"
AND jr_yuhyung = '{yuhyung.Replace("'", "''")}' ";
            if (!string.IsNullOrEmpty(jinchal)) wQry += $@"
AND jr_jinchal = '{jinchal.Replace("'", "''")}' ";
            if (whereQuery != null) wQry += whereQuery;
            return wQry;
        }
    }
}
