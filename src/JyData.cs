/*
 * Loads rows from a caller-named MySQL database and table into jyRecord objects. GetList runs one
 * SELECT of the chosen columns with an optional extra condition and wraps each row, and GetModel
 * returns the first result or a new empty jyRecord.
 */
using System.Collections.Generic;
using System.Data;
using cspCalculateStructure;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class JyData
    {
        public static cspCalculateStructure.clsCalculateStructure.jyRecord GetModel(string database, string tableName, string fromQuery = "*", string whereQuery = null)
        {
            List<cspCalculateStructure.clsCalculateStructure.jyRecord> jyREC = GetList(database, tableName, fromQuery, whereQuery);
            if (jyREC.Count > 0)
            {
                return jyREC[0];
            }
            else
            {
                return new cspCalculateStructure.clsCalculateStructure.jyRecord();
            }
        }

        public static List<cspCalculateStructure.clsCalculateStructure.jyRecord> GetList(string database, string tableName, string fromQuery = "*", string whereQuery = null)
        {
            List<cspCalculateStructure.clsCalculateStructure.jyRecord> jyREC = new List<cspCalculateStructure.clsCalculateStructure.jyRecord>();

            string query = $@"
    SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";

            // whereQuery is appended right after "WHERE 1 = 1 ", so it must begin with a connector
            // such as "AND jy_chart = '1'".
            if (whereQuery != null)
            {
                query += whereQuery;
            }

            var dTbl = modCommon.My_SELECT(modCommon.myCon, query, database);

            if (dTbl.Rows.Count > 0)
            {
                foreach (DataRow row in dTbl.Rows)
                {
                    jyREC.Add(new cspCalculateStructure.clsCalculateStructure.jyRecord(row));
                }
            }
            ;
            // Every row has already been wrapped into a jyRecord before the table is disposed.
            dTbl.Dispose();

            return jyREC;
        }
    }
}
