/*
 * Reads and writes rows of the eyemc table through the shared connection in modCommon, turning
 * each result row into an EyeMcModel. GetList builds a SELECT from a column list and an optional
 * condition tail, and GetModel takes the first row of that list. Save sends one insert-or-update
 * keyed on em_auto and then records a log entry through CsLog. Delete writes its log entry first
 * and then removes the row. Every text field passed to Save goes through EscapeSql before it is
 * placed inside quotes.
 */
using Dapper;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;

namespace lanviNix
{
    /// <summary>
    /// 안과 검사 데이터베이스 처리 클래스
    /// </summary>
    public class EyeMcData
    {
        public EyeMcData()
        {

        }

        /// <summary>
        /// Returns the first model that GetList yields for the same arguments, or null when no row
        /// matches; extra rows are ignored, so a caller wanting one record must make whereQuery
        /// narrow enough.
        /// </summary>
        public static EyeMcModel GetModel(string fromQuery = "*", string whereQuery = null)
        {
            List<EyeMcModel> tmpList = GetList(fromQuery, whereQuery);
            if (tmpList.Count > 0)
            {
                return tmpList[0];
            }
            else
            {
                return null;
            }
        }

        public static List<EyeMcModel> GetList(string fromQuery = "*", string whereQuery = null)
        {
            List<EyeMcModel> tList = new List<EyeMcModel>();

            // WHERE 1 = 1 lets whereQuery be appended as is, so it has to begin with a connector
            // such as "AND em_auto = 5"; fromQuery replaces the column list and defaults to every
            // column.
            string sql = string.Format(@"
    SELECT {0} FROM eyemc
WHERE 1 = 1 ", fromQuery);

            if (!string.IsNullOrEmpty(whereQuery))
            {
                sql += whereQuery;
            }

            // An empty result gives an empty list rather than null, which is what lets GetModel
            // test Count directly.
            var tmpDt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
            if (tmpDt.Rows.Count > 0)
            {
                foreach (DataRow dRc in tmpDt.Rows)
                {
                    tList.Add(new EyeMcModel(dRc));
                }
            }

            tmpDt.Dispose();

            return tList;
        }

        /// <summary>
        /// Null passes through unchanged, and string.Format turns a null argument into empty text,
        /// so a null field is written as ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public static long Save(string userId, EyeMcModel em)
        {
            // em_auto is the one value inserted without quotes; when it matches an existing key,
            // ON DUPLICATE KEY UPDATE overwrites every column of that row instead of adding
            // another.
            string sql = string.Format(@"
INSERT eyemc SET 
  em_auto = {0}
, em_chart = '{1}'
, em_ymd = '{2}'
, em_jinchal = '{3}'
, em_r_교정시력 = '{4}'
, em_l_교정시력 = '{5}'
, em_r_근시 = '{6}'
, em_l_근시 = '{7}'
, em_r_난시 = '{8}'
, em_l_난시 = '{9}'
, em_r_난시축 = '{10}'
, em_l_난시축 = '{11}'
, em_r_안압 = '{12}'
, em_l_안압 = '{13}'
, em_r_각막두께 = '{14}'
, em_l_각막두께 = '{15}'
, em_r_각막내피세포수 = '{16}'
, em_l_각막내피세포수 = '{17}'
, em_r_시신경CD비 = '{18}'
, em_l_시신경CD비 = '{19}'
, em_r_동공크기 = '{20}'
, em_l_동공크기 = '{21}'
, em_r_눈물분비량 = '{22}'
, em_l_눈물분비량 = '{23}'
, em_bigo = '{24}'
ON DUPLICATE KEY UPDATE
  em_auto = VALUES(em_auto)
, em_chart = VALUES(em_chart)
, em_ymd = VALUES(em_ymd)
, em_jinchal = VALUES(em_jinchal)
, em_r_교정시력 = VALUES(em_r_교정시력)
, em_l_교정시력 = VALUES(em_l_교정시력)
, em_r_근시 = VALUES(em_r_근시)
, em_l_근시 = VALUES(em_l_근시)
, em_r_난시 = VALUES(em_r_난시)
, em_l_난시 = VALUES(em_l_난시)
, em_r_난시축 = VALUES(em_r_난시축)
, em_l_난시축 = VALUES(em_l_난시축)
, em_r_안압 = VALUES(em_r_안압)
, em_l_안압 = VALUES(em_l_안압)
, em_r_각막두께 = VALUES(em_r_각막두께)
, em_l_각막두께 = VALUES(em_l_각막두께)
, em_r_각막내피세포수 = VALUES(em_r_각막내피세포수)
, em_l_각막내피세포수 = VALUES(em_l_각막내피세포수)
, em_r_시신경CD비 = VALUES(em_r_시신경CD비)
, em_l_시신경CD비 = VALUES(em_l_시신경CD비)
, em_r_동공크기 = VALUES(em_r_동공크기)
, em_l_동공크기 = VALUES(em_l_동공크기)
, em_r_눈물분비량 = VALUES(em_r_눈물분비량)
, em_l_눈물분비량 = VALUES(em_l_눈물분비량)
, em_bigo = VALUES(em_bigo) ", em.Auto, EscapeSql(em.Chart), EscapeSql(em.Ymd), EscapeSql(em.Jinchal), EscapeSql(em.R_교정시력), EscapeSql(em.L_교정시력), EscapeSql(em.R_근시), EscapeSql(em.L_근시), EscapeSql(em.R_난시), EscapeSql(em.L_난시), EscapeSql(em.R_난시축), EscapeSql(em.L_난시축), EscapeSql(em.R_안압), EscapeSql(em.L_안압), EscapeSql(em.R_각막두께), EscapeSql(em.L_각막두께), EscapeSql(em.R_각막내피세포수), EscapeSql(em.L_각막내피세포수), EscapeSql(em.R_시신경CD비), EscapeSql(em.L_시신경CD비), EscapeSql(em.R_동공크기), EscapeSql(em.L_동공크기), EscapeSql(em.R_눈물분비량), EscapeSql(em.L_눈물분비량), EscapeSql(em.Bigo));

            long eNum = 0L;
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir, ref eNum);

            // Auto above zero is logged as a modification of that row; otherwise the log condition
            // is built from eNum, as filled by My_EXECUTE.
            SaveLogKind sk = em.Auto > 0L ? SaveLogKind.Modify :
                                                     SaveLogKind.Add;
            CsLog.Save(modCommon.WSREC.DBDir, "eyemc", sk, userId, string.Format("AND em_auto = {0}", em.Auto > 0L ? em.Auto : eNum));

            return -1L;
        }

        /// <summary>
        /// A model with Auto of zero is refused with false and the database is not touched;
        /// otherwise true is returned once the DELETE has been sent.
        /// </summary>
        public static bool Delete(string userId, EyeMcModel em)
        {
            if (em.Auto == 0L)
            {
                return false;
            }

            // The log entry is written before the DELETE runs, so the row it names still exists
            // when CsLog.Save is called.
            CsLog.Save(modCommon.WSREC.DBDir, "eyemc", SaveLogKind.Delete, userId, string.Format("AND em_auto = {0}", em.Auto));

            string sql = string.Format(@"
DELETE FROM eyemc 
WHERE em_auto = {0}", em.Auto);
            modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            return true;
        }
    }
}
