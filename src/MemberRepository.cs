/*
 * Reads and checks rows of the member table through the shared modCommon.myCon connection. Every
 * query first switches that connection to the WSREC.DBDir database, except GetTooseukName, which
 * runs in cs2002. Single-row lookups go through the private OpenReader helper. It binds
 * MySqlParameters and returns an open reader that the caller disposes. The list lookups use
 * modCommon helpers instead. Because every method calls ChangeDatabase on the one shared
 * connection, a reader returned here should be closed before the next query starts on that
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ConvenientLib.Common.Cryption;
using Dapper;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
namespace lanviNix {
    public class MemberRepository {
        public MemberRepository() {
        }
        /// <summary>
        /// Looks for a member row with user_bu '06' and the given user_jinchal whose user_jungji is
        /// empty or later than ymd. It reads only the first row the server returns. If user_etc8
        /// holds non-blank text it is returned, otherwise user_id is; when no row matches, the
        /// result is an empty string.
        /// </summary>
        public static string GetDoctorMeditongId(string jinchal, string ymd) {
            string returnValue;
            var query = "\r\nSELECT user_id, user_etc8 FROM member\r\nWHERE user_bu = '06'\r\nAND user_jinchal = @jinchal\r\nAND (user_jungji = '' or user_jungji > @ymd)";
            using (var dr = OpenReader(query, modCommon.WSREC.DBDir,
                                       new MySqlParameter("@jinchal", jinchal ?? ""),
                                       new MySqlParameter("@ymd", ymd ?? ""))) {
                if (dr.Read()) {
                    var userId = Conversions.ToString(dr["user_id"]);
                    // Appending "" turns a DBNull into an empty string before trimming, so a NULL
                    // user_etc8 falls back to user_id.
                    var userEtc8 = Strings.Trim(Conversions.ToString(dr["user_etc8"] + ""));
                    // For example, a user_etc8 of "  " trims to "" and user_id is returned, while
                    // "D12" would be returned in place of the id.
                    returnValue = Operators.CompareString(userEtc8, "", false) == 0 ? userId : userEtc8;
                } else {
                    returnValue = "";
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Loads every member with no filter as (id, trimmed name) pairs; an empty table gives an
        /// empty list.
        /// </summary>
        public static List<(string, string)> GetIdAndNames() {
            List<(string, string)> returnValue;
            var query = "\r\nSELECT user_id, user_name FROM member ";
            using (var dr = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir)) {
                var list = new List<(string Id, string Name)>();

                while (dr.Read()) {
                    var userId = Conversions.ToString(dr["user_id"]);
                    var userName = Strings.Trim(Conversions.ToString(dr["user_name"] + ""));
                    list.Add((userId, userName));
                }
                returnValue = list;
            }

            return returnValue;
        }

        public static string GetName(string id) {
            string returnValue;
            var query = "\r\nSELECT user_name FROM member\r\nWHERE user_id = @id ";
            // A null id is sent as an empty string, and a missing row yields "" rather than null.
            using (var dr = OpenReader(query, modCommon.WSREC.DBDir, new MySqlParameter("@id", id ?? ""))) {
                returnValue = dr.Read() ? Strings.Trim(Conversions.ToString(dr["user_name"] + "")) : "";
            }

            return returnValue;
        }

        /// <summary>
        /// Lists the names of members with user_bu '20' who are still active today. Today is
        /// written as a fixed-width yyyyMMdd string, so comparing it with user_jungji as text keeps
        /// date order.
        /// </summary>
        public static List<string> GetTooseukName() {
            var ymd = DateTime.Now.ToString("yyyyMMdd");
            var query = "\r\nSELECT user_name FROM member\r\nWHERE user_bu = '20'\r\nAND (user_jungji = '' OR user_jungji > @ymd)\r\n";

            return (List<string>)modCommon.DpQuery<string>(modCommon.myCon, query, new {ymd}, "cs2002");
        }

        /// <summary>
        /// 사용자 ID/패스워드가 유효한지 확인합니다.
        /// </summary>
        /// <param name="id">사용자 ID</param>
        /// <param name="password">로그인 패스워드</param>
        /// <returns>로그인 성공 true, 실패 false 반환</returns>
        public static bool VerifyLogin(string id, string password) {
            // Only the SHA-256 result of the password is compared with user_pass, so the column
            // must hold values produced the same way.
            var encryptedPassword = Encrypt.Sha256(password);
            var query = "\r\nSELECT 1 FROM member\r\nWHERE user_id = @id\r\nAND user_pass = @pass";
            modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
            // QueryFirstOrDefault yields null when no row matches, so any matching row counts as a
            // successful login.
            return modCommon.myCon.QueryFirstOrDefault(query, new {id, pass = encryptedPassword}) != null;
        }

        /// <summary>
        /// Switches the shared connection to db and returns an open reader, which the caller must
        /// dispose.
        /// </summary>
        private static MySqlDataReader OpenReader(string query, string db, params MySqlParameter[] parameters) {
            modCommon.myCon.ChangeDatabase(db);
            var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteReader();
        }
    }
}
