/*
 * Reads rows of md, or hmd when hanbang is true, as MdModel values, and copies single rows into
 * the matching log table. MdTbl picks the table and MdLogTbl derives the log table from it, so
 * reads and log copies use the same pair.
 */
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    public class MdData
    {
        public MdData()
        {
        }

        private static string MdLogTbl(bool hanbang)
        {
            // Appends "logs" to the base name, giving "mdlogs" or "hmdlogs".
            return MdTbl(hanbang) + "logs";
        }

        private static string MdTbl(bool hanbang)
        {
            return hanbang ? "hmd" : "md";
        }

        public static MdModel GetModel(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            var items = GetList(fromQuery, whereQuery, hanbang);
            if (items.Count > 0)
            {
                return items[0];
            }

            // No matching row yields default(MdModel), every field at its default value.
            return default(MdModel);
        }

        public static List<MdModel> GetList(string fromQuery = "*", string whereQuery = null, bool hanbang = false)
        {
            List<MdModel> items = new List<MdModel>();

            // whereQuery is appended verbatim after WHERE 1 = 1, so it must begin with a connector
            // such as AND.
            string SQL = $@"
    SELECT {fromQuery} FROM {MdTbl(hanbang)}
WHERE 1 = 1 ";
            if (whereQuery != null)
            {
                SQL = SQL + whereQuery;
            }

            var dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow tmpDr in dt.Rows)
                {
                    items.Add(new MdModel(tmpDr));
                }
            }

            dt.Dispose();
            return items;
        }

        public static void SaveLog(string logGubun, bool hanbang, long mdAuto)
        {
            // EscapeString escapes quote characters for a MySQL string literal; a null logGubun is
            // stored as an empty string.
            string safeGubun = MySql.Data.MySqlClient.MySqlHelper.EscapeString(logGubun ?? "");
            // Copies the row whose md_auto equals mdAuto into the log table, stamping md_logdate
            // with now() as 14 digits and md_logindex with logGubun, with NULL for md_logauto.
            // Both column lists match by position, so a new column must go into each at the same
            // place; no matching row writes nothing.
            string SQL = $@"
REPLACE INTO {MdLogTbl(hanbang)}(
  md_logauto, md_logdate, md_logindex, md_auto, md_saup, md_chart, 
  md_ibymd, md_ymd, md_dup, md_teymd, md_yuhyung, md_bscode, 
  md_jinchal, md_suname, md_jumin, md_nurse, md_weymd, md_ilto,
  md_haesu, md_hcode, md_mcode, md_yongbup, md_chamgo, md_yscode,
  md_chk1, md_user1, md_time1, md_chk2, md_user2, md_time2,
  md_chk3, md_user3, md_time3, md_chk4, md_user4, md_time4,
  md_chk5, md_user5, md_time5, md_chk6, md_user6, md_time6,
  md_username, md_jyauto, md_etc1, md_etc2, md_etc3, md_etc4,
  md_etc5, md_dc, md_sign1, md_sign2, md_sign3, md_sign4,
  md_sign5, md_sign6, md_cert1, md_cert2, md_cert3, md_cert4,
  md_cert5, md_cert6, md_etc6, md_etc7, md_etc8, md_etc9,
  md_etc10
)
SELECT 
  NULL, DATE_FORMAT(now(), '%Y%m%d%H%i%s'), '{safeGubun}', md_auto, md_saup, md_chart, 
  md_ibymd, md_ymd, md_dup, md_teymd, md_yuhyung, md_bscode, 
  md_jinchal, md_suname, md_jumin, md_nurse, md_weymd, md_ilto,
  md_haesu, md_hcode, md_mcode, md_yongbup, md_chamgo, md_yscode,
  md_chk1, md_user1, md_time1, md_chk2, md_user2, md_time2,
  md_chk3, md_user3, md_time3, md_chk4, md_user4, md_time4,
  md_chk5, md_user5, md_time5, md_chk6, md_user6, md_time6,
  md_username, md_jyauto, md_etc1, md_etc2, md_etc3, md_etc4,
  md_etc5, md_dc, md_sign1, md_sign2, md_sign3, md_sign4,
  md_sign5, md_sign6, md_cert1, md_cert2, md_cert3, md_cert4,
  md_cert5, md_cert6, md_etc6, md_etc7, md_etc8, md_etc9,
  md_etc10
FROM {MdTbl(hanbang)}
WHERE md_auto = {mdAuto}";
            modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
        }
    }
}
