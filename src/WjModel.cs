/*
 * Builds a flat record from one DataRow by reading wj_ columns. A column the row's table lacks
 * gives an empty string for text fields, or 0 for numeric fields, instead of an error, so rows
 * from queries that select only some columns still load. Text values are trimmed. jumin and etc22
 * are then passed with enctype to modCommon.DecryptValue when they are not empty. hasData is set
 * last, marking a record that came through the DataRow constructor rather than the default one.
 */
#nullable disable
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.Strings;

namespace lanviNix;

/// <summary>
/// As a struct, a WjModel is copied on assignment. The parameterless default leaves auto, logAuto
/// and ptseq at 0 and hasData false.
/// </summary>
public struct WjModel
{
    /// <summary>
    /// auto and logAuto go through Conversions.ToLong, so a missing column (null) becomes 0, while
    /// text that is not a number makes the conversion throw.
    /// </summary>
    public long auto;
    public long logAuto;
    public string chart;
    public string suname;
    public string csuname;
    public string jumin;
    public string tel;
    public string post;
    public string bunji;
    public string gongje;
    public string fymd;
    public string lymd;
    public string chamgo;
    public string kwamok;
    public string jinchal;
    public string xray;
    public string ibdc;
    public string wedc;
    public string mansung;
    public string username;
    public string hptel;
    public string email;
    public string hanbang;
    public string etc1;
    public string etc2;
    public string etc3;
    public string um;
    public string black;
    public string memo;
    public string wekuk;
    public string birthday;
    public string etc4;
    public string etc5;
    public string etc6;
    public string etc7;
    public string etc8;
    /// <summary>
    /// ptseq is the only int field, and it is parsed leniently with Val rather than with
    /// Conversions.
    /// </summary>
    public int ptseq;
    public string juso;
    public string etc9;
    public string etc10;
    public string etc11;
    public string etc12;
    public string etc13;
    public string etc14;
    public string etc15;
    public string enctype;
    public string sex;
    public string rtf;
    public string memoRtf;
    public string etc16;
    public string etc17;
    public string etc18;
    public string etc19;
    public string etc20;
    public string etc21;
    public string etc22;
    public string etc23;
    public string etc24;
    public string etc25;
    public string logTime;
    /// <summary>
    /// hasData is set to true only at the end of the DataRow constructor, so a default WjModel has
    /// it false.
    /// </summary>
    public bool hasData;

    public WjModel(DataRow dRc)
    {
        // dtVal returns a column's value through a late-bound call to the row's Item indexer. When
        // the row's table has no column of that name it returns null, so a query that selects only
        // some wj_ columns still builds the struct without an exception.
        var dtVal = new Func<object, object>(colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? NewLateBinding.LateGet(dRc, null, "Item", [colNm], null, null, null) : null);

        this.auto = Conversions.ToLong(dtVal("wj_auto"));
        this.logAuto = Conversions.ToLong(dtVal("wj_logauto"));
        // Each text field follows the same pattern. Concatenating the value with "" turns null
        // into "" and any other value into its string form, then Trim strips leading and trailing
        // spaces, so no text field set this way is null.
        this.logTime = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_logtime"), "")));

        this.chart = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_chart"), "")));
        this.suname = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_suname"), "")));
        this.csuname = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_csuname"), "")));
        this.jumin = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_jumin"), "")));
        this.tel = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_tel"), "")));
        this.post = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_post"), "")));
        this.bunji = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_bunji"), "")));
        this.gongje = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_gongje"), "")));
        this.fymd = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_fymd"), "")));
        this.lymd = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_lymd"), "")));
        this.chamgo = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_chamgo"), "")));
        this.kwamok = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_kwamok"), "")));
        this.jinchal = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_jinchal"), "")));
        this.xray = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_xray"), "")));
        this.ibdc = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_ibdc"), "")));
        this.wedc = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_wedc"), "")));
        this.mansung = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_mansung"), "")));
        this.username = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_username"), "")));
        this.hptel = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_hptel"), "")));
        this.email = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_email"), "")));
        this.hanbang = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_hanbang"), "")));
        this.etc1 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc1"), "")));
        this.etc2 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc2"), "")));
        this.etc3 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc3"), "")));
        this.um = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_um"), "")));
        this.black = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_black"), "")));
        this.memo = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_memo"), "")));
        this.wekuk = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_wekuk"), "")));
        this.birthday = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_birthday"), "")));
        this.etc4 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc4"), "")));
        this.etc5 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc5"), "")));
        this.etc6 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc6"), "")));
        this.etc7 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc7"), "")));
        this.etc8 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc8"), "")));
        // Val reads the leading numeric part of the text and gives 0 for "". Math.Round rounds
        // halves to even, and the checked cast throws OverflowException beyond int range. For
        // example "12abc" gives 12, "7.5" gives 8, "2.5" gives 2 and a missing column gives 0.
        this.ptseq = checked((int)Math.Round(Val(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_ptseq"), "")))));
        this.juso = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_juso"), "")));
        this.etc9 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc9"), "")));
        this.etc10 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc10"), "")));
        this.etc11 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc11"), "")));
        this.etc12 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc12"), "")));
        this.etc13 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc13"), "")));
        this.etc14 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc14"), "")));
        this.etc15 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc15"), "")));
        // enctype must be assigned before the two decryption steps below read it. If this
        // assignment moved after them, DecryptValue would not receive the row's value.
        this.enctype = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_enctype"), "")));
        this.sex = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_sex"), "")));
        this.rtf = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_rtf"), "")));
        this.memoRtf = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_memoRtf"), "")));
        this.etc16 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc16"), "")));
        this.etc17 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc17"), "")));
        this.etc18 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc18"), "")));
        this.etc19 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc19"), "")));
        this.etc20 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc20"), "")));
        this.etc21 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc21"), "")));
        this.etc22 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc22"), "")));
        this.etc23 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc23"), "")));
        this.etc24 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc24"), "")));
        this.etc25 = Trim(Conversions.ToString(Operators.ConcatenateObject(dtVal("wj_etc25"), "")));

        // Decryption runs only on a non-empty value, checked with a binary (case-sensitive) string
        // comparison, so an empty jumin stays "" and is never passed to DecryptValue.
        if (Operators.CompareString(this.jumin, "", false) != 0)
        {
            this.jumin = modCommon.DecryptValue(this.jumin, this.enctype);
        }

        // etc22 follows the same rule and uses the same enctype as jumin.
        if (Operators.CompareString(this.etc22, "", false) != 0)
        {
            this.etc22 = modCommon.DecryptValue(this.etc22, this.enctype);
        }

        // This line is reached only if every conversion and decryption above completed without
        // throwing.
        this.hasData = true;
    }
}
