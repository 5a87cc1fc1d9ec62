/*
 * Totals one day's sn amounts for a saup, weibgu, chart, yuhyung and sn_jymd from a per-year
 * table, optionally narrowed by jinchal. It returns null when nothing matched.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class SnRepository
    {
        public SnRepository()
        {
        }

        public static SnModel2 GetOneDayKuamk(string saup, string weibgu, string chart, string yuhyung, string ymd, string jinchal)
        {
            SnModel2 result;
            // The table name is "sn" plus the first four characters of ymd. For example, a ymd
            // starting with YYYY reads table snYYYY.
            string snDb = ("sn" + Strings.Left(ymd, 4));

            // Rows with sn_sunapgu '5' subtract their card, cash and cashyongkumak amounts, and
            // other rows add them. For example, card 10000 plus a '5' row of 3000 totals 7000. The
            // dckumak, misukumak and bigupkumak sums are never sign-flipped, and sn_sunapgu <= '5'
            // is a string comparison.
            string sql = string.Format(@"
SELECT 
  sn_auto, 
  SUM(CASE WHEN sn_sunapgu = '5' 
      THEN -sn_card
      ELSE sn_card
      END
  ) sn_card,
   SUM(CASE WHEN sn_sunapgu = '5' 
       THEN -sn_cash
       ELSE sn_cash
       END
  ) sn_cash,
   SUM(CASE WHEN sn_sunapgu = '5' 
       THEN -sn_cashyongkumak
       ELSE sn_cashyongkumak
       END
  ) sn_cashyongkumak,
  SUM(sn_dckumak) AS sn_dckumak, 
  SUM(sn_misukumak) AS sn_misukumak,
  SUM(sn_bigupkumak) AS sn_bigupkumak FROM {0}
WHERE sn_saup = '{1}' 
AND sn_weibgu = '{2}' 
AND sn_chart = '{3}' 
AND sn_yuhyung = '{4}' 
AND sn_jymd = '{5}' 
AND sn_sunapgu <= '5' ", snDb,
                MySqlHelper.EscapeString(saup ?? ""),
                MySqlHelper.EscapeString(weibgu ?? ""),
                MySqlHelper.EscapeString(chart ?? ""),
                MySqlHelper.EscapeString(yuhyung ?? ""),
                MySqlHelper.EscapeString(ymd ?? ""));

            // The sn_jinchal filter is added only when modCommon.UseJinchal returns true for saup.
            if (modCommon.UseJinchal(saup))
            {
                sql += string.Format(@"
AND sn_jinchal = '{0}' ", MySqlHelper.EscapeString(jinchal ?? ""));
            }

            SnModel2 GetSN = modCommon.MyQueryOne<SnModel2>(sql, modCommon.WSREC.DBDir);

            // A zero Auto on the aggregate row is taken to mean no rows matched, so the method
            // returns null.
            if (GetSN.Auto == 0)
            {
                result = null;
            }
            else
            {
                result = GetSN;
            }

            return result;
        }
    }

}
