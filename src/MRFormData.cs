/*
 * Looks up rows of the mrform table in the emr database and turns each into an MRFormModel,
 * returning an empty list when TableManagement reports that the table does not exist.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using cspVarSetup;

namespace lanviNix;

public class MRFormData
{
    private const string database = "emr";

    public MRFormData()
    {
    }

    public static MRFormModel GetModel(string? code = null, string fromQuery = "*", string? whereQuery = null)
    {
        // Appending to a null whereQuery yields just the new text, so code "A1" alone gives the
        // filter "AND mrf_code = 'A1'" after WHERE 1=1.
        if (Operators.CompareString(code, null, false) != 0)
        {
            whereQuery += $"\r\nAND mrf_code = '{MySqlHelper.EscapeString(code)}' ";
        }
        List<MRFormModel> list = GetList("*", whereQuery);
        if (list.Count <= 0)
        {
            return default(MRFormModel);
        }
        return list[0];
    }

    public static List<MRFormModel> GetList(string fromQuery = "*", string? whereQuery = null)
    {
        List<MRFormModel> list = new List<MRFormModel>();
        // A missing table gives an empty list, which GetModel turns into a default model with
        // hasData false.
        if (!TableManagement.Instance.Exists("emr", "mrform"))
        {
            return list;
        }
        string str = $"\r\nSELECT {fromQuery} FROM mrform\r\nWHERE 1=1 ";
        if (Operators.CompareString(whereQuery, null, false) != 0)
        {
            str += whereQuery;
        }
        DataTable dataTable = modCommon.My_SELECT(modCommon.myCon, str, "emr");
        if (dataTable.Rows.Count > 0)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                list.Add(new MRFormModel(row));
            }
        }
        dataTable.Dispose();
        return list;
    }
}
