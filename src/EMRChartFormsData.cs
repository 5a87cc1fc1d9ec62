/*
 * Reads, writes and deletes emrchartforms rows by building SQL text and running it on
 * modCommon.myCon against the emr database. GetList builds a SELECT whose optional filters are
 * each added only when their argument is set, and GetModel and GetAuto are built on it. GetAuto
 * picks the newest matching row and, when the key's YuhyoGubun is positive, accepts it only if the
 * requested day falls inside that row's validity window. Replace writes a whole record and Update
 * changes selected columns, and both stamp the server clock. SaveLog copies current rows into
 * emrlog.emrchartformslog, and GetList reads them back when readLog is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class EMRChartFormsData
    {
        /// <summary>
        /// The live table name, which SaveLog also uses to fetch the column list it copies into the
        /// log table.
        /// </summary>
        private const string tableName = "emrchartforms";

        public EMRChartFormsData() { }
        /// <summary>
        /// Runs GetList with the same filters and keeps only the first row, so the ordering in
        /// whereQuery decides which row wins. With no rows it returns a default struct whose
        /// hasData is false.
        /// </summary>
        public static EMRChartFormsModel GetModel(long auto = 0, string mrfCode = null, string saup = null
            , string chart = null, string yuhyung = null, string jinchal = null, string ymd = null
            , string fromQuery = "*", string whereQuery = null
            , bool readLog = false, long logAuto = 0)
        {
            List<EMRChartFormsModel> result = GetList(auto, mrfCode, saup, chart, yuhyung, jinchal, ymd
                , fromQuery, whereQuery, readLog, logAuto);
            return result.Count > 0 ? result[0] : new EMRChartFormsModel();
        }

        /// <summary>
        /// Each filter narrows the query only when it is given: auto when it is non-zero, strings
        /// when they are non-null, so an empty string still filters on an empty column. whereQuery
        /// is appended verbatim after the filters and must itself start with AND, ORDER BY or
        /// similar.
        /// </summary>
        public static List<EMRChartFormsModel> GetList(long auto = 0, string mrfCode = null, string saup = null
            , string chart = null, string yuhyung = null, string jinchal = null, string ymd = null
            , string fromQuery = "*", string whereQuery = null
            , bool readLog = false, long logAuto = 0)
        {
            List<EMRChartFormsModel> result = new List<EMRChartFormsModel>();

            // readLog switches the query to the log table, and then ecf_logauto is always
            // filtered, even when logAuto is 0.
            string tableNM = readLog ? @"emrlog.emrchartformslog" : tableName;
            // WHERE 1=1 lets every later condition start with AND, whichever combination of
            // filters is present.
            string sql = $@"
    SELECT {fromQuery} FROM {tableNM}
WHERE 1=1 ";
            if (auto != 0) sql += $@"
AND ecf_auto = {auto} ";

            if (mrfCode != null) sql += $@"
AND ecf_mrfcode = '{modCommon.SqlStr(mrfCode, 0)}' ";
            if (saup != null) sql += $@"
AND ecf_saup = '{modCommon.SqlStr(saup, 0)}' ";
            if (chart != null) sql += $@"
AND ecf_chart = '{modCommon.SqlStr(chart, 0)}' ";
            if (yuhyung != null) sql += $@"
AND ecf_yuhyung = '{modCommon.SqlStr(yuhyung, 0)}' ";
            if (jinchal != null) sql += $@"
AND ecf_jinchal = '{modCommon.SqlStr(jinchal, 0)}' ";
            if (ymd != null) sql += $@"
AND ecf_ymd = '{modCommon.SqlStr(ymd, 0)}' ";

            if (readLog) sql += $@"
    AND ecf_logauto = {logAuto} ";
            if (whereQuery != null) sql += whereQuery;

            DataTable dt = modCommon.My_SELECT(modCommon.myCon, sql, "emr");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    // The constructor fills only the columns present in the result, so a narrow
                    // fromQuery leaves the other fields empty.
                    EMRChartFormsModel item = new EMRChartFormsModel(dRc);

                    // ecf_logdatetime exists only in the log table, so it is read only when
                    // readLog is set.
                    item.LogDatetime = Conversions.ToDate(readLog ? dRc[@"ecf_logdatetime"] : null);

                    result.Add(item);
                }
            }
            dt.Dispose();

            return result;
        }

        /// <summary>
        /// MySQL REPLACE deletes any row that clashes on a primary or unique key and inserts a
        /// fresh one, and ecf_auto is sent as NULL rather than taken from ecf. The creator is the
        /// id argument, and the insert stamp is the server time as a 14-digit yyyyMMddHHmmss
        /// string. All update and signature columns are reset. etc1, etc2 and etc4 carry
        /// mrfScanType, mrfKind and complete, and etc3 is always '2'. Returns whatever My_EXECUTE
        /// writes into result, or 0 if it leaves it untouched.
        /// </summary>
        public static long Replace(EMRChartFormsModel ecf, string id)
        {
            string sql = $@"
REPLACE emrchartforms SET 
  ecf_auto = NULL
, ecf_saup = '{modCommon.SqlStr(ecf.Saup, 0)}'
, ecf_weibgu = '{modCommon.SqlStr(ecf.Weibgu, 0)}'
, ecf_chart = '{modCommon.SqlStr(ecf.Chart, 0)}'
, ecf_yuhyung = '{modCommon.SqlStr(ecf.Yuhyung, 0)}'
, ecf_jinchal = '{modCommon.SqlStr(ecf.Jinchal, 0)}'
, ecf_ymd = '{modCommon.SqlStr(ecf.Ymd, 0)}'
, ecf_mrfcode = '{modCommon.SqlStr(ecf.mrfCode, 0)}'
, ecf_mrfname = '{modCommon.SqlStr(ecf.mrfName, 0)}'
, ecf_mrflclass = '{modCommon.SqlStr(ecf.mrfLClass, 0)}'
, ecf_mrfmclass = '{modCommon.SqlStr(ecf.mrfMClass, 0)}'
, ecf_mrfsclass = '{modCommon.SqlStr(ecf.mrfSClass, 0)}'
, ecf_suname = '{modCommon.SqlStr(ecf.Suname, 0)}'
, ecf_sex = '{modCommon.SqlStr(ecf.Sex, 0)}'
, ecf_nai = '{modCommon.SqlStr(ecf.Nai, 0)}'
, ecf_ibymd = '{modCommon.SqlStr(ecf.Ibymd, 0)}'
, ecf_bscode = '{modCommon.SqlStr(ecf.BsCode, 0)}'
, ecf_username = '{modCommon.SqlStr(id, 0)}'
, ecf_insertdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, ecf_usersign = NULL
, ecf_updateuser = ''
, ecf_updatedate = ''
, ecf_updatesign = NULL
, ecf_esign = ''
, ecf_esignkey = ''
, ecf_esignpath = ''
, ecf_signdate = ''
, ecf_etc1 = '{modCommon.SqlStr(ecf.mrfScanType, 0)}'
, ecf_etc2 = '{modCommon.SqlStr(ecf.mrfKind, 0)}'
, ecf_etc3 = '2'
, ecf_etc4 = '{modCommon.SqlStr(ecf.complete, 0)}'
, ecf_etc5 = ''";

            long result = 0;

            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr", ref result);

            return result;
        }

        /// <summary>
        /// Always stamps ecf_updateuser and ecf_updatedate. Every other column is set only when its
        /// argument is non-null, so null leaves the column unchanged and an empty string clears it.
        /// Affects the rows whose ecf_auto equals auto.
        /// </summary>
        public static void Update(long auto, string upUser, string mrfCode = null, string mrfName = null
            , string mrfLClass = null, string mrfMClass = null, string mrfSClass = null, string suName = null
            , string weibgu = null, string yuhyung = null, string jinchal = null
            , string sex = null, string nai = null, string ibymd = null, string bsCode = null, string etc1 = null
            , string etc2 = null, string etc3 = null, string etc4 = null
            , string etc5 = null)
        {
            string sql = $@"
UPDATE emrchartforms SET 
  ecf_updateuser = '{modCommon.SqlStr(upUser, 0)}'
, ecf_updatedate = DATE_FORMAT(now(),'%Y%m%d%H%i%s') ";
            if (mrfCode != null) sql += $@"
, ecf_mrfcode = '{modCommon.SqlStr(mrfCode, 0)}'";
            if (mrfName != null) sql += $@"
, ecf_mrfname = '{modCommon.SqlStr(mrfName, 0)}'";
            if (mrfLClass != null) sql += $@"
, ecf_mrflclass = '{modCommon.SqlStr(mrfLClass, 0)}'";
            if (mrfMClass != null) sql += $@"
, ecf_mrfmclass = '{modCommon.SqlStr(mrfMClass, 0)}'";
            if (mrfSClass != null) sql += $@"
, ecf_mrfsclass = '{modCommon.SqlStr(mrfSClass, 0)}'";
            if (suName != null) sql += $@"
, ecf_suname = '{modCommon.SqlStr(suName, 0)}'";
            if (weibgu != null) sql += $@"
, ecf_weibgu = '{modCommon.SqlStr(weibgu, 0)}'";
            if (yuhyung != null) sql += $@"
, ecf_yuhyung = '{modCommon.SqlStr(yuhyung, 0)}'";
            if (jinchal != null) sql += $@"
, ecf_jinchal = '{modCommon.SqlStr(jinchal, 0)}'";
            if (sex != null) sql += $@"
, ecf_sex = '{modCommon.SqlStr(sex, 0)}'";
            if (nai != null) sql += $@"
, ecf_nai = '{modCommon.SqlStr(nai, 0)}'";
            if (ibymd != null) sql += $@"
, ecf_ibymd = '{modCommon.SqlStr(ibymd, 0)}'";
            if (bsCode != null) sql += $@"
, ecf_bscode = '{modCommon.SqlStr(bsCode, 0)}'";
            if (etc1 != null) sql += $@"
, ecf_etc1 = '{modCommon.SqlStr(etc1, 0)}'";
            if (etc2 != null) sql += $@"
, ecf_etc2 = '{modCommon.SqlStr(etc2, 0)}'";
            if (etc3 != null) sql += $@"
, ecf_etc3 = '{modCommon.SqlStr(etc3, 0)}'";
            if (etc4 != null) sql += $@"
, ecf_etc4 = '{modCommon.SqlStr(etc4, 0)}'";
            if (etc5 != null) sql += $@"
, ecf_etc5 = '{modCommon.SqlStr(etc5, 0)}'";
            // The WHERE clause goes last because the SET list grows by one ", column = value"
            // piece for each non-null argument.
            sql += $@"
WHERE ecf_auto = {auto}";

            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr");
        }

        /// <summary>
        /// Maps a model onto the column-wise Update with the same column choices as Replace: etc3
        /// is fixed at "2" and etc5 is left untouched. Nai goes through Conversion.Val, which keeps
        /// a leading number and turns text without one into "0". So "12abc" is written as "12", and
        /// an empty Nai is written as "0" rather than skipped.
        /// </summary>
        public static void Update(EMRChartFormsModel ecf, int auto, string id)
            => Update(auto, id, ecf.mrfCode, ecf.mrfName, ecf.mrfLClass, ecf.mrfMClass, ecf.mrfSClass, ecf.Suname
                , ecf.Weibgu, ecf.Yuhyung, ecf.Jinchal, ecf.Sex, Conversions.ToString(Conversion.Val(ecf.Nai))
                , ecf.Ibymd, ecf.BsCode, ecf.mrfScanType, ecf.mrfKind, "2"
                , ecf.complete, null);

        /// <summary>
        /// ecfAuto is compared as a quoted string. With both arguments null, no condition is added
        /// and every row of emrchartforms is deleted.
        /// </summary>
        public static void Delete(string ecfAuto = null, string whereQuery = null)
        {
            string sql = $@"
DELETE FROM emrchartforms
WHERE 1=1 ";
            if (ecfAuto != null) sql += $@"
AND ecf_auto = '{modCommon.SqlStr(ecfAuto, 0)}'";

            if (whereQuery != null) sql += whereQuery;

            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr");
        }

        /// <summary>
        /// Returns the ecf_auto of the form row to reuse for this site, chart, form code and day,
        /// or 0 when none applies. ecfKey must be supplied: its YuhyoGubun and YuhyoValue choose
        /// the rule, and its YuhyoSDate and YuhyoEDate receive the accepted window.
        /// </summary>
        public static int GetAuto(string Saup, string Chart, string Ymd, string mrfCode
            , [Optional] string Yuhyung, [Optional] string Jinchal, [Optional] ref EMRChartFormsModel ecfKey)
        {
            int auto = 0;
            // These are reset first, so a miss leaves both at DateTime.MinValue.
            ecfKey.YuhyoSDate = DateTime.MinValue;
            ecfKey.YuhyoEDate = DateTime.MinValue;

            // Val of a null, empty or non-numeric YuhyoGubun is 0, which asks for an exact-day
            // match. A positive value drops the day filter, so the latest row for any day is
            // considered.
            string qDateYmd = Conversion.Val(ecfKey.YuhyoGubun) <= 0 ? Ymd : null;
            // Only ecf_auto and ecf_ymd are fetched, sorted by newest day and then highest auto,
            // so GetModel returns the latest row.
            EMRChartFormsModel ecf = GetModel(auto: 0, mrfCode, Saup, Chart, Yuhyung, Jinchal, qDateYmd, @"ecf_auto, ecf_ymd"
                , @"ORDER BY ecf_ymd DESC, ecf_auto DESC");

            if (ecf.hasData)
            {
                if (Conversion.Val(ecfKey.YuhyoGubun) <= 0)
                    auto = Convert.ToInt32(Math.Round(ecf.Auto));
                else
                {
                    DateTime yuhyoSDate = DateTime.MinValue;
                    DateTime yuhyoEDate = DateTime.MinValue;
                    // Only that latest row's window is checked. If Ymd lies outside it, the result
                    // is 0 even when older rows exist.
                    EMRFormData.GetYuhyoDate(Chart, ecf.Ymd, ecfKey.YuhyoGubun, ecfKey.YuhyoValue
                        , ref yuhyoSDate, ref yuhyoEDate);
                    // Both sides are yyyyMMdd strings, so ordinal string order matches date order,
                    // and both ends of the window are inclusive.
                    if (Operators.CompareString(Ymd, Strings.Format(yuhyoSDate, "yyyyMMdd"), false) >= 0
                        && Operators.CompareString(Ymd, Strings.Format(yuhyoEDate, "yyyyMMdd"), false) <= 0)
                    {
                        // Convert.ToInt32 throws OverflowException when the rounded auto exceeds
                        // int.MaxValue.
                        auto = Convert.ToInt32(Math.Round(ecf.Auto));
                        ecfKey.YuhyoSDate = yuhyoSDate;
                        ecfKey.YuhyoEDate = yuhyoEDate;
                    }
                }
            }

            return auto;
        }

        /// <summary>
        /// Copies the emrchartforms rows matching whereQuery, as they stand at call time, into
        /// emrlog.emrchartformslog, with the log kind text, the user id and the machine name in
        /// front. whereQuery is placed after WHERE 1=1, so it must start with AND, and a null or
        /// empty whereQuery copies every row.
        /// </summary>
        public static object SaveLog(SaveLogKind kind, string userId, string whereQuery)
        {
            string logGubun = EnumList.SaveLog.ConvertToString(kind);
            // The same column list names both the insert targets and the selected columns, so the
            // log table must contain every live column.
            string fields = modCommon.GetFieldStr_FromTable("emr", tableName);

            string sql = $@"
INSERT INTO emrlog.emrchartformslog(
  ecf_loggubun, ecf_loguser, ecf_logcomputer, 
  {fields}
) 
SELECT 
  '{modCommon.SqlStr(logGubun, 0)}', '{modCommon.SqlStr(userId, 0)}', '{modCommon.SqlStr(My.MyProject.Computer.Name, 0)}', 
  {fields}
FROM emrchartforms 
WHERE 1=1 {whereQuery}";

            int result = 0;

            // My_EXECUTE takes a long by ref, and the count it reports is narrowed to int and
            // returned boxed.
            long affected = result;
            modCommon.My_EXECUTE(modCommon.myCon, sql, "emr", ref affected);
            result = Convert.ToInt32(affected);

            return result;
        }
    }
}
