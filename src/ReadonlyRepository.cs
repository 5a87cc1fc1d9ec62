/*
 * Tracks tables through the readonlylog table in cs2002 and changes table storage engines. Exists
 * and ExistsWithinLastHours check whether a log entry exists for a database and table, the latter
 * only counting recent entries. Replace records or refreshes an entry with the current timestamp.
 * DatabasesByAlterTable runs an ALTER TABLE whose engine clause ConvertEngineString picks from
 * WSREC.DBEtc.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using Dapper;
namespace lanviNix {
    public class ReadonlyRepository {
        public ReadonlyRepository() {
        }
        public static bool Exists(string dbName, string tableName) {
            var query = $" \r\nSELECT 1 FROM readonlylog \r\nWHERE db_name = @dbName \r\nAND table_name = @tableName ";
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, query, new { dbName, tableName }, "cs2002");
        }

        /// <summary>
        /// The default hour "6" counts an entry only if its updated_at falls within the last six
        /// hours by the server clock.
        /// </summary>
        public static bool ExistsWithinLastHours(string dbName, string tableName, string hour = "6") {
            var query = $@"
SELECT 1 FROM readonlylog 
WHERE db_name = @dbName 
AND table_name = @tableName
AND updated_at >= NOW() - INTERVAL @hour HOUR";
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, query, new { dbName, tableName, hour }, "cs2002");
        }

        /// <summary>
        /// REPLACE overwrites a row that collides on a unique key, so an existing entry gets a
        /// fresh updated_at.
        /// </summary>
        public static void Replace(string dbName, string tableName) {
            var query =
                $" \r\nREPLACE INTO readonlylog\r\n(db_name, table_name, updated_at)\r\nVALUES(@dbName, @tableName, CURRENT_TIMESTAMP) ";
            modCommon.DpExecute(modCommon.myCon, query, new { dbName, tableName }, "cs2002");
        }

        /// <summary>
        /// If several databases hold a table with this name, the schema returned is the one from
        /// whichever row comes first.
        /// </summary>
        public static string GetTableschema(string tableName) {
            string               query = $"SELECT table_schema FROM information_schema.tables WHERE TABLE_NAME = @tableName ";
            return modCommon.DpQueryFirst<string>(modCommon.myCon, query, new { tableName }, "cs2002");
        }

        /// <summary>
        /// 지정한 데이터 베이스의 테이블에 alter명령을 날립니다 (innodb 변환 시 사용)
        /// </summary>
        public static void DatabasesByAlterTable(string dbName, string tableName) {
            try {
                MyConnection.CreateConnection(ConnectionType.HospServer);
                var conAcc = DapperAccessor.Create(ConnectionType.HospServer, dbName);

                var query = $"ALTER TABLE {tableName} {ConvertEngineString()}";
                conAcc.DpExecute(query);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// A DBEtc of "4" selects InnoDB with compressed rows; any other value, including empty,
        /// selects Aria with page rows and Transactional=0.
        /// </summary>
        private static string ConvertEngineString() {
            string returnValue;
            if (Operators.CompareString(modCommon.WSREC.DBEtc, "4", false) == 0) {
                returnValue = " ENGINE=InnoDB, ROW_FORMAT=COMPRESSED, TRANSACTIONAL=1 ";
            } else {
                returnValue = " ENGINE=Aria, Row_Format=Page, Transactional=0 ";
            }

            return returnValue;
        }
    }
}
