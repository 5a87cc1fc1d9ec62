/*
 * Copies one DataRow's so_ columns into the eight string fields of SoModel, using the same lookup
 * as SnModel. A column the row's table lacks, or a null value, becomes an empty string, and every
 * value is trimmed. The rows come from queries whose column list SoData.GetList lets callers
 * narrow through fromQuery, so a missing column must not fail.
 */
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System;
using System.Linq;

namespace lanviNix
{
    public struct SoModel
    {
        public string code;
        public string gubun;
        public string name;
        public string myung;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;

        public SoModel(DataRow dRc)
        {
            // Checks the column name against the row's table first and returns null for a name it
            // lacks, then fetches the value through a late-bound indexer call.
            Func<object, object> _ColNRData =
             (object colNm) =>
             {
                 if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                     return null;

                 object[] colNmArr = new object[] { colNm };
                 bool[] CopyBack = new bool[] { true };

                 // A DBNull value is returned as it is; the concatenation below turns it into "".
                 object colValue = NewLateBinding.LateGet(dRc, null, "Item", colNmArr, null, null, CopyBack);

                 if (CopyBack[0])
                     colNm = RuntimeHelpers.GetObjectValue(colNmArr[0]);

                 return colValue;
             };

            // Every field is text, so unlike SnModel no column here can throw on DBNull; " X "
            // becomes "X".
            this.code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_code"), "")));
            this.gubun = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_gubun"), "")));
            this.name = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_name"), "")));
            this.myung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_myung"), "")));
            this.username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_username"), "")));
            this.etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_etc1"), "")));
            this.etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_etc2"), "")));
            this.etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(_ColNRData("so_etc3"), "")));
        }
    }
}
