/*
 * Builds a disease-code struct from a DataRow, reading twenty sk_ columns by name into string
 * fields. Each value is converted to a string, with missing columns and database nulls turned into
 * an empty string, and then trimmed. A model built from a row therefore never holds null strings.
 * Number-like columns such as the age bounds are kept as text, leaving any parsing to callers.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

/// <summary>
/// 상병 관련 모델
/// </summary>
namespace lanviNix
{
    /// <summary>
    /// Values built by the DataRow constructor hold "" for absent data. By contrast,
    /// default(SkModel), as SkData.GetModel returns when no row matches, holds null in every field.
    /// </summary>
    public struct SkModel
    {
        public string code;                          //SK_CODE
        public string ymd;                           //SK_YMD
        public string kormyung;                      //SK_KORMYUNG
        public string engmyung;                      //SK_ENGMYUNG
        public string chcode;                        //SK_CHCODE
        public string kwamok;                        //SK_KWAMOK
        public string mansung;                       //SK_MANSUNG
        public string jungji;                        //SK_JUNGJI
        public string username;                      //SK_USERNAME
        public string imperfect;                     //SK_IMPERFECT
        public string sex;                           //SK_SEX
        public string etc1;                          //SK_ETC1
        public string etc2;                          //SK_ETC2
        public string etc3;                          //SK_ETC3
        public string agemax;                        //SK_AGEMAX
        public string agemin;                        //SK_AGEMIN
        public string notmain;                       //SK_NOTMAIN
        public string etc4;                          //SK_ETC4
        public string etc5;                          //SK_ETC5
        public string etc6;                          //SK_ETC6

        /// <summary>
        /// 기본 생성자
        /// </summary>
        /// <param name="dRc"></param>
        public SkModel(DataRow dRc)
        {
            // Returns null only when the column is absent from the row's table. A DBNull cell is
            // passed on as DBNull and handled by the concatenation below.
            Func<object, object> col = (colNm) =>
            {
                return dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? RuntimeHelpers.GetObjectValue(dRc[Conversions.ToString(colNm)]) : null;
            };

            // Concatenating with "" through the VB operator maps both null and DBNull to "", so
            // Trim always receives a string. For example, " A01 " becomes "A01".
            code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_code"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_ymd"), "")));
            kormyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_kormyung"), "")));
            engmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_engmyung"), "")));
            chcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_chcode"), "")));
            kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_kwamok"), "")));
            mansung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_mansung"), "")));
            jungji = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_jungji"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_username"), "")));
            imperfect = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_imperfect"), "")));
            sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_sex"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc3"), "")));
            agemax = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_agemax"), "")));
            agemin = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_agemin"), "")));
            notmain = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_notmain"), "")));
            etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc4"), "")));
            etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc5"), "")));
            // All twenty fields are assigned above, which a struct constructor requires, so no
            // reset to default is needed first.
            etc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(col("sk_etc6"), "")));
        }
    }
}
