/*
 * Maps one data row to a struct of trimmed strings read from jh_-prefixed columns, giving an empty
 * string for any column that is absent or null.
 */
using System;
using System.Data;
using System.Linq;

namespace lanviNix
{
    public struct JhModel
    {
        public string saupkiho;
        public string saupmyung;
        public string yuhyung;
        public string hal;
        public string username;
        public string fax;
        public string etc1;
        public string etc2;
        public string etc3;
        public JhModel(DataRow dRc)
        {
            #region "Sub"
            // The name is passed through Convert.ToString before a case-insensitive Contains
            // check, and a missing column yields null instead of an exception.
            Func<object, object> getDataRow = (colNm) =>
            {
                if (!dRc.Table.Columns.Contains(Convert.ToString(colNm)))
                {
                    return null;
                }
                else
                {
                    return dRc[Convert.ToString(colNm)];
                }
            };
            #endregion

            // Concatenating with "" maps null and DBNull.Value to "" before Trim, so no field
            // built here is null.
            this.saupkiho = ((getDataRow("jh_saupkiho") + "")).Trim();
            this.saupmyung = ((getDataRow("jh_saupmyung") + "")).Trim();
            this.yuhyung = ((getDataRow("jh_yuhyung") + "")).Trim();
            this.hal = ((getDataRow("jh_hal") + "")).Trim();
            this.username = ((getDataRow("jh_username") + "")).Trim();
            this.fax = ((getDataRow("jh_fax") + "")).Trim();
            this.etc1 = ((getDataRow("jh_etc1") + "")).Trim();
            this.etc2 = ((getDataRow("jh_etc2") + "")).Trim();
            this.etc3 = ((getDataRow("jh_etc3") + "")).Trim();
        }
    }
}
