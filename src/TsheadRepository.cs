/*
 * Handles ts_head rows, identified for lookups by chart, ymd and time and carrying a
 * database-generated th_auto. SaveAndAuto uses Exists, FindByChart and IsEqual to either return
 * the existing th_auto, update the row by that id, or insert a new row and return the id MySQL
 * assigns. Writes and deletes go through modCommon and record a CsLog entry, keyed by th_auto
 * after inserts and updates and by chart, ymd and time for deletes.
 */
using System.Collections.Generic;
using cspModels.Cs2002;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
namespace lanviNix
{


    public class TsheadRepository
    {
        #region basic

        public static bool Exists(string chart, string ymd, string time)
        {
            string sql = @"
SELECT 1 FROM ts_head 
WHERE th_chart = @chart 
 AND th_ymd = @ymd
 AND th_time = @time " ;
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { chart, ymd, time } , "cs2002") ;
        }

        public static Tshead FindByChart(string chart, string ymd, string time)
        {
            string sql = @"SELECT * FROM ts_head
WHERE th_chart = @chart
 AND th_ymd = @ymd
 AND th_time = @time " ;
            return modCommon.DpQueryFirst<Tshead>(modCommon.myCon, sql, new { chart, ymd, time }, "cs2002") ;
        }

        public static List<Tshead> FindByChartList(string chart, string symd, string eymd)
        {
            string sql = @"
SELECT * FROM ts_head
 WHERE th_chart = @chart 
 AND th_ymd BETWEEN @symd AND @eymd
ORDER BY th_ymd DESC, th_time DESC " ;
            return  (List<Tshead>)modCommon.DpQuery<Tshead>(modCommon.myCon, sql, new { chart, symd, eymd }, "cs2002") ;
        }

        /// <summary>
        /// Returns false only when a row with this key exists and IsEqual finds Chart, Ymd, Time
        /// and UserName identical; otherwise true.
        /// </summary>
        public static bool IsDataChecked(Tshead th)
        {
            if (Exists(th.Chart, th.Ymd, th.Time))
            {
                if (IsEqual(FindByChart(th.Chart, th.Ymd, th.Time), th))
                {
                    return false ;
                }
            }

            return true ;
        }
        
        /// <summary>
        /// The checked cast throws OverflowException when Auto does not fit in an int; for example,
        /// an Auto of 2147483648 throws rather than wrapping to a negative id. The caller's th gets
        /// the stored Auto before Update, because Update matches on th_auto.
        /// </summary>
        public static int SaveAndAuto(Tshead th, string userId)
        {
            if (Exists(th.Chart, th.Ymd, th.Time))
            {
                Tshead x = FindByChart(th.Chart, th.Ymd, th.Time) ;

                if (IsEqual(x, th)) return checked((int)x.Auto);

                th.Auto = x.Auto;
                Update(th, userId);
                return checked((int)th.Auto);
            }

            return InsertAndAuto(th, userId);
        }

        private static int InsertAndAuto(Tshead th, string userId)
        {
            // Both statements go in one batch, so SELECT LAST_INSERT_ID(), which MySQL tracks per
            // connection, returns the th_auto generated by this INSERT.
            const string sql = @"
INSERT INTO ts_head (
th_chart, th_ymd, th_time, th_username
) VALUES (
@Chart, @Ymd, @Time, @UserName
); 
SELECT LAST_INSERT_ID();";
            int auto = modCommon.DpExecuteScalar<int>(modCommon.myCon, sql, th, "cs2002");

            CsLog.Save(modCommon.WSREC.DBDir, "ts_head", SaveLogKind.Create, userId, $" AND th_auto = {auto} ");

            return auto;
        }


        private static void Update(Tshead th, string userId)
        {
            // Key columns are in the SET list because the row is located by th_auto, so an update
            // may rewrite chart, ymd or time.
            const string sql = @"UPDATE ts_head SET  
                th_chart = @Chart,  
                th_ymd = @Ymd,  
                th_time = @Time,
                th_username = @UserName
               WHERE th_auto = @Auto";
            modCommon.DpExecute(modCommon.myCon, sql, th, "cs2002");

            CsLog.Save(modCommon.WSREC.DBDir, "ts_head", SaveLogKind.Update, userId, $" AND th_auto = {th.Auto} ");
        }




        public static bool Delete(List<Tshead> thList, string userId)
        {
            // An empty list returns false without writing anything; unlike the TcRepository list
            // overload, no exception is caught here.
            if (thList.Count == 0) return false ;

            // Every row is logged before the single delete call, so the log entries exist even if
            // that call throws.
            thList?.ForEach((th) => 
            {
                CsLog.Save(modCommon.WSREC.DBDir, "ts_head", SaveLogKind.Delete, userId, $"AND th_chart = '{EscapeSql(th.Chart)}' AND th_ymd = '{EscapeSql(th.Ymd)}' AND th_time = '{EscapeSql(th.Time)}' ");
            });
            string sql = @"
DELETE FROM ts_head
WHERE th_chart = @chart
AND th_ymd = @ymd
AND th_time = @time " ;
            modCommon.DpExecute(modCommon.myCon, sql, thList, "cs2002") ;

            return true;
        }

        /// <summary>
        /// Always returns true once DpExecute completes, whether or not a matching row existed.
        /// </summary>
        public static bool Delete(string chart , string ymd, string time, string userId)
        {
            CsLog.Save(modCommon.WSREC.DBDir, "ts_head", SaveLogKind.Delete, userId, $"AND th_chart = '{EscapeSql(chart)}' AND th_ymd = '{EscapeSql(ymd)}' AND th_time = '{EscapeSql(time)}' ");

            string sql = @"
DELETE FROM ts_head
WHERE th_chart = @chart 
AND th_ymd = @ymd
AND th_time = @time " ;
            modCommon.DpExecute(modCommon.myCon, sql, new { chart, ymd, time }, "cs2002") ;

            return true;
        }

        #endregion

        #region private method


        /// <summary>
        /// Returns false at the first differing field; comparisons are ordinal and treat null as
        /// equal to an empty string.
        /// </summary>
        private static bool IsEqual(Tshead prev, Tshead tc)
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
            else if (!(Operators.CompareString(prev.UserName, tc.UserName, false) == 0))
            {
                return false;
            }
            return true;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
        #endregion
    }
}
