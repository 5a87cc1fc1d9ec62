/*
 * Holds one foodstaff row as a value type built from a DataRow and compares two such values field
 * by field. The constructor reads each field from the column named "fs_" plus the field name,
 * yielding "" or 0 when the row's table lacks that column. IsEqual then checks the same 21 fields
 * in declaration order.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;

namespace lanviNix
{
    public struct FoodStaffModel
    {
        /// <summary>
        /// saup, ymd and gubun are the three fields FoodStaffData.SaveLog uses to locate the logged
        /// row.
        /// </summary>
        public string saup;
        public string ymd;
        public string gubun;
        /// <summary>
        /// inwon is decimal and grade is int; both pass through Visual Basic conversions, so an
        /// absent column leaves 0.
        /// </summary>
        public decimal inwon;
        public int grade;
        public string yes;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string value1;
        public string value2;
        public string value3;
        public string value4;
        public string value5;
        public string value6;
        public string value7;
        public string value8;
        public string value9;
        public string value10;

        public FoodStaffModel(DataRow dRc)
        {
            // Returns null for a column the table does not have, so partial SELECT lists still
            // construct a model.
            Func<string, object> data = (colNm) => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;

            // Concatenating string.Empty maps null and DBNull to "", so trimmed string fields are
            // never null here.
            saup = Strings.Trim(data("fs_saup") + string.Empty);
            ymd = Strings.Trim(data("fs_ymd") + string.Empty);
            gubun = Strings.Trim(data("fs_gubun") + string.Empty);
            inwon = Conversions.ToDecimal(data("fs_inwon"));
            grade = Conversions.ToInteger(data("fs_grade"));
            yes = Strings.Trim(data("fs_yes") + string.Empty);
            etc1 = Strings.Trim(data("fs_etc1") + string.Empty);
            etc2 = Strings.Trim(data("fs_etc2") + string.Empty);
            etc3 = Strings.Trim(data("fs_etc3") + string.Empty);
            etc4 = Strings.Trim(data("fs_etc4") + string.Empty);
            etc5 = Strings.Trim(data("fs_etc5") + string.Empty);
            value1 = Strings.Trim(data("fs_value1") + string.Empty);
            value2 = Strings.Trim(data("fs_value2") + string.Empty);
            value3 = Strings.Trim(data("fs_value3") + string.Empty);
            value4 = Strings.Trim(data("fs_value4") + string.Empty);
            value5 = Strings.Trim(data("fs_value5") + string.Empty);
            value6 = Strings.Trim(data("fs_value6") + string.Empty);
            value7 = Strings.Trim(data("fs_value7") + string.Empty);
            value8 = Strings.Trim(data("fs_value8") + string.Empty);
            value9 = Strings.Trim(data("fs_value9") + string.Empty);
            value10 = Strings.Trim(data("fs_value10") + string.Empty);
        }

        /// <summary>
        /// CompareString with false makes a binary, case-sensitive comparison that treats null and
        /// "" as equal. A default struct therefore equals one built from a row whose string columns
        /// are empty and whose numbers are zero. Numeric fields use ==, so an inwon of 1.0 equals
        /// 1.00.
        /// </summary>
        public bool IsEqual(FoodStaffModel fs)
        {
            return Operators.CompareString(saup, fs.saup, false) == 0
                && Operators.CompareString(ymd, fs.ymd, false) == 0
                && Operators.CompareString(gubun, fs.gubun, false) == 0
                && inwon == fs.inwon
                && grade == fs.grade
                && Operators.CompareString(yes, fs.yes, false) == 0
                && Operators.CompareString(etc1, fs.etc1, false) == 0
                && Operators.CompareString(etc2, fs.etc2, false) == 0
                && Operators.CompareString(etc3, fs.etc3, false) == 0
                && Operators.CompareString(etc4, fs.etc4, false) == 0
                && Operators.CompareString(etc5, fs.etc5, false) == 0
                && Operators.CompareString(value1, fs.value1, false) == 0
                && Operators.CompareString(value2, fs.value2, false) == 0
                && Operators.CompareString(value3, fs.value3, false) == 0
                && Operators.CompareString(value4, fs.value4, false) == 0
                && Operators.CompareString(value5, fs.value5, false) == 0
                && Operators.CompareString(value6, fs.value6, false) == 0
                && Operators.CompareString(value7, fs.value7, false) == 0
                && Operators.CompareString(value8, fs.value8, false) == 0
                && Operators.CompareString(value9, fs.value9, false) == 0
                && Operators.CompareString(value10, fs.value10, false) == 0;
        }
    }
}
