/*
 * Writes rows of the pstatus table, keyed by department index and chart, with an optional period
 * start and an Etc1 category. pStatusSave first calls pStatusSeek to find the newest row with
 * status '0' and ps_dc other than '1', together with its ps_auto. Depending on Status it then
 * inserts a new row, refreshes the one found, or sets that row's status to '1'. The shorter
 * overloads pass empty strings for the arguments they omit, and an empty string drops that filter
 * from the lookup.
 */
using cspVarSetup;
using Microsoft.VisualBasic;
using System;
using System.Data;

namespace lanviNix
{
    public class clsEnd
    {
        /// <summary> 진료종료(비급여 치료항목 종료용) </summary>
        /// <param name="Index">진료과목</param>
        /// <param name="Chart">등록번호</param>
        /// <param name="Status">진료상태</param>
        /// <param name="sDate">진료기간 시작</param>
        /// <param name="eDate">진료기간 끝</param>
        /// <param name="cusrR">로그인유저</param>
        public static void pStatusSave(string Index, string Chart, string Status, string sDate, string eDate, clsVarSetup.userRecord cusrR)
        {
            pStatusSave(Index, Chart, Status, sDate, eDate, cusrR, "");
        }

        /// <summary> 진료종료(비급여 치료항목 종료용) </summary>
        /// <param name="Index">진료과목</param>
        /// <param name="Chart">등록번호</param>
        /// <param name="Status">진료상태</param>
        /// <param name="sDate">진료기간 시작</param>
        /// <param name="eDate">진료기간 끝</param>
        /// <param name="cusrR">로그인유저</param>
        /// <param name="Etc1">구분(외래 / 검사실 / 수가코드)</param>
        public static void pStatusSave(string Index, string Chart, string Status, string sDate, string eDate, clsVarSetup.userRecord cusrR, string Etc1)
        {
            double psAuto = 0;
            // psAuto is set only when a row is found; otherwise it stays 0 and b is false.
            bool b = pStatusSeek(Index, Chart, ref psAuto, sDate, eDate, Etc1);

            string SQL;

            // A Status that trims to "1" inserts or refreshes a status '0' row; any other value
            // updates an existing row to '1'.
            switch (Strings.Trim(Status))
            {
                case "1":
                    //자료 조회 후 초기 진료 종료화 인령 자료가 없을 경우 insert 처리
                    if (b == false)
                    {
                        // The new row gets a NULL ps_auto, status '0', ps_dc '0', the current time
                        // as yyyyMMddHHmmss in ps_indate, the user ID and the Etc1 category.
                        SQL = " REPLACE INTO pstatus ";
                        SQL += " ( ps_auto, ps_index, ps_chart, ps_status, ps_sdate, ps_edate, ps_dc, ps_indate, ps_update, ps_dcdate, ps_inuser, ";
                        SQL += " ps_upuser, ps_dcuser, ps_insign, ";
                        SQL += " ps_upsign, ps_dcsign, ps_incert, ps_upcert, ps_dccert, ps_etc1, ps_etc2, ps_etc3 ) ";
                        SQL += " VALUES ( ";
                        SQL += " NULL, '" + clsCommon.SqlEsc(Index) + "', '" + clsCommon.SqlEsc(Chart) + "', '0', '" + clsCommon.SqlEsc(sDate) + "', '" + clsCommon.SqlEsc(eDate) + "', '0', DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '', '', '" + clsCommon.SqlEsc(cusrR.ID) + "', ";
                        SQL += " '', '', NULL, NULL, NULL, '', '', '', '" + clsCommon.SqlEsc(Etc1) + "', '', '' ) ";

                        modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
                    }
                    else
                    {
                        //조회 후 자료가 존재하고 진료기간이 종료되었으면 updata 처리
                        SQL = " UPDATE pstatus SET ";
                        // The found row keeps status '0' and its start date, but takes the new
                        // category, end date, update time and user.
                        SQL += " ps_status = '0', ";
                        SQL += " ps_etc1 = '" + clsCommon.SqlEsc(Etc1) + "', ";
                        SQL += " ps_edate = '" + clsCommon.SqlEsc(eDate) + "', ";
                        SQL += " ps_update = DATE_FORMAT(now(),'%Y%m%d%H%i%s'), ";
                        SQL += " ps_upuser = '" + clsCommon.SqlEsc(cusrR.ID) + "' ";
                        // psAuto is the value pStatusSeek read, so only that one row is updated.
                        SQL += " WHERE ps_auto = " + psAuto + " ";

                        modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
                    }
                    break;

                // For these statuses nothing is written when the lookup found no row.
                default:
                    //자료 조회 후 자료가 존재하고 진료기간이 종료되었으면 updata 처리
                    if (b == true)
                    {
                        SQL = " UPDATE pstatus SET ";
                        // Once this row's status is '1' it no longer matches pStatusSeek, which
                        // selects status '0' only.
                        SQL += " ps_status = '1', ";
                        SQL += " ps_edate = '" + clsCommon.SqlEsc(eDate) + "', ";
                        SQL += " ps_update = DATE_FORMAT(now(),'%Y%m%d%H%i%s'), ";
                        SQL += " ps_upuser = '" + clsCommon.SqlEsc(cusrR.ID) + "' ";
                        SQL += " WHERE ps_auto = " + psAuto + " ";

                        modCommon.My_EXECUTE(modCommon.myCon, SQL, modCommon.WSREC.DBDir);
                    }
                    break;
            }
        }

        /// <summary> 조회 진료 종료(비급여 치료항목 종료용) 
        /// <para> - 기간, 구분자는 넣지 않음.</para>
        /// </summary>
        public static bool pStatusSeek(string Index, string Chart, ref double psAuto)
        {
            // Start date and category are left empty, so the newest matching row of any period or
            // category is found.
            return pStatusSeek(Index, Chart, ref psAuto, "", "", "");
        }

        /// <summary> 조회 진료 종료(비급여 치료항목 종료용) 
        /// <para> - 구분자는 넣지 않음.</para>
        /// </summary>
        public static bool pStatusSeek(string Index, string Chart, ref double psAuto, string sDate, string eDate)
        {
            // Etc1 is left empty, so the category filter is skipped.
            return pStatusSeek(Index, Chart, ref psAuto, sDate, eDate, "");
        }

        /// <summary> 조회 진료 종료(비급여 치료항목 종료용) </summary>
        /// <param name="Index">진료과목</param>
        /// <param name="Chart">등록번호</param>
        /// <param name="psAuto">PsAuto</param>
        /// <param name="sDate">진료기간 시작</param>
        /// <param name="eDate">진료기간 끝</param>
        public static bool pStatusSeek(string Index, string Chart, ref double psAuto, string sDate, string eDate, string Etc1)
        {
            bool rtnVal;

            string SQL;

            SQL = "";
            SQL += " SELECT * FROM pstatus ";
            SQL += " WHERE ps_index = '" + clsCommon.SqlEsc(Index) + "' ";
            SQL += " AND ps_chart = '" + clsCommon.SqlEsc(Chart) + "' ";
            // A blank sDate drops the start-date filter, so rows with any start date match.
            if (Strings.Trim(sDate) != "")
            {
                SQL += " AND ps_sdate = '" + clsCommon.SqlEsc(sDate) + "' ";
            }
            if (Strings.Trim(Etc1) != "")
            {
                // A given category also matches rows whose ps_etc1 is empty, so uncategorised rows
                // are found for every category.
                SQL += " AND ps_etc1 IN ( '', '" + clsCommon.SqlEsc(Etc1) + "') ";
            }
            // Only rows with status '0' and a ps_dc other than '1' are considered.
            SQL += " AND ps_status = '0' ";
            SQL += " AND ps_dc <> '1' ";
            // Sorting by start date, newest first, makes row 0 the latest period when several rows
            // match.
            SQL += " ORDER BY ps_sdate DESC ";

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, SQL, modCommon.WSREC.DBDir);

            if (dt.Rows.Count == 0)
            {
                rtnVal = false;
            }
            else
            {
                // The key of that newest row is passed back through the ref parameter; pStatusSave
                // uses it in its UPDATE.
                psAuto = Convert.ToDouble(dt.Rows[0]["ps_auto"]);
                if (Convert.ToString(dt.Rows[0]["ps_status"]).Trim() == "0")
                {
                    rtnVal = true;
                }
                else
                {
                    rtnVal = false;
                }
            }

            dt.Dispose();
            dt = null;

            return rtnVal;
        }
    }
}
