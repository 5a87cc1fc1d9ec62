using System;
using System.Data;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    /// <summary>
    /// A MariaDB connection of its own for one database, opened at construction and closed by
    /// Dispose. With only a database name it goes to the clinic's server (client setup 0002: 02
    /// address, 106 port, DB_ID/DB_PWD); CsMariaServer passes another server's address and account.
    /// </summary>
    public class CsMaria : IDisposable
    {
        private readonly MySqlConnection _con;

        public CsMaria(string database)
            : this(modCommon.clientSetupRead("0002", "02"), My.MySettings.Default.DB_ID, My.MySettings.Default.DB_PWD,
                  (int)Conversion.Val(modCommon.clientSetupRead("0002", "106")), database)
        {
        }

        /// <summary>
        /// useHospitalServer names the caller's intent (a named server rather than the clinic's client
        /// setup, as CsMariaServer does); the connection is opened the same way either way.
        /// </summary>
        public CsMaria(string server, string uid, string pwd, int port, string database, bool useHospitalServer = false)
        {
            var builder = new MySqlConnectionStringBuilder
            {
                Server = server,
                Port = (uint)(port > 0 ? port : 3306),
                UserID = uid,
                Password = pwd,
                Database = database,
                AllowUserVariables = true,
                CharacterSet = "utf8mb4"
            };
            _con = new MySqlConnection(builder.ConnectionString);
            _con.Open();
        }

        /// <summary>
        /// Runs the statement, binding each buffer to ?1, ?2, … in order; returns the last inserted id
        /// (0 when the statement inserted nothing).
        /// </summary>
        public long Execute(string query, params byte[][] buffers)
        {
            using (var cmd = new MySqlCommand(query, _con))
            {
                cmd.CommandTimeout = 300;
                if (buffers != null)
                {
                    for (int i = 0; i < buffers.Length; i++)
                    {
                        cmd.Parameters.Add("?" + (i + 1), MySqlDbType.Blob).Value = buffers[i];
                    }
                }
                cmd.ExecuteNonQuery();
                return cmd.LastInsertedId;
            }
        }

        public DataTable GetDataTable(string query)
        {
            var table = new DataTable();
            using (var adapter = new MySqlDataAdapter(new MySqlCommand(query, _con) { CommandTimeout = 300 }))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// The caller disposes the reader before the next query on this connection.
        /// </summary>
        public MySqlDataReader GetReader(string query)
        {
            var cmd = new MySqlCommand(query, _con) { CommandTimeout = 300 };
            return cmd.ExecuteReader();
        }

        public void Dispose()
        {
            _con.Dispose();
        }
    }
}
