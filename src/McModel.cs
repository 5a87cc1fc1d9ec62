/*
 * Holds one row of the mc or hmc table as trimmed strings, filled by the DataRow constructor that
 * McData.GetList calls for each result row. A field becomes an empty string when its column is
 * absent from the query or NULL, so callers can select only some columns. hasData separates a
 * filled value from the empty one McData.GetModel returns.
 */
using System;
using System.Data;

namespace lanviNix
{
    public struct McModel
    {
        public string code;
        public string jinchal;
        public string hmcode;
        public string jungji;
        public string myung;
        public string username;
        public string chk;
        public string bu;
        public string etc1;
        public string etc2;
        public string etc3;
        public string grpcheck;
        public string lgroup;
        public string lgroupname;
        public string mgroup;
        public string mgroupname;
        public string sgroup;
        public string sgroupname;
        public string etc4;
        public string etc5;
        public string etc6;
        public string etc7;
        public string etc8;
        public string etc9;
        public string etc10;

        /// <summary>
        /// Set true only by the DataRow constructor; a default or object-initialized struct leaves
        /// it false.
        /// </summary>
        public bool hasData;

        public McModel(DataRow dRc)
        {
            // Looks a column up by name and yields null when the row's table lacks it, so a narrow
            // fromQuery such as "mc_code, mc_myung" does not throw on the other columns.
            Func<object, object> ColVal = colNm =>
            {
                return dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;
            };

            // Appending "" turns null and DBNull into an empty string, and Strings.Trim strips
            // leading and trailing spaces, so " A01 " becomes "A01"; the same pattern repeats for
            // each field below.
            code = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_code") + "") ?? "";
            jinchal = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_jinchal") + "") ?? "";
            hmcode = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_hmcode") + "") ?? "";
            jungji = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_jungji") + "") ?? "";
            myung = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_myung") + "") ?? "";
            username = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_username") + "") ?? "";
            chk = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_chk") + "") ?? "";
            bu = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_bu") + "") ?? "";
            etc1 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc1") + "") ?? "";
            etc2 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc2") + "") ?? "";
            etc3 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc3") + "") ?? "";
            grpcheck = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_grpcheck") + "") ?? "";
            lgroup = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_lgroup") + "") ?? "";
            lgroupname = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_lgroupname") + "") ?? "";
            mgroup = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_mgroup") + "") ?? "";
            mgroupname = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_mgroupname") + "") ?? "";
            sgroup = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_sgroup") + "") ?? "";
            sgroupname = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_sgroupname") + "") ?? "";
            etc4 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc4") + "") ?? "";
            etc5 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc5") + "") ?? "";
            etc6 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc6") + "") ?? "";
            etc7 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc7") + "") ?? "";
            etc8 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc8") + "") ?? "";
            etc9 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc9") + "") ?? "";
            etc10 = Microsoft.VisualBasic.Strings.Trim(ColVal("mc_etc10") + "") ?? "";
            // Marks the value as read from a row, even if every column came back empty.
            hasData = true;
        }
    }
}
