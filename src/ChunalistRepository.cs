/*
 * Answers whether chunalist holds a row with cl_status '1' and a cl_dc other than '1' that matches
 * the given keys. IsSubmit matches two auto ids, saup and one exact date. IsSubmitOnDay matches
 * patient keys over an inclusive date range. Its single-date overload passes the same date as both
 * start and end.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class ChunalistRepository
    {
        public ChunalistRepository()
        {
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static bool IsSubmit(long jrAuto, long jyAuto, string saup, string ymd)
        {
            var query =
$@"
SELECT 1 FROM chunalist 
WHERE cl_jrauto = {jrAuto} 
AND cl_jyauto = {jyAuto} 
AND cl_saup = '{EscapeSql(saup)}' 
AND cl_ymd = '{EscapeSql(ymd)}' 
AND cl_status = '1' 
AND cl_dc <> '1' ";

            using (var reader = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                return reader.Read();
            }
        }

        public static bool IsSubmitOnDay(string saup, string weibgu, string chart, string yuhyung,
                string jinchal, string ymd)
        {
            return IsSubmitOnDay(saup, weibgu, chart, yuhyung, jinchal, ymd, ymd);
        }

        public static bool IsSubmitOnDay(string saup, string weibgu, string chart, string yuhyung,
                string jinchal, string symd, string eymd)
        {
            // A blank end date falls back to the start date. Strings.Trim turns null into "", so a
            // null end date falls back as well.
            eymd = Strings.Trim(eymd) == "" ? symd : eymd;

            // The range compares strings, which orders dates correctly only when both sides use
            // the same fixed-width digit format.
            var query =
$@" 
SELECT 1 FROM chunalist 
WHERE cl_saup = '{EscapeSql(saup)}' 
AND cl_weibgu = '{EscapeSql(weibgu)}'
AND cl_chart = '{EscapeSql(chart)}' 
AND cl_yuhyung = '{EscapeSql(yuhyung)}' 
AND cl_ymd >= '{EscapeSql(symd)}' 
AND cl_ymd <= '{EscapeSql(eymd)}' 
AND cl_status = '1' 
AND cl_dc <> '1' ";

            // A jinchal of "00" after trimming skips the jinchal filter, as does a false
            // UseJinchal(saup). A null jinchal is not "00", so it filters on ''.
            if (Strings.Trim(jinchal) != "00")
            {
                if (modCommon.UseJinchal(saup))
                {
                    query +=
$@"
            AND cl_jinchal = '{EscapeSql(jinchal)}'";
                }
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                return reader.Read();
            }
        }
    }
}
