/*
 * Builds an EyeExamOrderModel from one eyeexamorder row. auto becomes a long, dup, haesu and
 * chongto become ints, ilto becomes a double, and the rest become trimmed strings.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct EyeExamOrderModel
    {
        public long auto;
        public string code;
        public int dup;
        public string yscode;
        public string myung;
        public string gu;
        public string wecode;
        public double ilto;
        public int haesu;
        public int chongto;
        public string yongbup;
        public string chamgo;

        public EyeExamOrderModel(DataRow dRc)
        {
            // A column the result set lacks yields null. The numeric conversions turn that null
            // into 0 and Tz turns it into an empty string, which is what lets GetCodeList fetch
            // only eeo_code.
            var Fz = new Func<string, object>(colNm =>
            {
                return dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
            });
            var Tz = new Func<string, string>(colNm =>
            {
                return Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Fz(colNm), "")));
            });

            auto = Conversions.ToLong(Fz("eeo_auto"));
            code = Tz("eeo_code");
            dup = Conversions.ToInteger(Fz("eeo_dup"));
            yscode = Tz("eeo_yscode");
            myung = Tz("eeo_myung");
            gu = Tz("eeo_gu");
            wecode = Tz("eeo_wecode");
            ilto = Conversions.ToDouble(Fz("eeo_ilto"));
            haesu = Conversions.ToInteger(Fz("eeo_haesu"));
            chongto = Conversions.ToInteger(Fz("eeo_chongto"));
            yongbup = Tz("eeo_yongbup");
            chamgo = Tz("eeo_chamgo");
        }

    }
}
