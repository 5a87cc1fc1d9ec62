/*
 * Returns the newest entry on or before ymd for a code, reading table hsk when hanbang is true and
 * sk otherwise. It switches the shared modCommon.myCon to WSREC.DBDir, runs a Dapper query with
 * bound code and ymd, and picks the top Ymd in memory.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using ConvenientLib.Common.Utils;
using Dapper;
using lanviNix;

namespace lanviNix
{
    public class SkRepository
    {
        public SkRepository()
        {
        }

        public static SkModel2 GetLatestModel(string code, string ymd, bool hanbang)
        {
            string tableName = (hanbang ? "hsk" : "sk");

            string sql = string.Format(@"
SELECT sk_ymd ymd, sk_kormyung kormyung, sk_engmyung engmyung 
FROM {0}
WHERE sk_code = @code
AND sk_ymd <= @ymd ", (object)tableName);

            try
            {
                modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);

                var result = modCommon.myCon.Query<SkModel2>(sql, param: new { code, ymd });
                // ElementAtOrDefault(0) gives null when no row matches. An exception is logged and
                // also yields null.
                return result.OrderByDescending(x => x.Ymd).ElementAtOrDefault(0);
            }
            catch (Exception ex)
            {
                LogUtils.Save(ex.ToString());
                return null;
            }
        }
    }

}
