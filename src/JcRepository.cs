/*
 * Reads and writes note rows in month tables named "jc" plus the first six characters of a
 * yyyyMMdd date, in the database chosen by the base class. A write goes through
 * SetJcModelDataBySetting and then Save. The setting step either reuses an existing row's Jrauto
 * and Dup, so REPLACE overwrites that row, or assigns the next Dup, so a new row is added.
 * GetMChamgos reads filtered notes and caches each result per instance.
 */
using cspModels;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace lanviNix
{
    public class JcRepository : JinryoRepositoryBase
    {
        public JcRepository(string saup) : base(saup)
        {
        }

        /// <summary>
        /// Caches GetMChamgos results under a key made of the distinct flag plus the full SQL text.
        /// Entries live as long as the repository instance, and Save and Delete do not clear them.
        /// </summary>
        Dictionary<string, List<JcModel>> _mChamgosCookiesDict;
        Dictionary<string, List<JcModel>> MChamgosCookiesDict
        {
            get 
            {
                if (_mChamgosCookiesDict == null)
                {
                    _mChamgosCookiesDict = new Dictionary<string, List<JcModel>>();
                }
                return _mChamgosCookiesDict; 
            }
        }
        public List<JcModel> GetMChamgos(string symd, string eymd, string chart, string weibgu, string yuhyung, string jinchal, bool distinct)
            => GetMChamgos(symd, eymd, chart, weibgu, yuhyung, jinchal, distinct, false);

        public List<JcModel> GetMChamgos(string symd, string eymd, string chart, string weibgu, string yuhyung, string jinchal, bool distinct, bool selectKeyFields)
        {
            // Only the month of symd is read: symd "20240315" gives table jc202403, so an eymd in
            // a later month adds no rows from that month's table. A missing table returns an empty
            // list that is not cached.
            var tnm = $"jc{Strings.Left(symd, 6)}";

            if (TableManagement.Instance.Exists(JinDb, tnm) == false)
            {
                return new List<JcModel>();
            }

            string sql;

            if (selectKeyFields)
            {
                sql = @"
SELECT jc_jrauto, jc_saup, jc_weibgu, jc_chart, jc_yuhyung, jc_jinchal, jc_dd, jc_dup, jc_ymd, jc_spcode, jc_chamgo ";
            }
            else
            {
                sql = @"
SELECT jc_ymd, jc_spcode, jc_chamgo ";
            }

            sql += $@"
FROM {tnm}
WHERE jc_saup = '{Esc(Saup)}'
AND jc_chart = '{Esc(chart)}'
AND jc_weibgu = '{Esc(weibgu)}'
AND jc_yuhyung = '{Esc(yuhyung)}'
AND jc_ymd >= '{Esc(symd)}'
AND jc_ymd <= '{Esc(eymd)}'
AND jc_chgubun = '1'
AND jc_spgubun  = '1' ";

            // CompareString treats null as an empty string, so a null or empty jinchal leaves out
            // the jinchal filter.
            if (Operators.CompareString(jinchal, "", false) != 0)
            {
                sql += $@"
AND jc_jinchal = '{Esc(jinchal)}'";
            }

            sql += @"
ORDER BY jc_ymd, jc_spcode ";

            List<JcModel> result = null;
            var cacheKey = $"{distinct}|{sql}";
            // A cache hit returns the very list that is stored, so a caller that changes it
            // changes what later calls receive.
            if (MChamgosCookiesDict.TryGetValue(cacheKey, out result))
            {
                return result;
            }

            result = new List<JcModel>();

            using (MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, sql, JinDb))
            {
                while (Reader.Read())
                {
                    JcModel jc = new JcModel(Reader);
                    // With distinct set, only the first row per Spcode, compared
                    // case-insensitively, is kept. Because rows arrive ordered by date, the
                    // earliest date wins.
                    if (distinct == false || result.Exists(x => Operators.CompareString(x.Spcode?.ToUpper(), jc.Spcode?.ToUpper(), false) == 0) == false)
                    {
                        result.Add(jc);
                    }
                }
            }

            MChamgosCookiesDict[cacheKey] = result;

            return result;
        }

        public void Save(JcModel jc)
        {
            var tnm = $"jc{Strings.Left(jc.Ymd, 6)}";

            // The month table is created when it is missing. REPLACE then overwrites any row with
            // the same primary or unique key. jc_indate is stamped with server time as a 14-digit
            // yyyyMMddHHmmss string.
            if (TableManagement.Instance.Exists(JinDb, tnm) == false)
            {
                modCommon.TableCreate(modCommon.myCon, DataDir,  JinDb, tnm);
            }

            string sql = $@"
REPLACE INTO {tnm}(
jc_jrauto, jc_saup, jc_weibgu, jc_chart, jc_yuhyung, jc_jinchal,
jc_dd, jc_ymd, jc_dup, jc_chgubun, jc_spgubun, jc_spcode,
jc_yscode, jc_jydup, jc_chamgo, jc_username, jc_indate, jc_etc1,
jc_etc2, jc_etc3, jc_etc4, jc_etc5
) VALUES (
{jc.Jrauto}, '{Esc(jc.Saup)}', '{Esc(jc.Weibgu)}', '{Esc(jc.Chart)}', '{Esc(jc.Yuhyung)}', '{Esc(jc.Jinchal)}',
'{Esc(jc.Dd)}', '{Esc(jc.Ymd)}', {jc.Dup}, '{Esc(jc.Chgubun)}', '{Esc(jc.Spgubun)}', '{Esc(jc.Spcode)}', 
'{Esc(jc.Yscode)}', {jc.Jydup}, '{modCommon.SqlStr(jc.Chamgo, 0)}', '{Esc(jc.Username)}', DATE_FORMAT(now(), '%Y%m%d%H%i%s'), '{Esc(jc.Etc1)}',
'{Esc(jc.Etc2)}', '{Esc(jc.Etc3)}', '{Esc(jc.Etc4)}', '{Esc(jc.Etc5)}'
);";

            modCommon.My_EXECUTE(modCommon.myCon, sql, JinDb);
        }

        public void Delete(JcModel jc)
        {
            var tnm = $"jc{Strings.Left(jc.Ymd, 6)}";

            // Deleting from a month that has no table does nothing.
            if (TableManagement.Instance.Exists(JinDb, tnm) == false)
            {
                return;
            }

            string sql = $@"
DELETE FROM {tnm}
WHERE jc_jrauto = {jc.Jrauto}
AND jc_saup = '{Esc(jc.Saup)}'
AND jc_weibgu = '{Esc(jc.Weibgu)}'
AND jc_chart ='{Esc(jc.Chart)}'
AND jc_yuhyung = '{Esc(jc.Yuhyung)}'
AND jc_jinchal = '{Esc(jc.Jinchal)}'
AND jc_dd = '{Esc(jc.Dd)}'
AND jc_dup = {jc.Dup}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, JinDb);
        }

        public int GetNextDup(JcModel jc)
        {
            string sTemp2;
            var tnm = $"jc{Strings.Left(jc.Ymd, 6)}";

            // IFNULL turns an empty match into 0, so the first note gets 1, and existing dups 1
            // and 2 give 3. The filter uses the repository's Saup, not jc.Saup. The month table
            // has to exist, which SetJcModelDataBySetting checks before calling this.
            sTemp2 = $@"
SELECT IFNULL(MAX(jc_dup), 0) maxdup FROM {tnm}
WHERE jc_saup = '{Esc(Saup)}'
AND jc_weibgu = '{Esc(jc.Weibgu)}'
AND jc_chart = '{Esc(jc.Chart)}'
AND jc_yuhyung = '{Esc(jc.Yuhyung)}'
AND jc_jinchal = '{Esc(jc.Jinchal)}'
AND jc_dd = '{Esc(jc.Dd)}'
AND jc_ymd = '{Esc(jc.Ymd)}' ";

            using MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, sTemp2, JinDb);
            if (Reader.Read())
            {
                return Conversions.ToInteger(Operators.AddObject(Reader["maxdup"], 1));
            }
            else
            {
                return 1;
            }
        }

        public JcModel? GetMyungseModelBySpCode(JcModel jc)
        {
            var tnm = $"jc{Strings.Left(jc.Ymd, 6)}";

            // Returns the first row with the same keys and Spcode where both group codes are '1',
            // or null when none matches.
            string sql = $@"
SELECT * FROM {tnm}
WHERE jc_saup = '{Esc(Saup)}'
AND jc_weibgu = '{Esc(jc.Weibgu)}'
AND jc_chart = '{Esc(jc.Chart)}'
AND jc_yuhyung = '{Esc(jc.Yuhyung)}'
AND jc_jinchal = '{Esc(jc.Jinchal)}'
AND jc_dd = '{Esc(jc.Dd)}'
AND jc_ymd = '{Esc(jc.Ymd)}'
AND jc_chgubun = '1'
AND jc_spgubun = '1'
AND jc_spcode = '{Esc(jc.Spcode)}'";


            using MySqlDataReader Reader = modCommon.MyReader(modCommon.myCon, sql, JinDb);
            if (Reader.Read())
            {
                return new JcModel(Reader);
            }
            else
            {
                return null;
            }
        }

        public void SetJcModelDataBySetting(JcModel jc, bool appendLine)
        {
            if (modCommon.TableExists(JinDb, $"jc{Strings.Left(jc.Ymd, 6)}") == false)
            {
                // No month table yet means no earlier note, so this is the first dup.
                jc.Dup = 1;
                return;
            }

            JcModel otherJc = GetMyungseModelBySpCode(jc);

            
            if (otherJc == null)
            {
                jc.Dup = GetNextDup(jc);
                return;
            }

            // Copying Jrauto and Dup makes a later Save replace that row. With appendLine the old
            // text comes first, so "A" and "B" become "A\r\nB".
            jc.Jrauto = otherJc.Jrauto;
            jc.Dup = otherJc.Dup;
            if (appendLine)
            {
                jc.Chamgo = $"{otherJc.Chamgo}{"\r\n"}{jc.Chamgo}";
            }
        }

    }
}
