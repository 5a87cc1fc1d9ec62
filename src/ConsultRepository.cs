/*
 * Looks up one consult row for a chart on a date. The row must have con_kwamok '03', a
 * con_ymd..con_endymd range that covers the date, and con_dc other than '1'. Its trimmed
 * con_tojinchal value is returned through a ref parameter.
 */
using cspModels;
using MySql.Data.MySqlClient;
using static lanviNix.modStringHelper;

namespace lanviNix
{
    public class ConsultRepository
    {
        public ConsultRepository()
        {
        }

        public static bool TryGetConsultPsyJinchal(string chart, string ymd, ref string jinchal)
        {
            string sql = $@"
SELECT con_tojinchal FROM consult 
WHERE con_chart = '{MySqlHelper.EscapeString(chart + "")}'
AND con_kwamok = '03'
AND con_ymd <= '{MySqlHelper.EscapeString(ymd + "")}'
AND con_endymd >= '{MySqlHelper.EscapeString(ymd + "")}'
AND con_dc <> '1' ";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
            {
                // Only the first row read is used, and the query has no ORDER BY, so overlapping
                // ranges give whichever row the server returns first.
                if (reader.Read())
                {
                    jinchal = Trim(reader["con_tojinchal"] + "");
                    return true;
                }
            }

            // jinchal keeps the caller's value when nothing matches, so check the return value,
            // not the string.
            return false;
        }
    }
}
