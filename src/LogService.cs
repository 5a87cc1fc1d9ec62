/*
 * Copies rows from a table into a matching log table. The log rows also record a log kind, the
 * user and the computer name.
 */
using Dapper;
using cspRepositories.MySql;

namespace lanviNix;
public class LogService : ILogService
{
    private readonly IInfoSchemaRepository _infoSchemaRepository;

    public LogService(IInfoSchemaRepository infoSchemaRepository)
    {
        _infoSchemaRepository = infoSchemaRepository;
    }

    /// <summary>
    /// Wraps the name in backticks and doubles any backtick inside it. For example, a`b becomes
    /// `a``b`.
    /// </summary>
    private static string QuoteIdentifier(string name) => "`" + name?.Replace("`", "``") + "`";

    public long Save(string database, string tableName, SaveLogKind kind, string userId, string whereQuery)
    {
        var dp = DapperAccessor.Create(ConnectionType.HospServer, database);

        var logGubun = EnumList.SaveLog.ConvertToString(kind);
        var columns = _infoSchemaRepository.GetColumns(database, tableName);

        // For database "csp" and table "patient", the target is `csplog`.`patientlog`. That log
        // table must hold the three log columns plus the source columns.
        var logDatabase = QuoteIdentifier($"{database}log");
        var logTableName = QuoteIdentifier($"{tableName}log");
        var columnsString = string.Join(", ", columns);
        var query = $@"
INSERT INTO {logDatabase}.{logTableName}(
  log_gubun, log_user, log_computer, {columnsString}
) 
SELECT 
  @logGubun, @userId, @computerName, {columnsString} 
FROM {QuoteIdentifier(tableName)} 
WHERE 1=1 {whereQuery}";

        return dp.DpExecute(query, new { logGubun, userId, computerName = My.MyProject.Computer.Name });
    }
}
