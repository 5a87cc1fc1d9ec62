/*
 * Fetches sdr_hyung and sdr_myung for one escaped sdr_ycode and returns the single SdrModel from
 * modCommon.MyQueryOne, typed as object.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class SdrRepository
    {
        public SdrRepository()
        {
        }

        public static object SdrData(string yCode)
        {
            string sql = string.Format(@"SELECT sdr_hyung, sdr_myung From sdr 
    WHERE sdr_ycode = '{0}'", MySqlHelper.EscapeString(yCode ?? ""));

            return modCommon.MyQueryOne<SdrModel>(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        }
    }

}
