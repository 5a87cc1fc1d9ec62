/*
 * Holds one row of an mce table, its columns prefixed mce_, as trimmed strings plus one integer,
 * built from a DataRow. Each field reads its column through a name lookup that tolerates columns
 * missing from the query, so a partial SELECT still constructs a value. Unlike McModel it has no
 * hasData flag, so whether a value holds data has to be judged from the fields themselves.
 */
using System;
using System.Data;

namespace lanviNix
{
    public struct MceModel
    {
        public string code;
        public string index;
        public string yscode;
        /// <summary>
        /// The only numeric field; filled with Conversions.ToInteger rather than the trim pattern
        /// used for the strings.
        /// </summary>
        public int dup;
        public string yewe;
        public string gupyeo;
        public string ilto;
        public string chongto;
        public string haesu;
        public string yongbup;
        public string onedose;
        public string interval;
        public string maxhaesu;
        public string hyul1;
        public string hyul2;
        public string hyul3;
        public string username;
        public string etc1;
        public string etc2;
        public string etc3;
        public string chamgo;
        public string etc4;
        public string etc5;
        public string etc6;
        public string basis;
        public string secode;
        public string chim;

        public MceModel(DataRow dRc)
        {
            // Returns the column value, or null when the table has no column of that name, for
            // instance when the query selected only mce_code.
            Func<object, object> ColVal = colNm =>
            {
                return dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            };

            // Concatenating with "" maps null or DBNull to an empty string before Strings.Trim
            // removes surrounding spaces, so a stored " X1 " becomes "X1"; every string field
            // below follows this pattern.
            code = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_code") + "") ?? "";
            index = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_index") + "") ?? "";
            yscode = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_yscode") + "") ?? "";
            // Conversions.ToInteger turns a missing column's null into 0 and parses numeric text,
            // so "2" becomes 2.
            dup = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(ColVal("mce_dup"));
            yewe = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_yewe") + "") ?? "";
            gupyeo = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_gupyeo") + "") ?? "";
            ilto = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_ilto") + "") ?? "";
            chongto = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_chongto") + "") ?? "";
            haesu = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_haesu") + "") ?? "";
            yongbup = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_yongbup") + "") ?? "";
            onedose = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_onedose") + "") ?? "";
            interval = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_interval") + "") ?? "";
            maxhaesu = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_maxhaesu") + "") ?? "";
            hyul1 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_hyul1") + "") ?? "";
            hyul2 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_hyul2") + "") ?? "";
            hyul3 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_hyul3") + "") ?? "";
            username = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_username") + "") ?? "";
            etc1 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc1") + "") ?? "";
            etc2 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc2") + "") ?? "";
            etc3 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc3") + "") ?? "";
            chamgo = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_chamgo") + "") ?? "";
            etc4 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc4") + "") ?? "";
            etc5 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc5") + "") ?? "";
            etc6 = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_etc6") + "") ?? "";
            basis = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_basis") + "") ?? "";
            secode = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_secode") + "") ?? "";
            chim = Microsoft.VisualBasic.Strings.Trim(ColVal("mce_chim") + "") ?? "";
        }
    }
}
