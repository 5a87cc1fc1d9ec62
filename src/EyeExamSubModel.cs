/*
 * Builds an EyeExamSubModel from one eyeexamsub row and compares two models by their exam values.
 * ees_auto and ees_eeauto are read as longs and the other columns become trimmed strings.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct EyeExamSubModel
    {
        public long auto;
        public long eeauto;
        public string code;
        public string chk;
        public string left;
        public string right;
        public string complete;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public EyeExamSubModel(DataRow dRc)
        {
            // Returns null for a column missing from the result set. That null becomes 0 in the
            // long fields and an empty string in the text fields.
            var Fz = new Func<string, object>(colNm =>
            {
                return dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
            });
            var Tz = new Func<string, string>(colNm =>
            {
                return Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Fz(colNm), "")));
            });

            auto = Conversions.ToLong(Fz("ees_auto"));
            eeauto = Conversions.ToLong(Fz("ees_eeauto"));
            code = Tz("ees_code");
            chk = Tz("ees_chk");
            left = Tz("ees_left");
            right = Tz("ees_right");
            complete = Tz("ees_complete");
            etc1 = Tz("ees_etc1");
            etc2 = Tz("ees_etc2");
            etc3 = Tz("ees_etc3");
            etc4 = Tz("ees_etc4");
            etc5 = Tz("ees_etc5");
        }

        public static bool IsEqual(EyeExamSubModel a, EyeExamSubModel b)
        {
            // Only chk, code, left, right and complete are compared. Two rows that differ only in
            // auto, eeauto or the etc fields still count as equal.
            return
            a.chk == b.chk &&
            a.code == b.code &&
            a.left == b.left &&
            a.right == b.right &&
            a.complete == b.complete;
        }
    }
}
