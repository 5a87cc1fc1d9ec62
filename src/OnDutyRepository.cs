/*
 * Reads onduty rows and doctor signature data from the WSREC.DBDir database over the shared
 * connection. The onduty queries skip rows whose od_dc is '1' and turn each remaining row into an
 * OnDutyModel through the private OpenReader helper. SignLoad_doctor instead fills a DataTable
 * from the doctor table. It reports the name and signature image through ref parameters and
 * returns whether a doctor record was found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
namespace lanviNix {
    public class OnDutyRepository {
        public OnDutyRepository() {
        }
        /// <summary>
        /// Returns the first matching row, or null when none matches; with no ORDER BY, the server
        /// decides which row comes first.
        /// </summary>
        public static OnDutyModel GetByIdAndYmd(string id, string ymd) {
            OnDutyModel returnValue;
            var         query = "\r\nSELECT * FROM onduty\r\nWHERE od_id =  @id\r\nAND od_ymd = @ymd\r\nAND od_dc <> '1' ";
            using (var dr = OpenReader(query, modCommon.WSREC.DBDir,
                                       new MySqlParameter("@id", id ?? ""),
                                       new MySqlParameter("@ymd", ymd ?? ""))) {
                returnValue = dr.Read() ? new OnDutyModel(dr) : null;
            }

            return returnValue;
        }

        /// <summary>
        /// Dates are compared as strings and both bounds are inclusive, which keeps date order when
        /// values share a fixed-width digit format; null bounds become empty strings.
        /// </summary>
        public static List<OnDutyModel> GetAllByYmdRange(string sYmd, string eYmd) {
            List<OnDutyModel> returnValue;
            var               query =
                "\r\nSELECT * FROM onduty\r\nWHERE od_dc <> '1'\r\nAND od_ymd >= @sYmd\r\nAND od_ymd <= @eYmd";
            using (var dr = OpenReader(query, modCommon.WSREC.DBDir,
                                       new MySqlParameter("@sYmd", sYmd ?? ""),
                                       new MySqlParameter("@eYmd", eYmd ?? ""))) {
                var list = new List<OnDutyModel>();
                while (dr.Read()) {
                    list.Add(new OnDutyModel(dr));
                }

                returnValue = list;
            }

            return returnValue;
        }

        /// <summary>
        /// Finds the latest doctor row for docCode whose doctor_ymd is on or before Ymd. A null or
        /// empty docCode skips the query and returns false. tName is assigned only when a row is
        /// found, and tImage keeps the value passed in when doctor_sign is NULL.
        /// </summary>
        public static bool SignLoad_doctor(string docCode, string Ymd, ref string tName, ref Image tImage) {
            bool returnValue = false;
            if (Operators.CompareString(docCode, "", false) != 0) {
                string query = " SELECT * FROM doctor";
                query = query + " WHERE doctor_code = @docCode";
                query = query + " AND doctor_ymd <= @ymd ";
                // Descending order puts the latest applicable record first, and only that first
                // row is read below.
                query = query + " ORDER BY doctor_ymd DESC ";
                DataTable dt = new DataTable();
                modCommon.myCon.ChangeDatabase(modCommon.WSREC.DBDir);
                using (var cmd = new MySqlCommand(query, modCommon.myCon)) {
                    cmd.Parameters.AddWithValue("@docCode", docCode ?? "");
                    cmd.Parameters.AddWithValue("@ymd", Ymd ?? "");
                    using (var da = new MySqlDataAdapter(cmd)) {
                        da.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0) {
                    // Select() with no filter keeps the table's row order, so drR[0] is the newest
                    // row by doctor_ymd.
                    DataRow[] drR = dt.Select();
                    // Concatenating with "" turns a DBNull name into an empty string before
                    // trimming.
                    tName = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(drR[0]["doctor_name"], "")));
                    if (Information.IsDBNull(RuntimeHelpers.GetObjectValue(drR[0]["doctor_sign"])) == false) {
                        tImage = modCommon.ImgLoad((byte[])drR[0]["doctor_sign"]);
                    }

                    returnValue = true;
                } else {
                    returnValue = false;
                }

                dt = null;
            }
            return returnValue;
        }

        private static MySqlDataReader OpenReader(string query, string db, params MySqlParameter[] parameters) {
            modCommon.myCon.ChangeDatabase(db);
            var cmd = new MySqlCommand(query, modCommon.myCon);
            cmd.Parameters.AddRange(parameters);
            return cmd.ExecuteReader();
        }
    }
}
