/*
 * Answers yes/no questions against the monthly jy tables and collects rows from them. It builds
 * MySQL text with escaped string values and runs it through modCommon readers. Most queries first
 * ask TableManagement whether the month's table exists in the target database, and return false or
 * skip the month when it does not. The public day and month wrappers each call one private worker.
 * The two workers in a pair differ only in whether a jy_ymd equality is appended. The term check
 * walks a date range month by month and stops at the first month that has a match.
 */
using cspCalculateStructure;
using lanviNix.Models;
using cspModels.Cs2002;
using cspRefInterface;
using cspVarSetup;
using ConvenientLib;
using ConvenientLib.Caches;
using ConvenientLib.Common.Extensions;
using ConvenientLib.Common.Sqls;
using Dapper;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

using static cspCalculateStructure.clsCalculateStructure;

namespace lanviNix
{
    /// <summary>
    /// jy 테이블 관련 처리
    /// </summary>
    public class JyRepository
    {
        /// <summary>
        /// True when the WSREC setting Setup94 is "Y" in any letter case. While it is false,
        /// IsDifferentIdExists returns false for every call.
        /// </summary>
        private static bool IsHospital
        {
            get
            {
                return modCommon.WSREC.Setup94.ToUpper() == "Y";
            }
        }

        /// <summary>
        /// Turns null into an empty string before MySqlHelper escapes special characters, so each
        /// string value can sit between single quotes in the SQL text.
        /// </summary>
        private static string Escape(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        public static List<string> GetYsCodesOfPsyDrug()
        {
            List<string> result = null;

            return result;
        }

        /// <summary>
        /// 전산 입력완료 여부 체크(당일)
        /// </summary>
        /// <param name="saup"></param>
        /// <param name="ymd"></param>
        /// <param name="chart"></param>
        /// <param name="weibgu"></param>
        /// <param name="yuhyung"></param>
        /// <param name="jinchal"></param>
        /// <param name="checkMonth"></param>
        /// <returns></returns>
        private static bool IsNimsReportCompleted(string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, bool checkMonth)
        {
            // 1번 기본 TABLE
            var data = modCommon.WSREC.JinryoDir + saup;
            // Targets the jy table for the month of ymd. The database name is JinryoDir with saup
            // appended, so each saup reads its own database.
            string tableName = $"jy{ymd.Left(6)}";

            // Returning false when the month has no table keeps the SELECT from running against a
            // table name that does not exist.
            if (TableManagement.Instance.Exists(data, tableName) == false)
            {
                return false;
            }

            // 1번 수진DB

            string sql = $@"
SELECT 1 FROM {tableName}
WHERE jy_saup = '{Escape(saup)}'
AND jy_weibgu = '{Escape(weibgu)}' 
AND jy_chart = '{Escape(chart)}' 
AND jy_yuhyung = '{Escape(yuhyung)}' 
AND jy_etc18 = '1' 
AND jy_dc <> '1' ";

            // 내원취소 수정으로 인해서 특정 사업장은 한꺼번에 사용하기에 진찰구분 조회조건을 뺀다.
            if (modCommon.UseJinchal(saup) == true)
            {
                // Only saups for which UseJinchal returns true are narrowed by jy_jinchal; for all
                // other saups the jinchal argument is ignored.
                sql += $@" 
AND jy_jinchal = '{Escape(jinchal)}' ";
            }

            // When checkMonth is true the date is left out, so any qualifying row anywhere in that
            // month's table counts. When it is false, the match is limited to the single day ymd.
            if (!checkMonth)
            {
                sql += $@"
AND jy_ymd = '{Escape(ymd)}' ";
            }

            // SELECT 1 only tests for existence: Read returns true as soon as one row matches. The
            // using block disposes the reader whichever way the method returns.
            using (var reader = modCommon.MyReader(modCommon.myCon, sql, data))
            {
                return reader.Read();
            }
        }


        /// <summary>
        /// Collects rows with jy_gu '8' and jy_hcode '03' for one saup, chart and weibgu across
        /// each month table LoopMonthRange yields between sDate and eDate. Rows are appended month
        /// by month, and an empty list comes back when no table or row matches.
        /// </summary>
        public static List<jyRecord> GetSelfMedDatas(string saup, string chart, string weibgu, DateTime sDate, DateTime eDate)
        {
            List<jyRecord> jyDatas = new List<jyRecord>();

            foreach (var month in DateUtils.LoopMonthRange(sDate, eDate))
            {
                var data = modCommon.WSREC.JinryoDir + saup;

                // The table name is jy plus the month as yyyyMM. A month without a table is
                // skipped with continue rather than ending the loop.
                string tableName = $"jy{month:yyyyMM}";

                if (TableManagement.Instance.Exists(data, tableName) == false)
                {
                    continue;
                }

                // The full sDate..eDate day bounds go into every month's query, so the first and
                // last months are trimmed to the range while middle months return all their days.
                // Only these seven columns reach the reader.
                string sql = $@"
SELECT jy_yscode, jy_myung, jy_ymd, jy_ilto, jy_haesu, jy_chongto, jy_yongbup FROM {tableName}
WHERE jy_saup = '{Escape(saup)}'
AND jy_chart = '{Escape(chart)}'
AND jy_weibgu = '{Escape(weibgu)}'
AND jy_ymd >= '{sDate:yyyyMMdd}'
AND jy_ymd <= '{eDate:yyyyMMdd}'
AND jy_dc <> '1'
AND jy_gu = '8' 
AND jy_hcode = '03' ";

                using (var reader = modCommon.MyReader(modCommon.myCon, sql, data))
                {
                    while (reader.Read())
                    {
                        var jrecord = new jyRecord();
                        jrecord.SetFieldsFromStruct(reader);
                        jyDatas.Add(jrecord);

                    }
                }
            }

            return jyDatas;
        }

        /// <summary>
        /// Looks for a row with jy_dc not '1' for the same saup, weibgu, chart and yuhyung whose
        /// jy_username differs from mUsrR.ID.
        /// </summary>
        private static bool IsDifferentIdExists(clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal, bool checkMonth)
        {
            // Both early returns run before any database access, so a Part of "9" or a
            // non-hospital setup gives false without querying.
            if (mUsrR.Part == "9")
            {
                return false;
            }

            if (IsHospital == false)
            {
                return false;
            }

            // 수진DB
            var data = modCommon.GetJinDBNameBySaup(saup);
            // Here the database name comes from GetJinDBNameBySaup, not from JinryoDir plus saup
            // as in the report-completed checks.
            string tableName = $"jy{ymd.Left(6)}";

            if (TableManagement.Instance.Exists(data, tableName) == false)
            {
                return false;
            }
            // 수진DB

            string sql = $@"
SELECT 1 FROM {tableName}
WHERE jy_saup = '" + Escape(saup) + @"'
AND jy_weibgu = '" + Escape(weibgu) + @"' 
AND jy_chart = '" + Escape(chart) + @"' 
AND jy_yuhyung = '" + Escape(yuhyung) + @"' 
AND jy_username <> '" + Escape(mUsrR.ID) + @"'
AND jy_dc <> '1' ";

            // 내원취소 수정으로 인해서 특정 사업장은 한꺼번에 사용하기에 진찰구분 조회조건을 뺀다.
            if (modCommon.UseJinchal(saup) == true)
            {
                sql += $@" 
AND jy_jinchal = '{Escape(jinchal)}' ";
            }

            if (!checkMonth)
            {
                sql += $@"
AND jy_ymd = '{Escape(ymd)}' ";
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, data))
            {
                return reader.Read();
            }
        }

        /// <summary>
        /// Checks one row by its jy_auto value within ymd's month table and day. jyAuto is a long,
        /// so it is written into the quotes without Escape.
        /// </summary>
        public static bool IsNimsReportCompleted(string saup, string ymd, long jyAuto)
        {
            // A jyAuto of 0 returns false without touching the database.
            if (jyAuto == 0)
            {
                return false;
            }
            else
            {
                // 1번 기본 TABLE
                var data = modCommon.WSREC.JinryoDir + saup;
                string tableName = $"jy{ymd.Left(6)}";

                if (TableManagement.Instance.Exists(data, tableName) == false)
                {
                    return false;
                }

                string sql = $@"
SELECT 1 FROM {tableName}
WHERE jy_saup = '{Escape(saup)}'
AND jy_ymd = '{Escape(ymd)}'
AND jy_auto = '{jyAuto}'
AND jy_etc18 = '1' 
AND jy_dc <> '1'   ";
                using (var reader = modCommon.MyReader(modCommon.myCon, sql, data))
                {
                    return reader.Read();
                }
            }
        }

        /// <summary>
        /// 전산입력완료(당일)
        /// </summary>
        public static bool IsNimsReportCompletedOnDay(string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            return IsNimsReportCompleted(saup, ymd, chart, weibgu, yuhyung, jinchal, false);
        }

        /// <summary>
        /// 전산입력완료(월간)
        /// </summary>
        public static bool IsNimsReportCompletedOnMonth(string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            return IsNimsReportCompleted(saup, ymd, chart, weibgu, yuhyung, jinchal, true);
        }

        public static bool IsDifferentIdExistsOnDay(clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            return IsDifferentIdExists(mUsrR, saup, ymd, chart, weibgu, yuhyung, jinchal, false);
        }

        public static bool IsDifferentIdExistsOnMonth(clsVarSetup.userRecord mUsrR, string saup, string ymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            return IsDifferentIdExists(mUsrR, saup, ymd, chart, weibgu, yuhyung, jinchal, true);
        }

        /// <summary>
        /// The caller supplies the database and table directly, so no existence check is made. The
        /// jinchal filter here depends on the saup's WKSREC settings instead of UseJinchal.
        /// </summary>
        public bool nimsEndExist(string DataBase, string jyTable, string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Ymd, bool inMonth = false)
        {
            // 수진DB
            string strCmd = " SELECT jy_etc18 FROM " + jyTable + " ";
            strCmd = strCmd + " WHERE jy_saup = '" + Escape(Saup) + "' ";
            strCmd = strCmd + " AND jy_weibgu = '" + Escape(Weibgu) + "' ";
            strCmd = strCmd + " AND jy_chart = '" + Escape(Chart) + "' ";
            strCmd = strCmd + " AND jy_yuhyung = '" + Escape(Yuhyung) + "' ";
            // Saup must parse as an integer for Convert.ToInt32 and index WKSREC. jy_jinchal is
            // added when kSetup10 trims to "M" or kSetup28 trims to "Y", case-insensitive. A null
            // setting yields null through ?. and does not match.
            if (modCommon.WKSREC[Convert.ToInt32(Saup)].kSetup10?.Trim().ToUpper() == "M" | modCommon.WKSREC[Convert.ToInt32(Saup)].kSetup28?.Trim().ToUpper() == "Y")
            {
                strCmd = strCmd + " AND jy_jinchal = '" + Escape(Jinchal) + "' ";
            }
            if (inMonth == false)
            {
                strCmd = strCmd + " AND jy_ymd = '" + Escape(Ymd) + "' ";
            }
            strCmd = strCmd + " AND jy_etc18 = '1' ";
            strCmd = strCmd + " AND jy_dc <> '1' ";

            // Loads the matching jy_etc18 values into a DataTable. Only the row count is used: any
            // row gives true, and the table is disposed before returning.
            DataTable Rs = modCommon.My_SELECT(modCommon.myCon, strCmd, DataBase);

            bool functionReturnValue = false;

            if (Rs.Rows.Count == 0)
            {
                functionReturnValue = false;
            }
            else
            {
                functionReturnValue = true;
            }

            // 수진DB
            Rs.Dispose();

            return functionReturnValue;
        }

        /// <summary>
        /// The table comes from symd alone, so only rows in symd's month are searched even when
        /// eymd is later. IsNimsReportCompletedTerm calls this once per month with bounds already
        /// cut to that month.
        /// </summary>
        private static bool IsNimsReportCompletedMonth(string saup, string symd, string eymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            // 1번 기본 TABLE
            var data = modCommon.WSREC.JinryoDir + saup;
            string tableName = $"jy{symd.Left(6)}";

            if (TableManagement.Instance.Exists(data, tableName) == false)
            {
                return false;
            }

            string sql = $@"
SELECT 1 FROM {tableName}
WHERE jy_saup = '{Escape(saup)}'
AND jy_weibgu = '{Escape(weibgu)}' 
AND jy_chart = '{Escape(chart)}' 
AND jy_ymd >= '{Escape(symd)}'
AND jy_ymd <= '{Escape(eymd)}'
AND jy_etc18 = '1' 
AND jy_dc <> '1' ";

            // A null or blank yuhyung drops the jy_yuhyung filter and matches every yuhyung.
            // jinchal works the same way, and is filtered only when UseJinchal is also true.
            if ((yuhyung ?? "").Trim() != "")
            {
                sql += $@"
AND jy_yuhyung = '{Escape(yuhyung)}' ";
            }

            if (modCommon.UseJinchal(saup) == true && (jinchal ?? "").Trim() != "")
            {
                sql += $@" 
AND jy_jinchal = '{Escape(jinchal)}' ";
            }

            using (var reader = modCommon.MyReader(modCommon.myCon, sql, data))
            {
                return reader.Read();
            }
        }

        public static bool IsNimsReportCompletedTerm(string saup, string symd, string eymd, string chart, string weibgu, string yuhyung, string jinchal)
        {
            // Starts at day 01 of symd's month so that each monthly step lands on day 01. For
            // example, symd yyyy0115 and eymd yyyy0310 visit yyyy0101, yyyy0201 and yyyy0301, then
            // stop.
            string ym = symd.Left(6) + "01";

            string S_date = "", E_date = "";

            while (true)
            {
                // Six-digit yyyyMM strings sort as text the same way as numbers, so the loop ends
                // once the current month passes eymd's month.
                if (ym.Left(6).CompareTo(eymd.Left(6)) > 0)
                    break;

                // monthTermSeek receives the month and the whole range and fills S_date and E_date
                // by reference. Those two values, not symd and eymd, bound that month's query.
                clsCalcModule.monthTermSeek(ym.Left(6), symd, eymd, ref S_date, ref E_date);

                if (IsNimsReportCompletedMonth(saup, S_date, E_date, chart, weibgu, yuhyung, jinchal))
                    return true;

                // Advances one month. Val turns ym into a number, the "0000-00-00" format inserts
                // dashes so DateAdd can read it as a date, and the result is formatted back as
                // yyyyMMdd. For example, yyyy0101 becomes yyyy0201, and a step from month 12 rolls
                // into the next year.
                ym = Strings.Format(DateAndTime.DateAdd("m", 1, Strings.Format(Conversion.Val(ym), "0000-00-00")), "yyyyMMdd");
            }

            return false;
        }
    }
}
