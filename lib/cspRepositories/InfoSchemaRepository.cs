// cspRepositories: reads table definitions from MySQL's information_schema.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using MySql.Data.MySqlClient;

namespace cspRepositories.MySql
{
    public interface IInfoSchemaRepository
    {
        /// <summary>Column names of database.tableName in table order (empty when there is no such table).</summary>
        List<string> GetColumns(string database, string tableName);
    }

    public class InfoSchemaRepository : IInfoSchemaRepository
    {
        private readonly string _connectionString;

        public InfoSchemaRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public List<string> GetColumns(string database, string tableName)
        {
            using (var conn = new MySqlConnection(_connectionString))
            {
                return conn.Query<string>(@"
SELECT COLUMN_NAME FROM information_schema.COLUMNS
WHERE TABLE_SCHEMA = @database AND TABLE_NAME = @tableName
ORDER BY ORDINAL_POSITION", new { database, tableName }).ToList();
            }
        }
    }
}
