/*
 * Reads and writes ts_value rows keyed by the pair tv_tbauto/tv_thauto, all through modCommon's
 * Dapper helpers against "cs2002". Save is the write entry point: if a row exists it loads it and
 * updates only on a real change, otherwise it inserts, and each write is followed by a CsLog
 * entry. The Delete overloads log first, then remove every row of a thAuto or one tbAuto/thAuto
 * pair.
 */
using ConvenientLib.Common.Sqls;
using cspModels.Cs2002;
using Dapper;

namespace lanviNix
{
    public class TsvalueRepository
    {
        public static bool Exists(int tbAuto, int thAuto)
        {
            var sql = @"
SELECT 1 FROM ts_value 
WHERE tv_tbauto = @tbAuto
AND tv_thauto = @thAuto ";
            // Selects the constant 1 for a matching row, read back as a bool.
            return modCommon.DpQueryFirst<bool>(modCommon.myCon, sql, new { tbAuto, thAuto }, "cs2002");
        }

        /// <summary>
        /// Loads the full row; Save calls it only after Exists returned true.
        /// </summary>
        private static Tsvalue FindBytbAuto(int tbAuto, int thAuto)
        {
            var sql = @"SELECT * FROM ts_value 
WHERE tv_tbauto = @tbAuto
AND tv_thauto = @thAuto ";
            return modCommon.DpQueryFirst<Tsvalue>(modCommon.myCon, sql, new { tbAuto, thAuto }, "cs2002");
        }

        public static string GetValue(int tbAuto, int thAuto)
        {
            var sql = @"SELECT tv_value FROM ts_value 
WHERE tv_tbauto = @tbAuto
AND tv_thauto = @thAuto ";

            return modCommon.DpQueryFirst<string>(modCommon.myCon, sql, new { tbAuto, thAuto }, "cs2002");
        }

        public static void Save(Tsvalue tv, string userId)
        {
            if (Exists(tv.TbAuto, tv.ThAuto))
            {
                var prev = FindBytbAuto(tv.TbAuto, tv.ThAuto);

                // An unchanged save issues no UPDATE and writes no log entry.
                if (IsEqual(prev, tv) == false)
                {
                    // Update filters on @Auto bound from tv, so the stored key is copied onto it
                    // first.
                    tv.Auto = prev.Auto;
                    Update(tv, userId);
                }
            }
            else
            {
                Insert(tv, userId);
            }
        }

        private static void Update(Tsvalue tv, string userId)
        {
            var sql = @"UPDATE ts_value SET 
                 tv_tbauto = tv_tbauto,
                 tv_thauto = @ThAuto, 
                 tv_value = @Value 
                WHERE tv_auto = @Auto";
            modCommon.DpExecute(modCommon.myCon, sql, tv, "cs2002");

            CsLog.Save(modCommon.WSREC.DBDir, "ts_value", SaveLogKind.Update, userId, $" AND tv_auto = {tv.Auto} ");
        }

        private static void Insert(Tsvalue tv, string userId)
        {
            var sql = @"
INSERT INTO ts_value (
tv_tbauto, tv_thauto, tv_value
) VALUES (
@Tbauto, @ThAuto, @Value);
SELECT LAST_INSERT_ID();";
            // The batch returns LAST_INSERT_ID(), so auto is the new row's key, used only to scope
            // the log entry.
            var auto = modCommon.DpExecuteScalar<int>(modCommon.myCon, sql, tv, "cs2002");

            CsLog.Save(modCommon.WSREC.DBDir, "ts_value", SaveLogKind.Create, userId, $" AND tv_auto = {auto} ");
        }

        private static bool IsEqual(Tsvalue prev, Tsvalue tv)
        {
            if (prev.TbAuto != tv.TbAuto)
            {
                return false;
            }
            else if (prev.ThAuto != tv.ThAuto)
            {
                return false;
            }
            else
            {
                // Null and empty values count as equal, so a stored NULL against an incoming ""
                // gives no update.
                if ((prev.Value ?? "") != (tv.Value ?? ""))
                {
                    return false;
                }
            }
            return true;
        }

        public static void Delete(int thAuto, string userId)
        {
            // Zero means no target: nothing is logged or deleted.
            if (thAuto == 0) return;

            // Logged before the DELETE, while the rows it names still exist.
            CsLog.Save(modCommon.WSREC.DBDir, "ts_value", SaveLogKind.Delete, userId, $"AND tv_thauto = {thAuto} ");

            var sql = @"
DELETE FROM ts_value
WHERE tv_thauto = @thAuto 
";
            var param = new { thAuto };
            modCommon.DpExecute(modCommon.myCon, sql, param, "cs2002");
        }

        public static void Delete(int tbAuto, int thAuto, string userId)
        {
            if (thAuto == 0) return;

            CsLog.Save(modCommon.WSREC.DBDir, "ts_value", SaveLogKind.Delete, userId, $"AND tv_tbauto = {tbAuto} AND tv_thauto = {thAuto} ");

            var sql = @"
DELETE FROM ts_value
WHERE tv_tbauto = @tbAuto
AND tv_thauto = @thAuto  
";
            var param = new { tbAuto, thAuto };
            modCommon.DpExecute(modCommon.myCon, sql, param, "cs2002");
        }
    }
}
