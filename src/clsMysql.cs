/*
 * Static MySQL helpers that run on the shared modCommon.myCon: one checks information_schema for a
 * column, and one reads the last generated auto-increment id.
 */
namespace lanviNix
{
    using lanviNix.My;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using MySql.Data.MySqlClient;
    using System.Runtime.CompilerServices;

    public class clsMysql
    {
        public static bool ColumnExists(string DBName, string TblName, string ColumnName)
        {
            return ColumnTypeExists(DBName, TblName, ColumnName, "");
        }

        /// <summary>
        /// The query returns the row 1 only when the schema, table and column names match and, if
        /// ColumnType is non-empty, the exact COLUMN_TYPE text such as varchar(20) also matches.
        /// </summary>
        public static bool ColumnTypeExists(string DBName, string TblName, string ColumnName, string ColumnType)
        {
            string strQuery = string.Format(@"SELECT 1 FROM information_schema.COLUMNS
                WHERE TABLE_SCHEMA = '{0}' 
                AND TABLE_NAME = '{1}' 
                AND COLUMN_NAME = '{2}'", modCommon.SqlStr(DBName, 0), modCommon.SqlStr(TblName, 0), modCommon.SqlStr(ColumnName, 0));
            if (Operators.CompareString(ColumnType, "", false) != 0)
            {
                strQuery = strQuery + string.Format(" AND COLUMN_TYPE = '{0}' ", modCommon.SqlStr(ColumnType, 0));
            }
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, strQuery, modCommon.WSREC.DBDir, "cs2002");
        }

        /// <summary>
        /// LAST_INSERT_ID is tracked per MySQL connection, so this has to follow the insert on the
        /// same myCon connection.
        /// </summary>
        public static int getInsertID()
        {
            return modCommon.DpQueryFirst<int>(modCommon.myCon, " SELECT LAST_INSERT_ID()", null, "mysql");
        }
    }
}
