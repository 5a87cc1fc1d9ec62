/*
 * Runs a SELECT against either the yj or the hyj table and turns each result row into a YjModel.
 * GetModel takes the first item of GetList, or a default YjModel with null string fields when no
 * row came back.
 */
#nullable disable
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Data;
using static Microsoft.VisualBasic.Information;

namespace lanviNix;

public class YjData
{
    public static YjModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
    {
        var list = GetList(fromQuery, whereQuery, hanBang);
        if (list.Count > 0)
        {
            return list[0];
        }
        return new YjModel();
    }

    public static List<YjModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanBang = false)
    {
        var retVal = new List<YjModel>();

        var tableName = (hanBang ? "hyj" : "yj");

        var sql = $"\r\n    SELECT {fromQuery} FROM {tableName}\r\nWHERE 1 = 1 ";

        // whereQuery is appended as raw text after WHERE 1 = 1, so it must begin with a connector
        // such as AND. CompareString treats null and "" as equal, so either one adds nothing.
        if (Operators.CompareString(whereQuery, null, false) != 0)
        {
            sql += whereQuery;
        }

        var sqlResult = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

        if (sqlResult.Rows.Count > 0)
        {
            foreach (DataRow dRc in sqlResult.Rows)
            {
                retVal.Add(new YjModel(dRc));
            }
        }
        sqlResult.Dispose();
        return retVal;
    }

}
