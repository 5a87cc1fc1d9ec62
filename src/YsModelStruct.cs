/*
 * Turns ADO.NET data rows into two mutable value-type records, using the Visual Basic runtime's
 * conversion helpers. YsModel is built in one step by its constructor. The constructor reads each
 * field except hasData from a column named with the ys_ prefix and the field's name, so a missing
 * column or a DB null gives an empty trimmed string rather than an exception. CallVariableModel is
 * instead filled in place by SetVariables_Sk, which reads only a few columns and leaves its other
 * fields as they were. Both rely on a local lookup that returns null when the row's table lacks
 * the requested column.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// Flat record of one ys_ row. Once the constructor has run, its text fields are never null,
    /// whereas default(YsModel) leaves them null and hasData false.
    /// </summary>
    public struct YsModel
    {
        /// <summary>
        /// Each string field below gets the trimmed text of the ys_ column with the same name, or
        /// an empty string when that column is absent or null.
        /// </summary>
        public string code;
        public string hmcode;
        public string yakgu;
        public string sutakgu;
        public string yoyangno;
        public string bunryu;
        public string danwi;
        public string dcode;
        public string haesu;
        public string ilto;
        public string day;
        public string bucode;
        public string bubcode;
        public string skcode;
        public string jungji;
        public string yewe;
        public string gmcode;
        public string amp;
        public string daycheck;
        public string haesucheck;
        public string yongbup;
        public string jobang;
        public string chamgo;
        public string sungbun;
        public string username;
        public string minwg;
        public string maxwg;
        public string addwg;
        public string minilto;
        public string addilto;
        public string wechk;
        public string etc1;
        public string etc2;
        public string etc3;
        public string jinchal;
        /// <summary>
        /// This is the only numeric field, and it holds 0 when the ys_maxilto column is missing or
        /// null.
        /// </summary>
        public decimal maxilto;
        //         '2009-09-09, 당일복약 정보 추가
        public string etc4;
        public string etc5;
        public string etc6;
        //         '2009-10-06, 회계, 회계명 정보 추가
        public string acctdept;
        public string acctmyung;
        //         '2010-02-02, 후불관리 등재 여부 추가
        public string etc7;
        //         '2010-06-24, 2차 제약사 품목코드 추가
        public string etc8;
        //         '2011-09-27, 가등록 제품여부 추가
        public string etc9;
        //         '2014-07-21 품목표준코드 추가
        public string etc10;
        //         '2014-09-24, 수가코드 매칭된 SAP 제품코드 추가
        public string productcode;
        //         '2014-11-12 K-코드 정보 추가
        public string special;
        //         '2015-12-22 batch 사용여부 추가
        public string notbatch;
        //         '2016-01-14 약제관리료 집계 여부추가 (0 또는 A일 때 집계됨)
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        public string etc16;
        public string etc17;
        public string etc18;
        public string etc19;
        public string etc20;
        //         '2017-06-02 약제관리료 실시간 집계 여부추가 (A일 때 집계됨)
        public string notacting;
        public string etc21;
        public string etc22;
        public string etc23;
        public string etc24;
        public string etc25;
        //         처방전에 불필요한 항목으로 집계하는 건에 대하여 집계 방식(빼기)를 변경
        public string notjumsu;
        /// <summary>
        /// The constructor sets this to true, which separates a row-built value from
        /// default(YsModel), where it is false.
        /// </summary>
        public bool hasData;

        /// <summary>
        /// New fields need an assignment here, since no other member of the struct fills them.
        /// Column lookups tolerate a row whose table lacks any of these columns.
        /// </summary>
        public YsModel(DataRow dRc)
        {
            // Returns the cell when the row's table has a column of that name, and null otherwise.
            // A present but empty cell comes back as DBNull, unchanged.
            object getValue( object colNm)
            {
                return dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(colNm)] : null;
            }
            // Concatenating with "" makes both null (a missing column) and DBNull read as an empty
            // string before the trim. For example, a cell holding " A12 " becomes "A12".
            code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_code"), "")));
            hmcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_hmcode"), "")));
            yakgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_yakgu"), "")));
            sutakgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_sutakgu"), "")));
            yoyangno = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_yoyangno"), "")));
            bunryu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_bunryu"), "")));
            danwi = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_danwi"), "")));
            dcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_dcode"), "")));
            haesu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_haesu"), "")));
            ilto = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_ilto"), "")));
            day = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_day"), "")));
            bucode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_bucode"), "")));
            bubcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_bubcode"), "")));
            skcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_skcode"), "")));
            jungji = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_jungji"), "")));
            yewe = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_yewe"), "")));
            gmcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_gmcode"), "")));
            amp = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_amp"), "")));
            daycheck = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_daycheck"), "")));
            haesucheck = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_haesucheck"), "")));
            yongbup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_yongbup"), "")));
            jobang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_jobang"), "")));
            chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_chamgo"), "")));
            sungbun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_sungbun"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_username"), "")));
            minwg = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_minwg"), "")));
            maxwg = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_maxwg"), "")));
            addwg = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_addwg"), "")));
            minilto = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_minilto"), "")));
            addilto = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_addilto"), "")));
            wechk = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_wechk"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc3"), "")));
            jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_jinchal"), "")));
            // DBNull is swapped for null because Conversions.ToDecimal turns null into 0. A
            // missing column also arrives as null and gives 0, while a value that cannot convert
            // to a decimal throws.
            maxilto = Conversions.ToDecimal(getValue("ys_maxilto") is DBNull ? null : getValue("ys_maxilto"));
            // This is assigned out of declaration order, which has no effect, since each
            // assignment reads its own column independently.
            notjumsu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_notjumsu"), "")));
            //             2009-09-09, 당일복약 정보 추가
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc5"), "")));
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc6"), "")));
            //             '2009-10-06, 회계, 회계명 정보 추가
            acctdept = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_acctdept"), "")));
            acctmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_acctmyung"), "")));
            //             '2010-02-02, 후불관리 등재 여부 추가
            etc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc7"), "")));
            //             '2010-06-24, 2차 제약사 품목코드 추가
            etc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc8"), "")));
            //             '2011-09-28, 가등록 제품여부 추가
            etc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc9"), "")));
            //             '2014-07-21 품목표준코드 추가
            etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc10"), "")));
            //             '2014-09-24 매칭된 SAP 제품코드 추가
            productcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_productcode"), "")));
            //             '2014-11-12 K-코드 정보 추가
            special = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_special"), "")));
            //             '2014-12-22 batch 사용여부 추가
            notbatch = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_notbatch"), "")));
            //             '2016-01-14, 약제관리료 정보 추가
            etc11 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc11"), "")));
            etc12 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc12"), "")));
            etc13 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc13"), "")));
            etc14 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc14"), "")));
            etc15 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc15"), "")));
            etc16 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc16"), "")));
            etc17 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc17"), "")));
            etc18 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc18"), "")));
            etc19 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc19"), "")));
            etc20 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc20"), "")));
            //17.06.02, 약제관리료 실시간집계 여부 추가
            notacting = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_notacting"), "")));
            etc21 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc21"), "")));
            etc22 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc22"), "")));
            etc23 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc23"), "")));
            etc24 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc24"), "")));
            etc25 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("ys_etc25"), "")));
            // This is set last, after every column read has succeeded; if a conversion above
            // throws, no value is produced at all.
            hasData = true;
        }
    }

    /// <summary>
    /// Mutable record filled in place. Because it is a struct, calling SetVariables_Sk on a copy,
    /// such as a value read out of a collection, changes only that copy.
    /// </summary>
    public struct CallVariableModel
    {
        /// <summary>
        /// After SetVariables_Sk, this holds the sk_code value with its dots removed, plus one dot
        /// after the third character when it is longer than three.
        /// </summary>
        public string code;
        public string yCode;
        public string myung;
        public string engMyung;
        public string sk_kwamok;
        public string sk_imperfect;
        /// <summary>
        /// Integer read from the skn_ilyun column rather than an sk_ one; it is 0 when that column
        /// is absent.
        /// </summary>
        public int sk_ilyun;
        public string gu;
        public string gubun;
        public string bu;
        public string yewe;
        public string ilto;
        public string haesu;
        public string chongto;
        public string yongbup;
        public string chamgo;
        public string basis;
        public string seCode;
        public string chim;
        public string hyul1;
        public string hyul2;
        public string hyul3;
        public string oneDose;
        public string interval;
        public string maxHaesu;
        public int mcSeq;
        public string jGubun;
        public string pulimYn;
        public string tag;
        public bool mcChongtoFix;

        /// <summary>
        /// Overwrites only code, myung, engMyung, sk_kwamok, sk_imperfect and sk_ilyun. yCode, gu,
        /// the hyul fields, mcSeq, mcChongtoFix and the rest keep whatever they held before the
        /// call.
        /// </summary>
        public void SetVariables_Sk(DataRow dRC)
        {
            // This is the same absent-column lookup as in YsModel: a missing column yields null,
            // which the concatenations below turn into an empty string.
            object getValue(object colNm) => dRC.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRC[Conversions.ToString(colNm)] : null;

            // Trims first, then removes every dot; a start of 1 and a count of -1 mean all
            // occurrences, matched by exact character. This way an already dotted code and an
            // undotted one reduce to the same form.
            code = Strings.Replace(Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sk_code"), ""))), ".", "", 1, -1, CompareMethod.Binary);

            // Re-inserts a single dot after the third character, so "A0901" and "A09.01" both
            // become "A09.01". A code of three characters or fewer, such as "J00", stays undotted,
            // and an empty code stays empty since its length is 0.
            if (Strings.Len(code) > 3)
                code = Strings.Mid(code, 1, 3) + "." + Strings.Mid(code, 4);

            // The two names come from the sk_kormyung and sk_engmyung columns, trimmed, and are
            // empty when those columns are absent.
            myung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sk_kormyung"), "")));
            engMyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sk_engmyung"), "")));
            sk_kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sk_kwamok"), "")));
            sk_imperfect = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(getValue("sk_imperfect"), "")));


            // An empty or absent sk_imperfect becomes "0", so this field is never empty after the
            // call. Whitespace-only text was trimmed to "" above and also ends up as "0".
            if (Operators.CompareString(sk_imperfect, "", false) == 0)
                sk_imperfect = "0";


            // Conversions.ToInteger maps null, from a missing column, to 0, while text that is not
            // numeric throws an InvalidCastException.
            sk_ilyun = Conversions.ToInteger(getValue("skn_ilyun"));
        }
    }
}
