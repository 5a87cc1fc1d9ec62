/*
 * Holds the smd_ columns of one row as trimmed strings built from a DataRow. Each column is looked
 * up by name, so a query that selected only some columns still loads. A missing column yields an
 * empty string instead of an error.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;

namespace lanviNix
{
    public struct SkMidModel
    {
        public string hcode;
        public string mcode;
        public string kormyung;
        public string engmyung;
        public string sskcode;
        public string eskcode;
        public string enable;
        public string username;

        public SkMidModel(DataRow dRc)
        {
            object FieldVal(object colNm)
            {
                if (!dRc.Table.Columns.Contains(Conversions.ToString(colNm)))
                {
                    return null;
                }
                // This late-bound Item lookup reads the same value as indexing dRc by the column
                // name.
                return NewLateBinding.LateGet(dRc, null, "Item", new object[] { colNm }, null, null, null);
            };
            // Concatenating with an empty string turns the null from a missing column into text
            // before it is trimmed.
            hcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_hcode"), "")));
            mcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_mcode"), "")));
            kormyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_kormyung"), "")));
            engmyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_engmyung"), "")));
            sskcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_sskcode"), "")));
            eskcode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_eskcode"), "")));
            enable = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_enable"), "")));
            username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(FieldVal("smd_username"), "")));
        }
    }
}
