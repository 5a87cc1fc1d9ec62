/*
 * Maps one DataRow into a flat record of text fields drawn from ys_ and jk_ columns. A row from a
 * query that selects either family or both fills the fields it has and leaves the rest as empty
 * strings. Every value becomes a trimmed string. Unlike WjModel, there is no numeric parsing,
 * decryption or hasData flag.
 */
#nullable disable
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using static Microsoft.VisualBasic.Strings;

namespace lanviNix;

/// <summary>
/// A default YjModel, such as GetModel returns when no row matches, has null strings. One built
/// from a row has "" for every absent or null column, so a null code can mark the empty case.
/// </summary>
public struct YjModel
{
    public string code;
    public string ycode;
    public string kormyung;
    public string hcode;
    public string mcode;
    public string bodanga;
    public string tejang;
    public string yewe;
    public string bogu;
    public string bogasan;
    public string ymd;
    public string jungji;
    public string bunryu;
    public string yakgu;
    public string wechk;
    public string etc1;
    public string etc2;
    public string jinchal;
    public string etc3;
    public string etc4;
    public string engname;
    public string etc5;
    public string etc6;
    public string etc7;
    public string etc8;
    public string etc9;
    public string etc10;

    public YjModel(DataRow dRc)
    {
        // dtVal returns null for a column the row's table lacks. Selecting only some columns
        // through the fromQuery of YjData.GetList therefore leaves the other fields as "" rather
        // than throwing.
        var dtVal = new Func<object, object>(colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? NewLateBinding.LateGet(dRc, null, "Item", [colNm], null, null, null) : null);

        // Each line concatenates the value with "" to turn null into "", then trims spaces. Field
        // names drop the ys_ or jk_ prefix of their column.
        this.code = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_code"), "")));
        // ycode, kormyung, bodanga, tejang, bogu, bogasan, ymd and engname come from jk_ columns,
        // and every other field comes from ys_ columns.
        this.ycode = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_ycode"), "")));
        this.kormyung = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_kormyung"), "")));
        this.hcode = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_hcode"), "")));
        this.mcode = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_mcode"), "")));
        this.bodanga = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_bodanga"), "")));
        this.tejang = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_tejang"), "")));
        this.yewe = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_yewe"), "")));
        this.bogu = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_bogu"), "")));
        this.bogasan = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_bogasan"), "")));
        this.ymd = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_ymd"), "")));
        this.jungji = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_jungji"), "")));
        this.bunryu = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_bunryu"), "")));
        this.yakgu = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_yakgu"), "")));
        this.wechk = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_wechk"), "")));
        this.etc1 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc1"), "")));
        this.etc2 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc2"), "")));
        this.jinchal = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_jinchal"), "")));
        this.etc3 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc3"), "")));
        this.etc4 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc4"), "")));
        this.engname = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("jk_engname"), "")));
        this.etc5 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc5"), "")));
        this.etc6 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc6"), "")));
        this.etc7 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc7"), "")));
        this.etc8 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc8"), "")));
        this.etc9 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc9"), "")));
        this.etc10 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("ys_etc10"), "")));
    }
}
