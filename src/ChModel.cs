/*
 * Turns one DataRow into a flat value with one field per column, each field read from the column
 * named ch_ followed by the field name. The constructor looks up every column through a helper
 * that yields null when the table lacks that column, so a row from a query that selects only some
 * columns still builds. Text fields come back trimmed and never null. Numeric fields go through
 * the VisualBasic conversion routines. The two byte-array fields stay null for absent or
 * database-null values.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// As a struct, a copy gets its own field values, but acsign and opsign still refer to the same
    /// array objects as the original.
    /// </summary>
    public struct ChModel
    {
        /// <summary>
        /// The four long fields are 0 when the row's table has no such column, because the lookup
        /// then hands null to Conversions.ToLong.
        /// </summary>
        public long auto;
        public long gdauto;
        public long jrauto;
        public long jyauto;
        /// <summary>
        /// Every string field holds trimmed text, so a cell holding "  A12 " is stored as "A12",
        /// and a missing column or a database null gives an empty string.
        /// </summary>
        public string saup;
        public string weibgu;
        public string chart;
        public string yuhyung;
        public string jinchal;
        public string ymd;
        public string gubun;
        public string sebugubun;
        public string jupymd;
        /// <summary>
        /// Converted with Conversions.ToInteger, so text such as "3" in the column becomes 3, and a
        /// missing column gives 0.
        /// </summary>
        public int dup1;
        public int dup;
        public string yscode;
        public string chk;
        public string myung;
        public string ilto;
        public string chongto;
        public string haesu;
        public string gumymd;
        public string subcode;
        public string submyung;
        public string sutakchk;
        public string jungsang;
        public string values;
        public string mcodegubun;
        public string savechk;
        public string yongbup;
        public string chamgo;
        public string username;
        public string dc;
        public string orderday;
        public int orderchongto;
        /// <summary>
        /// oilto is the only double field: a stored 1.5 stays 1.5 here, whereas an int field given
        /// 1.5 would hold 2.
        /// </summary>
        public double oilto;
        public int ohaesu;
        public int ochongto;
        public string oyongbup;
        public string osutak;
        public string progress;
        public string progressrtf;
        public string indate;
        public string acdate;
        public string opdate;
        public string acuser;
        public string opuser;
        /// <summary>
        /// acsign and opsign are the only fields that can end up null: they hold the column's byte
        /// array as read, or null when the column is missing or holds a database null.
        /// </summary>
        public byte[] acsign;
        public byte[] opsign;
        public string accert;
        public string opcert;
        public string etc1;
        public string etc2;
        public string etc3;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;
        public string ordernumber;
        public string durnumber;
        public string psymedi;
        public string dursend;
        public string etc11;
        public string etc12;
        public string etc13;
        public string etc14;
        public string etc15;
        public string addorder;
        public string hcode;
        /// <summary>
        /// Like the other int fields, these are 0 when their columns are absent.
        /// </summary>
        public int outage;
        public int joje;
        public string bubcode;
        public string buchk;
        public string buuser;
        public string budate;
        public string etc16;
        public string etc17;
        public string etc18;
        public string etc19;
        public string etc20;
        public string jgubun;

        /// <summary>
        /// Row 객체를 이용하여 초기화
        /// </summary>
        /// <param name="row"></param>
        public ChModel(DataRow row)
        {
            // Zeroes all fields before any assignment, meeting the C# rule that a struct
            // constructor leaves every field assigned.
            this = default(ChModel);

            // Column lookup shared by every assignment below. It returns null when the table has
            // no column of that name instead of letting the row indexer throw.
            Func<string, object> func = (colNm) =>
            {
                if (row.Table.Columns.Contains(colNm) == false) return null;

                // A present column's value is returned as stored, which may be DBNull.Value. The
                // string assignments absorb this because DBNull concatenated with "" gives an
                // empty string.
                return row[colNm];
            };
            // Maps DBNull.Value to null and passes anything else through. It is used only for the
            // byte-array columns, where casting DBNull to byte[] would fail.
            Func<object, object> conv = (data) =>
            {
                if (Information.IsDBNull(data)) return null;

                return data;
            };

            auto = Conversions.ToLong(func("ch_auto"));
            gdauto = Conversions.ToLong(func("ch_gdauto"));
            jrauto = Conversions.ToLong(func("ch_jrauto"));
            jyauto = Conversions.ToLong(func("ch_jyauto"));
            // object + "" is string concatenation, so null or DBNull becomes "" before Trim, and a
            // stored 42 becomes "42".
            saup = Strings.Trim(Conversions.ToString(func("ch_saup") + ""));
            weibgu = Strings.Trim(Conversions.ToString(func("ch_weibgu") + ""));
            chart = Strings.Trim(Conversions.ToString(func("ch_chart") + ""));
            yuhyung = Strings.Trim(Conversions.ToString(func("ch_yuhyung") + ""));
            jinchal = Strings.Trim(Conversions.ToString(func("ch_jinchal") + ""));
            ymd = Strings.Trim(Conversions.ToString(func("ch_ymd") + ""));
            gubun = Strings.Trim(Conversions.ToString(func("ch_gubun") + ""));
            sebugubun = Strings.Trim(Conversions.ToString(func("ch_sebugubun") + ""));
            jupymd = Strings.Trim(Conversions.ToString(func("ch_jupymd") + ""));
            dup1 = Conversions.ToInteger(func("ch_dup1"));
            dup = Conversions.ToInteger(func("ch_dup"));
            yscode = Strings.Trim(Conversions.ToString(func("ch_yscode") + ""));
            chk = Strings.Trim(Conversions.ToString(func("ch_chk") + ""));
            myung = Strings.Trim(Conversions.ToString(func("ch_myung") + ""));
            ilto = Strings.Trim(Conversions.ToString(func("ch_ilto") + ""));
            chongto = Strings.Trim(Conversions.ToString(func("ch_chongto") + ""));
            haesu = Strings.Trim(Conversions.ToString(func("ch_haesu") + ""));
            gumymd = Strings.Trim(Conversions.ToString(func("ch_gumymd") + ""));
            subcode = Strings.Trim(Conversions.ToString(func("ch_subcode") + ""));
            submyung = Strings.Trim(Conversions.ToString(func("ch_submyung") + ""));
            sutakchk = Strings.Trim(Conversions.ToString(func("ch_sutakchk") + ""));
            jungsang = Strings.Trim(Conversions.ToString(func("ch_jungsang") + ""));
            values = Strings.Trim(Conversions.ToString(func("ch_values") + ""));
            mcodegubun = Strings.Trim(Conversions.ToString(func("ch_mcodegubun") + ""));
            savechk = Strings.Trim(Conversions.ToString(func("ch_savechk") + ""));
            yongbup = Strings.Trim(Conversions.ToString(func("ch_yongbup") + ""));
            chamgo = Strings.Trim(Conversions.ToString(func("ch_chamgo") + ""));
            username = Strings.Trim(Conversions.ToString(func("ch_username") + ""));
            dc = Strings.Trim(Conversions.ToString(func("ch_dc") + ""));
            orderday = Strings.Trim(Conversions.ToString(func("ch_orderday") + ""));
            orderchongto = Conversions.ToInteger(func("ch_orderchongto"));
            oilto = Conversions.ToDouble(func("ch_oilto"));
            ohaesu = Conversions.ToInteger(func("ch_ohaesu"));
            ochongto = Conversions.ToInteger(func("ch_ochongto"));
            oyongbup = Strings.Trim(Conversions.ToString(func("ch_oyongbup") + ""));
            osutak = Strings.Trim(Conversions.ToString(func("ch_osutak") + ""));
            progress = Strings.Trim(Conversions.ToString(func("ch_progress") + ""));
            progressrtf = Strings.Trim(Conversions.ToString(func("ch_progressrtf") + ""));
            indate = Strings.Trim(Conversions.ToString(func("ch_indate") + ""));
            acdate = Strings.Trim(Conversions.ToString(func("ch_acdate") + ""));
            opdate = Strings.Trim(Conversions.ToString(func("ch_opdate") + ""));
            acuser = Strings.Trim(Conversions.ToString(func("ch_acuser") + ""));
            opuser = Strings.Trim(Conversions.ToString(func("ch_opuser") + ""));
            // The cast succeeds only for a null result or an actual byte array. Any other stored
            // type raises InvalidCastException.
            acsign = (byte[])conv(func("ch_acsign"));
            opsign = (byte[])conv(func("ch_opsign"));
            accert = Strings.Trim(Conversions.ToString(func("ch_accert") + ""));
            opcert = Strings.Trim(Conversions.ToString(func("ch_opcert") + ""));
            etc1 = Strings.Trim(Conversions.ToString(func("ch_etc1") + ""));
            etc2 = Strings.Trim(Conversions.ToString(func("ch_etc2") + ""));
            etc3 = Strings.Trim(Conversions.ToString(func("ch_etc3") + ""));
            etc4 = Strings.Trim(Conversions.ToString(func("ch_etc4") + ""));
            etc5 = Strings.Trim(Conversions.ToString(func("ch_etc5") + ""));
            etc6 = Strings.Trim(Conversions.ToString(func("ch_etc6") + ""));
            etc7 = Strings.Trim(Conversions.ToString(func("ch_etc7") + ""));
            etc8 = Strings.Trim(Conversions.ToString(func("ch_etc8") + ""));
            etc9 = Strings.Trim(Conversions.ToString(func("ch_etc9") + ""));
            etc10 = Strings.Trim(Conversions.ToString(func("ch_etc10") + ""));
            ordernumber = Strings.Trim(Conversions.ToString(func("ch_ordernumber") + ""));
            durnumber = Strings.Trim(Conversions.ToString(func("ch_durnumber") + ""));
            psymedi = Strings.Trim(Conversions.ToString(func("ch_psymedi") + ""));
            dursend = Strings.Trim(Conversions.ToString(func("ch_dursend") + ""));
            etc11 = Strings.Trim(Conversions.ToString(func("ch_etc11") + ""));
            etc12 = Strings.Trim(Conversions.ToString(func("ch_etc12") + ""));
            etc13 = Strings.Trim(Conversions.ToString(func("ch_etc13") + ""));
            etc14 = Strings.Trim(Conversions.ToString(func("ch_etc14") + ""));
            etc15 = Strings.Trim(Conversions.ToString(func("ch_etc15") + ""));
            addorder = Strings.Trim(Conversions.ToString(func("ch_addorder") + ""));
            hcode = Strings.Trim(Conversions.ToString(func("ch_hcode") + ""));
            outage = Conversions.ToInteger(func("ch_outage"));
            joje = Conversions.ToInteger(func("ch_joje"));
            bubcode = Strings.Trim(Conversions.ToString(func("ch_bubcode") + ""));
            buchk = Strings.Trim(Conversions.ToString(func("ch_buchk") + ""));
            buuser = Strings.Trim(Conversions.ToString(func("ch_buuser") + ""));
            budate = Strings.Trim(Conversions.ToString(func("ch_budate") + ""));
            etc16 = Strings.Trim(Conversions.ToString(func("ch_etc16") + ""));
            etc17 = Strings.Trim(Conversions.ToString(func("ch_etc17") + ""));
            etc18 = Strings.Trim(Conversions.ToString(func("ch_etc18") + ""));
            etc19 = Strings.Trim(Conversions.ToString(func("ch_etc19") + ""));
            etc20 = Strings.Trim(Conversions.ToString(func("ch_etc20") + ""));
            jgubun = Strings.Trim(Conversions.ToString(func("ch_jgubun") + ""));
        }
    }
}
