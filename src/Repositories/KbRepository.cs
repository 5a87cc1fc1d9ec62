/*
 * Reads the kb_yuhyung value for one saup, chart, jinchal and date from a caller-named table and
 * database.
 */
namespace lanviNix.Repositories;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

public class KbRepository
{
    public KbRepository()
    {
        
    }
    
    /// <summary>
    /// Null arguments are escaped as empty strings, while table is inserted unescaped. The result
    /// is the trimmed value of the first row, or an empty string when none matches.
    /// </summary>
    public static object? GetYuhyung(string database, string table, string saup, string chart, string ymd, string jinchal)
    {
        string sql = $""" 
SELECT kb_yuhyung FROM {table}
WHERE kb_saup = '{MySqlHelper.EscapeString(saup ?? string.Empty)}' 
AND kb_chart= '{MySqlHelper.EscapeString(chart ?? string.Empty)}' 
AND kb_jinchal  = '{MySqlHelper.EscapeString(jinchal ?? string.Empty)}' 
AND kb_ymd = '{MySqlHelper.EscapeString(ymd ?? string.Empty)}' 
""";
        using var reader = modCommon.MyReader(modCommon.myCon, sql, database);
        return reader.Read() ? Strings.Trim(Conversions.ToString(reader["kb_yuhyung"] + "")) : "";
    }

}
