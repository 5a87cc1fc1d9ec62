/*
 * Reads rows of the stayoverlist table into StayOverListModel values. GetList builds a SELECT from
 * a caller-supplied column list and an optional condition tail. It runs the query through
 * modCommon.My_SELECT on the database named by modCommon.WSREC.DBDir and turns each returned
 * DataRow into a model. GetModel wraps GetList and keeps only the first row. The model constructor
 * tolerates columns left out of the column list and database nulls, so callers can select a subset
 * of columns and still get a fully initialised struct.
 */
using ConvenientLib.Common.Sqls;
using Dapper;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;

namespace lanviNix;

public class StayOverListData
{
  /// <summary>
  /// Runs the full list query and returns its first element. With no rows it returns default, a
  /// struct whose longs are 0 and whose strings and arrays are null. Rows beyond the first are
  /// still read, so a caller wanting one row can limit the query through whereQuery.
  /// </summary>
  public static StayOverListModel GetModel(string fromQuery = "*", string? whereQuery = null)
  {
    var models = GetList(fromQuery, whereQuery);
    return models.Count > 0 ? models[0] : default;
  }

  public static List<StayOverListModel> GetList(string fromQuery = "*", string? whereQuery = null)
  {
    var models = new List<StayOverListModel>();

    // fromQuery is placed as-is between SELECT and FROM, so it may be a column list or *. The
    // WHERE 1 = 1 base ends in a space and whereQuery is appended directly, so whereQuery must
    // itself begin with a keyword such as AND, ORDER BY or LIMIT for the SQL to stay valid.
    string sql = $@"
    SELECT {fromQuery} FROM stayoverlist
WHERE 1 = 1 ";
    if (whereQuery is not null)
    {
      sql += whereQuery;
    }

    // The DataTable is disposed when the method returns; the models built from it hold the
    // converted values, not the table.
    using var dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

    if (dt.Rows.Count > 0)
    {
      foreach (DataRow dr in dt.Rows)
      {
        models.Add(new StayOverListModel(dr));
      }
    }

    return models;

  }
}

/// <summary>
/// Value type with one public field per sol_ column. Copying it copies the field references, so the
/// byte-array signatures are shared between copies.
/// </summary>
public struct StayOverListModel
{
  public long auto;
  public long itauto;
  public string index;
  public string check;
  public string saup;
  public string chart;
  public string ibymd;
  public string symd;
  public string stime;
  public string eymd;
  public string etime;
  public string rymd;
  public string rtime;
  public string suname;
  public string sex;
  public string age;
  public string bscode;
  public string guardianname;
  public string relation;
  public string tel;
  public string hptel;
  public byte[] patsign;
  public byte[] guardsign;
  public string reason;
  public string doctor;
  public string nurse;
  public string damdang;
  public byte[] doctorsign;
  public byte[] nursesign;
  public byte[] damdangsign;
  public string dc;
  public string indate;
  public string update;
  public string dcdate;
  public string inuser;
  public string upuser;
  public string dcuser;
  public byte[] insign;
  public byte[] upsign;
  public byte[] dcsign;
  public string incert;
  public string upcert;
  public string dccert;
  public string etc1;
  public string etc2;
  public string etc3;
  public string etc4;
  public string etc5;

  public StayOverListModel(DataRow dRc)
  {
    // getValue yields null for a column absent from the result set, which happens whenever
    // fromQuery names only some columns. dbNullVerifyFunc turns DBNull into null so the value can
    // be cast to byte[].
    Func<string, object?> getValue = colNm => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
    Func<object, object> dbNullVerifyFunc = data => Information.IsDBNull(data) ? null : data;

    // A missing column gives null, which Conversions.ToLong turns into 0.
    auto = Conversions.ToLong(getValue("sol_auto"));
    itauto = Conversions.ToLong(getValue("sol_itauto"));
    // Each text field is concatenated with an empty string before trimming, so a missing column or
    // DBNull becomes an empty string rather than null.
    index = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_index"), "")));
    check = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_check"), "")));
    saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_saup"), "")));
    chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_chart"), "")));
    ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_ibymd"), "")));
    symd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_symd"), "")));
    stime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_stime"), "")));
    eymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_eymd"), "")));
    etime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etime"), "")));
    rymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_rymd"), "")));
    rtime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_rtime"), "")));
    suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_suname"), "")));
    sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_sex"), "")));
    age = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_age"), "")));
    bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_bscode"), "")));
    guardianname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_guardianname"), "")));
    relation = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_relation"), "")));
    tel = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_tel"), "")));
    hptel = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_hptel"), "")));
    // Signature columns skip the concatenation and keep their raw bytes; a missing column or
    // DBNull leaves the field null.
    patsign = (byte[])dbNullVerifyFunc(getValue("sol_patsign"));
    guardsign = (byte[])dbNullVerifyFunc(getValue("sol_guardsign"));
    reason = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_reason"), "")));
    doctor = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_doctor"), "")));
    nurse = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_nurse"), "")));
    damdang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_damdang"), "")));
    doctorsign = (byte[])dbNullVerifyFunc(getValue("sol_doctorsign"));
    nursesign = (byte[])dbNullVerifyFunc(getValue("sol_nursesign"));
    damdangsign = (byte[])dbNullVerifyFunc(getValue("sol_damdangsign"));
    dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_dc"), "")));
    indate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_indate"), "")));
    update = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_update"), "")));
    dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_dcdate"), "")));
    inuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_inuser"), "")));
    upuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_upuser"), "")));
    dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_dcuser"), "")));
    insign = (byte[])dbNullVerifyFunc(getValue("sol_insign"));
    upsign = (byte[])dbNullVerifyFunc(getValue("sol_upsign"));
    dcsign = (byte[])dbNullVerifyFunc(getValue("sol_dcsign"));
    incert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_incert"), "")));
    upcert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_upcert"), "")));
    dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_dccert"), "")));
    etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etc1"), "")));
    etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etc2"), "")));
    etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etc3"), "")));
    etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etc4"), "")));
    etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sol_etc5"), "")));
  }
}
