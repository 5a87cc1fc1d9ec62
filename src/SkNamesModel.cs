/*
 * Carries one sknames row, read from a DataRow by column name so that partial selects still load.
 * The name and etc fields become trimmed strings, empty when the column is missing. code and ymd
 * are converted directly, without that fallback or trimming. A missing ilyun column yields 0.
 */
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct SkNamesModel
    {
        public string code;
        public string ymd;
        public int ilyun;
        public string kormyung;
        public string engmyung;
        public string etc1;
        public string etc2;
        public string etc3;

        public SkNamesModel(DataRow dRc)
        {
            object FieldVal(string columnName)
            {
                return dRc.Table.Columns.Contains(columnName) ? dRc[columnName] : null;
            }

            // Every field is zeroed first, so the struct is fully assigned before any member is
            // set.
            this = default;
            code = Conversions.ToString(FieldVal("skn_code"));
            ymd = Conversions.ToString(FieldVal("skn_ymd"));
            ilyun = Conversions.ToInteger(FieldVal("skn_ilyun"));
            kormyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("skn_kormyung"), "")));
            engmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("skn_engmyung"), "")));
            etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("skn_etc1"), "")));
            etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("skn_etc2"), "")));
            etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("skn_etc3"), "")));
        }

    }
}
