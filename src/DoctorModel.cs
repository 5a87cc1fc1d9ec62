/*
 * Builds an immutable-by-convention snapshot of one row from a result set into a struct, one field
 * per column with the column names prefixed by "doctor_". Reads go through two small lambdas: one
 * tolerates columns missing from the row's table, the other maps database nulls to a CLR null.
 * Every text field ends up as a trimmed string that is never null, while the signature image stays
 * raw bytes or null.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;

namespace lanviNix
{
    /// <summary>
    /// Value type, so assigning or passing it copies all fields; a default-constructed instance has
    /// every field null, unlike one built from a row, whose string fields are at worst empty.
    /// </summary>
    public struct DoctorModel
    {
        public String code;
        public String ymd;
        public String saup;
        public String jungji;
        public String myung;
        public String name;
        public String meonheo;
        public String kwamok;
        public String jong;
        public String jinryogye;
        public String tel;
        public String hptel;
        public String email;
        public String post;
        public String bunji;
        public String university;
        public String hakbun;
        public String drugKey;
        public String drugEncKey;
        public String etc1;
        public String etc2;
        public String etc3;
        public String user;
        public byte[] sign;
        public String etc4;
        public String etc5;
        public String etc6;
        public String kind;
        public String skwamok;
        public String etc7;
        public String etc8;
        public String etc9;
        public String etc10;
        public String bubcode;
        public String etc11;
        public String etc12;
        public String etc13;
        public String etc14;
        public String etc15;

        /// <summary>
        /// Accepts rows from any query shape: a column absent from the table is treated like an
        /// empty value instead of raising, so a partial SELECT still yields a usable model.
        /// </summary>
        public DoctorModel(DataRow dRc)
        {
            // Looks the column up by name on the row's table first; indexing a missing name
            // directly would throw.
            Func<string, object> c = colNm => (dRc.Table.Columns.Contains(colNm)) ? dRc[colNm] : null;
            // Used only for the binary column, because the string fields already turn DBNull into
            // "" through concatenation.
            Func<object, object> dbNull = (data) => (Information.IsDBNull(data) == false) ? data : null;

            // Concatenating with "" turns both null and DBNull into an empty string, then Trim
            // strips padding, e.g. " 00012 " becomes "00012".
            code = (c("doctor_code") + "").Trim();
            ymd = (c("doctor_ymd") + "").Trim();
            saup = (c("doctor_saup") + "").Trim();
            jungji = (c("doctor_jungji") + "").Trim();
            myung = (c("doctor_myung") + "").Trim();
            name = (c("doctor_name") + "").Trim();
            meonheo = (c("doctor_meonheo") + "").Trim();
            kwamok = (c("doctor_kwamok") + "").Trim();
            jong = (c("doctor_jong") + "").Trim();
            jinryogye = (c("doctor_jinryogye") + "").Trim();
            tel = (c("doctor_tel") + "").Trim();
            hptel = (c("doctor_hptel") + "").Trim();
            email = (c("doctor_email") + "").Trim();
            post = (c("doctor_post") + "").Trim();
            bunji = (c("doctor_bunji") + "").Trim();
            university = (c("doctor_university") + "").Trim();
            hakbun = (c("doctor_hakbun") + "").Trim();
            drugKey = (c("doctor_drugkey") + "").Trim();
            drugEncKey = (c("doctor_drugenckey") + "").Trim();
            etc1 = (c("doctor_etc1") + "").Trim();
            etc2 = (c("doctor_etc2") + "").Trim();
            etc3 = (c("doctor_etc3") + "").Trim();
            user = (c("doctor_user") + "").Trim();
            // Stays null when the column is missing or holds DBNull; a non-binary value in this
            // column would make the cast throw InvalidCastException.
            sign = (byte[])dbNull(c("doctor_sign"));
            etc4 = (c("doctor_etc4") + "").Trim();
            etc5 = (c("doctor_etc5") + "").Trim();
            etc6 = (c("doctor_etc6") + "").Trim();
            kind = (c("doctor_kind") + "").Trim();
            skwamok = (c("doctor_skwamok") + "").Trim();
            etc7 = (c("doctor_etc7") + "").Trim();
            etc8 = (c("doctor_etc8") + "").Trim();
            etc9 = (c("doctor_etc9") + "").Trim();
            etc10 = (c("doctor_etc10") + "").Trim();
            bubcode = (c("doctor_bubcode") + "").Trim();
            etc11 = (c("doctor_etc11") + "").Trim();
            etc12 = (c("doctor_etc12") + "").Trim();
            etc13 = (c("doctor_etc13") + "").Trim();
            etc14 = (c("doctor_etc14") + "").Trim();
            etc15 = (c("doctor_etc15") + "").Trim();
        }
    }
}
