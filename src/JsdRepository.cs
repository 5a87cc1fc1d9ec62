/*
 * Lists the chart, status and date of jsd rows for one business unit where jsd_gubun is '2' and
 * jsd_chk is 11, 12 or 13.
 */
using cspModels;
using Dapper;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace lanviNix
{
    public class JsdRepository
    {
        public static List<JsdModel2>? GetTewonDaegiList(string saup)
        {
            return modCommon.MyQuery<JsdModel2>($@"
SELECT jsd_chart, jsd_chk, jsd_ymd FROM jsd 
WHERE jsd_gubun = '2'
AND jsd_saup = '{MySqlHelper.EscapeString(saup ?? "")}'
AND jsd_chk IN ('11', '12', '13')", modCommon.WSREC.DBDir);
        }
    }
}
