/*
 * Builds an operation-base record from a DataRow by reading ten ob_-prefixed columns into trimmed
 * string fields, so callers get plain strings whichever of those columns the query selected.
 */
namespace lanviNix; 

using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using System;
using Dapper;
using Microsoft.VisualBasic.CompilerServices;

using static lanviNix.modCommon;

public struct OperationBaseModel
{
    public string gubun;
    public string code;
    public string name;
    public string myung;
    public string time;
    public string etc1;
    public string etc2;
    public string etc3;
    public string etc4;
    public string etc5;

    public OperationBaseModel(DataRow dRc)
    {
        // Returns null instead of throwing when the row's table lacks the column, so a partial
        // SELECT can still build a model.
        Func<string, object> GetValue = (colNm) =>
        {
            if (dRc.Table.Columns.Contains(colNm) == false)
            {
                return null;
            }

            return dRc[colNm]; 
        };

        // Concatenating with an empty string turns the null from a missing column into an empty
        // string before trimming.
        gubun = Strings.Trim(Conversions.ToString(GetValue("ob_gubun") + ""));
        code = Strings.Trim(Conversions.ToString(GetValue("ob_code") + ""));
        name = Strings.Trim(Conversions.ToString(GetValue("ob_name") + ""));
        myung = Strings.Trim(Conversions.ToString(GetValue("ob_myung") + ""));
        time = Strings.Trim(Conversions.ToString(GetValue("ob_time") + ""));
        etc1 = Strings.Trim(Conversions.ToString(GetValue("ob_etc1") + ""));
        etc2 = Strings.Trim(Conversions.ToString(GetValue("ob_etc2") + ""));
        etc3 = Strings.Trim(Conversions.ToString(GetValue("ob_etc3") + ""));
        etc4 = Strings.Trim(Conversions.ToString(GetValue("ob_etc4") + ""));
        etc5 = Strings.Trim(Conversions.ToString(GetValue("ob_etc5") + ""));
    }
}
