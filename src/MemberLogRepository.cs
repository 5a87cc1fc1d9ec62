/*
 * Reads every memberlog row in the cs2002log database whose user_logtext is chg_pw or init_pw.
 * Each row becomes a MemberLogModel, and an empty list is returned when no row matches.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace lanviNix
{
    public class MemberLogRepository
    {
        public static List<MemberLogModel> GetChangeAndInitLogs()
        {
            var sql = @"
SELECT user_logdatetime, user_loguser, user_logtext, user_id, user_name
FROM memberlog 
WHERE user_logtext IN ('chg_pw', 'init_pw')";

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, "cs2002log"))
            {
                List<MemberLogModel> resultModels = new List<MemberLogModel>();
                while (reader.Read())
                {
                    resultModels.Add(new MemberLogModel(reader));
                }
                return resultModels;
            }
        }
    }
}
