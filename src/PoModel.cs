/*
 * Copies one po row into a PoModel as trimmed strings and marks the model with hasData.
 */
using System.Data;

namespace lanviNix
{
    public struct PoModel
    {
        public string chart;
        public string ibymd;
        public string ymd;
        public string itgubun;
        public string susulymd;
        public string remark;
        public string operation;
        public string username;
        public string upuser;
        public string indate;
        public string update;
        public string etc1;
        public string etc2;
        public string etc3;
        /// <summary>
        /// False only in a default PoModel. The DataRow constructor sets it true even when none of
        /// the po_ columns were selected.
        /// </summary>
        public bool hasData;

        public PoModel(DataRow dRc)
        {
            // Gives null for columns absent from the result, so a narrower fromQuery still builds
            // a model instead of throwing.
            object NameSqlData(string colNm)
            {
                if (!dRc.Table.Columns.Contains(colNm)) return null;

                return dRc[colNm];
            }

            // Appending "" turns null and DBNull into the empty string, so every string field is
            // non-null after this constructor.
            chart = (NameSqlData("po_chart") + "").Trim();
            ibymd = (NameSqlData("po_ibymd") + "").Trim();
            ymd = (NameSqlData("po_ymd") + "").Trim();
            itgubun = (NameSqlData("po_itgubun") + "").Trim();
            susulymd = (NameSqlData("po_susulymd") + "").Trim();
            remark = (NameSqlData("po_remark") + "").Trim();
            operation = (NameSqlData("po_operation") + "").Trim();
            username = (NameSqlData("po_username") + "").Trim();
            upuser = (NameSqlData("po_upuser") + "").Trim();
            indate = (NameSqlData("po_indate") + "").Trim();
            update = (NameSqlData("po_update") + "").Trim();
            etc1 = (NameSqlData("po_etc1") + "").Trim();
            etc2 = (NameSqlData("po_etc2") + "").Trim();
            etc3 = (NameSqlData("po_etc3") + "").Trim();
            hasData = true;
        }
    }
}
