/*
 * Manages ts_base rows, which carry an auto-numbered tb_auto, a name, a sequence number and a dc
 * flag. Lookups run either by name or by tb_auto, but Save treats the name as the key: it finds
 * the stored row by name, and if IsEqual reports a difference it copies that row's Auto into the
 * incoming object so Update can target it by tb_auto. Insert, Update and both Delete overloads
 * write a CsLog entry through the shared modCommon connection.
 */
using System.Collections.Generic;
using cspModels.Cs2002;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{

    public class TsbaseRepository
    {
        #region basic

        public static bool Exists(long auto , string name)
        {
            const string sql = @"
SELECT 1 FROM ts_base 
WHERE tb_auto = @Auto
AND tb_name = @Name
 "; 
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { Auto = auto, Name = name } , "cs2002") ;
        }
        public static bool Exists(string name)
        {
            const string sql = @"
SELECT 1 FROM ts_base 
WHERE tb_name = @Name
 "; 
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { Name = name } , "cs2002") ;
        }
        public static bool Exists(long auto)
        {
            const string sql = @"
SELECT 1 FROM ts_base 
WHERE tb_auto = @Auto
 "; 
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { Auto = auto } , "cs2002") ;
        }

        /// <summary>
        /// Counts all rows, including those with tb_dc set to '1' that Find leaves out.
        /// </summary>
        public static int Count()
        {
            const string sql = @" SELECT COUNT(1) FROM ts_base  ";
            return modCommon.DpQueryFirst<int>(modCommon.myCon , sql , null , "cs2002") ;
        }

        public static List<Tsbase> Find()
        {
            // Rows whose tb_dc is '1' are excluded; because SQL treats a comparison with NULL as
            // unknown, rows with a NULL tb_dc are excluded as well. Results are sorted by tb_seq,
            // then name.
            const string sql = @"SELECT * FROM ts_base WHERE tb_dc <> '1' ORDER BY tb_seq, tb_name ";
            return  (List<Tsbase>)modCommon.DpQuery<Tsbase>(modCommon.myCon, sql, null, "cs2002") ;
        }

        /// <summary>
        /// Returns every row regardless of tb_dc, in the same order as Find.
        /// </summary>
        public static List<Tsbase> FindByDc()
        {
            const string sql = @"SELECT * FROM ts_base ORDER BY tb_seq, tb_name ";
            return  (List<Tsbase>)modCommon.DpQuery<Tsbase>(modCommon.myCon, sql, null, "cs2002") ;
        }

        public static Tsbase FindByName(string name)
        {
            const string sql = @"SELECT * FROM ts_base WHERE tb_name = @Name ";
            return modCommon.DpQueryFirst<Tsbase>(modCommon.myCon, sql, new { Name = name }, "cs2002") ;
        }

        /// <summary>
        /// Despite the name, this overload looks the row up by tb_auto.
        /// </summary>
        public static Tsbase FindByName(long auto)
        {
            const string sql = @"SELECT * FROM ts_base WHERE tb_auto = @Auto ";
            return modCommon.DpQueryFirst<Tsbase>(modCommon.myCon, sql, new { Auto = auto }, "cs2002") ;
        }

        /// <summary>
        /// Sets tb.Auto on the caller's object before Update, because Update's WHERE clause matches
        /// on tb_auto, not on name. An unchanged row leaves tb.Auto untouched.
        /// </summary>
        public static void Save(Tsbase tb, string userId)
        {
            if (Exists(tb.Name))
            {
                Tsbase x = FindByName(tb.Name);
                if(!IsEqual(x , tb))
                {
                    tb.Auto = x.Auto ;
                    Update(tb, userId);
                }
            }
            else
            {
                Insert(tb, userId);
            }
        }

        /// <summary>
        /// Compares Name ordinally (null equal to empty), then Seq, then Dc, returning false at the
        /// first difference.
        /// </summary>
        private static bool IsEqual(Tsbase prev, Tsbase tb)
        {
            if (Operators.CompareString(prev.Name, tb.Name, false) != 0)
            {
                return false;
            }
            else if (prev.Seq != tb.Seq)
            {
                return false;
            }
            else if (!(Operators.CompareString(prev.Dc, tb.Dc, false) == 0))
            {
                return false;
            }
            return true;
        }


        private static void Insert(Tsbase tb, string userId)
        {
            // tb_auto is not supplied, so the database assigns it; the new value is not read back.
            const string sql = @"REPLACE INTO ts_base (tb_name, tb_seq, tb_dc) VALUES (@Name, @Seq, @Dc)";
            modCommon.DpExecute(modCommon.myCon, sql, tb, "cs2002") ;

            CsLog.Save(modCommon.WSREC.DBDir, "ts_base", SaveLogKind.Create, userId, $" AND tb_name = '{EscapeSql(tb.Name)}' ");
        }


        private static void Update(Tsbase tb, string userId)
        {
            // tb_name is in the SET list, so a row can be renamed here because the row is located
            // by tb_auto.
            const string sql = @"UPDATE ts_base SET tb_name = @Name, tb_seq = @Seq, tb_dc = @Dc WHERE tb_auto = @Auto";
            modCommon.DpExecute(modCommon.myCon, sql, tb, "cs2002") ;

            // The log condition identifies the row by name, although the UPDATE itself matched on
            // tb_auto.
            CsLog.Save(modCommon.WSREC.DBDir, "ts_base", SaveLogKind.Update, userId, $" AND tb_name = '{EscapeSql(tb.Name)}' ");
        }

        public static void Delete(string name, string userId)
        {
            // Logged before deleting, so the named row still exists when CsLog.Save runs.
            CsLog.Save(modCommon.WSREC.DBDir, "ts_base", SaveLogKind.Delete, userId, $" AND tb_name = '{EscapeSql(name)}' ");

            const string sql = @"DELETE FROM ts_base WHERE tb_name = @Name";
            modCommon.DpExecute(modCommon.myCon, sql, new { Name = name }, "cs2002") ;
        }
        public static void Delete(long auto, string userId)
        {
            // The long id is written into the condition unquoted and without escaping.
            CsLog.Save(modCommon.WSREC.DBDir, "ts_base", SaveLogKind.Delete, userId, $" AND tb_auto = {auto} ");

            const string sql = @"DELETE FROM ts_base WHERE tb_auto = @Auto";
            modCommon.DpExecute(modCommon.myCon, sql, new { Auto = auto }, "cs2002") ;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
        #endregion
    }
}
