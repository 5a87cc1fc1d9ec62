// ComBase: the maker's base helper library. VB-style value conversion and the ward/room/bed code display.
using System;
using System.Globalization;
using Microsoft.VisualBasic;

namespace ComBase
{
    public static class Extensions
    {
        /// <summary>VB Val: the number at the start of the text ("0012" gives 12, "12a" gives 12), 0 when there is none.</summary>
        public static double Val(this string text) => Conversion.Val(text ?? "");

        /// <summary>
        /// The value as T: null and DBNull give default(T); a value already of type T is returned as is; numbers are
        /// read from text as Val does; bool is true for "True", "Y" or a non-zero number.
        /// </summary>
        public static T Val<T>(this object value)
        {
            if (value == null || value is DBNull) return default(T);
            if (value is T typed) return typed;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (type == typeof(string)) return (T)(object)text;
            if (type == typeof(bool))
            {
                bool flag = bool.TryParse(text, out bool b) ? b : text.Equals("Y", StringComparison.OrdinalIgnoreCase) || Conversion.Val(text) != 0;
                return (T)(object)flag;
            }
            return (T)Convert.ChangeType(Conversion.Val(text), type, CultureInfo.InvariantCulture);
        }

        /// <summary>A 9-character ward code shown as ward/room/bed (3, 4 and 2 characters): 005000101 gives 005/0001/01; other text is returned unchanged.</summary>
        public static string GetBsCodeStr(this string bsCode) =>
            bsCode?.Length == 9 ? bsCode.Substring(0, 3) + "/" + bsCode.Substring(3, 4) + "/" + bsCode.Substring(7, 2) : bsCode;
    }
}
