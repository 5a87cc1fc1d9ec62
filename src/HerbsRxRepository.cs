/*
 * Reads and writes the herbsrx table using SQL text built by interpolation, with each string value
 * passed through Esc and every statement run through modCommon against the WSREC.DBDir database.
 * Save upserts a whole model, UpdateBase sets one status column with its user and timestamp, and
 * each insert, update and delete is recorded through CsLog.Save. The delete-with-lines methods act
 * only when the 첩약건보 setting is on, and they remove the header row before its HerbsRxlRepository
 * lines. Model reads join herbspress on the code and keep only rows whose rx_ymd falls inside that
 * entry's hp_symd to hp_eymd range.
 */
namespace lanviNix;

using System;
using System.Collections.Generic;
using System.Data;
using ConvenientLib.Common.Extensions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

public class HerbsRxRepository
{
    private const string TABLE = "herbsrx";

    /// <summary>
    /// Converts the value to text, with null becoming empty, and escapes it for MySQL. The result
    /// carries no quotes, so every caller wraps it in single quotes itself.
    /// </summary>
    private static string Esc(object? value)
    {
        return MySqlHelper.EscapeString(Convert.ToString(value) ?? string.Empty);
    }

    public HerbsRxRepository()
    {
        
    }
    
    /// <summary>
    /// Selects every herbsrx column plus hp_disease and hp_name from the joined herbspress row;
    /// used by each GetModel and GetModels overload below.
    /// </summary>
    private static string CommonFromQuery
    {
        get
        {
            return $"{TABLE}.*, hp_disease hp_disease, hp_name hp_name";
        }
    }

    /// <summary>
    /// The kind text becomes part of three column names without escaping. For example, "send"
    /// updates rx_send, rx_senduser and rx_senddate. The date is the server clock formatted as a
    /// 14-digit yyyyMMddHHmmss string.
    /// </summary>
    private static void UpdateBase(string kind, long auto, string value, string id)
    {
        string sql = $"""

UPDATE {TABLE} SET
  rx_{kind} = '{Esc(value)}'
, rx_{kind}user = '{Esc(id)}'
, rx_{kind}date = DATE_FORMAT(now(), '%Y%m%d%H%i%s')
WHERE rx_auto = {auto}
""";
        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Update, id, $"AND rx_auto = {auto}");
    }

    /// <summary>
    /// A model whose DataState is None is not written and still reports true. A positive Auto is
    /// logged as an update and zero as a create; both cases go through the same INSERT ... ON
    /// DUPLICATE KEY UPDATE.
    /// </summary>
    public static bool Save(HerbsRxModel rx, string userId)
    {
        if (rx.DataState == DataState.None)
        {
            return true;
        }

        var kind = rx.Auto > 0 ? SaveLogKind.Update : SaveLogKind.Create;

        var workAuto = rx.Auto;
        
        var sql = $$"""

INSERT {{TABLE}} SET 
 rx_auto = {{rx.Auto}}
, rx_jrauto = {{rx.Jrauto}}
, rx_jyauto = {{rx.Jyauto}}
, rx_saup = '{{Esc(rx.Saup)}}'
, rx_chart = '{{Esc(rx.Chart)}}'
, rx_weibgu = '{{Esc(rx.Weibgu)}}'
, rx_yuhyung = '{{Esc(rx.Yuhyung)}}'
, rx_ymd = '{{Esc(rx.Ymd)}}' 
""";

        // rx_num is set only for new rows, from the year and month of Ymd, so an update keeps its
        // stored number. rx_num also does not appear in the ON DUPLICATE KEY list.
        if (kind == SaveLogKind.Create)
        {
            // Strings.Left(rx.Ymd, 6) keeps the yyyyMM prefix. If that month's highest rx_num is
            // 7, the new row gets 8.
            sql += $" \r\n, rx_num = {GetNextNum(Strings.Left(rx.Ymd, 6))}";
        }

        sql += $$"""

, rx_gubun = '{{Esc(rx.Gubun)}}'
, rx_code = '{{Esc(rx.Code)}}'
, rx_sim = '{{Esc(rx.Sim)}}'
, rx_gu = '{{Esc(rx.Gu)}}'
, rx_pack = {{rx.Pack}}
, rx_packs = {{rx.Packs}}
, rx_packcc = {{rx.Packcc}}
, rx_chongto = {{rx.Chongto}}
, rx_kumak = {{rx.Kumak}}
, rx_pr_doctype = '{{Esc(rx.Pr_doctype)}}'
, rx_pr_meonheo = '{{Esc(rx.Pr_meonheo)}}'
, rx_pr_name = '{{Esc(rx.Pr_name)}}'
, rx_pub_code = '{{Esc(rx.Pub_code)}}'
, rx_pub_yoyangkiho = '{{Esc(rx.Pub_yoyangkiho)}}'
, rx_pub_name = '{{Esc(rx.Pub_name)}}'
, rx_skgubun = '{{Esc(rx.Skgubun)}}'
, rx_skcode = '{{Esc(rx.Skcode)}}'
, rx_yoyangkiho = '{{Esc(rx.Yoyangkiho)}}'
, rx_gongsang = '{{Esc(rx.Gongsang)}}'
, rx_jongbl = '{{Esc(rx.Jongbl)}}'
, rx_acceptno = '{{Esc(rx.Acceptno)}}'
, rx_send = '{{Esc(rx.Send)}}'
, rx_senduser = '{{Esc(rx.Senduser)}}'
, rx_senddate = '{{Esc(rx.Senddate)}}'
, rx_check = '{{Esc(rx.Check)}}'
, rx_yongbup = '{{Esc(rx.Yongbup)}}'
, rx_yongbupname = '{{Esc(rx.yongbupName)}}'
, rx_useday = {{rx.useDay}}
, rx_etc1 = '{{Esc(rx.Etc1)}}'
, rx_etc2 = '{{Esc(rx.Etc2)}}'
, rx_etc3 = '{{Esc(rx.Etc3)}}'
, rx_etc4 = '{{Esc(rx.Etc4)}}'
, rx_etc5 = '{{Esc(rx.Etc5)}}'
ON DUPLICATE KEY UPDATE
rx_auto = VALUES(rx_auto)
,rx_jrauto = VALUES(rx_jrauto)
,rx_jyauto = VALUES(rx_jyauto)
,rx_saup = VALUES(rx_saup)
,rx_chart = VALUES(rx_chart)
,rx_weibgu = VALUES(rx_weibgu)
,rx_yuhyung = VALUES(rx_yuhyung)
,rx_ymd = VALUES(rx_ymd)
,rx_gubun = VALUES(rx_gubun)
,rx_code = VALUES(rx_code)
,rx_sim = VALUES(rx_sim)
,rx_gu = VALUES(rx_gu)
,rx_pack = VALUES(rx_pack)
,rx_packs = VALUES(rx_packs)
,rx_packcc = VALUES(rx_packcc)
,rx_chongto = VALUES(rx_chongto)
,rx_kumak = VALUES(rx_kumak)
,rx_pr_doctype = VALUES(rx_pr_doctype)
,rx_pr_meonheo = VALUES(rx_pr_meonheo)
,rx_pr_name = VALUES(rx_pr_name)
,rx_pub_code = VALUES(rx_pub_code)
,rx_pub_yoyangkiho = VALUES(rx_pub_yoyangkiho)
,rx_pub_name = VALUES(rx_pub_name) 
,rx_skgubun = VALUES(rx_skgubun)
,rx_skcode = VALUES(rx_skcode)
,rx_yoyangkiho = VALUES(rx_yoyangkiho)
,rx_gongsang = VALUES(rx_gongsang)
,rx_jongbl = VALUES(rx_jongbl)
,rx_acceptno = VALUES(rx_acceptno)
,rx_send = VALUES(rx_send)
,rx_senduser = VALUES(rx_senduser)
,rx_senddate = VALUES(rx_senddate)
,rx_check = VALUES(rx_check)
,rx_yongbup = VALUES(rx_yongbup)
,rx_yongbupname = VALUES(rx_yongbupname)
,rx_useday = VALUES(rx_useday)
,rx_etc1 = VALUES(rx_etc1)
,rx_etc2 = VALUES(rx_etc2)
,rx_etc3 = VALUES(rx_etc3)
,rx_etc4 = VALUES(rx_etc4)
,rx_etc5 = VALUES(rx_etc5) 
""";
        // My_EXECUTE receives auto by reference, and whatever it writes back becomes rx.Auto.
        long auto = rx.Auto;
        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir, ref auto);
        rx.Auto = auto;

        // For an existing row the original id is restored, so only a created row takes the value
        // written back by My_EXECUTE.
        if (workAuto > 0)
        {
            rx.Auto = workAuto;
        }
        // The log entry uses the final Auto, so a created row is logged under the id just
        // assigned.
        CsLog.Save(modCommon.WSREC.DBDir, TABLE, kind, userId, $"AND rx_auto = {rx.Auto}");
        return true;
    }

    public static void UpdatePrint(long auto, string print, string id)
    {
        UpdateBase("print", auto, print, id);
    }

    public static void UpdateSend(long auto, string send, string id)
    {
        UpdateBase("send", auto, send, id);
    }
    public static void UpdateChk(long auto, string chk, string id)
    {
        UpdateBase("chk", auto, chk, id);
    }

    /// <summary>
    /// The herbsrx row is deleted first, and its lines are deleted only if Delete reports success.
    /// </summary>
    public static void DeleteWithRxl(long rxAuto, string id)
    {
        if (modCommon.BaseListR.첩약건보.사용)
        {
            if (Delete(rxAuto, id))
            {
                HerbsRxlRepository.Delete(rxAuto, id);
            }
        }
    }

    /// <summary>
    /// GetAuto returns 0 when no row matches that date and pair of ids, and in that case nothing is
    /// deleted.
    /// </summary>
    public static void DeleteWithRxl(string ymd, long jrAuto, long jyAuto, string id)
    {
        if (modCommon.BaseListR.첩약건보.사용)
        {
            long rxAuto = HerbsRxRepository.GetAuto(ymd, jrAuto, jyAuto);
            
            if (rxAuto > 0)
            {
                DeleteWithRxl(rxAuto, id);
            }
        }
    }

    /// <summary>
    /// Finds every jr row that matches the visit keys for that day, then deletes each herbsrx row
    /// linked to it, together with its lines.
    /// </summary>
    public static void DeleteAllWithRxl(string saup, string weibgu, string chart, string ymd, string yuhyung, string jinchal, string id)
    {
        if (modCommon.BaseListR.첩약건보.사용)
        {
            foreach (var jrAuto in HerbsRxRepository.GetJrAutos(saup, weibgu, chart, yuhyung, jinchal, ymd))
            {
                List<long> rxAutos = HerbsRxRepository.GetAutos(saup, chart, ymd, jrAuto);
                foreach (var rxAuto in rxAutos)
                {
                    DeleteWithRxl(rxAuto, id);
                }
            }
        }
    }

    /// <summary>
    /// The database is chosen by the kSetup11 flag of the WKSREC entry indexed by the numeric value
    /// of saup: MisDir when the flag is "Y", otherwise JinryoDir, followed by saup itself. The
    /// table is the monthly jr table named from the first six characters of ymd.
    /// </summary>
    internal static List<long> GetJrAutos(string saup, string weibgu, string chart, string yuhyung, string jinchal, string ymd)
    {
        string Sub = modCommon.WKSREC[(int)Math.Round(Conversion.Val(saup))].kSetup11 == "Y" ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir;
        Sub += saup;

        string UpTbl = "jr" + Strings.Left(ymd, 6);

        string sql = $"""
SELECT jr_auto FROM {UpTbl}
WHERE jr_saup = '{Esc(saup)}'
AND jr_weibgu = '{Esc(weibgu)}'
AND jr_chart = '{Esc(chart)}'
AND jr_yuhyung = '{Esc(yuhyung)}'
AND jr_ymd = '{Esc(ymd)}' 
""";
        // The jinchal condition is added only when UseJinchal reports it applies to this saup.
        if (modCommon.UseJinchal(saup))
        {
            sql += $"\r\nAND jr_jinchal = '{Esc(jinchal)}' ";
        }
        using var reader = modCommon.MyReader(modCommon.myCon, sql, Sub);
        List<long> autos = [];
        while (reader.Read())
        {
            autos.Add(Conversions.ToLong(reader["jr_auto"]));
        }
        return autos;
    }

    /// <summary>
    /// IFNULL makes the first number of a month with no rows equal to 1. The LIKE prefix matches
    /// every rx_ymd that starts with ym.
    /// </summary>
    public static int GetNextNum(string ym)
    {
        int nextNum = 1;
        string sql = $"""
SELECT IFNULL(MAX(rx_num) + 1, 1) nextnum
FROM {TABLE} 
WHERE rx_ymd LIKE '{Esc(ym)}%'
""";
        using (var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
        {
            if (reader.Read())
            {
                nextNum = Conversions.ToInteger(reader["nextnum"]);
            }
        }
        return nextNum;
    }

    /// <summary>
    /// Returns 0 when no row matches. If several rows match, the first row read is returned.
    /// </summary>
    public static long GetAuto(string ymd, long jrAuto, long jyAuto)
    {
        string sql = $"""
SELECT rx_auto FROM {TABLE}
WHERE rx_ymd = '{Esc(ymd)}'
AND rx_jrauto = {jrAuto}
AND rx_jyauto = {jyAuto}
""";

        using var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        return Conversions.ToLong(reader.Read() ? reader["rx_auto"] : 0);
    }

    /// <summary>
    /// rx_ymd is matched by prefix, so a shorter ymd, such as yyyyMM, widens the search to the
    /// whole month.
    /// </summary>
    public static List<long> GetAutos(string saup, string chart, string ymd, long jrAuto)
    {
        string sql = $"""
SELECT rx_auto FROM {TABLE}
WHERE rx_saup = '{Esc(saup)}'
AND rx_chart = '{Esc(chart)}'
AND rx_ymd LIKE '{Esc(ymd)}%'
AND rx_jrauto = {jrAuto} 
""";

        using var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        List<long> autos = [];
        while (reader.Read())
        {
            autos.Add(Conversions.ToLong(reader["rx_auto"]));
        }
        return autos;
    }

    /// <summary>
    /// The log call runs before the DELETE, while the row its condition names still exists. The
    /// method reports true once the statement has run.
    /// </summary>
    public static bool Delete(long rxAuto, string userId)
    {
        CsLog.Save(modCommon.WSREC.DBDir, TABLE, SaveLogKind.Delete, userId, $"AND rx_auto = {rxAuto}");
        string sql = $"""
DELETE FROM {TABLE}
WHERE rx_auto = {rxAuto}
""";
        modCommon.My_EXECUTE(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        return true;
    }

    /// <summary>
    /// fromQuery and whereQuery are inserted verbatim, and whereQuery must begin with AND because
    /// it follows the fixed conditions. Because of the inner join, a herbsrx row with no herbspress
    /// entry covering its date is not returned.
    /// </summary>
    public static List<HerbsRxModel> GetModels(string fromQuery, string whereQuery)
    {
        string sql = $"""

SELECT {fromQuery} FROM {TABLE}
INNER JOIN herbspress
ON rx_code = hp_code
WHERE 1=1 
AND hp_symd <= rx_ymd 
AND hp_eymd >= rx_ymd 
{whereQuery}
""";

        using var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        List<HerbsRxModel> models = [];
        while (reader.Read())
        {
            models.Add(new HerbsRxModel(reader));
        }
        return models;
    }

    public static List<HerbsRxModel> GetModelsByRange(string sYmd, string eYmd)
    {
        return GetModels(CommonFromQuery, $"AND rx_ymd >= '{Esc(sYmd)}' AND rx_ymd <= '{Esc(eYmd)}'");
    }

    public static List<HerbsRxModel> GetModels(string chart)
    {
        return GetModels(CommonFromQuery, $"AND rx_chart = '{Esc(chart)}'");
    }

    /// <summary>
    /// Returns the first matching model, or null when none matches.
    /// </summary>
    public static HerbsRxModel? GetModel(long rxAuto)
    {
        var models = GetModels(CommonFromQuery, $"AND rx_auto = {rxAuto}");
        return models.Count > 0 ? models[0] : null;
    }

    public static HerbsRxModel? GetModel(string ymd, long jrAuto, long jyAuto)
    {
        var models = GetModels(CommonFromQuery, $"""
      AND rx_ymd = '{Esc(ymd)}'
      AND rx_jrauto = {jrAuto}
      AND rx_jyauto = {jyAuto}
""");
        return models.Count > 0 ? models[0] : null;
    }

    /// <summary>
    /// Filters on the date, saup, weibgu, chart and yuhyung, and returns the first model read, or
    /// null.
    /// </summary>
    public static HerbsRxModel? GetModel(string ymd, long jrAuto, string Saup, string Weibgu, string Chart, string Yuhyung)
    {
        var models = GetModels(CommonFromQuery, $"""
      AND rx_ymd = '{Esc(ymd)}'      
      AND rx_saup = '{Esc(Saup)}'
      AND rx_weibgu = '{Esc(Weibgu)}'
      AND rx_chart = '{Esc(Chart)}'
      AND rx_yuhyung = '{Esc(Yuhyung)}'
""");
        return models.Count > 0 ? models[0] : null;
    }
    
    /// <summary>
    /// The header lookup runs first, and its lines are attached only when a header is found.
    /// </summary>
    public static HerbsRxModel? GetModelWithRxl(string ymd, long jrAuto, string Saup, string Weibgu, string Chart, string Yuhyung)
    {
        HerbsRxModel? rx = GetModel(ymd, jrAuto, Saup, Weibgu, Chart, Yuhyung);
        if (rx == null)
        {
            return null;
        }
        rx.Rxls = HerbsRxlRepository.GetModels(rx.Auto);
        return rx;
    }

    /// <summary>
    /// A zero id on either side returns null without querying.
    /// </summary>
    public static HerbsRxModel? GetModelWithRxl(string ymd, long jrAuto, long jyAuto)
    {
        if (jrAuto == 0 || jyAuto == 0)
        {
            return null;
        }
        var rx = GetModel(ymd, jrAuto, jyAuto);
        if (rx == null)
        {
            return null;
        }

        rx.Rxls = HerbsRxlRepository.GetModels(rx.Auto);
        return rx;
    }

    /// <summary>
    /// A zero id returns null without a query. Otherwise the header is loaded and its lines are
    /// attached.
    /// </summary>
    public static HerbsRxModel? GetModelWithRxl(long rxAuto)
    {
        if (rxAuto == 0)
        {
            return null;
        }
        HerbsRxModel? rx = GetModel(rxAuto);
        if (rx == null)
        {
            return null;
        }
        rx.Rxls = HerbsRxlRepository.GetModels(rx.Auto);
        return rx;
    }

    /// <summary>
    /// Counts the rows for one rx_pr_meonheo value in three periods: the year of ymd, its year and
    /// month, and the exact day. The WHERE clause limits rows to the year, so the month and day
    /// counts are subsets of the year count. When no row comes back, the result is (0, 0, 0).
    /// </summary>
    public static (int years, int months, int days) GetRxCount(string ymd, string meonheo)
    {
        string Year = Esc(Strings.Left(ymd, 4));
        string Month = Esc(Strings.Left(ymd, 6));

        string sql = $"""
SELECT SUM(CASE WHEN rx_ymd LIKE '{Year}%' 
                THEN 1 ELSE 0 END) years,
       SUM(CASE WHEN rx_ymd LIKE '{Month}%' 
                THEN 1 ELSE 0 END) months, 
       SUM(CASE WHEN rx_ymd = '{Esc(ymd)}' 
                THEN 1 ELSE 0 END) days 
FROM herbsrx
WHERE rx_ymd LIKE '{Year}%'
AND rx_pr_meonheo = '{Esc(meonheo)}'
""";

        using var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        if (reader.Read())
        {
            int years = Conversions.ToInteger(reader.Get("years"));
            int months = Conversions.ToInteger(reader.Get("months"));
            int days = Conversions.ToInteger(reader.Get("days"));

            return (years, months, days);
        }
        return (0, 0, 0);
    }

    /// <summary>
    /// Sums rx_chongto for each hp_disease over the chart's rows with rx_gu 'A' in the year of ymd.
    /// Only the first group read is returned, with no ORDER BY; when there are none, the result is
    /// an empty string and 0.
    /// </summary>
    public static (string disease, int chongto) GetDiseaseChongto(string chart, string ymd)
    {
        string sql = $"""
SELECT hp_disease, SUM(rx_chongto) chongto FROM herbsrx 
INNER JOIN herbspress
ON rx_code = hp_code AND hp_symd <= rx_ymd AND hp_eymd >= rx_ymd
WHERE rx_chart = '{Esc(chart)}'
AND  rx_ymd LIKE '{Esc(Strings.Left(ymd, 4))}%'
AND rx_gu = 'A'
GROUP BY hp_disease
""";
        using var reader = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        if (reader.Read())
        {
            return (Conversions.ToString(reader.Get("hp_disease")), Conversions.ToInteger(reader.Get("chongto")));
        }
        return (string.Empty, 0);
    }

    /// <summary>
    /// Walks month by month from the yyyyMM of Symd up to the yyyyMM of Eymd. For each month it
    /// joins herbsrx to that month's jr table, and the date bounds come from Symd2 and Eymd2 as set
    /// by monthTermSeek. For example, a range from month 11 of year Y to month 1 of Y+1 covers 11
    /// and 12, then wraps to 1 of Y+1 and stops after it. When the start month is later than the
    /// end month, an empty string is returned.
    /// </summary>
    private static string jrUnionSqlSeek(string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Symd, string Eymd, bool isDelete)
    {
        string sDate = Strings.Left(Symd, 6);
        int dYear = (int)Math.Round(Conversion.Val(Strings.Left(sDate, 4)));
        int dMonth = (int)Math.Round(Conversion.Val(Strings.Mid(sDate, 5, 2)));
        string Symd2 = "";
        string Eymd2 = "";
        string sbTmp = "";
        string UpTbl;

        // The comparison is on equal-length six-digit strings, so text order matches month order.
        while ((Strings.Trim(sDate).CompareTo(Strings.Left(Eymd, 6)) <= 0))
        {
            clsCalcModule.monthTermSeek(sDate, Symd, Eymd, ref Symd2, ref Eymd2);

            UpTbl = (modCommon.WKSREC[(int)Math.Round(Conversion.Val(Saup))].kSetup11 == "Y" ? modCommon.WSREC.MisDir : modCommon.WSREC.JinryoDir) + Saup + ".jr" + Strings.Trim(sDate);

            string sql = $"""
 SELECT *, {modCommon.Decryptsql("jr_jumin", "jr_jumin")} FROM herbsrx 
        INNER JOIN {UpTbl} ON ( rx_jrauto = jr_auto AND rx_ymd = jr_ymd AND rx_chart = jr_chart )
        WHERE rx_saup = '{Esc(Saup)}' 
        AND jr_weibgu = '{Esc(Weibgu)}'
        AND jr_chart = '{Esc(Chart)}'
        AND jr_yuhyung = '{Esc(Yuhyung)}'
        AND jr_jinchal = '{Esc(Jinchal)}'
        AND rx_ymd >= '{Esc(Symd2)}'
        AND rx_ymd <= '{Esc(Eymd2)}' 
""";

            // Without isDelete, only rows with rx_send '1' whose jr_dc is not '1' are kept.
            if (!isDelete)
            {
                sql += $"""
 AND rx_send = '1'
        AND jr_dc <> '1' 
""";
            }

            // The first part gets no UNION ALL, so the parts join into one valid statement.
            sbTmp += "\n" + (Strings.Trim(sbTmp) == "" ? "" : " UNION ALL ") + $"\n ( {sql} ) ";

            dMonth += 1;
            if (dMonth > 12)
            {
                dMonth = 1;
                dYear += 1;
            }
            sDate = Strings.Format(dYear, "0000") + Strings.Format(dMonth, "00");
        }

        return sbTmp;
    }

    /// <summary>
    /// An empty or blank Eymd checks only the single day Ymd. The method returns true when any
    /// month in the range has a matching row.
    /// </summary>
    public static bool herbsIsSubmit(string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Ymd, string Eymd="")
    {
        string sql = jrUnionSqlSeek(Saup, Weibgu, Chart, Yuhyung, Jinchal, Ymd, Strings.Trim(Eymd) != "" ? Eymd : Ymd, false);

        DataTable Dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

        if (Dt.Rows.Count < 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static bool herbsIsSubmit(double jrAuto, double jyAuto, string Saup, string Ymd)
    {
        return herbsIsSubmit(jrAuto, jyAuto, Saup, Ymd, false);
    }

    /// <summary>
    /// When no row matches, the result is onCheck. Otherwise it is true only when the first row's
    /// trimmed rx_send equals "1".
    /// </summary>
    public static bool herbsIsSubmit(double jrAuto, double jyAuto, string Saup, string Ymd, bool onCheck)
    {

        string sql = " SELECT rx_send FROM herbsrx\r\n" +
              " WHERE rx_jrauto = " + Conversions.ToString(jrAuto) +
              " AND rx_jyauto = " + Conversions.ToString(jyAuto) +
              " AND rx_saup = '" + Esc(Saup) + "'" +
              " AND rx_ymd = '" + Esc(Ymd) + "' ";

        DataTable Dt = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);
        if (Dt.Rows.Count < 1)
        {
            return onCheck ? true : false;
        }
        else if (Strings.Trim(Conversions.ToString(Dt.Rows[0]["rx_send"].ToString().Trim() + "")) == "1")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
