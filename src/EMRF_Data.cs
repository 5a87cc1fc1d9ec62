/*
 * Builds SQL for per-code form tables named emrf plus mrfCode and for their emrlog.emrflog copies,
 * and runs it through modCommon. GetList assembles a SELECT from optional filters and maps the
 * rows to EMRF_Model, and GetModel keeps the first row. Replace writes one form row with the image
 * and file bytes as parameters, Delete removes matching rows, and SaveLog copies matching live
 * rows into the log table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public class EMRF_Data
    {
        public EMRF_Data()
        {
        }

        public static List<EMRF_Model> GetList(string mrfCode, long ecfAuto = 0L, int dup = 0, string chart = null,
            string fromQuery = "*", string whereQuery = null, bool readLog = false, DateTime logDatetime = default)
        {
            var totalModel = new List<EMRF_Model>();

            string selectQuery;
            DataTable dt;

            // In log mode the table is qualified with the emrlog schema, but the connection key
            // stays "emr".
            var tableName = readLog ? $"emrlog.emrflog{mrfCode}" : $"emrf{mrfCode}";

            selectQuery = $@"
SELECT {fromQuery} FROM {tableName} 
WHERE 1=1 ";

            // A zero ecfAuto or dup, or a null or empty chart, adds no filter.
            if (ecfAuto != 0L)
                selectQuery += $@"
AND emrf_ecfauto = {ecfAuto} ";

            if (dup != 0)
                selectQuery += $@"
AND emrf_dup = {dup} ";

            if (!string.IsNullOrEmpty(chart))
                selectQuery += $@"
AND emrf_chart = '{modCommon.SqlStr(chart)}' ";

            // logDatetime becomes yyyyMMddHHmmss digits and is compared unquoted, and the ORDER BY
            // gives the stop rule below a fixed row order.
            if (readLog)
                selectQuery += $@"
AND emrf_logdatetime >= {logDatetime.ToString("yyyyMMddHHmmss")} ORDER BY emrf_logauto ";

            if (whereQuery is not null)
            {
                // In log mode whereQuery is ignored, because text appended after the ORDER BY
                // would fall outside the WHERE clause.
                if (!readLog)
                    selectQuery += whereQuery;
            }

            dt = modCommon.My_SELECT(modCommon.myCon, selectQuery, "emr");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dRc in dt.Rows)
                {
                    // In log mode, reading stops at the next row whose emrf_dup is 1 once a row
                    // has been kept, so emrf_dup values 1, 2, 3, 1, 2 yield only the first three
                    // rows.
                    if (readLog && Operators.ConditionalCompareObjectEqual(dRc["emrf_dup"], 1, false) && totalModel.Count > 0)
                        break;
                    totalModel.Add(new EMRF_Model(dRc));
                }
            }

            dt.Dispose();
            return totalModel;
        }

        public static EMRF_Model GetModel(string mrfCode, long ecfAuto = 0L, int dup = 0, string chart = null,
            string fromQuery = "*", string whereQuery = null)
        {
            var modelList = GetList(mrfCode, ecfAuto, dup, chart, fromQuery, whereQuery);
            return modelList.Count > 0 ? modelList[0] : default;
        }

        public static long Replace(EMRChartFormsModel ecf, int ecfAuto, string xmlStr, string id, int dup = 1,
            byte[] file = null, byte[] image = null)
        {
            long result;
            var tableName = $"emrf{ecf.mrfCode}";

            string execSql;

            // REPLACE overwrites any row with the same unique key, and it resets status to '0',
            // clears sign and has the server stamp insertdate. image and file are passed to
            // BlobExecute in the order of the ?1 and ?2 placeholders.
            execSql = $@"
REPLACE {tableName} SET
  emrf_ecfauto = '{ecfAuto}'
, emrf_dup = {dup}
, emrf_saup = '{modCommon.SqlStr(Convert.ToString(ecf.Saup))}'
, emrf_chart = '{modCommon.SqlStr(Convert.ToString(ecf.Chart))}'
, emrf_ymd = '{modCommon.SqlStr(Convert.ToString(ecf.Ymd))}'
, emrf_status = '0'
, emrf_image = ?1
, emrf_file = ?2
, emrf_html = ''
, emrf_xml = '{modCommon.SqlStr(xmlStr)}'
, emrf_username = '{modCommon.SqlStr(id)}'
, emrf_sign = NULL
, emrf_insertdate = DATE_FORMAT(now(),'%Y%m%d%H%i%s')
, emrf_updatedate = ''
, emrf_etc1 = '{modCommon.SqlStr(Convert.ToString(ecf.YeonNO))}'
, emrf_etc2 = ''
, emrf_etc3 = ''
, emrf_etc4 = ''
, emrf_etc5 = ''";

            result = modCommon.BlobExecute(modCommon.myCon, execSql, "emr", image, file);
            return result;
        }

        public static void Delete(string mrfCode, string ecfAuto = null, string whereQuery = null)
        {
            var tableName = $"emrf{mrfCode}";

            string execSql;

            // With an empty ecfAuto and a null whereQuery only WHERE 1=1 remains, so every row in
            // the table is deleted.
            execSql = $@"
DELETE FROM {tableName}
WHERE 1=1 ";

            if (!string.IsNullOrEmpty(ecfAuto))
                execSql += $@"
AND emrf_ecfauto = '{modCommon.SqlStr(ecfAuto)}'";

            if (whereQuery is not null)
                execSql += whereQuery;

            modCommon.My_EXECUTE(modCommon.myCon, execSql, "emr");
        }

        public static object SaveLog(SaveLogKind kind, string mrfCode, string userId, string whereQuery)
        {
            var emrTableName = $"emrf{mrfCode}";
            var logTableName = $"emrflog{mrfCode}";
            var logGbn = EnumList.SaveLog.ConvertToString(kind);
            // The live table's column list fills both the INSERT list and the SELECT list, so the
            // log table needs those columns plus the three log columns.
            var fields = modCommon.GetFieldStr_FromTable("emr", emrTableName);

            var execSql = $@"
    INSERT INTO emrlog.{logTableName}(
      emrf_loggubun, emrf_loguser, emrf_logcomputer, 
      {fields}
    ) 
    SELECT 
      '{logGbn}', '{modCommon.SqlStr(userId)}', '{modCommon.SqlStr(lanviNix.My.MyProject.Computer.Name)}', 
      {fields}
    FROM {emrTableName} 
    WHERE 1=1 {whereQuery}";

            long differentRecords = 0;
            modCommon.My_EXECUTE(modCommon.myCon, execSql, "emr", ref differentRecords);
            // The affected-row count comes back through the ref argument, and the checked cast
            // throws OverflowException above int.MaxValue.
            return checked((int)differentRecords);
        }
    }
}
