/*
 * Checks drugjojelist for rows that match a patient, a care type (weibgu) and a yuhyung. Only rows
 * with gubun 'A', dc '0' and chk '1' count, on a day, in a month or over a date range. The day and
 * month checks first require a matching entry from ChRepository. Any check returns false when the
 * drugjojelist table does not exist.
 */
using cspModels;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using static lanviNix.modStringHelper;

namespace lanviNix
{
    public class DrugJojeListRepository
    {
        #region 보건복지부 치료 제한 확인

        private static bool IsBogoExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            // If the table is missing, every check returns false rather than failing on the query.
            if (!TableManagement.Instance.Exists(modCommon.WSREC.DBDir, "drugjojelist"))
            {
                return false;
            }

            // ymd is matched as a prefix with LIKE, so an 8-character date matches that day and a
            // 6-character yyyyMM matches the whole month. An empty ymd matches every date.
            string sql = $@"
SELECT 1 FROM drugjojelist
WHERE djl_saup = '{MySqlHelper.EscapeString(saup + "")}'
AND djl_chart = '{MySqlHelper.EscapeString(chart + "")}'
AND djl_ymd LIKE '{MySqlHelper.EscapeString(ymd + "")}%'
AND djl_weibgu = '{MySqlHelper.EscapeString(weibgu + "")}'
AND djl_yuhyung = '{MySqlHelper.EscapeString(yuhyung + "")}'
AND djl_gubun = 'A' 
AND djl_dc = '0'
AND djl_chk = '1' ";

            // djl_jinchal is filtered only when UseJinchal is true for this saup; otherwise
            // jinchal is ignored.
            if (modCommon.UseJinchal(saup))
            {
                sql += $"\r\nAND djl_jinchal = '{MySqlHelper.EscapeString(jinchal + "")}'";
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                return reader.Read();
            }
        }

        public static bool IsOneDayBogoExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            // Both the ChRepository entry and a drugjojelist row are required; the cheaper check
            // decides first.
            if (!ChRepository.IsOneDayPsyDrugsCheckedExists(saup, chart, ymd, weibgu, yuhyung, jinchal))
            {
                return false;
            }

            return IsBogoExists(saup, chart, ymd, weibgu, yuhyung, jinchal);
        }

        public static bool IsOneMonthBogoExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            // Cuts the date to year and month, e.g. 20240315 becomes 202403, so IsBogoExists
            // matches the whole month.
            var ym = Strings.Left(ymd, 6);

            if (!ChRepository.IsOneMonthPsyDrugsCheckedExists(saup, chart, ym, weibgu, yuhyung, jinchal))
            {
                return false;
            }

            return IsBogoExists(saup, chart, ym, weibgu, yuhyung, jinchal);
        }

        private static bool IsBogoTermExists(string saup, string chart, string symd, string eymd, string weibgu, string yuhyung, string jinchal)
        {
            if (!TableManagement.Instance.Exists(modCommon.WSREC.DBDir, "drugjojelist"))
            {
                return false;
            }

            // Both range ends are inclusive. Unlike IsBogoExists, yuhyung is filtered only when it
            // is not blank.
            string sql = $@"
SELECT 1 FROM drugjojelist
WHERE djl_saup = '{MySqlHelper.EscapeString(saup + "")}'
AND djl_chart = '{MySqlHelper.EscapeString(chart + "")}'
AND djl_ymd >= '{MySqlHelper.EscapeString(symd + "")}'
AND djl_ymd <= '{MySqlHelper.EscapeString(eymd + "")}'
AND djl_weibgu = '{MySqlHelper.EscapeString(weibgu + "")}'
AND djl_gubun = 'A' 
AND djl_dc = '0'
AND djl_chk = '1' ";

            if (Trim(yuhyung) != "")
            {
                sql += $"\r\nAND djl_yuhyung = '{MySqlHelper.EscapeString(yuhyung + "")}'";
            }
            if (modCommon.UseJinchal(saup))
            {
                sql += $"\r\nAND djl_jinchal = '{MySqlHelper.EscapeString(jinchal + "")}'";
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                return reader.Read();
            }
        }

        public static bool IsTermBogoExists(string saup, string chart, string symd, string eymd, string weibgu, string yuhyung, string jinchal)
        {
            return IsBogoTermExists(saup, chart, symd, eymd, weibgu, yuhyung, jinchal);
        }
        #endregion
    }
}
