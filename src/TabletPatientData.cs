/*
 * Reads rows of the tablet_patient table in the emr database into TabletPatientModel objects.
 * GetList runs the query, and GetModel returns its first row or null.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static System.Net.Mime.MediaTypeNames;

namespace lanviNix;

public class TabletPatientData
{
  private const string TABLE_NAME = "tablet_patient";

  public static TabletPatientModel? GetModel(string fromQuery = "*", string? whereQuery = null)
  {
    var models = GetList(fromQuery, whereQuery);
    return models.Count > 0 ? models[0] : null;
  }

  /// <summary>
  /// emr.tablet_patient
  /// </summary>
  /// <param name="fromQuery"></param>
  /// <param name="whereQuery"></param>
  /// <returns></returns>
  public static List<TabletPatientModel> GetList(string fromQuery = "*", string? whereQuery = null)
  {
    var models = new List<TabletPatientModel>();

    // When the table does not exist in emr, the query is skipped and an empty list is returned, so
    // callers see the same result as for no rows.
    if (!TableManagement.Instance.Exists("emr", TABLE_NAME)) return models;

    string sql = $@"
SELECT {fromQuery} FROM {TABLE_NAME}
WHERE 1 = 1 ";
    if (whereQuery is not null)
    {
      sql += whereQuery;
    }

    using var dr = modCommon.MyReader(modCommon.myCon, sql, Database: "emr");
    if (dr.HasRows)
    {
      while (dr.Read())
      {
        models.Add(new TabletPatientModel(dr));
      }
    }

    return models;
  }
}
