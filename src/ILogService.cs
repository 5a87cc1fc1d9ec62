/*
 * Saves a log entry for a database table and a where query, and returns a long.
 */
namespace lanviNix
{
    public interface ILogService
    {
        long Save(string database, string tableName, SaveLogKind kind, string userId, string whereQuery);
    }
}
