/*
 * Copies one database row into an EyeExamCodeModel value, one eec_ column per field. Numeric
 * columns are converted and text columns are trimmed. A column missing from the row's table yields
 * 0 or an empty string instead of throwing.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public struct EyeExamCodeModel
    {
        public long auto;
        public string code;
        public int rowindex;
        public int colindex;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;

        public EyeExamCodeModel(DataRow dRc)
        {
            // Returns null for a column the result set lacks, so rows from a partial SELECT list
            // still construct.
            var Fz = new Func<string, object>(colNm =>
            {
                return dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;
            });
            var Tz = new Func<string, string>(colNm =>
            {
                return Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(Fz(colNm), "")));
            });

            auto = Conversions.ToLong(Fz("eec_auto"));
            code = Tz("eec_code");
            rowindex = Conversions.ToInteger(Fz("eec_rowindex"));
            colindex = Conversions.ToInteger(Fz("eec_colindex"));
            etc1 = Tz("eec_etc1");
            etc2 = Tz("eec_etc2");
            etc3 = Tz("eec_etc3");
            etc4 = Tz("eec_etc4");
            etc5 = Tz("eec_etc5");
        }

    }
}
