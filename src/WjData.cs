/*
 * Reads and logs rows of the wj table using MySQL query text assembled from strings. GetList picks
 * wj or wjlog, starts from WHERE 1 = 1 so filters can be appended as AND clauses, fills one
 * WjModel per row and decrypts two columns; GetModel, GetListByCharts and GetAge build on it.
 * GetDataTable runs the same kind of query into a DataTable without decryption, and SaveLog copies
 * matching wj rows into wjlog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ConvenientLib.Common;
using ConvenientLib.Common.Sqls;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;

namespace lanviNix
{
    public class WjData
    {
        /// <summary>
        /// Returns default(WjModel) when nothing matches; GetList sets hasData on every row it
        /// reads, so callers can check it to tell the two apart.
        /// </summary>
        public static WjModel GetModel(string chart = null, string fromQuery = " * ", string whereQuery = null, bool isLog = false)
        {
            var wjs = GetList(chart, fromQuery, whereQuery, isLog);
            return wjs.Count > 0 ? wjs[0] : default;
        }

        public static List<WjModel> GetList(string chart = null, string fromQuery = " * ", string whereQuery = null, bool isLog = false)
        {
            var wjs = new List<WjModel>();
            string tbNm = isLog ? "wjlog" : "wj";
            string query = $@"
SELECT {fromQuery} FROM {tbNm}
WHERE 1 = 1 ";

            if (!string.IsNullOrEmpty(chart))
                query += $@"
AND wj_chart = '{MySqlHelper.EscapeString(chart)}'";

            // Appended with no separator, so the text must begin with whitespace and usually AND.
            // GetListByCharts passes a null chart, so its clause follows the trailing space of
            // "WHERE 1 = 1 ".
            if (whereQuery != null)
                query += whereQuery;

            using (var dRd = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                while (dRd.Read())
                {
                    var wj = default(WjModel);
                    DataReaderEx.SetFieldsFromStruct(ref wj, dRd);
                    wj.hasData = true;

                    // Null or empty values skip decryption; the others are decrypted with the
                    // row's own enctype.
                    if (!string.IsNullOrEmpty(wj.jumin))
                        wj.jumin = modCommon.DecryptValue(wj.jumin, wj.enctype);

                    if (!string.IsNullOrEmpty(wj.etc22))
                        wj.etc22 = modCommon.DecryptValue(wj.etc22, wj.enctype);

                    wjs.Add(wj);
                }
            }

            return wjs;
        }

        public static List<WjModel> GetListByCharts(IEnumerable<string> charts) => GetListByCharts(charts, " * ");

        /// <summary>
        /// Each chart is escaped and null becomes empty: {"A1","B2"} gives AND wj_chart IN
        /// ('A1','B2'), and an empty list gives IN (''), which matches only rows with an empty
        /// chart.
        /// </summary>
        public static List<WjModel> GetListByCharts(IEnumerable<string> charts, string fromQuery) => GetList(null, fromQuery, $@"AND wj_chart IN ('{string.Join("','", charts.Select(c => MySqlHelper.EscapeString(c ?? "")))}')");
    
        public static DataTable GetDataTable(string fromQuery, string whereQuery) => GetDataTable(fromQuery, whereQuery, false);

        public static int GetAge(string chart) => GetAge(chart, DateTime.Now.ToString("yyyyMMdd"));

        /// <summary>
        /// Loads only wj_birthday for the chart; if no row matches, the default model's birthday is
        /// passed on. The one-argument overload uses today's date as yyyyMMdd.
        /// </summary>
        public static int GetAge(string chart, string ymd) => modCommon.AgeCalculate2(ymd, GetModel(chart, "wj_birthday").birthday);

        public static DataTable GetDataTable(string fromQuery, string whereQuery, bool isLog)
        {
            var tbNm = isLog ? "wjlog" : "wj";
            var query = $@"
SELECT {fromQuery} FROM {tbNm}
WHERE 1 = 1 
{whereQuery}";
            return modCommon.My_SELECT(modCommon.myCon, query, modCommon.WSREC.DBDir);
        }

        public static object SaveLog(SaveLogKind kind, string userId, string programName, string whereQuery)
        {
            int kindInt = (int)kind;
            // Copies every wj row matching whereQuery into wjlog in one statement. wj_logtime gets
            // the server time as 14 digits (yyyyMMddHHmmss), wj_chk the numeric value of kind,
            // wj_username the caller's id, wj_comname this machine's name and wj_rtf the program
            // name. All other columns are copied unchanged. An empty whereQuery copies the whole
            // table.
            var query = $@"
INSERT INTO wjlog(
       wj_logauto, wj_logtime, wj_auto, wj_chk, wj_chart,
       wj_suname, wj_csuname, wj_jumin, wj_tel, wj_post,
       wj_bunji, wj_gongje, wj_fymd, wj_lymd, wj_chamgo,
       wj_kwamok, wj_jinchal, wj_pdoctor, wj_xray, wj_ibdc, wj_wedc,
       wj_mansung, wj_username, wj_hptel, wj_email, wj_hanbang,
       wj_etc1, wj_etc2, wj_etc3, wj_um, wj_black, wj_memo,
       wj_wekuk, wj_birthday, wj_etc4, wj_etc5, wj_etc6,
       wj_etc7, wj_etc8, wj_ptseq, wj_juso, wj_etc9,
       wj_etc10, wj_etc11, wj_etc12, wj_etc13, wj_etc14,
       wj_etc15, wj_comname, wj_enctype, wj_sex, wj_rtf,
       wj_memoRtf, wj_etc16, wj_etc17, wj_etc18, wj_etc19,
       wj_etc20, wj_etc21, wj_etc22, wj_etc23, wj_etc24, wj_etc25
)
SELECT NULL, DATE_FORMAT(now(),'%Y%m%d%H%i%s'), wj_auto, {kindInt}, wj_chart,
       wj_suname, wj_csuname, wj_jumin, wj_tel, wj_post,
       wj_bunji, wj_gongje, wj_fymd, wj_lymd, wj_chamgo,
       wj_kwamok, wj_jinchal, wj_pdoctor, wj_xray, wj_ibdc, wj_wedc,
       wj_mansung, '{MySqlHelper.EscapeString(userId ?? "")}', wj_hptel, wj_email, wj_hanbang,
       wj_etc1, wj_etc2, wj_etc3, wj_um, wj_black, wj_memo,
       wj_wekuk, wj_birthday, wj_etc4, wj_etc5, wj_etc6,
       wj_etc7, wj_etc8, wj_ptseq, wj_juso, wj_etc9,
       wj_etc10, wj_etc11, wj_etc12, wj_etc13, wj_etc14,
       wj_etc15, '{modCommon.SqlStr(lanviNix.My.MyProject.Computer.Name, 0)}', wj_enctype, wj_sex, '{MySqlHelper.EscapeString(programName ?? "")}',
       wj_memoRtf, wj_etc16, wj_etc17, wj_etc18, wj_etc19,
       wj_etc20, wj_etc21, wj_etc22, wj_etc23, wj_etc24, wj_etc25
FROM wj 
WHERE 1=1 {whereQuery}";

            long returnValue = 0;
            // My_EXECUTE fills returnValue by reference, and it is returned boxed as a long.
            modCommon.My_EXECUTE(modCommon.myCon, query, modCommon.WSREC.DBDir, ref returnValue);
            return returnValue;
        }
    }
}
