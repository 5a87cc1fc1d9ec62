/*
 * Holds one mrattrsitem row: a code, an integer sequence, the item text and five spare text
 * columns. The constructor reads each column through a lookup that returns null when the column
 * was not selected. It trims text fields into non-null strings and sets hasData to mark a filled
 * model.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public struct MrattrsitemModel
    {
        public string code;
        public int sequence;
        public string item;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public bool hasData;

        public MrattrsitemModel(DataRow dRc)
        {
            this = default;

            // Checking the table's columns first lets a narrow fromQuery build a partial model
            // instead of throwing.
            System.Func<string, object> n = (colNm) =>
            {
                if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                    return null;
                return dRc[colNm];
            };

            code = Strings.Trim(Conversions.ToString(n("mrai_code") + ""));
            // A missing column gives null, which converts to a sequence of 0.
            sequence = Conversions.ToInteger(n("mrai_sequence"));
            item = Strings.Trim(Conversions.ToString(n("mrai_item") + ""));
            etc1 = Strings.Trim(Conversions.ToString(n("mrai_etc1") + ""));
            etc2 = Strings.Trim(Conversions.ToString(n("mrai_etc2") + ""));
            etc3 = Strings.Trim(Conversions.ToString(n("mrai_etc3") + ""));
            etc4 = Strings.Trim(Conversions.ToString(n("mrai_etc4") + ""));
            etc5 = Strings.Trim(Conversions.ToString(n("mrai_etc5") + ""));
            hasData = true;
        }
    }
}
