/*
 * Lists snbaseinfo rows whose sinfo_ymd to sinfo_lastymd span overlaps the symd to eymd range,
 * ordered by chart and then by newest sinfo_ymd.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class SnBaseInfoRepository
    {
        public SnBaseInfoRepository()
        {
        }

        public static List<SnBaseInfoModel> GetBaseList(string symd, string eymd)
        {
            // A row overlaps the range when it starts on or before eymd and ends on or after symd.
            // Both values are escaped, with null treated as empty.
            string sql = string.Format(@"
SELECT * FROM snbaseinfo 
WHERE sinfo_ymd <= '{0}' 
AND sinfo_lastymd >= '{1}' ", (object)MySqlHelper.EscapeString(eymd ?? ""), (object)MySqlHelper.EscapeString(symd ?? ""));

            // When WSREC.Setup251 is "Y" in either case, rows with sinfo_notcalculate '1' are left
            // out.
            if (Operators.CompareString(Strings.UCase(modCommon.WSREC.Setup251), "Y", false) == 0)
            {
                sql += @" 
AND sinfo_notcalculate <> '1' ";
            }

            sql += @" 
ORDER BY sinfo_chart ASC, sinfo_ymd DESC ";

            return modCommon.MyQuery<SnBaseInfoModel>(sql, modCommon.WSREC.DBDir);
        }

    }

}
