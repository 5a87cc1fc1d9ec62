/*
 * Reads rows of the tablet_image table in the emr database and turns stored image bytes into
 * pictures. GetList and GetModel map whole rows into TabletImageModel through a data reader.
 * GetImageByAuto and GetImagesByTpAuto select only ti_image and pass each value to
 * modCommon.DecompressByte_FromByte and then modCommon.ImgLoad, so the column holds compressed
 * data.
 */
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace lanviNix;

public class TabletImageData
{
  /// <summary>
  /// Returns the first row of GetList, or null when the query finds none.
  /// </summary>
  public static TabletImageModel? GetModel(string fromQuery = "*", string? whereQuery = null)
  {
    var models = GetList(fromQuery, whereQuery);
    return models.Count > 0 ? models[0] : null;
  }

  /// <summary>
  /// db.tablet_image
  /// </summary>
  /// <param name="fromQuery"></param>
  /// <param name="whereQuery"></param>
  /// <returns></returns>
  public static List<TabletImageModel> GetList(string fromQuery = "*", string? whereQuery = null)
  {
    var models = new List<TabletImageModel>();

    string sql = $@"
SELECT {fromQuery} FROM tablet_image
WHERE 1 = 1 ";
    if (whereQuery is not null)
    {
      sql += whereQuery;
    }

    // The reader is disposed on return; each row is mapped by the IDataReader constructor while
    // the reader sits on it.
    using var dr = modCommon.MyReader(modCommon.myCon, sql, Database: "emr");
    if (dr.HasRows)
    {
      while (dr.Read())
      {
        models.Add(new TabletImageModel(dr));
      }
    }

    return models;
  }

  /// <summary>
  /// ti_auto를 사용하여 단일 이미지 추출
  /// </summary>
  /// <param name="tiAuto"></param>
  /// <returns></returns>
  public static Image? GetImageByAuto(long tiAuto)
  {
    var sql = $@"
SELECT ti_image FROM tablet_image
WHERE ti_auto = {tiAuto}";

    using var dr = modCommon.MyReader(modCommon.myCon, sql, Database: "emr");
    // Only the first matching row is used; with no match the result is null.
    if (dr.Read())
    {
      return modCommon.ImgLoad(modCommon.DecompressByte_FromByte((byte[])dr["ti_image"]));
    }
    else
    {
      return null;
    }
  }

  /// <summary>
  /// tp_auto를 사용하여 여러장의 이미지 추출
  /// </summary>
  /// <param name="tpAuto"></param>
  /// <returns></returns>
  public static List<Image> GetImagesByTpAuto(double tpAuto)
  {
    var sql = $@"
SELECT ti_image FROM tablet_image
WHERE ti_tpauto = {tpAuto}";

    using var dr = modCommon.MyReader(modCommon.myCon, sql, Database: "emr");

    var images = new List<Image>();
    // Each matching row adds one image, so no match gives an empty list, never null.
    while (dr.Read())
    {
      var image = modCommon.ImgLoad(modCommon.DecompressByte_FromByte((byte[])dr["ti_image"]));
      images.Add(image);
    }

    return images;
  }
}

/// <summary>
/// Holds one tablet_image row with its image still compressed. The DataRow constructor fills Auto,
/// Tpauto and Image and leaves Dup at 0.
/// </summary>
public class TabletImageModel
{
  private long _Auto;
  public long Auto { get => _Auto; set => _Auto = value; }
  private long _Tpauto;
  public long Tpauto { get => _Tpauto; set => _Tpauto = value; }
  private byte[]? _Image;

  public byte[]? Image
  {
    get => _Image;
    set => _Image = value;
  }

  private int _Dup;
  public int Dup { get => _Dup; set => _Dup = value; }


  public Bitmap? GetBitmap()
  {
    // Decompresses the stored bytes on every call before converting them; returns null when no
    // image is held.
    return _Image == null ? null : modCommon.DecompressByte_FromByte(Image).ToBitmap();
  }

  public TabletImageModel(DataRow dRc)
  {
    Func<string, object?> getValue = colNm => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
    Func<object, object?> dbNullVerifyFunc = data => Information.IsDBNull(data) ? null : data;

    _Auto = Conversions.ToLong(getValue("ti_auto"));
    _Tpauto = Conversions.ToLong(getValue("ti_tpauto"));
    _Image = (byte[])dbNullVerifyFunc(getValue("ti_image"));
  }

  public TabletImageModel(IDataReader dr)
  {
    this.SetProperties(dr);
  }
}
