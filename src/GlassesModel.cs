/*
 * Holds a glasses record built from a DataRow. The constructor fills the lowercase fields from
 * gl_-prefixed columns, trimming text and keeping the gl_sign bytes that SignImage later
 * decompresses. SignImage goes through modCommon helpers on every access, in both directions.
 * GetValue and GetRightAndLeft work on single field values and must be used as a pair, because
 * both rely on the same sep constant. IsEqual compares two records field by field; its string
 * comparisons treat null and "" alike, so a default struct and one built from a row of empty
 * columns match on text and, with both signs null, yield null.
 */
using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using FarPoint.Win;

using AutoMapper;


namespace lanviNix
{
    /// <summary>
    /// Row-backed eyeglass prescription; per-eye fields hold right and left values joined by sep,
    /// packed with GetValue and split with GetRightAndLeft.
    /// </summary>
    public struct GlassesModel
    {
        /// <summary>
        /// None of the upper-case fields, AUTONUM through SAVE_USER, is assigned by the
        /// constructor, so after construction they stay null from this().
        /// </summary>
        public long AUTONUM;
        public string G_SANGHO;
        public string M_NEWJYBS;
        public string IPSA_YMD;
        public string WEIBGU;
        public string R_SPH;
        public string R_CYL;
        public string R_AXIS;
        public string R_PD;
        public string R_VA;
        public string R_BC;
        public string L_SPH;
        public string L_CYL;
        public string L_AXIS;
        public string L_PD;
        public string L_VA;
        public string L_BC;
        public string TRIAL_SPH;
        public string TRIAL_CYL;
        public string TRIAL_AXIS;
        public string TRIAL_PD;
        public string GLASSES_NAME;
        public string GLASSES_QTY;
        public string GLASSES_PRICE;
        public string GLASSES_PRICE_AMT;
        public string GLASSES_MADE_PRICE;
        public string GLASSES_MADEPRICE_AMT;
        public string GLASSES_MADE_ORDERDAY;
        public string GLASSES_MADE_REACHDAY;
        public string GLASSES_MADE_REACHSTA;
        public string CONTACT_NAME;
        public string CONTACT_QTY;
        public string CONTACT_PRICE;
        public string CONTACT_PRICE_AMT;
        public string CONTACT_BC_PRICE;
        public string CONTACT_BCPRICE_AMT;
        public string CONTACT_ORDERDAY;
        public string CONTACT_REACHDAY;
        public string CONTACT_REACHSTA;
        public string GLASSES_DELIVERYDAY;
        public string CONTACT_DELIVERYDAY;
        public string GLASSES_STOCKCUR;
        public string GLASSES_STOCKRET;
        public string CONTACT_STOCKCUR;
        public string CONTACT_STOCKRET;
        public string GLASSES_RETURNYMD;
        public string CONTACT_RETURNYMD;
        public string GLASSES_LATEST;
        public string CONTACT_LATEST;
        public string A_SANGHO;
        public string OD42_NAME;
        public string OD42_PRICE;
        public string OD42_DIVIDE_AMT;
        public string OD42_TAX_AMT;
        public string OD42_INSU;
        public string OD42_PAY;
        public string OD42_QTY;
        public string OD42_REPORTYN;
        public string OD43_NAME;
        public string OD43_PRICE;
        public string OD43_DIVIDE_AMT;
        public string OD43_TAX_AMT;
        public string OD43_INSU;
        public string OD43_PAY;
        public string OD43_QTY;
        public string OD43_REPORTYN;
        public string OD44_NAME;
        public string OD44_PRICE;
        public string OD44_DIVIDE_AMT;
        public string OD44_TAX_AMT;
        public string OD44_INSU;
        public string OD44_PAY;
        public string OD44_QTY;
        public string OD44_REPORTYN;
        public string OD45_NAME;
        public string OD45_PRICE;
        public string OD45_DIVIDE_AMT;
        public string OD45_TAX_AMT;
        public string OD45_INSU;
        public string OD45_PAY;
        public string OD45_QTY;
        public string OD45_REPORTYN;
        public string OD46_NAME;
        public string OD46_PRICE;
        public string OD46_DIVIDE_AMT;
        public string OD46_TAX_AMT;
        public string OD46_INSU;
        public string OD46_PAY;
        public string OD46_QTY;
        public string OD46_REPORTYN;
        public string OD47_NAME;
        public string OD47_PRICE;
        public string OD47_DIVIDE_AMT;
        public string OD47_TAX_AMT;
        public string OD47_INSU;
        public string OD47_PAY;
        public string OD47_QTY;
        public string OD47_REPORTYN;
        public string OD48_NAME;
        public string OD48_PRICE;
        public string OD48_DIVIDE_AMT;
        public string OD48_TAX_AMT;
        public string OD48_INSU;
        public string OD48_PAY;
        public string OD48_QTY;
        public string OD48_REPORTYN;
        public string OD49_NAME;
        public string OD49_PRICE;
        public string OD49_DIVIDE_AMT;
        public string OD49_TAX_AMT;
        public string OD49_INSU;
        public string OD49_PAY;
        public string OD49_QTY;
        public string OD49_REPORTYN;
        public string OD50_NAME;
        public string OD50_PRICE;
        public string OD50_DIVIDE_AMT;
        public string OD50_TAX_AMT;
        public string OD50_INSU;
        public string OD50_PAY;
        public string OD50_QTY;
        public string OD50_REPORTYN;
        public string OD51_NAME;
        public string OD51_PRICE;
        public string OD51_DIVIDE_AMT;
        public string OD51_TAX_AMT;
        public string OD51_INSU;
        public string OD51_PAY;
        public string OD51_QTY;
        public string OD51_REPORTYN;
        public string OD52_NAME;
        public string OD52_PRICE;
        public string OD52_DIVIDE_AMT;
        public string OD52_TAX_AMT;
        public string OD52_INSU;
        public string OD52_PAY;
        public string OD52_QTY;
        public string OD52_REPORTYN;
        public string OD53_NAME;
        public string OD53_PRICE;
        public string OD53_DIVIDE_AMT;
        public string OD53_TAX_AMT;
        public string OD53_INSU;
        public string OD53_PAY;
        public string OD53_QTY;
        public string OD53_REPORTYN;
        public string SAVE_DATE;
        public string SAVE_USER;

            /// <summary>
            /// The control characters around the slash keep a typed "/" in a value from being taken as
            /// the right/left boundary.
            /// </summary>
            const string sep = "\u0001/\u0001";

            /// <summary>
            /// auto through date are the only fields the constructor fills, each from the gl_
            /// column with the same name.
            /// </summary>
            public long auto;
            public string chart, ymd, sph, cyl, axis, add, prism, @base, pd;
            /// <summary>
            /// Holds the bytes read from gl_sign. SignImage reads and writes this same field, so
            /// the two always refer to the same data.
            /// </summary>
            public byte[] sign;
            public string chamgo, date;
            /// <summary>
            /// Reading decompresses the stored bytes and loads an image, so each get builds a new
            /// Image; setting null clears sign.
            /// </summary>
            public Image SignImage { get => sign is null ? null : modCommon.ImgLoad(modCommon.DecompressByte_FromByte(sign)); set => sign = value is null ? null : modCommon.CompressByte(modCommon.Image2Byte(value)); }
            /// <summary>
            /// dRc must not be null, because its Table is read for each column lookup.
            /// </summary>
            public GlassesModel(DataRow dRc) : this() {

                {
                    // A column missing from the row yields null, so partial SELECTs still construct;
                    // the string fields then become "" after concatenation.
                    System.Func<object, object> f = colNm => dRc.Table.Columns.Contains((string)colNm) ? dRc[Conversions.ToString(colNm)] : null;
                    // Maps DBNull to null so the byte[] cast below gives null instead of failing.
                    System.Func<object, object> v = data => DBNull.Value != data ? data : null;
                    // A missing or null gl_auto converts to 0.
                    auto = Conversions.ToLong(f("gl_auto"));
                    // ConcatenateObject with "" turns null and DBNull into "" and any other value
                    // into its string form before trimming; for example, a stored " 12345 "
                    // becomes "12345".
                    chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_chart"), "")));
                    ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_ymd"), "")));
                    // sph through pd are read and trimmed as whole strings. A separator inside
                    // them stays in place for GetRightAndLeft to split later.
                    sph = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_sph"), "")));
                    cyl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_cyl"), "")));
                    axis = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_axis"), "")));
                    add = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_add"), "")));
                    prism = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_prism"), "")));
                    @base = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_base"), "")));
                    pd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_pd"), "")));
                    // A gl_sign value that is not DBNull, not absent and not a byte array makes
                    // this cast throw.
                    sign = (byte[])v(f("gl_sign"));
                    chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_chamgo"), "")));
                    // gl_date is kept as text, so its format is whatever string the column value
                    // converts to.
                    date = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_date"), "")));
                }
            }

            /// <summary>
            /// For example, GetValue("-1.25", "-0.50") gives "-1.25" + sep + "-0.50", and this
            /// splits it back to {"-1.25", "-0.50"}. If sep occurs more than once, only the first
            /// two pieces are returned and the rest are dropped.
            /// </summary>
            public static string[] GetRightAndLeft(string value) {
                // With no separator the whole value is the right eye and the left comes from
                // modCommon.get at index 1.
                var cRtArr = Strings.Split(value, sep);
                return new string[] { cRtArr[0], modCommon.get(cRtArr, 1) };
            }
            /// <summary>
            /// Two empty sides give "" rather than a bare separator, so an empty field stays empty.
            /// </summary>
            public static string GetValue(string right, string left) {
                string GetValueRet = default;
                // CompareString treats null as "", so a null side counts as empty here.
                if (Operators.CompareString(right, "", false) == 0 && Operators.CompareString(left, "", false) == 0) {
                    GetValueRet = "";
                }
                else {
                    // The result collapses to "" only when both sides are empty. With one empty
                    // side sep is kept, e.g. ("", "-0.50") gives sep + "-0.50", which
                    // GetRightAndLeft splits back to {"", "-0.50"}.
                    GetValueRet = right + sep + left;
                }

                return GetValueRet;
            }
            /// <summary>
            /// Returns false when any text field differs, null when every text field matches but either
            /// sign is null, otherwise whether the sign lengths match; signatures are compared by
            /// length only, and auto and date are not compared.
            /// </summary>
            public static object IsEqual(GlassesModel a, GlassesModel b) =>
                Operators.CompareString(a.chart, b.chart, false) != 0 ||
                Operators.CompareString(a.ymd, b.ymd, false) != 0 ||
                Operators.CompareString(a.sph, b.sph, false) != 0 ||
                Operators.CompareString(a.cyl, b.cyl, false) != 0 ||
                Operators.CompareString(a.axis, b.axis, false) != 0 ||
                Operators.CompareString(a.add, b.add, false) != 0 ||
                Operators.CompareString(a.prism, b.prism, false) != 0 ||
                Operators.CompareString(a.@base, b.@base, false) != 0 ||
                Operators.CompareString(a.pd, b.pd, false) != 0 ||
                Operators.CompareString(a.chamgo, b.chamgo, false) != 0 ? (object)false : (a.sign is null || b.sign is null ? null : (object)(a.sign.Length == b.sign.Length));
    }
}
