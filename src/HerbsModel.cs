/*
 * Defines two data-holder classes in which each private field sits behind a public get/set
 * property that only reads or writes it. HerbsRxModel carries many string, int, long and decimal
 * values plus a list of HerbsRxlModel items. HerbsModel carries only Code and Sungbun. Each class
 * can be built empty, leaving strings and the list null and numbers zero, or from an IDataReader,
 * in which case the constructor passes itself and the reader to DataReaderEx.SetProperties and
 * does nothing else. HerbsRxModel also has IsEqauls, which compares two instances on a fixed
 * subset of their values rather than on all of them.
 */
using ConvenientLib.Common.Sqls;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Data;

namespace lanviNix;

/// <summary>
/// Mutable record with no validation: any property takes any value, including null strings or
/// negative numbers. Nothing here keeps related values such as Pack, Packs and Packcc consistent
/// with one another.
/// </summary>
public class HerbsRxModel
{
    /// <summary>
    /// _Auto, _Jrauto and _Jyauto are the only long values, and none of them is checked by
    /// IsEqauls, so two objects that differ only here still compare as equal.
    /// </summary>
    private long _Auto;

    private long _Jrauto;

    private long _Jyauto;

    /// <summary>
    /// _Saup, _Chart, _Weibgu and _Yuhyung are also outside IsEqauls.
    /// </summary>
    private string _Saup;

    private string _Chart;

    private string _Weibgu;

    private string _Yuhyung;

    /// <summary>
    /// _Ymd is a plain string, so no date format is checked when it is set. Like _Num, it is not
    /// part of IsEqauls.
    /// </summary>
    private string _Ymd;

    private int _Num;

    private string _Gubun;

    private string _Gu;

    /// <summary>
    /// _Code is not compared by IsEqauls, so two objects with different Code values can still
    /// match.
    /// </summary>
    private string _Code;

    private string _Sim;

    private int _Pack;

    private int _Packs;

    /// <summary>
    /// _Packcc is the only decimal value. IsEqauls compares it with ==, which ignores trailing
    /// zeros, so 2.5m and 2.50m count as equal.
    /// </summary>
    private decimal _Packcc;

    private int _Chongto;

    private int _Kumak;

    private string _Pr_doctype;

    private string _Pr_meonheo;

    private string _Pr_name;

    private string _Pub_code;

    private string _Pub_yoyangkiho;

    private string _Pub_name;

    /// <summary>
    /// _Skgubun is left out of IsEqauls, while _Skcode is included.
    /// </summary>
    private string _Skgubun;

    private string _Skcode;

    private string _Yoyangkiho;

    private string _Gongsang;

    private string _Jongbl;

    private string _Acceptno;

    private string _Send;

    private string _Senduser;

    private string _Senddate;

    /// <summary>
    /// _Rxls has no initializer, so after the parameterless constructor it stays null until a
    /// caller assigns a list. Code that adds items through Rxls must set it first. It is also
    /// outside IsEqauls.
    /// </summary>
    private List<HerbsRxlModel> _Rxls;

    /// <summary>
    /// _DataState and _WillPrint are not compared by IsEqauls, so changing them does not make two
    /// otherwise matching objects unequal.
    /// </summary>
    private DataState _DataState;

    private bool _WillPrint;

    private string _Name;

    private string _Disease;

    /// <summary>
    /// The Chk, Print and Send groups of user and date strings are stored as plain strings with no
    /// format check and are not compared.
    /// </summary>
    private string _Chk;

    private string _ChkUser;

    private string _ChkDate;

    private string _Print;

    private string _PrintUser;

    private string _PrintDate;

    private string _Check;

    /// <summary>
    /// _Yongbup through _yMinute, including _useDay and the five Etc strings, are all outside
    /// IsEqauls.
    /// </summary>
    private string _Yongbup;

    private string _yongbupName;

    private int _useDay;

    private string _Etc1;

    private string _Etc2;

    private string _Etc3;

    private string _Etc4;

    private string _Etc5;

    private string _yUsage;

    private string _yAnytime;

    /// <summary>
    /// _yHour and _yMinute are plain ints with no range check, so values such as 25 or -1 are
    /// stored as given.
    /// </summary>
    private int _yHour;

    private int _yMinute;

    public long Auto
    {
        get
        {
            return this._Auto;
        }
        set
        {
            this._Auto = value;
        }
    }

    public long Jrauto
    {
        get
        {
            return this._Jrauto;
        }
        set
        {
            this._Jrauto = value;
        }
    }

    public long Jyauto
    {
        get
        {
            return this._Jyauto;
        }
        set
        {
            this._Jyauto = value;
        }
    }

    public string Saup
    {
        get
        {
            return this._Saup;
        }
        set
        {
            this._Saup = value;
        }
    }
    public string Chart
    {
        get
        {
            return this._Chart;
        }
        set
        {
            this._Chart = value;
        }
    }

    public string Weibgu
    {
        get
        {
            return this._Weibgu;
        }
        set
        {
            this._Weibgu = value;
        }
    }

    public string Yuhyung
    {
        get
        {
            return this._Yuhyung;
        }
        set
        {
            this._Yuhyung = value;
        }
    }

    public string Ymd
    {
        get
        {
            return this._Ymd;
        }
        set
        {
            this._Ymd = value;
        }
    }

    public int Num
    {
        get
        {
            return this._Num;
        }
        set
        {
            this._Num = value;
        }
    }

    public string Gubun
    {
        get
        {
            return this._Gubun;
        }
        set
        {
            this._Gubun = value;
        }
    }

    public string Gu
    {
        get
        {
            return this._Gu;
        }
        set
        {
            this._Gu = value;
        }
    }

    public string Code
    {
        get
        {
            return this._Code;
        }
        set
        {
            this._Code = value;
        }
    }

    public string Sim
    {
        get
        {
            return this._Sim;
        }
        set
        {
            this._Sim = value;
        }
    }

    public int Pack
    {
        get
        {
            return this._Pack;
        }
        set
        {
            this._Pack = value;
        }
    }

    public int Packs
    {
        get
        {
            return this._Packs;
        }
        set
        {
            this._Packs = value;
        }
    }

    public decimal Packcc
    {
        get
        {
            return this._Packcc;
        }
        set
        {
            this._Packcc = value;
        }
    }

    public int Chongto
    {
        get
        {
            return this._Chongto;
        }
        set
        {
            this._Chongto = value;
        }
    }

    public int Kumak
    {
        get
        {
            return this._Kumak;
        }
        set
        {
            this._Kumak = value;
        }
    }

    public string Pr_doctype
    {
        get
        {
            return this._Pr_doctype;
        }
        set
        {
            this._Pr_doctype = value;
        }
    }

    public string Pr_meonheo
    {
        get
        {
            return this._Pr_meonheo;
        }
        set
        {
            this._Pr_meonheo = value;
        }
    }

    public string Pr_name
    {
        get
        {
            return this._Pr_name;
        }
        set
        {
            this._Pr_name = value;
        }
    }

    public string Pub_code
    {
        get
        {
            return this._Pub_code;
        }
        set
        {
            this._Pub_code = value;
        }
    }

    public string Pub_yoyangkiho
    {
        get
        {
            return this._Pub_yoyangkiho;
        }
        set
        {
            this._Pub_yoyangkiho = value;
        }
    }

    public string Pub_name
    {
        get
        {
            return this._Pub_name;
        }
        set
        {
            this._Pub_name = value;
        }
    }

    public string Skgubun
    {
        get
        {
            return this._Skgubun;
        }
        set
        {
            this._Skgubun = value;
        }
    }

    public string Skcode
    {
        get
        {
            return this._Skcode;
        }
        set
        {
            this._Skcode = value;
        }
    }

    public string Yoyangkiho
    {
        get
        {
            return this._Yoyangkiho;
        }
        set
        {
            this._Yoyangkiho = value;
        }
    }

    public string Gongsang
    {
        get
        {
            return this._Gongsang;
        }
        set
        {
            this._Gongsang = value;
        }
    }

    public string Jongbl
    {
        get
        {
            return this._Jongbl;
        }
        set
        {
            this._Jongbl = value;
        }
    }

    public string Acceptno
    {
        get
        {
            return this._Acceptno;
        }
        set
        {
            this._Acceptno = value;
        }
    }

    public string Send
    {
        get
        {
            return this._Send;
        }
        set
        {
            this._Send = value;
        }
    }

    public string Senduser
    {
        get
        {
            return this._Senduser;
        }
        set
        {
            this._Senduser = value;
        }
    }

    public string Senddate
    {
        get
        {
            return this._Senddate;
        }
        set
        {
            this._Senddate = value;
        }
    }

    /// <summary>
    /// The getter returns the stored list reference itself, so adding to or removing from the
    /// returned list changes this object's contents without going through the setter.
    /// </summary>
    public List<HerbsRxlModel> Rxls
    {
        get
        {
            return this._Rxls;
        }
        set
        {
            this._Rxls = value;
        }
    }

    public DataState DataState
    {
        get
        {
            return this._DataState;
        }
        set
        {
            this._DataState = value;
        }
    }

    public bool WillPrint
    {
        get
        {
            return this._WillPrint;
        }
        set
        {
            this._WillPrint = value;
        }
    }

    public string Name
    {
        get
        {
            return this._Name;
        }
        set
        {
            this._Name = value;
        }
    }

    public string Disease
    {
        get
        {
            return this._Disease;
        }
        set
        {
            this._Disease = value;
        }
    }

    public string Chk
    {
        get
        {
            return this._Chk;
        }
        set
        {
            this._Chk = value;
        }
    }

    public string ChkUser
    {
        get
        {
            return this._ChkUser;
        }
        set
        {
            this._ChkUser = value;
        }
    }

    public string ChkDate
    {
        get
        {
            return this._ChkDate;
        }
        set
        {
            this._ChkDate = value;
        }
    }

    public string Print
    {
        get
        {
            return this._Print;
        }
        set
        {
            this._Print = value;
        }
    }

    public string PrintUser
    {
        get
        {
            return this._PrintUser;
        }
        set
        {
            this._PrintUser = value;
        }
    }

    public string PrintDate
    {
        get
        {
            return this._PrintDate;
        }
        set
        {
            this._PrintDate = value;
        }
    }

    public string Check
    {
        get
        {
            return this._Check;
        }
        set
        {
            this._Check = value;
        }
    }

    public string Yongbup
    {
        get
        {
            return this._Yongbup;
        }
        set
        {
            this._Yongbup = value;
        }
    }

    public string yongbupName
    {
        get
        {
            return this._yongbupName;
        }
        set
        {
            this._yongbupName = value;
        }
    }

    public int useDay
    {
        get
        {
            return this._useDay;
        }
        set
        {
            this._useDay = value;
        }
    }

    public string Etc1
    {
        get
        {
            return this._Etc1;
        }
        set
        {
            this._Etc1 = value;
        }
    }

    public string Etc2
    {
        get
        {
            return this._Etc2;
        }
        set
        {
            this._Etc2 = value;
        }
    }

    public string Etc3
    {
        get
        {
            return this._Etc3;
        }
        set
        {
            this._Etc3 = value;
        }
    }

    public string Etc4
    {
        get
        {
            return this._Etc4;
        }
        set
        {
            this._Etc4 = value;
        }
    }

    public string Etc5
    {
        get
        {
            return this._Etc5;
        }
        set
        {
            this._Etc5 = value;
        }
    }

    public string yUsage
    {
        get
        {
            return this._yUsage;
        }
        set
        {
            this._yUsage = value;
        }
    }

    public string yAnytime
    {
        get
        {
            return this._yAnytime;
        }
        set
        {
            this._yAnytime = value;
        }
    }

    public int yHour
    {
        get
        {
            return this._yHour;
        }
        set
        {
            this._yHour = value;
        }
    }

    public int yMinute
    {
        get
        {
            return this._yMinute;
        }
        set
        {
            this._yMinute = value;
        }
    }

    /// <summary>
    /// Leaves every string and the list null, every number zero and WillPrint false.
    /// </summary>
    public HerbsRxModel()
    {
    }

    /// <summary>
    /// Any property that DataReaderEx.SetProperties does not assign keeps its default from the
    /// field declarations: null for strings and Rxls, zero for numbers.
    /// </summary>
    public HerbsRxModel(IDataReader dr)
    {
        DataReaderEx.SetProperties(this, dr);
    }

    /// <summary>
    /// Returns true only when all nineteen compared values match. The checks are chained with
    /// &amp;&amp; and run left to right, so the first mismatch ends the test. rx must not be null,
    /// because its members are read directly.
    /// </summary>
    public bool IsEqauls(HerbsRxModel rx)
    {
        // Strings go through Operators.CompareString with textCompare false, an ordinal,
        // case-sensitive comparison that treats null and empty as the same. So Gubun null against
        // "" matches, but "A" against "a" does not. Pack, Packs, Chongto, Kumak and Packcc use
        // plain ==.
        return Operators.CompareString(Gubun, rx.Gubun, false) == 0 && Operators.CompareString(Sim, rx.Sim, false) == 0 && Operators.CompareString(Gu, rx.Gu, false) == 0 && Pack == rx.Pack && Packs == rx.Packs && Packcc == rx.Packcc && Chongto == rx.Chongto && Kumak == rx.Kumak && Operators.CompareString(Pr_doctype, rx.Pr_doctype, false) == 0 && Operators.CompareString(Pr_meonheo, rx.Pr_meonheo, false) == 0 && Operators.CompareString(Pr_name, rx.Pr_name, false) == 0 && Operators.CompareString(Pub_code, rx.Pub_code, false) == 0 && Operators.CompareString(Pub_yoyangkiho, rx.Pub_yoyangkiho, false) == 0 && Operators.CompareString(Pub_name, rx.Pub_name, false) == 0 && Operators.CompareString(Skcode, rx.Skcode, false) == 0 && Operators.CompareString(Yoyangkiho, rx.Yoyangkiho, false) == 0 && Operators.CompareString(Gongsang, rx.Gongsang, false) == 0 && Operators.CompareString(Jongbl, rx.Jongbl, false) == 0 && Operators.CompareString(Acceptno, rx.Acceptno, false) == 0;
    }
}

/// <summary>
/// Two-value holder pairing a Code string with a Sungbun string. It defines no comparison of its
/// own, so Equals falls back to reference equality.
/// </summary>
public class HerbsModel
{
    private string _Code;

    private string _Sungbun;

    public string Code
    {
        get
        {
            return this._Code;
        }
        set
        {
            this._Code = value;
        }
    }

    public string Sungbun
    {
        get
        {
            return this._Sungbun;
        }
        set
        {
            this._Sungbun = value;
        }
    }

    /// <summary>
    /// Leaves both Code and Sungbun null.
    /// </summary>
    public HerbsModel()
    {
    }

    /// <summary>
    /// Same pattern as HerbsRxModel's reader constructor: this object and the reader go to
    /// DataReaderEx.SetProperties, and any value it does not assign stays null.
    /// </summary>
    public HerbsModel(IDataReader dr)
    {
        DataReaderEx.SetProperties(this, dr);
    }
}
