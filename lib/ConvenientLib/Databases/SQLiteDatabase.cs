// ConvenientLib: the maker's general helper library. A local SQLite database file.
using System;
using System.Data;
using System.Data.Common;

namespace ConvenientLib.Databases
{
    /// <summary>A named parameter value for SQLiteDatabase.Execute.</summary>
    public class SqlParameters
    {
        public string Name { get; }
        public object Value { get; }

        public SqlParameters(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// One open connection to a SQLite file (created if missing). The ADO.NET provider is loaded at run time:
    /// Mono's Mono.Data.Sqlite (GAC; needs the system libsqlite3), else System.Data.SQLite from the program folder.
    /// </summary>
    public class SQLiteDatabase : IDisposable
    {
        private static readonly string[] ProviderTypes =
        {
            "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
            "System.Data.SQLite.SQLiteConnection, System.Data.SQLite",
        };

        private readonly DbConnection _connection;

        public SQLiteDatabase(string path)
        {
            Type type = null;
            foreach (string name in ProviderTypes)
                if ((type = Type.GetType(name, false)) != null) break;
            if (type == null) throw new NotSupportedException("No SQLite provider found (Mono.Data.Sqlite or System.Data.SQLite).");
            _connection = (DbConnection)Activator.CreateInstance(type, "Data Source=" + path);
            _connection.Open();
        }

        /// <summary>Runs a statement with named parameters; returns the rows affected.</summary>
        public int Execute(string sql, params SqlParameters[] parameters)
        {
            using (DbCommand cmd = Command(sql))
            {
                foreach (SqlParameters p in parameters ?? new SqlParameters[0]) AddParameter(cmd, p.Name, p.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a statement with parameters given as parallel name and value arrays ("?" for a positional one).</summary>
        public int Execute(string sql, string[] names, object[] values)
        {
            using (DbCommand cmd = Command(sql))
            {
                for (int i = 0; i < names.Length; i++) AddParameter(cmd, names[i], values[i]);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The query's rows, read in full so the connection is free again at once.</summary>
        public IDataReader GetDataReader(string sql)
        {
            var table = new DataTable();
            using (DbCommand cmd = Command(sql))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return table.CreateDataReader();
        }

        private DbCommand Command(string sql)
        {
            DbCommand cmd = _connection.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }

        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            if (!string.IsNullOrEmpty(name) && name != "?") p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
