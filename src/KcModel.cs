/*
 * Holds one kc record as plain fields and builds it from a DataRow. KcData reads and sets kc1 to
 * kc10 by name through reflection, so these field names must match the kc{i} keys it uses.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public struct KcModel
    {
        public long auto;

        public string chart;

        public string yuhyung;

        public string ymd;

        public string kctime;

        public string kc1;

        public string kc2;

        public string kc3;

        public string kc4;

        public string kc5;

        public string kc6;

        public string kc7;

        public string kc8;

        public string kc9;

        public string kc10;

        public string username;

        /// <summary>
        /// Copies only the kc_ columns the row's table contains. An absent column leaves its string
        /// field empty and auto 0, so narrow SELECTs still build a model. Every string is trimmed.
        /// </summary>
        public KcModel(DataRow dRc)
        {
            this = new KcModel();
            System.Func<object, object> f = colNm =>
                dRc.Table.Columns.Contains(Conversions.ToString(colNm))
                    ? dRc[Conversions.ToString(colNm)]
                    : null;

            auto = Conversions.ToLong(f("kc_auto"));
            chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_chart"), "")));
            yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_yuhyung"), "")));
            ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_ymd"), "")));
            kctime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_kctime"), "")));
            kc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_1"), "")));
            kc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_2"), "")));
            kc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_3"), "")));
            kc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_4"), "")));
            kc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_5"), "")));
            kc6 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_6"), "")));
            kc7 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_7"), "")));
            kc8 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_8"), "")));
            kc9 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_9"), "")));
            kc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_10"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kc_username"), "")));
        }

        /// <summary>
        /// Equal when ymd and kctime match, with null counted as empty, and each of kc1 to kc10
        /// compares equal. auto, chart, yuhyung and username are ignored. Every field is checked
        /// even after a difference.
        /// </summary>
        public static bool IsEqaul(KcModel a, KcModel b)
        {
            var equal = true;

            if ((a.ymd ?? "") != (b.ymd ?? "")
                || (a.kctime ?? "") != (b.kctime ?? "")) //2024.05.23 ymd, kctime이 다를시 다른 model로 판단
            {
                equal = false;
            }

            for (var i = 1; i <= 10; i++)
            {
                var name = $"kc{i}"; //kc1
                //값을 가져와서 비교
                if (Operators.ConditionalCompareObjectNotEqual(CsReflection.GetStructValue<KcModel>(a, name), CsReflection.GetStructValue<KcModel>(b, name), false))
                {
                    equal = false;
                }
            }

            return equal;
        }

    }
}
