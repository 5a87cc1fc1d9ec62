/*
 * Stores the line rows of herbsrxl, which belong to a parent through rxl_rxauto. The list form of
 * Save synchronises the database with an edited list. It upserts changed rows, deletes rows marked
 * DELETE, and then removes any other rows of the parent that are missing from the list. Every
 * write is recorded through CsLog.Save. The read methods load lines by parent or by their own
 * rxl_auto, or join them with the herbsmedbasis row valid on the parent's rx_ymd.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class HerbsRxlRepository
    {
        const string TABLE = "herbsrxl";

        private static string Esc(object value) => MySqlHelper.EscapeString(Convert.ToString(value));

        public static bool Save(long rxAuto, List<HerbsRxlModel> rxls, string userId)
        {
            // A parent id of 0 returns false without writing anything.
            if (rxAuto == 0) return false;

            var rxlAutos = new List<long>();
            int unchanedCount = 0;
            foreach (var rxl in rxls)
            {
                switch (rxl.DataState)
                {
                    case DataState.NOCHANGE:
                        unchanedCount++;
                        break;
                    case DataState.DELETE:
                        Delete(rxAuto, rxl.Auto, userId);
                        // continue skips adding the deleted line's id to the kept list.
                        continue;
                    default:
                        Save(rxAuto, rxl, userId);
                        break;
                }
                rxlAutos.Add(rxl.Auto);
            }

            // When every line is NOCHANGE, including an empty list where both counts are 0, no
            // cleanup runs. Example: states NOCHANGE, DELETE and new give 1 against 3, so every
            // parent row outside the two kept ids is deleted. An all-DELETE list leaves rxlAutos
            // empty, and the whole-parent Delete is used because NOT IN () is not valid SQL.
            if (unchanedCount != rxls.Count)
            {
                if (rxlAutos.Count > 0)
                    DeleteExcept(rxAuto, rxlAutos, userId);
                else
                    Delete(rxAuto, userId);
            }

            return true;
        }

        public static bool Save(long rxAuto, HerbsRxlModel rxl, string userId)
        {
            // The incoming Auto is kept to choose Add or Update and to restore the id after the
            // execute call.
            var rxlAuto = rxl.Auto;

            string strSql = $@"
INSERT {TABLE} SET 
 rxl_auto = {rxl.Auto}
, rxl_rxauto = {rxAuto}
, rxl_code = '{Esc(rxl.Code)}'
, rxl_dup = '{Esc(rxl.Dup)}'
, rxl_sungbun = '{Esc(rxl.Sungbun)}'
, rxl_gagam = '{Esc(rxl.Gagam)}'
, rxl_amount = {rxl.Amount}
, rxl_danga = {rxl.Danga}
, rxl_kumak = {rxl.Kumak}
, rxl_origin = '{Esc(rxl.Origin)}'
ON DUPLICATE KEY UPDATE
  rxl_auto = VALUES(rxl_auto)
, rxl_rxauto = VALUES(rxl_rxauto)
, rxl_code = VALUES(rxl_code)
, rxl_dup = VALUES(rxl_dup)
, rxl_sungbun = VALUES(rxl_sungbun)
, rxl_gagam = VALUES(rxl_gagam)
, rxl_amount = VALUES(rxl_amount)
, rxl_danga = VALUES(rxl_danga)
, rxl_kumak = VALUES(rxl_kumak)
, rxl_origin = VALUES(rxl_origin) ";
            long newAuto = rxl.Auto;
            // newAuto starts as rxl.Auto and is passed by ref. Whatever the call leaves in it
            // becomes rxl.Auto.
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir, ref newAuto);
            rxl.Auto = newAuto;

            // A positive original id is put back, so only a line with Auto ≤ 0 keeps the value
            // from the execute call. Example: Auto 0 takes the returned value, while Auto 57 stays
            // 57.
            if (rxlAuto > 0)
                rxl.Auto = rxlAuto;

            CsLog.Save(modCommon.WSREC.DBDir, TABLE, rxlAuto <= 0 ? SaveLogKind.Add : SaveLogKind.Update, userId, $@"AND rxl_auto = {rxl.Auto}");

            return true;
        }

        public static bool Delete(long rxAuto, string userId)
        {
            // Logs and then deletes every line of the parent.
            CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Delete, userId, $@"AND rxl_rxauto = {rxAuto}");

            string strSql = $@"
DELETE FROM {TABLE}
WHERE rxl_rxauto = {rxAuto}";
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir);

            return true;
        }

        public static bool Delete(long rxAuto, long rxlAuto, string userId)
        {
            CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Delete, userId, $@"AND rxl_rxauto = {rxAuto} AND rxl_auto = {rxlAuto}");

            string strSql = $@"
DELETE FROM {TABLE}
WHERE rxl_rxauto = {rxAuto}
AND rxl_auto = {rxlAuto}";
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir);

            return true;
        }

        public static bool DeleteExcept(long rxAuto, IEnumerable<long> rxlAutos, string userId)
        {
            // For rxlAutos [5,9] this builds "AND rxl_auto NOT IN (5,9)". The same fragment feeds
            // both the log and the DELETE, so both cover the same rows.
            var strWhere = $@"AND rxl_auto NOT IN ({string.Join(",", rxlAutos)})";
            CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Delete, userId, $"AND rxl_rxauto = {rxAuto} " + strWhere);

            string strSql = $@"
DELETE FROM {TABLE}
WHERE rxl_rxauto = {rxAuto}
{strWhere}";
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir);

            return true;
        }

        public static List<HerbsRxlModel> GetModels(long auto)
        {
            string strSql = $@"
SELECT * FROM {TABLE}
WHERE rxl_rxauto = {auto}";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                var list = new List<HerbsRxlModel>();
                while (rs.Read())
                    list.Add(new HerbsRxlModel(rs));

                return list;
            }
        }

        #region 약제부 페이지
        public static HerbsRxlModel GetModel(long auto)
        {
            string strSql = $@"
SELECT * FROM {TABLE}
WHERE rxl_auto = {auto}";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? new HerbsRxlModel(rs) : null;
        }

        public static List<(HerbsRxlModel Rxl, HerbsMedBasisModel Med)> GetModelsWithMed(long auto)
        {
            // An empty rxGubun always gives the INNER join.
            return GetModelsWithMed(auto, "");
        }

        public static List<(HerbsRxlModel Rxl, HerbsMedBasisModel Med)> GetModelsWithMed(long auto, string rxGubun)
        {
            // A line is joined to a herbsmedbasis row with the same code whose hmb_symd to
            // hmb_eymd range covers the parent's rx_ymd. When the trimmed rxGubun is "03", LEFT
            // keeps lines that have no such row, while INNER drops them. A null rxGubun throws at
            // Trim. GROUP BY rxl_auto keeps one row per line even if several basis rows match.
            string strSql = $@"
SELECT herbsrxl.*, herbsmedbasis.* FROM herbsrx
INNER JOIN {TABLE}
ON rx_auto = rxl_rxauto
{(rxGubun.Trim() == "03" ? "LEFT" : "INNER")} JOIN herbsmedbasis
ON  rx_ymd >= hmb_symd AND rx_ymd <= hmb_eymd AND rxl_code = hmb_ycode
WHERE rx_auto = {auto}
GROUP BY rxl_auto ";
            using (var rs = modCommon.My_Reader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                var list = new List<(HerbsRxlModel Rxl, HerbsMedBasisModel Med)>();
                while (rs.Read())
                    list.Add((new HerbsRxlModel(rs), new HerbsMedBasisModel(rs)));

                return list;
            }
        }
        #endregion
    }
}
