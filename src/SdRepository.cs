/*
 * Deletes, writes and checks rows in the sd and sdr tables through modCommon helpers on
 * WSREC.DBDir. Delete and Save bind named parameters. GetSdrDataExists builds its filter from an
 * escaped date string and only checks whether a first row comes back.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class SdRepository
    {
        public SdRepository()
        {
        }

        /// <summary>
        /// Removes every sd row that matches all five keys. It returns true however many rows were
        /// affected.
        /// </summary>
        public static bool Delete(
            string saup,
            string chart,
            string yuhyung,
            string jinchal,
            string ymd)
        {
            string sql = @"
DELETE FROM sd
WHERE sd_saup = @saup
AND sd_chart = @chart
AND sd_yuhyung = @yuhyung
AND sd_jinchal = @jinchal
AND sd_ymd = @ymd ";

            DpExecute(modCommon.myCon, sql, new { saup, chart, yuhyung, jinchal, ymd }, modCommon.WSREC.DBDir);
            return true;
        }

        public static bool Save(SdModel2 sd)
        {
            // When sd.Time is null or empty, sd_time takes the server's current time formatted as
            // hours:minutes:seconds. Otherwise @Time is bound from sd.
            string sdTime = string.IsNullOrEmpty(sd.Time) ? "DATE_FORMAT(now(), '%H:%i:%s')" : "@Time";

            // REPLACE INTO lets the new row take the place of an existing one that clashes on a
            // unique key. The @ parameters bind from sd's like-named properties.
            string sql = string.Format(@"
REPLACE INTO sd (
  sd_saup, sd_weibgu, sd_chart, sd_yuhyung, sd_jinchal, sd_ymd,
  sd_time, sd_sunapchk, sd_sunapkumak, sd_boninkumak, sd_username,
  sd_chongkumak, sd_chungkumak, sd_bigupkumak, sd_suname, sd_jumin,
  sd_kwamok, sd_etc1, sd_etc2, sd_etc3, sd_duty, sd_kumak1, sd_kumak2,
  sd_kumak3, sd_etc4, sd_etc5, sd_etc6, sd_etc7, sd_etc8, sd_etc9, sd_etc10
) VALUES (
  @Saup, @Weibgu, @Chart, @Yuhyung, @Jinchal, @Ymd,
  {0}, @Sunapchk, @Sunapkumak, @Boninkumak, @Username,
  @Chongkumak, @Chungkumak, @Bigupkumak, @Suname, @Jumin,
  @Kwamok, @Etc1, @Etc2, @Etc3, @Duty, @Kumak1, @Kumak2,
  @Kumak3, @Etc4, @Etc5, @Etc6, @Etc7, @Etc8, @Etc9, @Etc10
);", sdTime);
            DpExecute(modCommon.myCon, sql, sd, modCommon.WSREC.DBDir);
            return true;
        }

        public static bool GetSdrDataExists(string ymd)
        {
            // Only whether a first row exists matters, so the ORDER BY does not change the result.
            string sql = string.Format(@" SELECT * FROM sdr 
    WHERE sdr_ymd <= '{0}' 
    ORDER BY sdr_ycode ASC, sdr_ymd ASC ", MySqlHelper.EscapeString(ymd ?? ""));

            using (var reader = MyReader(myCon, sql, modCommon.WSREC.DBDir))
            {
                // The using block disposes the reader on both return paths.
                if (reader.Read())
                {
                    return true;
                }
            }

            return false;
        }

    }

}
