/*
 * Reads and maintains the herbsroom table, whose rows are addressed by the pair hr_gubun and
 * hr_code. Save first loads the existing row with GetModel, both to choose between an Add and an
 * Update log entry and to refuse a save that changes nothing. It then upserts and records the
 * change through CsLog.Save. Delete asks the user to confirm in a message box, logs the removal,
 * and only then deletes. The remaining methods are lookups that return models built from each row,
 * or null when no row is found.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace lanviNix
{
    public class HerbsRoomRepository
    {
        const string TABLE = "herbsroom";

        public HerbsRoomRepository()
        {
        }

        private static string Esc(object value) => MySqlHelper.EscapeString(Convert.ToString(value));

        /// <summary>
        /// Returns false and sets errorMessage only when an existing row equals hr. On every other
        /// path it writes, logs and returns true.
        /// </summary>
        public static bool Save(HerbsRoomModel hr, string userId, [Optional, DefaultParameterValue("")] ref string errorMessage)
        {
            var old = GetModel(hr.Gubun, hr.Code);
            // When no row exists for this gubun and code, the save is logged as an Add. Otherwise
            // it is logged as an Update.
            var kind = old == null ? SaveLogKind.Add : SaveLogKind.Update;
            // The && short-circuits, so IsEquals is only called on a non-null old.
            if (kind == SaveLogKind.Update &&
                old.IsEquals(hr))
            {
                errorMessage = "변경된 데이터가 없습니다.!!";
                return false;
            }

            // When the insert collides with an existing key, ON DUPLICATE KEY UPDATE overwrites
            // every listed column with the new values instead of failing.
            string strSql = $@"
INSERT {TABLE} SET 
  hr_gubun = '{Esc(hr.Gubun)}'
, hr_code = '{Esc(hr.Code)}'
, hr_num = '{Esc(hr.Num)}'
, hr_pr_doctype = '{Esc(hr.Pr_doctype)}'
, hr_pr_meonheo = '{Esc(hr.Pr_meonheo)}'
, hr_pr_name = '{Esc(hr.Pr_name)}'
, hr_pub_yoyangkiho = '{Esc(hr.Pub_yoyangkiho)}'
, hr_pub_name = '{Esc(hr.Pub_name)}'
, hr_pub_tel = '{Esc(hr.Pub_Tel)}'
, hr_pub_location = '{Esc(hr.Pub_Location)}'
, hr_default = '{Esc(hr.Default)}'
ON DUPLICATE KEY UPDATE
 hr_gubun = VALUES(hr_gubun)
,hr_code = VALUES(hr_code)
,hr_num = VALUES(hr_num)
,hr_pr_doctype = VALUES(hr_pr_doctype)
,hr_pr_meonheo = VALUES(hr_pr_meonheo)
,hr_pr_name = VALUES(hr_pr_name)
,hr_pub_tel = VALUES(hr_pub_tel)
,hr_pub_location = VALUES(hr_pub_location)
,hr_pub_yoyangkiho = VALUES(hr_pub_yoyangkiho)
,hr_pub_name = VALUES(hr_pub_name)
,hr_default = VALUES(hr_default) ";
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir);

            // The log filter starts with AND and names the same gubun and code that were just
            // written.
            CsLog.Save(modCommon.WSREC.DBDir, TABLE, kind, userId, $@"AND hr_gubun = '{Esc(hr.Gubun)}' AND hr_code = '{Esc(hr.Code)}'");

            return true;
        }

        public static List<HerbsRoomModel> GetModels(string gubun)
        {
            string strSql = $@"
SELECT * FROM herbsroom
WHERE hr_gubun = '{Esc(gubun)}' ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                List<HerbsRoomModel> list = new List<HerbsRoomModel>();
                while (rs.Read())
                    list.Add(new HerbsRoomModel(rs));

                return list;
            }
        }

        /// <summary>
        /// Gives the same rows as GetModels("02").
        /// </summary>
        public static List<HerbsRoomModel> GetRooms()
        {
            string strSql = $@"
SELECT * FROM herbsroom
WHERE hr_gubun = '02' ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                List<HerbsRoomModel> list = new List<HerbsRoomModel>();
                while (rs.Read())
                    list.Add(new HerbsRoomModel(rs));

                return list;
            }
        }

        public static bool Delete(string gubun, string code, string userId)
        {
            // Answering No returns false before anything is logged or deleted.
            if (modCommon.Msg($"`구분: {ConvertHerbsUtils.HerbsRoomGubunToText(gubun)}, 코드: {code}` 항목을 삭제하시겠습니까?", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }

            // The log entry is written before the DELETE runs, while the row still exists.
            CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Delete, userId, $@"AND hr_gubun = '{Esc(gubun)}' AND hr_code = '{Esc(code)}'");

            string strSql = $@"
DELETE FROM {TABLE}
WHERE hr_gubun = '{Esc(gubun)}'
AND hr_code = '{Esc(code)}' ";
            modCommon.My_EXECUTE(modCommon.myCon, strSql, modCommon.WSREC.DBDir);

            return true;
        }

        public static HerbsRoomModel GetModel(string gubun, string code)
        {
            string strSql = $@"
SELECT * FROM {TABLE}
WHERE hr_gubun = '{Esc(gubun)}'
AND hr_code = '{Esc(code)}'";

            // Reads only the first row for the gubun and code pair, or returns null.
            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? new HerbsRoomModel(rs) : null;
        }

        public static HerbsRoomModel GetModelByYoyangKiho(string yoyangKiho)
        {
            // The search is limited to hr_gubun '02'. The first row carrying the given yoyangkiho
            // is returned, or null.
            string strSql = $@"
SELECT * FROM {TABLE}
WHERE hr_gubun = '02'
AND hr_pub_yoyangkiho = '{Esc(yoyangKiho)}'";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? new HerbsRoomModel(rs) : null;
        }

        public static HerbsRoomModel GetDefaultModel(string gubun, string @default)
        {
            // Returns the first row in the gubun whose hr_default equals the given value, or null.
            string strSql = $@"
SELECT * FROM {TABLE}
WHERE hr_gubun = '{Esc(gubun)}'
AND hr_default = '{Esc(@default)}'";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
                return rs.Read() ? new HerbsRoomModel(rs) : null;
        }

        #region 약제부 페이지
        public static List<HerbsRoomModel> GetList()
        {
            // Returns every row, sorted by gubun and then by code.
            string strSql = $@"
SELECT * FROM {TABLE}
ORDER BY hr_gubun, hr_code ";

            using (var rs = modCommon.MyReader(modCommon.myCon, strSql, modCommon.WSREC.DBDir))
            {
                var list = new List<HerbsRoomModel>();
                while (rs.Read())
                {
                    list.Add(new HerbsRoomModel(rs));
                }

                return list;
            }
        }
        #endregion
    }
}
