/*
 * Holds one kt record and fills it from a DataRow by copying its kt_ columns. A column missing
 * from the row's table leaves its field as an empty string, and every value is trimmed.
 */
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public struct KtModel
    {
        public string code;

        public string myung;

        public string kita;

        public string username;

        public KtModel(DataRow dRc)
        {
            this = new KtModel();
            System.Func<object, object> f = colNm => dRc.Table.Columns.Contains(Conversions.ToString(colNm)) ? dRc[Conversions.ToString(colNm)] : null;
            code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kt_code"), "")));

            myung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kt_myung"), "")));

            kita = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kt_kita"), "")));

            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(f("kt_username"), "")));
        }

    }
}
