/*
 * Queries monthly ch tables whose names are "ch" followed by the first six characters of a date.
 * IsPsyDrugsCheckedExists first checks that the month table exists, then whether any row matches
 * the patient keys, the date prefix and fixed column values. The one-day and one-month variants
 * differ only in passing the full date or its first six characters to LIKE. FindByGdAuto uses
 * Dapper to read the rows for a ch_gdauto value whose ch_dc is not '1'.
 */
using MySql.Data.MySqlClient;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using cspModels.Cs2002;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class ChRepository
    {
        public ChRepository()
        {
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static bool IsPsyDrugsCheckedExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            // Example: ymd 'YYYYMMDD' gives the table name 'chYYYYMM'.
            var strGio = "ch" + Strings.Left(ymd, 6);

            // If the month table is missing, the method returns false without running a query.
            if (!TableManagement.Instance.Exists(modCommon.WSREC.DBDir, strGio))
            {
                return false;
            }

            string query =
$@"
SELECT 1 FROM {strGio}
WHERE ch_saup = '{EscapeSql(saup)}'
AND ch_chart = '{EscapeSql(chart)}'
AND ch_ymd LIKE '{EscapeSql(ymd)}%'
AND ch_weibgu = '{EscapeSql(weibgu)}'
AND ch_yuhyung = '{EscapeSql(yuhyung)}'
AND ch_gubun = '01' 
AND ch_dc = '0'
AND ch_chk = '1'
AND ch_outage < 2 ";

            // The jinchal condition is added only when UseJinchal(saup) is true. Otherwise rows
            // with any jinchal match.
            if (modCommon.UseJinchal(saup))
            {
                query += $"\r\nAND ch_jinchal = '{EscapeSql(jinchal)}'";
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                return reader.Read();
            }
        }

        public static bool IsOneDayPsyDrugsCheckedExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            return IsPsyDrugsCheckedExists(saup, chart, ymd, weibgu, yuhyung, jinchal);
        }

        public static bool IsOneMonthPsyDrugsCheckedExists(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            // With six characters, LIKE 'YYYYMM%' matches every day of that month.
            return IsPsyDrugsCheckedExists(saup, chart, Strings.Left(ymd, 6), weibgu, yuhyung, jinchal);
        }

        public static List<Ch> FindByGdAuto(long auto, string ymd)
        {
            var tableName = $"ch{Strings.Left(ymd, 6)}";

            var query =
$@"
    SELECT * FROM {tableName} 
     WHERE ch_gdauto = @Auto
     AND ch_dc <> '1'";

            // Auto is sent as a Dapper parameter. The table name is built directly into the query
            // text.
            return modCommon.DpQuery<Ch>(modCommon.myCon, query, new { Auto = auto }, "cs2002").ToList();
        }
}
}
