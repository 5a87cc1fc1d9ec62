/*
 * Lists the names of stored functions, procedures and triggers for a given database over the
 * shared connection. Functions and procedures come from the mysql.proc table, filtered by db and
 * by the routine type. Triggers come from SHOW TRIGGERS, run after switching to the target
 * database.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dapper;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class MySqlRepository
    {
        /// <summary>
        /// Leaves the shared connection switched to the mysql database. type is compared literally,
        /// as with "FUNCTION" or "PROCEDURE", and no match gives an empty list.
        /// </summary>
        private List<string> GetProcNamesByType(string db, string type)
        {
            List<string> returnValue = new();
            var query = "SELECT name FROM mysql.proc WHERE db = @db AND `type` = @type";
            modCommon.myCon.ChangeDatabase("mysql");
            using var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddWithValue("@db", db ?? "");
            cmd.Parameters.AddWithValue("@type", type ?? "");
            using (var dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    returnValue.Add(Conversions.ToString(dr["name"]));
                }
            }

            return returnValue;
        }

        public List<string> GetTriggerNames(string db)
        {
            List<string> returnValue = new();
            var query = "SHOW TRIGGERS";
            // SHOW TRIGGERS lists the triggers of the current database, so db is passed to
            // MyReader as the database to use; each name is read from the Trigger column.
            using (var dr = modCommon.MyReader(modCommon.myCon, query, db))
            {
                while (dr.Read())
                {
                    returnValue.Add(Conversions.ToString(dr["Trigger"]));
                }
            }

            return returnValue;
        }

        public List<string> GetFunctionNames(string db)
        {
            return GetProcNamesByType(db, "FUNCTION");
        }

        public List<string> GetProcedureNames(string db)
        {
            return GetProcNamesByType(db, "PROCEDURE");
        }
    }
}
