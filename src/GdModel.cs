/*
 * Turns one row of a gd result set into a GdModel value by reading each gd_-prefixed column into
 * the field with the same suffix. Text columns are converted to strings and trimmed, gd_auto and
 * gd_jrauto become long, and gd_acsign and gd_opsign stay raw byte arrays. A column the query did
 * not select is read as an empty value, so a row from a narrow SELECT still builds a struct, with
 * the other fields blank or zero. The struct has no behaviour beyond this constructor, and callers
 * read its public fields directly.
 */
using System;
using System.Data;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


// gd 테이블과 상응하며 진료정보 칼럼을 포함한다.
namespace lanviNix
{
    /// <summary>
    /// As a value type, copies are independent. default(GdModel) has every string and byte array
    /// null, while a constructed one never has a null string.
    /// </summary>
    public struct GdModel
    {
        /// <summary>
        /// auto and jrauto are the only numeric fields. Every other field except the two byte
        /// arrays is text, including the date and time columns, which are kept as stored apart from
        /// trimming.
        /// </summary>
        public long auto;
        public long jrauto;
        public string saup;
        public string weibgu;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string ymd;
        public string ibymd;
        public string time;
        public string gubun;
        public string sebugubun;
        public string chk;
        public string jupymd;
        public string juptime;
        public string jupchk;
        public string cymd;
        public string ctime;
        public string suname;
        public string jumin;
        public string birthday;
        public string sex;
        public string nai;
        public string bscode;
        public string erchk;
        public string spchk;
        public string snchk;
        public string techk;
        public string okchk;
        public string chamgo;
        public string jinryochk;
        public string username;
        public string jusername;
        public string cusername;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string dc;
        public string progress;
        public string progressrtf;
        public string indate;
        public string acdate;
        public string opdate;
        public string acuser;
        public string opuser;
        /// <summary>
        /// acsign and opsign hold the column bytes as returned, or null when the column is DBNull
        /// or absent; nothing here decompresses or checks them.
        /// </summary>
        public byte[] acsign;
        public byte[] opsign;
        public string accert;
        public string opcert;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string dursend;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        public string joje;
        public string yakgubun;
        public string ordergubun;

        /// <summary>
        /// Chaining to this() sets every field to its default before the body assigns them one by
        /// one. dRc must not be null, because its Table is read for every column lookup.
        /// </summary>
        public GdModel(DataRow dRc)
            : this()
        {
            // Used only for the two byte-array columns. DBNull becomes null, so the byte[] cast
            // gives null instead of throwing; any other value that is not a byte[] still fails the
            // cast.
            Func<object, object> dbValue = data => Information.IsDBNull(data) == false ? data : null;
            // Looks the name up in the row's table and returns null when the column is missing, so
            // selecting a subset of columns never throws here.
            Func<string, object> GetRow = colNm => dRc.Table.Columns.Contains(colNm) ? dRc[colNm] : null;

            // Conversions.ToLong turns a missing column (null) into 0, and a numeric or
            // numeric-string value converts normally, e.g. "42" gives 42.
            auto = Conversions.ToLong(GetRow("gd_auto"));
            jrauto = Conversions.ToLong(GetRow("gd_jrauto"));
            // The + "" makes this a string concatenation, so a null from a missing column and a
            // DBNull both become "", and other values use their ToString. Trim then strips
            // surrounding spaces, e.g. " 0012 " becomes "0012". The same pattern repeats for every
            // text field below.
            saup = Strings.Trim(Conversions.ToString(GetRow("gd_saup") + ""));
            weibgu = Strings.Trim(Conversions.ToString(GetRow("gd_weibgu") + ""));
            chart = Strings.Trim(Conversions.ToString(GetRow("gd_chart") + ""));
            yuhyung = Strings.Trim(Conversions.ToString(GetRow("gd_yuhyung") + ""));
            jinchal = Strings.Trim(Conversions.ToString(GetRow("gd_jinchal") + ""));
            ymd = Strings.Trim(Conversions.ToString(GetRow("gd_ymd") + ""));
            ibymd = Strings.Trim(Conversions.ToString(GetRow("gd_ibymd") + ""));
            time = Strings.Trim(Conversions.ToString(GetRow("gd_time") + ""));
            gubun = Strings.Trim(Conversions.ToString(GetRow("gd_gubun") + ""));
            sebugubun = Strings.Trim(Conversions.ToString(GetRow("gd_sebugubun") + ""));
            chk = Strings.Trim(Conversions.ToString(GetRow("gd_chk") + ""));
            jupymd = Strings.Trim(Conversions.ToString(GetRow("gd_jupymd") + ""));
            juptime = Strings.Trim(Conversions.ToString(GetRow("gd_juptime") + ""));
            jupchk = Strings.Trim(Conversions.ToString(GetRow("gd_jupchk") + ""));
            cymd = Strings.Trim(Conversions.ToString(GetRow("gd_cymd") + ""));
            ctime = Strings.Trim(Conversions.ToString(GetRow("gd_ctime") + ""));
            suname = Strings.Trim(Conversions.ToString(GetRow("gd_suname") + ""));
            jumin = Strings.Trim(Conversions.ToString(GetRow("gd_jumin") + ""));
            birthday = Strings.Trim(Conversions.ToString(GetRow("gd_birthday") + ""));
            sex = Strings.Trim(Conversions.ToString(GetRow("gd_sex") + ""));
            nai = Strings.Trim(Conversions.ToString(GetRow("gd_nai") + ""));
            bscode = Strings.Trim(Conversions.ToString(GetRow("gd_bscode") + ""));
            erchk = Strings.Trim(Conversions.ToString(GetRow("gd_erchk") + ""));
            spchk = Strings.Trim(Conversions.ToString(GetRow("gd_spchk") + ""));
            snchk = Strings.Trim(Conversions.ToString(GetRow("gd_snchk") + ""));
            techk = Strings.Trim(Conversions.ToString(GetRow("gd_techk") + ""));
            okchk = Strings.Trim(Conversions.ToString(GetRow("gd_okchk") + ""));
            chamgo = Strings.Trim(Conversions.ToString(GetRow("gd_chamgo") + ""));
            jinryochk = Strings.Trim(Conversions.ToString(GetRow("gd_jinryochk") + ""));
            username = Strings.Trim(Conversions.ToString(GetRow("gd_username") + ""));
            jusername = Strings.Trim(Conversions.ToString(GetRow("gd_jusername") + ""));
            cusername = Strings.Trim(Conversions.ToString(GetRow("gd_cusername") + ""));
            etc1 = Strings.Trim(Conversions.ToString(GetRow("gd_etc1") + ""));
            etc2 = Strings.Trim(Conversions.ToString(GetRow("gd_etc2") + ""));
            etc3 = Strings.Trim(Conversions.ToString(GetRow("gd_etc3") + ""));
            etc4 = Strings.Trim(Conversions.ToString(GetRow("gd_etc4") + ""));
            etc5 = Strings.Trim(Conversions.ToString(GetRow("gd_etc5") + ""));
            dc = Strings.Trim(Conversions.ToString(GetRow("gd_dc") + ""));
            progress = Strings.Trim(Conversions.ToString(GetRow("gd_progress") + ""));
            // progressrtf goes through the same trim as plain text, so leading or trailing spaces
            // in the stored content are removed too.
            progressrtf = Strings.Trim(Conversions.ToString(GetRow("gd_progressrtf") + ""));
            indate = Strings.Trim(Conversions.ToString(GetRow("gd_indate") + ""));
            acdate = Strings.Trim(Conversions.ToString(GetRow("gd_acdate") + ""));
            opdate = Strings.Trim(Conversions.ToString(GetRow("gd_opdate") + ""));
            acuser = Strings.Trim(Conversions.ToString(GetRow("gd_acuser") + ""));
            opuser = Strings.Trim(Conversions.ToString(GetRow("gd_opuser") + ""));
            // Passed through dbValue instead of being converted, so the bytes stay exactly as the
            // row holds them.
            acsign = (byte[])dbValue(GetRow("gd_acsign"));
            opsign = (byte[])dbValue(GetRow("gd_opsign"));
            accert = Strings.Trim(Conversions.ToString(GetRow("gd_accert") + ""));
            opcert = Strings.Trim(Conversions.ToString(GetRow("gd_opcert") + ""));
            etc6 = Strings.Trim(Conversions.ToString(GetRow("gd_etc6") + ""));
            etc7 = Strings.Trim(Conversions.ToString(GetRow("gd_etc7") + ""));
            etc8 = Strings.Trim(Conversions.ToString(GetRow("gd_etc8") + ""));
            etc9 = Strings.Trim(Conversions.ToString(GetRow("gd_etc9") + ""));
            etc10 = Strings.Trim(Conversions.ToString(GetRow("gd_etc10") + ""));
            dursend = Strings.Trim(Conversions.ToString(GetRow("gd_dursend") + ""));
            etc11 = Strings.Trim(Conversions.ToString(GetRow("gd_etc11") + ""));
            etc12 = Strings.Trim(Conversions.ToString(GetRow("gd_etc12") + ""));
            etc13 = Strings.Trim(Conversions.ToString(GetRow("gd_etc13") + ""));
            etc14 = Strings.Trim(Conversions.ToString(GetRow("gd_etc14") + ""));
            etc15 = Strings.Trim(Conversions.ToString(GetRow("gd_etc15") + ""));
            joje = Strings.Trim(Conversions.ToString(GetRow("gd_joje") + ""));
            yakgubun = Strings.Trim(Conversions.ToString(GetRow("gd_yakgubun") + ""));
            ordergubun = Strings.Trim(Conversions.ToString(GetRow("gd_ordergubun") + ""));
        }
    }
}
