/*
 * Reads, inserts, relinks and deletes rows of the optic_input table by building SQL text and
 * running it through the shared modCommon connection. GetModel and GetList return models built one
 * per result row; Insert always writes a pair of rows for one owner, and Delete removes every row
 * for that owner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix;

public class OpticInputData
{
    public static OpticInputModel GetModel(string fromQuery = "*", string? whereQuery = null)
    {
        List<OpticInputModel> list = GetList(fromQuery, whereQuery);

        // An empty result returns the type's default value, so callers must check for it rather
        // than expect an exception.
        if (list.Count <= 0)
            return default;
        else
            return list[0];
    }
    public static List<OpticInputModel> GetList(string fromQuery = "*", string? whereQuery = null)
    {
        List<OpticInputModel> list = new();

        // WHERE 1 = 1 lets whereQuery be appended as-is, so callers pass text that begins with AND
        // (or a trailing clause such as ORDER BY).
        var sql = $@"
    SELECT {fromQuery} FROM optic_input
WHERE 1 = 1 ";


        if (whereQuery != null)
        {
            sql += whereQuery;
        }

        DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

        if (dt.Rows.Count > 0)
        {
            foreach (DataRow row in dt.Rows)
            {
                list.Add(new OpticInputModel(row));
            }
        }

        dt.Dispose();

        return list;
    }

    public static void Insert(long owAuto, string gubun, string chart, string ymd, string userId)
    {
        // Only string arguments go through MySQL escaping; the numeric owAuto and dup are
        // interpolated directly.
        Func<string, string> Esc = value => value == null ? null : MySqlHelper.EscapeString(value);

        // Builds one VALUES tuple; dup 0 is labelled 우 and dup 1 labelled 좌, with header '0' and
        // empty time and section.
        Func<int, string> QueryDupRl = (dup) =>
            $@"
({owAuto}, '{Esc(gubun)}', '0', '{Esc(chart)}', '{Esc(ymd)}', '', {dup}, '{(dup == 0 ? "우" : "좌")}', '', '{Esc(userId)}')";


        // REPLACE replaces any existing row that collides on a unique key, so calling Insert again
        // for the same pair overwrites rather than duplicates.
        var sql = $@"
REPLACE INTO optic_input(
  in_owauto, in_gubun, in_header, in_chart, in_ymd, in_time, in_dup, in_rl, in_section, in_user
) VALUES {QueryDupRl(0)},{QueryDupRl(1)}";

        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
    }

    public static void UpDateInputAuto(long optic_input_auto, long input_auto)
    {
        var sql = $@"
UPDATE optic_input SET 
  in_inauto = {input_auto}
WHERE in_auto = {optic_input_auto}";

        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
    }

    /// <summary>
    /// Matches on owner, so both rows written by Insert are removed together.
    /// </summary>
    internal static void Delete(long owAuto)
    {
        var sql = $@"
DELETE FROM optic_input
WHERE in_owauto = {owAuto}";
        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
    }
}
