/*
 * Reads rows of the jsd table into JsdModel values. Each field holds its column's trimmed text, or
 * "" when the column was not selected or is null. GetList runs a SELECT built from caller text,
 * and GetModel returns its first row or an empty model.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{

    public struct JsdModel
    {
        public string saup;
        public string ymd;
        public string gubun;
        public string chk;
        public string time;
        public string chart;
        public string yuhyung;
        public string jongbl;
        public string jinchal;
        public string suname;
        public string jumin;
        public string sex;
        public string nai;
        public string etc1;
        public string etc2;
        public string etc3;
        public string kwamok;
        /// <summary>
        /// A column missing from the result, or a null value, becomes "", so selecting a few
        /// columns still yields a fully populated struct of non-null strings.
        /// </summary>
        public JsdModel(DataRow dRc)
        {
            object getColumn(object colNm) => dRc.Table.Columns.Contains(colNm.ToString()) ? dRc[colNm.ToString()] : null;

            // Assigns every field its default first, before the column values overwrite them.
            this = new JsdModel();
            saup = (getColumn("jsd_saup")+"").Trim();
            ymd = (getColumn("jsd_ymd") + "").Trim();
            gubun = (getColumn("jsd_gubun") + "").Trim();
            chk = (getColumn("jsd_chk") + "").Trim();
            time = (getColumn("jsd_time") + "").Trim();
            chart = (getColumn("jsd_chart") + "").Trim();
            yuhyung = (getColumn("jsd_yuhyung") + "").Trim();
            jongbl = (getColumn("jsd_jongbl") + "").Trim();
            jinchal = (getColumn("jsd_jinchal") + "").Trim();
            suname = (getColumn("jsd_suname") + "").Trim();
            jumin = (getColumn("jsd_jumin") + "").Trim();
            sex = (getColumn("jsd_sex") + "").Trim();
            nai = (getColumn("jsd_nai") + "").Trim();
            etc1 = (getColumn("jsd_etc1") + "").Trim();
            etc2 = (getColumn("jsd_etc2") + "").Trim();
            etc3 = (getColumn("jsd_etc3") + "").Trim();
            kwamok = (getColumn("jsd_kwamok") + "").Trim();
        }
    }

    public class JsdData
    {
        /// <summary>
        /// Returns the first row, or a parameterless JsdModel whose fields are null rather than ""
        /// when nothing matched.
        /// </summary>
        public static JsdModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<JsdModel> rslt = GetList(fromQuery, whereQuery);
            if (rslt.Count > 0) return rslt[0];
            return new JsdModel();
        }

        public static List<JsdModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<JsdModel> rtnList = new List<JsdModel>();
            // The fixed WHERE 1 = 1 lets whereQuery start directly with AND; passing no whereQuery
            // returns the whole table.
            string selQry = $@"
    SELECT {fromQuery} FROM jsd
WHERE 1 = 1 ";

            if (whereQuery != null)
            {
                selQry += whereQuery;
            }

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, selQry, modCommon.WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    rtnList.Add(new JsdModel(dRc));
                }
            }
            // Rows are already copied into models, so the table is disposed before returning the
            // list.
            dt.Dispose();
            return rtnList;
        }
    }

}
