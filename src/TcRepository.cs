/*
 * Reads and writes rows of the tc table, each identified by the three strings chart, ymd and time,
 * through the shared modCommon connection and query helpers. Save and IsDataChecked both fetch the
 * stored row by that key with Exists and FindByChart, then use IsEqual to decide whether anything
 * changed; only Save goes on to Insert or Update. Insert, Update and both Delete overloads pass
 * CsLog.Save an AND-prefixed condition built from the key, with each value escaped by EscapeSql.
 */
using System;
using System.Collections.Generic;
using cspModels.Cs2002;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;


namespace lanviNix
{
    public class TcRepository
    {
        #region basic

        /// <summary>
        /// Matches on all three key columns; FindByChart uses the same condition, so the two agree
        /// on what counts as the same row.
        /// </summary>
        public static bool Exists(string chart, string ymd, string time)
        {
            string sql = @"
SELECT 1 FROM tc 
WHERE tc_chart = @chart
AND tc_ymd = @ymd
AND tc_time = @time " ;
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { chart, ymd, time } , "cs2002") ;
        }

        public static Tc FindByChart(string chart, string ymd, string time)
        {
            string sql = @"SELECT * FROM tc 
WHERE tc_chart = @chart
AND tc_ymd = @ymd
AND tc_time = @time " ;
            return modCommon.DpQueryFirst<Tc>(modCommon.myCon, sql, new { chart, ymd, time }, "cs2002") ;
        }

        /// <summary>
        /// BETWEEN includes both end values, and rows come back newest first by ymd and then by
        /// time.
        /// </summary>
        public static List<Tc> FindByChartList(string chart, string symd, string eymd)
        {
            string sql = @"SELECT * FROM tc 
WHERE tc_chart = @chart
AND tc_ymd BETWEEN @symd AND @eymd
ORDER BY tc_ymd DESC, tc_time DESC " ;
            return  (List<Tc>)modCommon.DpQuery<Tc>(modCommon.myCon, sql, new { chart, symd, eymd }, "cs2002") ;
        }



        /// <summary>
        /// Returns false only when a row with this key exists and IsEqual finds all twelve compared
        /// fields identical; true means Save would write. Username is not compared, so a tc
        /// differing only in Username returns false.
        /// </summary>
        public static bool IsDataChecked(Tc tc)
        {
            if (Exists(tc.Chart, tc.Ymd, tc.Time))
            {
                if (IsEqual(FindByChart(tc.Chart, tc.Ymd, tc.Time), tc))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When the row exists this costs two queries before any write. A change only in Username
        /// leaves IsEqual true, so Update is skipped and tc_username keeps its stored value.
        /// </summary>
        public static void Save(Tc tc)
        {
            if (Exists(tc.Chart, tc.Ymd, tc.Time))
            {
                if (IsEqual(FindByChart(tc.Chart, tc.Ymd, tc.Time), tc) == false)
                {
                    Update(tc);
                }
            }
            else
            {
                Insert(tc);
            }
        }


        public static void Insert(Tc tc)
        {
            // REPLACE INTO rather than INSERT: if the table has a unique key matching these
            // values, the old row is replaced instead of the statement failing.
            string sql = @"
REPLACE INTO tc (
    tc_chart, tc_ymd, tc_time, tc_sbp, tc_dbp, 
    tc_hr, tc_bt, tc_bfr, tc_dfr, tc_ufr, 
    tc_ap, tc_vp, tc_username) 
VALUES (
    @chart, @ymd, @time, @sbp, @dbp, 
    @hr, @bt, @bfr, @dfr, @ufr, 
    @ap, @vp, @username)";

            modCommon.DpExecute(modCommon.myCon, sql, tc, "cs2002") ;

            // A null key field turns into an empty literal in this condition, so a null Chart is
            // logged as tc_chart = ''.
            CsLog.Save(modCommon.WSREC.DBDir, "tc", SaveLogKind.Create, tc.Username,
                $"AND tc_chart = '{EscapeSql(tc.Chart)}' AND tc_ymd = '{EscapeSql(tc.Ymd)}' AND tc_time = '{EscapeSql(tc.Time)}' ");
        }

        public static void Update(Tc tc)
        {
            // Key columns appear only in the WHERE clause, so an update can never move a row to
            // another chart, ymd or time.
            string sql = @"
UPDATE tc SET 
    tc_sbp = @sbp, 
    tc_dbp = @dbp, 
    tc_hr = @hr, 
    tc_bt = @bt, 
    tc_bfr = @bfr, 
    tc_dfr = @dfr, 
    tc_ufr = @ufr, 
    tc_ap = @ap, 
    tc_vp = @vp, 
    tc_username = @username 
WHERE tc_chart = @chart 
AND tc_ymd = @ymd  
AND tc_time = @time " ;
            modCommon.DpExecute(modCommon.myCon, sql, tc, "cs2002") ;

            CsLog.Save(modCommon.WSREC.DBDir, "tc", SaveLogKind.Update, tc.Username,
                $"AND tc_chart = '{EscapeSql(tc.Chart)}' AND tc_ymd = '{EscapeSql(tc.Ymd)}' AND tc_time = '{EscapeSql(tc.Time)}' ");
        }


        public static void Delete(Tc tc)
        {
            // Logging comes before the DELETE, so the row still exists when CsLog.Save runs.
            CsLog.Save(modCommon.WSREC.DBDir, "tc", SaveLogKind.Delete, tc.Username,
                $"AND tc_chart = '{EscapeSql(tc.Chart)}' AND tc_ymd = '{EscapeSql(tc.Ymd)}' AND tc_time = '{EscapeSql(tc.Time)}' ");

            string sql = @"
DELETE FROM tc
WHERE tc_chart = @chart
AND tc_ymd = @ymd
AND tc_time = @time " ;
            modCommon.DpExecute(modCommon.myCon, sql, tc, "cs2002") ;
        }



        public static bool Delete(List<Tc> tcList)
        {
            try
            {
                // An empty list returns false without touching the database; an exception from
                // logging or deleting also ends in false through the catch.
                if (tcList.Count == 0) return false;
                tcList?.ForEach((tc) => 
                {
                    // Every element is logged before the single DpExecute call, so these entries
                    // remain even if that call throws.
                    CsLog.Save(modCommon.WSREC.DBDir, "tc", SaveLogKind.Delete, tc.Username,
                        $"AND tc_chart = '{EscapeSql(tc.Chart)}' AND tc_ymd = '{EscapeSql(tc.Ymd)}' AND tc_time = '{EscapeSql(tc.Time)}' ");
                });
                string sql = @"
DELETE FROM tc
WHERE tc_chart = @chart
AND tc_ymd = @ymd
AND tc_time = @time " ;
                modCommon.DpExecute(modCommon.myCon, sql, tcList, "cs2002") ;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        #endregion

        #region private method

        /// <summary>
        /// Stops at the first differing field. With false, CompareString compares ordinally and
        /// treats null as equal to an empty string, so a stored null Sbp matches an incoming "".
        /// </summary>
        public static bool IsEqual(Tc prev, Tc tc)
        {
            if (Operators.CompareString(prev.Chart, tc.Chart, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Ymd, tc.Ymd, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Time, tc.Time, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Sbp, tc.Sbp, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Dbp, tc.Dbp, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Hr, tc.Hr, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Bt, tc.Bt, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Bfr, tc.Bfr, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Dfr, tc.Dfr, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Ufr, tc.Ufr, false) != 0)
            {
                return false;
            }
            else if (Operators.CompareString(prev.Ap, tc.Ap, false) != 0)
            {
                return false;
            }
            else if (!(Operators.CompareString(prev.Vp, tc.Vp, false) == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null passes through unchanged; other values go through MySqlHelper.EscapeString before
        /// being quoted in log conditions.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
        #endregion
    }
}
