using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System;
using System.Linq;

namespace lanviNix
{
    /// <summary>
    /// Assigning or passing an SnModel copies all of its fields because it is a struct. new
    /// SnModel() or default(SnModel) leaves every string null and every number 0, unlike a
    /// row-built instance, whose strings are never null.
    /// </summary>
    public struct SnModel
    {
        /// <summary>
        /// Text fields like this one hold the column's text with leading and trailing spaces
        /// removed, so a stored " A1 " arrives as "A1".
        /// </summary>
        public string saup;
        public string weibgu;
        public string ymd;
        public double number;
        public string chart;
        public string yuhyung;
        public string sunapgu;
        public string magamgu;
        public string jinchal;
        public double cash;
        public double card;
        public double misukumak;
        public string misusayu;
        public double dckumak;
        public string dcsayu;
        public string hbymd;
        public double hbkumak;
        public string hbsayu;
        public string fymd;
        public string lymd;
        public double wonsunapkumak;
        public double misutot;
        public string time;
        public double chongkumak;
        public double chungkumak;
        public double boninkumak;
        public double bigupkumak;
        public string memoment;
        public string username;
        public double cashyongkumak;
        public string cashyonggubun;
        public string sinbunnum;
        public string cashyongnum;
        public double jangkumak;
        public double daebulkumak;
        public double sanghankumak;
        public double all100;
        public double chong;
        public double bchung;
        public double achong;
        public double bchong;
        public long auto;
        public string jymd;
        public long jauto;
        public string chamgo;
        /// <summary>
        /// Each prev field reads the sn_ column of its own name and converts like the other
        /// doubles; the constructor does not relate them to the current amount fields.
        /// </summary>
        public double prevchong;
        public double prevchung;
        public double prevbon;
        public double prevbigup;
        public double prevjang;
        public double prevdaebul;
        public double prevsang;
        public double prevall100;
        public double prevallchong;
        public double prevbchung;
        public double prevachong;
        public double prevbchong;
        public double prevcash;
        public double prevcashyong;
        public double prevcard;
        public double prevdc;
        public double prevmisu;
        public double prevhb;
        public string suname;
        public string gonghyu;
        public string kwamok;
        public string drgcode;
        public string bscode;
        public string jongbl;
        public string pymd;
        public string saupno;
        public string sangho;
        public string daepyo;
        public string juso;
        public string tongyn;
        public string tongjang;
        /// <summary>
        /// The ki fields are doubles read from their own sn_ki columns, independent of cash, card
        /// and the other non-prefixed amounts.
        /// </summary>
        public double kicash;
        public double kicard;
        public double kicashyong;
        public double kidc;
        public double kihb;
        public double kimisu;
        /// <summary>
        /// etc1 to etc5 are free text columns trimmed like the other strings; etc6 to etc15 follow
        /// after three numeric fields.
        /// </summary>
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public double drugmargin;
        public double schong;
        public double notnapbu;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        /// <summary>
        /// kumak1 to kumak5 are doubles, while num1 and num2 below are kept as trimmed text, so a
        /// value such as "007" keeps its leading zeros.
        /// </summary>
        public double kumak1;
        public double kumak2;
        public double kumak3;
        public double kumak4;
        public double kumak5;
        public string num1;
        public string num2;
        public string enctype;

        public SnModel(DataRow dRc)
        {
            // Shared by every assignment below. It takes the column name as an object so it can be
            // passed directly into the argument array of the late-bound call.
            Func<object, object> _ColNRData =
             (object colNm) =>
             {
                 // Returning null here, before any indexing, avoids the ArgumentException that the
                 // DataRow indexer throws for a column name its table does not contain.
                 if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                     return null;

                 // LateGet takes its call arguments as an object array. The parallel CopyBack
                 // array marks each argument the call may write back into that array.
                 object[] colNmArr = new object[] { colNm };
                 bool[] CopyBack = new bool[] { true };

                 // Resolves the DataRow's Item indexer at run time with the string name, the same
                 // lookup as dRc[name]. A database null comes back as DBNull.Value, not as null.
                 object colValue = NewLateBinding.LateGet(dRc, null, "Item", colNmArr, null, null, CopyBack);

                 if (CopyBack[0])
                     colNm = RuntimeHelpers.GetObjectValue(colNmArr[0]);

                 return colValue;
             };

            // ConcatenateObject treats both null and DBNull as empty text, so an absent or null
            // sn_saup leaves saup as "" rather than null before Trim.
            this.saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_saup"), "")));
            this.weibgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_weibgu"), "")));
            this.ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_ymd"), "")));
            // Numeric columns skip the concatenation: a stored 3 gives 3.0 and an absent sn_number
            // gives 0, but a DBNull value throws instead of becoming 0.
            this.number = Conversions.ToDouble(_ColNRData("sn_number"));
            this.chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_chart"), "")));
            this.yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_yuhyung"), "")));
            this.sunapgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_sunapgu"), "")));
            this.magamgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_magamgu"), "")));
            this.jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_jinchal"), "")));
            // cash, card and misukumak are read in the same way. Text such as "2500" converts to
            // 2500.0, while an empty string in a present column cannot be converted.
            this.cash = Conversions.ToDouble(_ColNRData("sn_cash"));
            this.card = Conversions.ToDouble(_ColNRData("sn_card"));
            this.misukumak = Conversions.ToDouble(_ColNRData("sn_misukumak"));
            // The sayu text fields hold trimmed text next to their amounts; nothing here checks
            // that an amount has a matching text or the reverse.
            this.misusayu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_misusayu"), "")));
            this.dckumak = Conversions.ToDouble(_ColNRData("sn_dckumak"));
            this.dcsayu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_dcsayu"), "")));
            this.hbymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_hbymd"), "")));
            this.hbkumak = Conversions.ToDouble(_ColNRData("sn_hbkumak"));
            this.hbsayu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_hbsayu"), "")));
            this.fymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_fymd"), "")));
            this.lymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_lymd"), "")));
            // wonsunapkumak and misutot are plain doubles read from their own columns; neither is
            // computed from the other amounts.
            this.wonsunapkumak = Conversions.ToDouble(_ColNRData("sn_wonsunapkumak"));
            this.misutot = Conversions.ToDouble(_ColNRData("sn_misutot"));
            this.time = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_time"), "")));
            this.chongkumak = Conversions.ToDouble(_ColNRData("sn_chongkumak"));
            this.chungkumak = Conversions.ToDouble(_ColNRData("sn_chungkumak"));
            this.boninkumak = Conversions.ToDouble(_ColNRData("sn_boninkumak"));
            this.bigupkumak = Conversions.ToDouble(_ColNRData("sn_bigupkumak"));
            // memoment and username are trimmed, so text stored with trailing spaces comes back
            // without them.
            this.memoment = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_memoment"), "")));
            this.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_username"), "")));
            this.cashyongkumak = Conversions.ToDouble(_ColNRData("sn_cashyongkumak"));
            this.cashyonggubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_cashyonggubun"), "")));
            this.sinbunnum = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_sinbunnum"), "")));
            this.cashyongnum = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_cashyongnum"), "")));
            this.jangkumak = Conversions.ToDouble(_ColNRData("sn_jangkumak"));
            this.daebulkumak = Conversions.ToDouble(_ColNRData("sn_daebulkumak"));
            // sanghankumak, all100 and the chong and bchung group are independent double reads; a
            // missing column gives 0 only for that one field.
            this.sanghankumak = Conversions.ToDouble(_ColNRData("sn_sanghankumak"));
            this.all100 = Conversions.ToDouble(_ColNRData("sn_all100"));
            this.chong = Conversions.ToDouble(_ColNRData("sn_chong"));
            this.bchung = Conversions.ToDouble(_ColNRData("sn_bchung"));
            this.achong = Conversions.ToDouble(_ColNRData("sn_achong"));
            this.bchong = Conversions.ToDouble(_ColNRData("sn_bchong"));
            // Conversions.ToLong rounds rather than truncates: a stored 12.6 gives 13, a stored
            // 12.5 gives 12 (half to even), and an absent sn_auto gives 0.
            this.auto = Conversions.ToLong(_ColNRData("sn_auto"));

            // jymd is text like ymd, and jauto below goes through ToLong with the same rounding as
            // auto.
            this.jymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_jymd"), "")));
            this.jauto = Conversions.ToLong(_ColNRData("sn_jauto"));
            this.chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_chamgo"), "")));
            // Each prev amount reads its own column. A missing sn_prevchong gives 0, the same
            // result as a stored zero, so the two cases cannot be told apart afterward.
            this.prevchong = Conversions.ToDouble(_ColNRData("sn_prevchong"));
            this.prevchung = Conversions.ToDouble(_ColNRData("sn_prevchung"));
            this.prevbon = Conversions.ToDouble(_ColNRData("sn_prevbon"));
            this.prevbigup = Conversions.ToDouble(_ColNRData("sn_prevbigup"));
            this.prevjang = Conversions.ToDouble(_ColNRData("sn_prevjang"));
            this.prevdaebul = Conversions.ToDouble(_ColNRData("sn_prevdaebul"));
            this.prevsang = Conversions.ToDouble(_ColNRData("sn_prevsang"));
            this.prevall100 = Conversions.ToDouble(_ColNRData("sn_prevall100"));
            this.prevallchong = Conversions.ToDouble(_ColNRData("sn_prevallchong"));
            this.prevbchung = Conversions.ToDouble(_ColNRData("sn_prevbchung"));
            this.prevachong = Conversions.ToDouble(_ColNRData("sn_prevachong"));
            this.prevbchong = Conversions.ToDouble(_ColNRData("sn_prevbchong"));
            this.prevcash = Conversions.ToDouble(_ColNRData("sn_prevcash"));
            this.prevcashyong = Conversions.ToDouble(_ColNRData("sn_prevcashyong"));
            this.prevcard = Conversions.ToDouble(_ColNRData("sn_prevcard"));
            this.prevdc = Conversions.ToDouble(_ColNRData("sn_prevdc"));
            this.prevmisu = Conversions.ToDouble(_ColNRData("sn_prevmisu"));
            this.prevhb = Conversions.ToDouble(_ColNRData("sn_prevhb"));

            // suname, gonghyu and kwamok are trimmed text; an absent column gives "" instead of
            // leaving the field null.
            this.suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_suname"), "")));
            this.gonghyu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_gonghyu"), "")));
            this.kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_kwamok"), "")));

            // These text fields come from sn_ columns of the same names. Because the values are
            // trimmed, a fixed-width padded value such as "A1  " arrives as "A1".
            this.drgcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_drgcode"), "")));
            this.bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_bscode"), "")));
            this.jongbl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_jongbl"), "")));
            this.pymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_pymd"), "")));
            this.saupno = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_saupno"), "")));
            this.sangho = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_sangho"), "")));
            this.daepyo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_daepyo"), "")));
            this.juso = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_juso"), "")));
            this.tongyn = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_tongyn"), "")));
            this.tongjang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_tongjang"), "")));
            this.kicash = Conversions.ToDouble(_ColNRData("sn_kicash"));
            this.kicard = Conversions.ToDouble(_ColNRData("sn_kicard"));
            this.kicashyong = Conversions.ToDouble(_ColNRData("sn_kicashyong"));
            this.kidc = Conversions.ToDouble(_ColNRData("sn_kidc"));
            this.kihb = Conversions.ToDouble(_ColNRData("sn_kihb"));
            this.kimisu = Conversions.ToDouble(_ColNRData("sn_kimisu"));
            // etc1 to etc5 are read as trimmed text, so a numeric column stored here is turned
            // into its string form.
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc3"), "")));
            this.etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc4"), "")));
            this.etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc5"), "")));
            this.drugmargin = Conversions.ToDouble(_ColNRData("sn_drugmargin"));
            this.schong = Conversions.ToDouble(_ColNRData("sn_schong"));
            this.notnapbu = Conversions.ToDouble(_ColNRData("sn_notnapbu"));
            // etc6 to etc15 follow the same rule as etc1 to etc5: absent or null gives "".
            this.etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc6"), "")));
            this.etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc7"), "")));
            this.etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc8"), "")));
            this.etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc9"), "")));
            this.etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc10"), "")));
            this.etc11 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc11"), "")));
            this.etc12 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc12"), "")));
            this.etc13 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc13"), "")));
            this.etc14 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc14"), "")));
            this.etc15 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_etc15"), "")));
            // kumak1 to kumak5 are doubles; an absent column gives 0.
            this.kumak1 = Conversions.ToDouble(_ColNRData("sn_kumak1"));
            this.kumak2 = Conversions.ToDouble(_ColNRData("sn_kumak2"));
            this.kumak3 = Conversions.ToDouble(_ColNRData("sn_kumak3"));
            this.kumak4 = Conversions.ToDouble(_ColNRData("sn_kumak4"));
            this.kumak5 = Conversions.ToDouble(_ColNRData("sn_kumak5"));
            this.num1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_num1"), "")));
            this.num2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_num2"), "")));
            // With this last assignment every declared field has been set from its own column, so
            // no field of a row-built instance keeps its default value.
            this.enctype = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("sn_enctype"), "")));
        }
    }
}
