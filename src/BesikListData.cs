/*
 * Loads besiklist rows into BesikListModel values, either by streaming through a data reader or
 * through a DataTable, and pages a patient's meal history 100 rows at a time using page state kept
 * on the instance.
 */
using System.Collections.Generic;
using System.Data;

using Microsoft.VisualBasic;

using MySql.Data.MySqlClient;

using Newtonsoft.Json;

using static lanviNix.modCommon;

namespace lanviNix {
    public class BesikListData {
        private const int HIS_VIEW_COUNT = 100;
        /// <summary>
        /// Zero-based page number for GetHistoryModels, kept between calls on the same instance.
        /// </summary>
        private int _hisLimitIndex;

        public BesikListData() {

        }

        public static BesikListModel GetModel(string fromQuery = "*", string whereQuery = null) {
            var lst = GetList(fromQuery, whereQuery);

            if (lst.Count > 0) {
                return lst[0];
            }

            return new BesikListModel();
        }

        public static List<BesikListModel> GetList(string fromQuery = "*", string whereQuery = null) {
            var modDt = new List<BesikListModel>();

            var sql = $@"
    SELECT {fromQuery} FROM besiklist
WHERE 1 = 1 ";

            if (whereQuery != null) {
                sql += whereQuery;
            }

            // The using block disposes the reader even if a model constructor throws.
            using (MySqlDataReader mySR = My_Reader(myCon, sql, WSREC.DBDir)) {
                while (mySR.Read()) {
                    modDt.Add(new BesikListModel(mySR));
                }
            }

            return modDt;
        }

        /// <summary>
        /// get list. if table row has blob, use data table type acquisition.
        /// </summary>
        /// <param name="fromQuery"></param>
        /// <param name="whereQuery"></param>
        /// <returns></returns>
        public static List<BesikListModel> GetListFromDataBase(string fromQuery = "*", string whereQuery = null) {
            var modDt = new List<BesikListModel>();

            var sql = $@"
    SELECT {fromQuery} FROM besiklist
WHERE 1 = 1 ";

            if (whereQuery != null) {
                sql += whereQuery;
            }

            var sqlDt = My_SELECT(myCon, sql, WSREC.DBDir);

            if (sqlDt.Rows.Count > 0) {
                foreach (DataRow dRc in sqlDt.Rows) {
                    modDt.Add(new BesikListModel(dRc));
                }
            }

            sqlDt.Dispose();
            return modDt;
        }

        public static string GetPrevChangeText(string kind, BesikListModel blPrev) {
            // The same kind key selects the value from each of the four members of blPrev.
            return $"식이 : {blPrev.name[kind]}  보호자 : {blPrev.bname[kind]}  칼로리 : {blPrev.calory[kind]}  참고 : {blPrev.memo[kind]}";
        }

        public List<BesikListModel> GetHistoryModels(string saup, string chart, string sYmd, string eYmd, bool topChanged) {
            // Repeated calls with topChanged true move to the next page, and any other call
            // restarts at the first: a reset gives LIMIT 0, 100 and the next true call gives LIMIT
            // 100, 100.
            if (topChanged) {
                _hisLimitIndex++;
            }
            else {
                _hisLimitIndex = 0;
            }

            // The site filter is dropped when saup is empty, and only days with at least one
            // non-empty gubun or bgubun column for any of the four meal slots are returned, sorted
            // by date in the direction set by WSREC.listAscending.
            var hisModDts = GetList("*"
                , $@"
{(!string.IsNullOrEmpty(saup) ? $@"
AND bl_saup = '{MySqlHelper.EscapeString(saup)}'" : "")}
AND bl_chart = '{MySqlHelper.EscapeString(chart ?? "")}'
AND bl_ymd >= '{MySqlHelper.EscapeString(sYmd ?? "")}'
AND bl_ymd <= '{MySqlHelper.EscapeString(eYmd ?? "")}'
AND (bl_b_gubun <> '' OR bl_b_bgubun <> '' OR bl_l_gubun <> '' OR bl_l_bgubun <> '' OR bl_d_gubun <> '' OR bl_d_bgubun <> '' OR bl_k_gubun <> '' OR bl_k_bgubun <> '')
ORDER BY bl_ymd {(WSREC.listAscending ? "ASC" : "DESC")} 
LIMIT {_hisLimitIndex * HIS_VIEW_COUNT}, {HIS_VIEW_COUNT}");

            return hisModDts;
        }
    }
}
