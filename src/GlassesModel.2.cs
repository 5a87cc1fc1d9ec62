using lanviNix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Drawing;
using System.Linq;

namespace lanviNix {
    /// <summary>
    /// Row-backed eyeglass prescription; per-eye fields hold right and left values joined by sep,
    /// packed with GetValue and split with GetRightAndLeft.
    /// </summary>
    public struct GlassesModel {
        /// <summary>
        /// The control characters around the slash keep a typed "/" in a value from being taken as
        /// the right/left boundary.
        /// </summary>
        const string sep = "\u0001/\u0001";

        public long auto;
        public string chart, ymd, sph, cyl, axis, add, prism, @base, pd;
        public byte[] sign;
        public string chamgo, date;
        /// <summary>
        /// Reading decompresses the stored bytes and loads an image, so each get builds a new
        /// Image; setting null clears sign.
        /// </summary>
        public Image SignImage { get => sign is null ? null : modCommon.ImgLoad(modCommon.DecompressByte_FromByte(sign)); set => sign = value is null ? null : modCommon.CompressByte(modCommon.Image2Byte(value)); }
        public GlassesModel(DataRow dRc) : this() {

            {
                // A column missing from the row yields null, so partial SELECTs still construct;
                // the string fields then become "" after concatenation.
                System.Func<object, object> f = colNm => dRc.Table.Columns.Contains((string)colNm) ? dRc[Conversions.ToString(colNm)] : null;
                // Maps DBNull to null so the byte[] cast below gives null instead of failing.
                System.Func<object, object> v = data => DBNull.Value != data ? data : null;
                // A missing or null gl_auto converts to 0.
                auto = Conversions.ToLong(f("gl_auto"));
                chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_chart"), "")));
                ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_ymd"), "")));
                sph = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_sph"), "")));
                cyl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_cyl"), "")));
                axis = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_axis"), "")));
                add = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_add"), "")));
                prism = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_prism"), "")));
                @base = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_base"), "")));
                pd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_pd"), "")));
                sign = (byte[])v(f("gl_sign"));
                chamgo = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_chamgo"), "")));
                date = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("gl_date"), "")));
            }
        }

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
            if (Operators.CompareString(right, "", false) == 0 && Operators.CompareString(left, "", false) == 0) {
                GetValueRet = "";
            }
            else {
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
