/*
 * Reads and writes rows of the mrfbase table in the emr database over the shared modCommon.myCon
 * connection. A row is matched by mrf_gubun plus mrf_l, mrf_m and mrf_s, and it carries three
 * counters: mrf_ldup, mrf_mdup and mrf_sdup. GetDups reads the counters of one exact row.
 * UpdateDup changes them on every row its filters match. Save inserts a row, or overwrites the
 * existing one when the insert hits a duplicate key.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dapper;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix {
    public class MrfBaseRepository {
        public MrfBaseRepository() {
        }
        /// <summary>
        /// Loads every mrfbase row whose mrf_gubun is '서식분류', building one MrfBaseModel from the
        /// reader for each row.
        /// </summary>
        public static List<MrfBaseModel> GetformBunryuModels() {
            List<MrfBaseModel> returnValue;
            var                query = "\r\nSELECT * FROM mrfbase\r\nWHERE mrf_gubun = '서식분류'";
            using (var dr = modCommon.MyReader(modCommon.myCon, query, "emr")) {
                var list = new List<MrfBaseModel>();
                while (dr.Read()) {
                    list.Add(new MrfBaseModel(dr));
                }

                returnValue = list;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the UPDATE text from its arguments. mrf_ldup is always set, an mDup or sDup below
        /// zero leaves that column unchanged, and a null or empty l, m or s drops that filter,
        /// which widens the update. For example, UpdateDup(3, -1, 5, "A", "X", null, null) sets
        /// mrf_ldup=3 and mrf_sdup=5 on every row with gubun 'A' and mrf_l 'X'.
        /// </summary>
        public static void UpdateDup(int lDup, int mDup, int sDup, string gubun, string l, string m, string s) {
            var query = "\r\nUPDATE mrfbase SET \r\n  mrf_ldup = @lDup ";
            if (mDup > -1) {
                query += "\r\n, mrf_mdup = @mDup ";
            }

            if (sDup > -1) {
                query += "\r\n, mrf_sdup = @sDup ";
            }

            query += "\r\nWHERE mrf_gubun = @gubun ";
            if (!string.IsNullOrEmpty(l)) {
                query += "\r\nAND mrf_l = @l ";
            }

            if (!string.IsNullOrEmpty(m)) {
                query += "\r\nAND mrf_m = @m ";
            }

            if (!string.IsNullOrEmpty(s)) {
                query += "\r\nAND mrf_s = @s ";
            }

            // Every value is passed even when the text does not reference it; a null gubun is sent
            // as an empty string.
            modCommon.DpExecute(modCommon.myCon, query, new {lDup, mDup, sDup, gubun = gubun ?? "", l, m, s}, "emr");
        }

        /// <summary>
        /// Returns the three counters of the row that matches all four keys exactly, matching null
        /// keys as empty strings. When no row matches, each counter comes back as 99999999.
        /// </summary>
        public static (int L, int M, int S) GetDups(string gubun, string l, string m, string s) {
            (int L, int M, int S) returnValue;
            var query = "\r\nSELECT * FROM mrfbase\r\nWHERE mrf_gubun = @gubun\r\nAND mrf_l = @l\r\nAND mrf_m = @m\r\nAND mrf_s = @s";
            using (var dr = OpenReader(query, "emr",
                                       new MySqlParameter("@gubun", gubun ?? ""),
                                       new MySqlParameter("@l", l ?? ""),
                                       new MySqlParameter("@m", m ?? ""),
                                       new MySqlParameter("@s", s ?? ""))) {
                if (dr.Read()) {
                    var mrf = new MrfBaseModel(dr);
                    // Conversions.ToInteger turns whatever the model holds into an int and throws
                    // if the value is not numeric.
                    returnValue = (Conversions.ToInteger(mrf.LDup), Conversions.ToInteger(mrf.MDup),
                                   Conversions.ToInteger(mrf.SDup));
                } else {
                    const int defaultDup = 99999999;
                    returnValue = (defaultDup, defaultDup, defaultDup);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Switches the shared connection to db and returns an open reader that the caller
        /// disposes.
        /// </summary>
        private static MySqlDataReader OpenReader(string query, string db, params MySqlParameter[] parameters) {
            modCommon.myCon.ChangeDatabase(db);
            var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Writes all seven columns. When the insert collides on a unique or primary key, the
        /// existing row's columns are overwritten with the new values, so Save both creates and
        /// replaces. Null keys are stored as empty strings.
        /// </summary>
        public static void Save(string gubun, string l, string m, string s, int lDup, int mDup, int sDup) {
            var query =
                "\r\nINSERT mrfbase SET \r\n mrf_gubun = @gubun\r\n, mrf_l = @l\r\n, mrf_m = @m\r\n, mrf_s = @s\r\n, mrf_ldup = @lDup\r\n, mrf_mdup = @mDup\r\n, mrf_sdup = @sDup\r\nON DUPLICATE KEY UPDATE\r\n  mrf_gubun = VALUES(mrf_gubun)\r\n, mrf_l = VALUES(mrf_l)\r\n, mrf_m = VALUES(mrf_m)\r\n, mrf_s = VALUES(mrf_s)\r\n, mrf_ldup = VALUES(mrf_ldup)\r\n, mrf_mdup = VALUES(mrf_mdup)\r\n, mrf_sdup = VALUES(mrf_sdup)";
            modCommon.DpExecute(modCommon.myCon, query,
                                new {gubun = gubun ?? "", l = l ?? "", m = m ?? "", s = s ?? "", lDup, mDup, sDup},
                                "emr");
        }
    }
}
