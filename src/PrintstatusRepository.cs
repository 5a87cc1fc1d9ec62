/*
 * Reads and writes printstatus rows in the cs2002 database, identified by ps_ymd, ps_jyauto and
 * ps_bucode, with an optional ps_chk filter. Exists, Find and GetCheck share one WHERE clause, and
 * Save uses Exists to choose between PsUpdate and PsSave. Each write is followed by a CsLog.Save
 * entry in the WSREC.DBDir database. It records the table, the kind of change, the user and a
 * condition string for the affected row.
 */
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix {
    public class PrintstatusRepository {
        public PrintstatusRepository() {
        }

        /// <summary>
        /// A null or empty chkGubun leaves ps_chk out of the filter, though Chk is still bound.
        /// DpQueryFirst&lt;bool&gt; reads the selected 1 as true.
        /// </summary>
        public static bool Exists(string ymd, long jyAuto, string buCode, string chkGubun = "") {
            var query = @"SELECT 1 FROM printstatus 
                 WHERE ps_ymd = @Ymd 
               AND ps_jyauto = @JyAuto 
               AND ps_bucode = @BuCode";
            query += Operators.CompareString(chkGubun, "", false) == 0 ? "" : " AND ps_chk = @Chk";
            return DpQueryFirst<bool>(myCon, query, new {Ymd = ymd, JyAuto = jyAuto, BuCode = buCode, Chk = chkGubun}, "cs2002");
        }

        /// <summary>
        /// Returns the matching row as a Cs2002 Printstatus model, using the same filter rules as
        /// Exists.
        /// </summary>
        public static cspModels.Cs2002.Printstatus Find(string ymd, long jyAuto, string buCode, string chkGubun = "") {
            var query = @"SELECT * FROM printstatus 
                 WHERE ps_ymd = @Ymd 
               AND ps_jyauto = @JyAuto 
               AND ps_bucode = @BuCode";
            query += Operators.CompareString(chkGubun, "", false) == 0 ? "" : " AND ps_chk = @Chk";
            return DpQueryFirst<cspModels.Cs2002.Printstatus>(myCon, query,
                                                              new {
                                                                      Ymd    = ymd, JyAuto = jyAuto, BuCode = buCode,
                                                                      Chk    = chkGubun
                                                                  }, "cs2002");
        }

        /// <summary>
        /// Returns ps_chk of the matching row; passing chkGubun only narrows the match to rows that
        /// already hold that value.
        /// </summary>
        public static string GetCheck(string ymd, long jyAuto, string buCode, string chkGubun = "") {
            var query = @"SELECT ps_chk FROM printstatus 
                 WHERE ps_ymd = @Ymd 
               AND ps_jyauto = @JyAuto 
               AND ps_bucode = @BuCode";
            query += Operators.CompareString(chkGubun, "", false) == 0 ? "" : " AND ps_chk = @Chk";
            return DpQueryFirst<string>(myCon, query, new {Ymd = ymd, JyAuto = jyAuto, BuCode = buCode, Chk = chkGubun}, "cs2002");
        }

        /// <summary>
        /// Exists is called without chkGubun, so any row with the same date, jyAuto and bucode is
        /// updated, whatever its ps_chk holds.
        /// </summary>
        public static void Save(cspModels.Cs2002.Printstatus ps) {
            if (Exists(ps.Ymd, ps.JyAuto, ps.BuCode)) {
                PsUpdate(ps);
            } else {
                PsSave(ps);
            }
        }

        private static void PsSave(cspModels.Cs2002.Printstatus ps) {
            const string query = @"
        REPLACE INTO printstatus (
      ps_ymd, ps_jyauto, ps_bucode, ps_chk, ps_indate, ps_inuser
)VALUES (
      @Ymd, @JyAuto, @BuCode, @Chk, @InDate, @InUser
)";
            DpExecute(myCon, query, ps, "cs2002");
            CsLog.Save(WSREC.DBDir, "printstatus", SaveLogKind.Create, ps.InUser,
                       $"AND ps_ymd = '{ps.Ymd}' AND ps_jyauto = {ps.JyAuto} AND ps_bucode = '{ps.BuCode}' ");
        }

        /// <summary>
        /// Changes only ps_chk, ps_update and ps_upuser, so the insert date and user stay as PsSave
        /// wrote them.
        /// </summary>
        public static void PsUpdate(cspModels.Cs2002.Printstatus ps) {
            const string query = @"
        UPDATE printstatus SET
            ps_chk = @Chk,
            ps_update = @Update,
            ps_upuser = @UpUser
        WHERE
            ps_ymd = @Ymd
            AND ps_jyauto = @JyAuto
            AND ps_bucode = @BuCode
    ";
            DpExecute(myCon, query, ps, "cs2002");
            // The where clause is built from the model's values.
            CsLog.Save(WSREC.DBDir, "printstatus", SaveLogKind.Update, ps.UpUser,
                       $"AND ps_ymd = '{ps.Ymd}' AND ps_jyauto = {ps.JyAuto} AND ps_bucode = '{ps.BuCode}' ");
        }
    }
}
