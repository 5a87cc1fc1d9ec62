/*
 * Lists table and view names from MySQL's information_schema through the shared connection,
 * running every query against the "mysql" database. The public lookup returns the view names of
 * one schema. The private lookup returns fixed-width, prefix-named tables, and three internal
 * wrappers call it, each with its own prefix.
 */
using System.Collections.Generic;
using ConvenientLib.Common.Utils;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class InformationSchemaRepository
    {
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static List<string> GetTables(string database)
        {
            string sql = $@"
SELECT table_name
FROM information_schema.views
WHERE table_schema = '{EscapeSql(database)}';";

            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, "mysql"))
            {
                List<string> tables = new List<string>();
                while (dr.Read())
                {
                    tables.Add(dr["table_name"].To<string>());
                }

                return tables;
            }
        }

        /// <summary>
        /// Matches names that start with the prefix and are exactly 8 characters long, sorted by
        /// name. When the B2n flag is set, characters 3 to 8 are read as yyyyMM and compared as
        /// text with the month three months back. For example, "js202403" gives "202403", which is
        /// kept if it is at or after that cutoff.
        /// </summary>
        private static List<string> GetTables(string dbName, string likeTableName)
        {
            string prev3MonthsTablesWhere = modCommon.BaseListR.B2n.CreatePrev3MonthsVw ?
                    "AND MID(TABLE_NAME, 3, 6) >= DATE_FORMAT(DATE_SUB(NOW(), INTERVAL 3 MONTH), '%Y%m')" : "";

            string sql = $@"
SELECT TABLE_NAME FROM information_schema.TABLES 
WHERE TABLE_SCHEMA = '{EscapeSql(dbName)}'
AND TABLE_NAME LIKE '{EscapeSql(likeTableName)}%'
AND LENGTH(TABLE_NAME) = 8
{prev3MonthsTablesWhere}
ORDER BY TABLE_NAME ";
            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, "mysql"))
            {
                List<string> tables = new List<string>();
                while (dr.Read())
                {
                    tables.Add(dr["TABLE_NAME"].To<string>());
                }

                return tables;
            }
        }

        internal static List<string> GetJsTables(string dbName)
        {
            return GetTables(dbName, "js20");
        }

        internal static List<string> GetJyTables(string dbName)
        {
            return GetTables(dbName, "jy20");
        }

        internal static List<string> GetLaTables()
        {
            return GetTables(modCommon.WSREC.DBDir, "la20");
        }
    }
}
