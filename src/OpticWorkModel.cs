/*
 * Maps one optic_work DataRow into an OpticWorkModel, turning every column into trimmed text
 * except ow_auto, which becomes a long.
 */
using System.Data;

namespace lanviNix
{
    public struct OpticWorkModel
    {
        public long auto;
        public string gubun;
        public string state;
        public string ymd;
        public string chart;
        public string suname;
        public string sex;
        public string age;
        public string birthday;
        public string jinchal;
        public string bscode;
        public string dc;
        public string inuser;
        public string indate;
        public string dcuser;
        public string dcdate;

        public OpticWorkModel(DataRow dRc)
        {
            // Returns null for a column the query did not select, so rows from a partial SELECT
            // such as the one in OpticWorkExists still build a model.
            object NameSqlData(string colNm)
            {
                if (!dRc.Table.Columns.Contains(colNm)) return null;

                return dRc[colNm];
            }

            // VB's ToLong turns the null of an absent column into 0.
            auto = Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(NameSqlData("ow_auto"));
            // Concatenating with "" turns both null and DBNull into the empty string before Trim,
            // so no string field comes out of this constructor as null.
            gubun = (NameSqlData("ow_gubun") + "").Trim();
            state = (NameSqlData("ow_state") + "").Trim();
            ymd = (NameSqlData("ow_ymd") + "").Trim();
            chart = (NameSqlData("ow_chart") + "").Trim();
            suname = (NameSqlData("ow_suname") + "").Trim();
            sex = (NameSqlData("ow_sex") + "").Trim();
            age = (NameSqlData("ow_age") + "").Trim();
            birthday = (NameSqlData("ow_birthday") + "").Trim();
            jinchal = (NameSqlData("ow_jinchal") + "").Trim();
            bscode = (NameSqlData("ow_bscode") + "").Trim();
            dc = (NameSqlData("ow_dc") + "").Trim();
            inuser = (NameSqlData("ow_inuser") + "").Trim();
            indate = (NameSqlData("ow_indate") + "").Trim();
            dcuser = (NameSqlData("ow_dcuser") + "").Trim();
            dcdate = (NameSqlData("ow_dcdate") + "").Trim();
        }
    }
}
