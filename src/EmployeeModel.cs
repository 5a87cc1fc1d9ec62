/*
 * Holds one employee row as a struct whose fields mirror the emp_-prefixed columns, built from a
 * DataRow. Two local helpers do the reading: one returns null for a column the row's table lacks,
 * the other turns DBNull into null so the binary sign column can be cast. Text fields are trimmed
 * and never null after construction.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public struct EmployeeModel
    {
        public string bcode;
        public string code;
        public string ymd; //입력일자
        public string eymd;
        public string userid; //사용자ID
        public string name; //성명
        public string ename;
        public string position;
        public string meonheo; //면허번호
        public string jumin; // 주민번호
        public string sex;
        public string birthday;
        public string tel; //사무실전화
        public string hptel; //핸드폰
        public string email; //이메일
        public string post; //우편번호
        public string juso;
        public string university;
        public string hakbun;
        public string chamgo;
        public byte[] sign;
        public string dc;
        public string inuser;
        public string upuser;
        public string dcuser;
        public string indate;
        public string update;
        public string dcdate;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public EmployeeModel(DataRow dRc)
        {
            // Returning null for an absent column lets rows from narrow SELECT lists build without
            // throwing.
            Func<string, object> colToData = (string colNm) =>
            {
                if (!dRc.Table.Columns.Contains(colNm))
                {
                    return null;
                }

                return dRc[colNm];
            };

            // Information.IsDBNull is true only for DBNull.Value; a null from a missing column
            // passes through as null too, so both cases reach the cast as null.
            Func<object, object> dbNullToNull = (object data) =>
            {
                if (!Information.IsDBNull(data))
                {
                    return data;
                }

                return null;
            };

            // Adding "" turns null and DBNull into an empty string before Trim, e.g. " 0012 "
            // becomes "0012".
            bcode = (colToData("emp_bcode") + "").Trim();
            code = (colToData("emp_code") + "").Trim();
            ymd = (colToData("emp_ymd") + "").Trim();
            eymd = (colToData("emp_eymd") + "").Trim();
            userid = (colToData("emp_userid") + "").Trim();
            name = (colToData("emp_name") + "").Trim();
            ename = (colToData("emp_ename") + "").Trim();
            position = (colToData("emp_position") + "").Trim();
            meonheo = (colToData("emp_meonheo") + "").Trim();
            jumin = (colToData("emp_jumin") + "").Trim();
            sex = (colToData("emp_sex") + "").Trim();
            birthday = (colToData("emp_birthday") + "").Trim();
            tel = (colToData("emp_tel") + "").Trim();
            hptel = (colToData("emp_hptel") + "").Trim();
            email = (colToData("emp_email") + "").Trim();
            post = (colToData("emp_post") + "").Trim();
            juso = (colToData("emp_juso") + "").Trim();
            university = (colToData("emp_university") + "").Trim();
            hakbun = (colToData("emp_hakbun") + "").Trim();
            chamgo = (colToData("emp_chamgo") + "").Trim();
            // Casting null to byte[] gives null, so sign stays null when the column is missing or
            // holds DBNull; a stored value of another type makes the cast throw
            // InvalidCastException.
            sign = (byte[])dbNullToNull(colToData("emp_sign"));
            dc = (colToData("emp_dc") + "").Trim();
            inuser = (colToData("emp_inuser") + "").Trim();
            upuser = (colToData("emp_upuser") + "").Trim();
            dcuser = (colToData("emp_dcuser") + "").Trim();
            // indate, update and dcdate are kept as trimmed text through the value's ToString,
            // whatever type the column holds.
            indate = (colToData("emp_indate") + "").Trim();
            update = (colToData("emp_update") + "").Trim();
            dcdate = (colToData("emp_dcdate") + "").Trim();
            etc1 = (colToData("emp_etc1") + "").Trim();
            etc2 = (colToData("emp_etc2") + "").Trim();
            etc3 = (colToData("emp_etc3") + "").Trim();
            etc4 = (colToData("emp_etc4") + "").Trim();
            etc5 = (colToData("emp_etc5") + "").Trim();
        }
    }
}
