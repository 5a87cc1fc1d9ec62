/*
 * Reads firstchart rows, or firstchartlog rows when isLog is true, from WSREC.DBDir into
 * FirstChartModel. GetModel returns the first row or default when none.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ConvenientLib.Common.Sqls;

namespace lanviNix;
public class FirstChartData
{
    public static FirstChartModel GetModel(string fromQuery = "*", string whereQuery = null, bool isLog = false)
    {
        var list = GetList(fromQuery, whereQuery, isLog);
        return list.Count > 0 ? list[0] : default;
    }
    public static List<FirstChartModel> GetList(string fromQuery = "*", string whereQuery = null, bool isLog = false)
    {
        var list = new List<FirstChartModel>();
        var sql = $@"
    SELECT {fromQuery} FROM {(isLog ? "firstchartlog" : "firstchart")}
WHERE 1 = 1 ";
        // Appended after "WHERE 1 = 1", so whereQuery must start with AND or ORDER BY.
        if (whereQuery is not null) sql += whereQuery;
        var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dRc in dt.Rows)
            {
                list.Add(new FirstChartModel(dRc));
            }
        }

        dt.Dispose();
        return list;
    }
}
