/*
 * Holds one patientstate row as trimmed text. GetLatestModels fetches, for each ps_chart and
 * ps_ibymd pair, the row with the latest ps_ymd not after a given ymd. It reads a MySqlDataReader
 * directly rather than going through PatientStateData.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public struct PatientstateModel
    {
        public string chart;
        public string ibymd;
        public string ymd;
        public string value;

        public PatientstateModel(DataRow dRc)
        {
            object NameSqlData(string colNm)
            {
                if (!dRc.Table.Columns.Contains(colNm)) return null;

                return dRc[colNm];
            }

            chart = (NameSqlData("ps_chart") + "").Trim();
            ibymd = (NameSqlData("ps_ibymd") + "").Trim();
            ymd = (NameSqlData("ps_ymd") + "").Trim();
            value = (NameSqlData("ps_value") + "").Trim();
        }

        public static List<PatientstateModel> GetLatestModels(string ymd)
        {
            string ymdValue = ymd == null ? null : MySqlHelper.EscapeString(ymd);
            // Example: a pair with rows at ps_ymd A < B < C and ymd between B and C returns the B
            // row. A pair whose ps_ibymd is after ymd is left out, and two rows tied on the
            // maximum ps_ymd are both returned.
            string sql = $@"
SELECT a.ps_chart, a.ps_ibymd, a.ps_value FROM patientstate a
INNER JOIN (
	SELECT ps_chart, ps_ibymd, MAX(ps_ymd) maxymd 
	FROM patientstate
	WHERE ps_ymd <= '{ymdValue}'
  AND ps_ibymd <= '{ymdValue}'
	GROUP BY ps_chart, ps_ibymd
) b
ON a.ps_chart = b.ps_chart
AND a.ps_ibymd = b.ps_ibymd
AND a.ps_ymd = b.maxymd";

            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                List<PatientstateModel> ret = new List<PatientstateModel>();

                while (dr.Read())
                {
                    // ps_ymd is not selected, so ymd stays null in every returned model, and a
                    // DBNull ps_value becomes "".
                    PatientstateModel s = default(PatientstateModel);

                    s.chart = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["ps_chart"]);
                    s.ibymd = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["ps_ibymd"]);
                    s.value = dr["ps_value"] is System.DBNull ? "" : Microsoft.VisualBasic.CompilerServices.Conversions.ToString(dr["ps_value"]);

                    ret.Add(s);
                }

                return ret;
            }
        }
    }
}
