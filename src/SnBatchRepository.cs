/*
 * Fetches the snbatch rows for one escaped snb_ym value, leaving out rows with snb_dc '1', through
 * modCommon.MyQuery on WSREC.DBDir.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class SnBatchRepository
    {
        public SnBatchRepository()
        {
        }

        public static List<SnBatchModel> GetByYm(string ym)
        {
            string sql = string.Format(@"
SELECT * FROM snbatch
WHERE snb_ym = '{0}'
AND snb_dc <> '1' ", MySqlHelper.EscapeString(ym ?? ""));

            return modCommon.MyQuery<SnBatchModel>(sql, modCommon.WSREC.DBDir);
        }
    }

}
