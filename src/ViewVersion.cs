/*
 * Holds one row of the view_version table, and reads, writes and deletes those rows on the DBDir
 * database through the shared connection. ViewManager loads all rows once, then saves or deletes
 * single rows as it handles each view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class ViewVersion
    {
        public string Schema { get; set; }
        public string Name { get; set; }
        public int Version { get; set; }
        public string SubVersion { get; set; }
        public string State { get; set; }

        public ViewVersion()
        {

        }

        public ViewVersion(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
    }

    public class ViewVersionRepository
    {
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        internal static void Save(ViewVersion vv)
        {
            // REPLACE removes any existing row that clashes on a unique key before inserting, so
            // saving the same key twice leaves one row. A null text value is interpolated as an
            // empty string inside the quotes.
            string sql = $@"
REPLACE view_version SET
  vv_schema = '{EscapeSql(vv.Schema)}'
, vv_name = '{EscapeSql(vv.Name)}'
, vv_version = {vv.Version}
, vv_subversion = '{EscapeSql(vv.SubVersion)}'
, vv_state = '{EscapeSql(vv.State)}'";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }

        public static List<ViewVersion> GetAll()
        {
            string sql = $@"
SELECT * FROM view_version ";
            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                List<ViewVersion> vvs = new List<ViewVersion>();
                while (dr.Read())
                {
                    vvs.Add(new ViewVersion(dr));
                }

                return vvs;
            }
        }

        internal static void Delete(ViewVersion currentVersion)
        {
            // Removes the row by schema and name only; version, subversion and state are ignored.
            string sql = $@"
DELETE FROM view_version 
WHERE vv_schema = '{EscapeSql(currentVersion.Schema)}'
AND vv_name = '{EscapeSql(currentVersion.Name)}' ";
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
    }
}
