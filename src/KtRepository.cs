/*
 * Reads and writes the kt code table. Queries split kt_code into its first two characters and
 * characters three to four, and a "00" in characters three to four marks the rows that
 * GetComboBoxHCodes lists. Name lookups pass through a short-lived cache. GetJusaTimes derives
 * time slots from a looked-up name, and the combo-box lists are queried through modCommon's Dapper
 * helpers.
 */
using ConvenientLib;
using System;
using System.Collections.Generic;
using System.Linq;
using cspModels.Cs2002;
using Dapper;
using Microsoft.VisualBasic;
using ConvenientLib.Caches;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    /// <summary>
    /// 진료내역
    /// </summary>
    public class KtRepository
    {
        private static string Escape(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// Caches each name for five seconds under a fixed prefix plus the code. A missing row
        /// caches and returns an empty string, so repeated misses within that window also skip the
        /// database.
        /// </summary>
        public static string GetKtMyung(string ktCode)
        {
            var cacheKey = "2023/02/23 09:08:00" + ktCode;
            string cachedValue;
            if (CacheManager.Instance.TryGetValue(cacheKey, out cachedValue) == false)
            {
                var sql = $@"
SELECT kt_myung FROM kt
WHERE kt_code = '{Escape(ktCode)}'";

                using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
                {
                    cachedValue = reader.Read() ? (reader["kt_myung"] + "").Trim() : "";
                    CacheManager.Instance.Add(cacheKey, cachedValue, DateTimeOffset.Now.AddSeconds(5));
                }
            }

            return cachedValue;
        }


        /// <summary>
        /// 진료내역테이블을 변경한다.
        /// </summary>
        public static void ConvertKt(string code, string convertCode)
        {
            // Copies every row of code whose characters three to four are not "00" to the code
            // convertCode. For example, code "25" with convertCode "31" turns 2503 into 3103.
            // These statements do not delete the source rows.
            const string selectSql = @"
SELECT * FROM kt
WHERE Left(kt_code, 2) = @Code
AND substring(kt_code, 3, 2) <> '00' ";
            var db = modCommon.myCon;
            var kts = modCommon.DpQuery<Kt>(db, selectSql, new { Code = code }, "cs2002").ToList();
            kts.ForEach(k =>
            {
                // Strings.Mid is 1-based, so start 3 with length 2 takes characters three and
                // four; anything after the fourth character is not carried over.
                string mhcode = Strings.Mid(k.Code, 3, 2);
                k.Code = convertCode + mhcode;
            });
            const string InsertSql = @"
REPLACE INTO kt (kt_code, kt_myung, kt_kita, kt_username, kt_seq)
VALUES (@Code, @Myung, @Kita, @Username, @Seq) ";
            modCommon.DpExecute(db, InsertSql, kts, "cs2002");
        }

        /// <summary>
        /// 투여 회수에 따른 주사시간 목록을 가져온다.
        /// </summary>
        /// <param name="haesu"></param>
        /// <returns></returns>
        public static List<string> GetJusaTimes(int haesu)
        {
            // Looks up the kt name for "254" followed by haesu; for example, haesu 3 reads 2543.
            // The name is read as consecutive four-character times.
            string ktName = GetKtMyung($"254{haesu}");

            var codes = new List<string>();
            const int maxHaesu = 4;
            const int len = maxHaesu;

            // A blank name falls back to built-in time strings for haesu 1 to 4. Any other haesu
            // keeps the blank name.
            if (string.IsNullOrWhiteSpace(ktName))
            {
                switch (haesu)
                {
                    case 1:
                        ktName = "0900";
                        break;
                    case 2:
                        ktName = "09002100";
                        break;
                    case 3:
                        ktName = "090015002100";
                        break;
                    case maxHaesu:
                        ktName = "0300090015002100";
                        break;
                }
            }

            for (int i = 1; i <= haesu; i++)
            {
                // Slot i starts at character 4i-3 (1, 5, 9, 13). For example, haesu 2 with the
                // default "09002100" yields "0900" and "2100". A name too short for haesu gives
                // short or empty entries because Mid returns only what remains, and a haesu below
                // 1 gives an empty list.
                var code = Strings.Mid(ktName, i * len - (len - 1), len);
                codes.Add(code);
            }

            return codes;
        }


        /// <summary>
        /// 콤보박스의 대코드 목록을 가져온다.
        /// </summary>
        /// <param name="code">코드값</param>
        /// <returns>DataRow 리스트</returns>
        public static List<Kt> GetComboBoxHCodes(string tableName, string code)
        {
            // Returns the "00" rows whose two-character prefix is above "02" and at most code,
            // compared as text. For example, code "10" lists 03 through 10. Only the prefix comes
            // back as kt_code.
            var sql = $@"
SELECT LEFT(kt_code, 2) AS kt_code, kt_myung FROM {tableName}
WHERE LEFT(kt_code, 2) > '02' 
AND LEFT(kt_code, 2) <= @Code 
AND MID(kt_code, 3, 2) = '00' 
ORDER BY kt_code";

            var db = modCommon.myCon;
            return modCommon.DpQuery<Kt>(db, sql, new { Code = code }, "cs2002").ToList();
        }

        /// <summary>
        /// 콤보박스의 중코드 목록을 조회한다.
        /// </summary>
        /// <param name="tableName">테이블명</param>
        /// <param name="hCode">대코드값</param>
        /// <param name="mCodes">중코드 검색조건</param>
        /// <returns>DataRow 리스트</returns>
        public static List<(string Code, string Myung)> GetComboBoxMokCodes(string tableName, string hCode, string mCodes)
        {
            var comboBoxDatas = new List<(string Code, string Myung)>();

            // Each comma-separated entry of mCodes is trimmed, escaped and quoted, so "01, 05"
            // becomes '01','05'. An empty mCodes still yields one '' entry, and a null mCodes
            // throws on Split.
            List<string> codes = mCodes.Split(',').Select(s => $"'{Escape(s.Trim())}'").ToList();
            string codeString = string.Join(",", codes);

            // hCode is matched as a LIKE prefix against the first two characters, and the returned
            // Code holds characters three to four only.
            string sql = $@"
    SELECT MID(kt_code, 3, 2) AS kt_code, kt_myung FROM {tableName}
    WHERE LEFT(kt_code, 2) LIKE '{Escape(hCode)}%' 
        AND MID(kt_code, 3, 2) IN ({codeString})
        AND MID(kt_code, 3, 2) <> '00'
    ORDER BY kt_code ASC
    ";

            var db = modCommon.myCon;
            var data = modCommon.DpQuery<Kt>(db, sql, new { }, "cs2002").ToList();

            data?.ForEach(x =>
            {
                comboBoxDatas.Add((x.Code, x.Myung));
            });

            return comboBoxDatas;
        }

    }
}
