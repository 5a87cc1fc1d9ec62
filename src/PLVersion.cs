/*
 * Reads and writes rows of the plversion table. GetLookupOfKey loads every row into PLVersion
 * objects and groups them by Key. SaveVersion writes one object's Key and Name, with a given
 * version number, through a REPLACE statement.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class PLVersion
    {
        private string _Key;
        private string _Name;
        private int _Version;

        public string Key
        {
            get
            {
                return _Key;
            }

            set
            {
                _Key = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        public int Version
        {
            get
            {
                return _Version;
            }

            set
            {
                _Version = value;
            }
        }

        public PLVersion() { }

        public PLVersion(System.Data.IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties<PLVersion>(this, dr);
        }

        /// <summary>
        /// Returns an ILookup, so a Key with several rows yields all of them, and a Key with no
        /// rows yields an empty sequence rather than an error.
        /// </summary>
        public static ILookup<string,PLVersion> GetLookupOfKey()
        {
            string sql = "\r\nSELECT * FROM plversion ";

            using (var rd = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                var list = new List<PLVersion>();
                while(rd.Read())
                {
                    list.Add(new PLVersion(rd));
                }

                return list.ToLookup(x => x.Key);
            }
        }

        public void SaveVersion(int version)
        {
            // A null Key or Name becomes an empty string, and MySqlHelper escapes it before it is
            // spliced into the SQL text.
            string key = MySqlHelper.EscapeString(Key ?? string.Empty);
            string name = MySqlHelper.EscapeString(Name ?? string.Empty);
            // The version argument is written, not the Version property. The property is left
            // unchanged after saving.
            string sql = $"\r\nREPLACE plversion SET\r\n  pl_key = '{key}'\r\n, pl_name = '{name}'\r\n, pl_version = {version} ";

            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
    }
}
