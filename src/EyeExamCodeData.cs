/*
 * Reads, replaces and clears rows of the eyeexamcode table in the database named by
 * modCommon.WSREC.DBDir over modCommon.myCon. GetList wraps each selected row in an
 * EyeExamCodeModel and GetModel keeps only the first. Save and Delete also write a CsLog entry
 * with the caller's user ID.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using cspVarSetup;

namespace lanviNix;

public class EyeExamCodeData
{
    public EyeExamCodeData()
    {
    }

    public static EyeExamCodeModel GetModel(string fromQuery = "*", string? whereQuery = null)
    {
        List<EyeExamCodeModel> list = GetList(fromQuery, whereQuery);
        if (list.Count <= 0)
        {
            return default(EyeExamCodeModel);
        }
        return list[0];
    }

    public static List<EyeExamCodeModel> GetList(string fromQuery = "*", string? whereQuery = null)
    {
        List<EyeExamCodeModel> list = new List<EyeExamCodeModel>();
        // WHERE 1 = 1 lets whereQuery be appended as is, so it must start with its own connective,
        // e.g. " AND eec_code = 'X'"; CompareString counts null and "" as equal, so either leaves
        // the query unfiltered.
        string sQry = $"\r\n    SELECT {fromQuery} FROM eyeexamcode\r\nWHERE 1 = 1 ";
        if (Operators.CompareString(whereQuery, null, false) != 0)
        {
            sQry += whereQuery;
        }
        DataTable dataTable = modCommon.My_SELECT(modCommon.myCon, sQry, modCommon.WSREC.DBDir);
        if (dataTable.Rows.Count > 0)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                list.Add(new EyeExamCodeModel(row));
            }
        }
        dataTable.Dispose();
        return list;
    }

    public static long Save(EyeExamCodeModel eec, clsVarSetup.userRecord mUsrR)
    {
        long num = 0L;
        // Esc gives null for a null field, and interpolation writes null as nothing, so null and
        // empty fields are both stored as ''; REPLACE INTO overwrites any row sharing a key with
        // this one.
        string sQry = $"\r\nREPLACE INTO eyeexamcode(\r\neec_code, eec_rowindex, eec_colindex, eec_etc1, eec_etc2, eec_etc3, eec_etc4, eec_etc5\r\n) VALUES (\r\n'{Esc(eec.code)}', {eec.rowindex}, {eec.colindex}, '{Esc(eec.etc1)}', '{Esc(eec.etc2)}', '{Esc(eec.etc3)}', '{Esc(eec.etc4)}', '{Esc(eec.etc5)}'\r\n)";
        // Whatever My_EXECUTE writes into num is used as the eec_auto filter for the log and as
        // the return value.
        modCommon.My_EXECUTE(modCommon.myCon, sQry, modCommon.WSREC.DBDir, ref num);
        CsLog.Save(modCommon.WSREC.DBDir, "eyeexamcode", SaveLogKind.Create, mUsrR.ID, $" AND eec_auto = {num}");
        return num;
    }

    public static void Delete(clsVarSetup.userRecord mUsrR)
    {
        // The log entry is written before the DELETE runs; the DELETE has no WHERE, so it removes
        // every row of eyeexamcode.
        CsLog.Save(modCommon.WSREC.DBDir, "eyeexamcode", SaveLogKind.Delete, mUsrR.ID, null);
        long rtnVal = 0L;
        string sQry = "DELETE FROM eyeexamcode ";
        modCommon.My_EXECUTE(modCommon.myCon, sQry, modCommon.WSREC.DBDir, ref rtnVal);
    }

    private static string? Esc(string? value)
    {
        return value == null ? null : MySqlHelper.EscapeString(value);
    }
}
