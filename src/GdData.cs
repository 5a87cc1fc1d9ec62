/*
 * Runs queries against a table named by the caller, mapping SELECT results to GdModel values and
 * issuing UPDATE statements built from caller-supplied SET and WHERE text.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public class GdData
    {
        public static GdModel GetModel(string tableName, string fromQuery = "*", string whereQuery = null)
        {
            var models = GetList(tableName, fromQuery, whereQuery);
            if (models.Count <= 0)
            {
                return new GdModel();
            }

            return models[0];
        }

        public static List<GdModel> GetList(string tableName, string fromQuery = "*", string whereQuery = null)
        {
            var lists = new List<GdModel>();
            // tableName and fromQuery go into the SQL text unchanged; the WHERE 1 = 1 prefix
            // expects whereQuery to start with AND.
            string query = $@"
    SELECT {fromQuery} FROM {tableName}
WHERE 1 = 1 ";
            if (Operators.CompareString(whereQuery, null, false) != 0)
            {
                query += whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
                foreach (var dr in dt.Rows.Cast<System.Data.DataRow>())
                {
                    lists.Add(new GdModel(dr));
                }

            dt.Dispose();

            return lists;
        }
        public static void Update(string gdTbl, string setQuery, string whereQuery)
        {
            // setQuery goes verbatim after SET and whereQuery after WHERE 1=1, so an empty
            // whereQuery updates every row of gdTbl.
            var query = $@"
UPDATE {gdTbl} SET 
{setQuery}
WHERE 1=1 
{whereQuery}";
            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }
    }
}
