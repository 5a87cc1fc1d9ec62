/*
 * Reads and writes the per-code unit price ranges in herbscalc, where each row holds a price valid
 * from hc_symd to hc_eymd as yyyyMMdd strings, and computes a purchase-weighted price from
 * herbsin. Saving a new range goes with the helpers that find earlier ranges still open at its
 * start (GetListOfPrevOverlappDates), the end date implied by the next later start
 * (GetEndYmdForDangaSave), and closing an earlier range (UpdateEymd). Each write is paired with a
 * CsLog.Save call whose condition fragment picks out the same rows as the statement.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class HerbsCalcRepository
    {
        private const string table = "herbscalc";

        public HerbsCalcRepository() { }

        public static bool Save(HerbsCalcModel hc, string userId, string logText = null)
        {
            // The existence check runs before the upsert so the log kind tells whether the row was
            // there beforehand; checked afterwards it would always be Update.
            bool existsData = Exists(hc.YCode, hc.Symd);
            string str = $@"
INSERT {table} SET
  hc_ycode = '{SqlText.Escape(hc.YCode)}'
, hc_symd = '{SqlText.Escape(hc.Symd)}'
, hc_eymd = '{SqlText.Escape(hc.Eymd)}'
, hc_danga = {hc.Danga}
ON DUPLICATE KEY UPDATE
  hc_symd = VALUES(hc_symd)
, hc_eymd = VALUES(hc_eymd)
, hc_danga = VALUES(hc_danga)";

            // When the insert hits an existing key, the ON DUPLICATE KEY branch overwrites the
            // dates and price with the new values instead of failing.
            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
            CsLog.Save(modCommon.WSREC.DBDir, table, existsData ? SaveLogKind.Update : SaveLogKind.Insert, userId, $"AND hc_ycode = '{SqlText.Escape(hc.YCode)}' AND hc_symd = '{SqlText.Escape(hc.Symd)}'", logText);

            return true;
        }

        /// <summary>
        /// Picks the row whose inclusive range covers ymd; if several overlap, the latest start
        /// wins, e.g. ranges from 20230101 and 20230601 both covering 20230701 give the 20230601
        /// price. Returns 0 when none matches.
        /// </summary>
        public static double GetDanga(string yCode, string ymd)
        {
            string str = $@"
SELECT hc_danga FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
AND hc_symd <= '{SqlText.Escape(ymd)}'
AND hc_eymd >= '{SqlText.Escape(ymd)}'
ORDER BY hc_symd DESC LIMIT 1";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() ? Convert.ToDouble(MYReader2["hc_danga"] ) : 0;
        }

        //가격에 따른 환자부담금 = 재료비를 구해준다
        public static double GetUpperPrice(string yCode, string sYmd, string eYmd)
        {
            // Weighted average of non-out purchases in the range, e.g. 1000 for 10 and 3000 for 20
            // gives 4000 / 30 = 133.33; with no rows the sums are NULL and IFNULL turns the result
            // into 0.
            string str = $@"
SELECT IFNULL(ROUND(SUM(hi_kumak) / SUM(hi_amount), 2), 0) upperPrice FROM herbsin 
WHERE hi_ycode = '{SqlText.Escape(yCode)}'
AND hi_out = '0'
AND hi_ymd >= '{SqlText.Escape(sYmd)}'
AND hi_ymd <= '{SqlText.Escape(eYmd)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() ? Convert.ToDouble(MYReader2["upperPrice"] ) : 0;
        }

        /// <summary>
        /// Finds ranges that start before sYmd but are still open on sYmd, i.e. those a range
        /// starting at sYmd would overlap; only the code and start columns are selected.
        /// </summary>
        public static List<HerbsCalcModel> GetListOfPrevOverlappDates(string yCode, string sYmd)
        {
            string str = $@"
SELECT hc_ycode, hc_symd FROM herbscalc
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
AND hc_symd < '{SqlText.Escape(sYmd)}'
AND hc_eymd >= '{SqlText.Escape(sYmd)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsCalcModel> herbsCalcList = new List<HerbsCalcModel>();
                while (MYReader2.Read())
                    herbsCalcList.Add(new HerbsCalcModel(MYReader2));
                return herbsCalcList;
            }
        }

        public static string GetEndYmdForDangaSave(string yCode, string sYmd)
        {
            // Ascending order makes the first row read the nearest later start.
            string str = $@"
SELECT hc_symd FROM herbscalc
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
AND hc_symd > '{SqlText.Escape(sYmd)}'
ORDER BY hc_symd ";

            // Returns the day before that start, e.g. a next start of 20240301 gives 20240229;
            // with no later range the end is left open as 99991231.
            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() == false ? "99991231" : modCommon.getDate(Convert.ToString(MYReader2["hc_symd"]), DateTime.MinValue).AddDays(-1d).ToString("yyyyMMdd");
        }

        public static void UpdateEymd(string yCode, string sYmd, string setEymd, string userId, string logText)
        {
            string str = $@"
UPDATE {table} SET
  hc_eymd = '{SqlText.Escape(setEymd)}'
WHERE 1=1 ";
            // One condition string serves both the WHERE clause and the log, so the log names
            // exactly the updated row; WHERE 1=1 lets it begin with AND.
            string saveLogConditString = $@"
AND hc_ycode = '{SqlText.Escape(yCode)}'
AND hc_symd = '{SqlText.Escape(sYmd)}'";
            str += saveLogConditString;

            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
            CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Update, userId, saveLogConditString, logText);
        }

        public static bool Exists(string yCode, string sYmd)
        {
            string str = $@"
SELECT 1 FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
AND hc_symd = '{SqlText.Escape(sYmd)}'";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read();
        }

        /// <summary>
        /// Newest start first.
        /// </summary>
        public static List<HerbsCalcModel> GetDatas(string yCode)
        {
            string str = $@"
SELECT * FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
ORDER BY hc_symd DESC";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                List<HerbsCalcModel> herbsCalcList = new List<HerbsCalcModel>();
                while (MYReader2.Read())
                    herbsCalcList.Add(new HerbsCalcModel(MYReader2));
                return herbsCalcList;
            }
        }

        public static HerbsCalcModel GetLastHerbsCalc(string yCode)
        {
            // Empty or null codes return null without querying.
            if (string.IsNullOrEmpty(yCode))
                return null;

            string str = $@"
SELECT * FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}'
ORDER BY hc_symd DESC
LIMIT 1";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
                return MYReader2.Read() ? new HerbsCalcModel(MYReader2): null;
        }

/// <summary>
/// 예전 개발 당시에는 화면에 보이지 않는 모든 것을 지웠는데,
/// 코드 보관 주기가 있으니 코드보관주기에 의한 삭제 없이 DB에 존재하는 모든 HerbsCalcs List를 지운다.
/// </summary>
        public static void DeleteAll(string yCode, string userId)
        {
            // The log call runs before the DELETE, while the matching rows still exist.
            CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Delete, userId, $" And hc_ycode = '{SqlText.Escape(yCode)}'");

            string str = $@"
DELETE FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}' ";

            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
        }

        public static void Delete(string yCode,string sYmd, string userId)
        {
                // As in DeleteAll, logging comes first, with the same code and start condition as
                // the DELETE.
                CsLog.Save(modCommon.WSREC.DBDir, table, SaveLogKind.Delete, userId, $" And hc_ycode = '{SqlText.Escape(yCode)}' AND hc_symd = '{SqlText.Escape(sYmd)}'");

            string str = $@"
DELETE FROM {table}
WHERE hc_ycode = '{SqlText.Escape(yCode)}' 
And hc_symd = '{SqlText.Escape(sYmd)}'";

            modCommon.My_EXECUTE(modCommon.myCon, str, modCommon.WSREC.DBDir);
        }

        public static Dictionary<string, HerbsCalcModel> GetDictOfLast(IEnumerable<string> yCodes)
        {
            // Sorting by code and then newest start puts each code's latest row first in its
            // group.
            string str = $@"
SELECT * FROM {table}
WHERE hc_ycode IN ('{string.Join("','", yCodes.Select(x => SqlText.Escape(x)))}')
ORDER BY hc_ycode, hc_symd DESC";

            using (MySqlDataReader MYReader2 = modCommon.MyReader(modCommon.myCon, str, modCommon.WSREC.DBDir))
            {
                Dictionary<string, HerbsCalcModel> dictionary = new Dictionary<string, HerbsCalcModel>();
                while (MYReader2.Read())
                {
                    HerbsCalcModel herbsCalcModel = new HerbsCalcModel(MYReader2);

                    // Later rows of a code are older ranges and are skipped, so each code maps to
                    // its latest range only.
                    if (!dictionary.ContainsKey(herbsCalcModel.YCode))
                        dictionary.Add(herbsCalcModel.YCode, herbsCalcModel);
                }
                return dictionary;
            }
        }
    }
}
