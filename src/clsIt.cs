/*
 * Reads inpatient stay records for a chart number from the MySQL tables it, ich and bsh and
 * returns dates, codes or Itch values built from the rows. Every query goes through My_SELECT on
 * the shared myCon connection and WSREC.DBDir, both from modCommon. Dates are yyyyMMdd strings
 * compared as text, so ordering and range checks depend on that fixed-width format. Text arguments
 * pass through SqlStr before they are spliced into SQL, but field lists and extra clauses are
 * inserted as given. The bsCode helpers turn a 9-character code into display text, and one of them
 * keeps a lazily filled ward-name cache in a static field.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class clsIt
    {
        /// <summary>
        /// Ward code to ward name cache, filled on the first GetBsCodeStr_DongSil call that gets a
        /// 9-character code and never refreshed, so bsbase changes made after that call are not
        /// seen for the rest of the process.
        /// </summary>
        private static Dictionary<string, string> wy;

        /// <summary>
        /// Flat view of one stay row; the constructor tolerates result sets holding any subset of
        /// the expected columns, which lets queries with different SELECT lists share this type.
        /// </summary>
        public struct Itch
        {
            /// <summary>
            /// Stays 0 when the row has no it_auto column, because the lookup yields null and
            /// Conversions.ToLong maps that to 0.
            /// </summary>
            public long itAuto;
            public string saup;
            public string chart;
            public string suname;
            public string yuhyung;
            public string jinchal;
            public string ibYmd;
            public string ibTime;
            public string teYmd;
            public string teTime;
            public string startYmd;
            public string endYmd;
            public string bsCode;
            public string sex;
            public string birthDay;
            public string etc10; //증상유무
            public string fymd; //공휴입원일
            public string kwamok;
            public string jongbl; //종별기호
            public string gongsang; //공상

            public Itch(DataRow dRc)
            {
                // Returns null for a column the row lacks instead of throwing, so each string
                // field below falls back to an empty string after ConcatenateObject and Trim.
                Func<string, object> cols = columnName => dRc.Table.Columns.Contains(columnName) ? dRc[columnName] : null;

                itAuto = Conversions.ToLong(cols("it_auto"));
                chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_chart"), "")));
                suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_suname"), "")));
                sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_sex"), "")));
                birthDay = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_birthday"), "")));
                ibYmd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_ibymd"), "")));
                ibTime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_ibtime"), "")));
                teYmd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_teymd"), "")));
                teTime = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_tetime"), "")));
                saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_saup"), "")));
                yuhyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_yuhyung"), "")));
                startYmd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_startymd"), "")));
                endYmd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_endymd"), "")));
                kwamok = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_kwamok"), "")));

                jongbl = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_etc2"), "")));
                gongsang = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("ch_etc12"), "")));
                etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_etc10"), "")));
                fymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(cols("it_fymd"), "")));

                // The bscodejinchal column is the 11-character value made in GetIbwonList: bscode
                // left-padded to 9 and jinchal left-padded to 2; e.g. "005000101" and "3" give
                // "005000101 3", split below into "005000101" and "3".
                object bscodeJinchalObj = Operators.ConcatenateObject(cols("bscodejinchal"), "");
                // Characters 1-9 hold the code and 10-11 the jinchal part; Trim removes LPAD's
                // leading spaces, and an absent column leaves both fields empty.
                bsCode = Strings.Trim(Strings.Left(Conversions.ToString(bscodeJinchalObj), 9));
                jinchal = Strings.Trim(Strings.Mid(Conversions.ToString(bscodeJinchalObj), 10, 2));
            }
        }

        /// <summary>
        /// Maps null to an empty string before escaping, so a null argument ends up as '' inside
        /// the quoted SQL literal.
        /// </summary>
        private static string SqlStr(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        /// <summary>
        /// Null when no stay matches the chart and admission date; empty string when a row exists
        /// but it_teymd is blank, so callers can tell the two apart.
        /// </summary>
        public static string TeymdSeek(string Chart, string Ibymd) //퇴원일자 조회
        {
            string SQL;
            string rtnVar = null;

            SQL = " SELECT it_teymd FROM it ";
            SQL = SQL + " WHERE it_chart = '" + SqlStr(Chart) + "' ";
            SQL = SQL + " AND it_ibymd = '" + SqlStr(Ibymd) + "' ";
            DataTable wRs = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (wRs.Rows.Count > 0)
            {
                rtnVar = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_teymd"], "")));
            }

            wRs.Dispose();
            wRs = null;
            return rtnVar;
        }

        /// <summary>
        /// Convenience overload that discards the fymd and etc10 outputs; note that ibymd is also
        /// an input to the full overload.
        /// </summary>
        public static bool IbwonExists(string Chart, string Ymd, [Optional][DefaultParameterValue("")] ref string ibymd, [Optional][DefaultParameterValue("")] ref string teymd)
        {
            string fymd = "";
            string fetc10 = "";

            return IbwonExists(Chart, Ymd, ref ibymd, ref teymd, ref fymd, ref fetc10);
        }

        /// <summary>
        /// Same as the full overload but discards etc10.
        /// </summary>
        public static bool IbwonExists(string Chart, string Ymd, ref string ibymd, ref string teymd, ref string fymd)
        {
            string fetc10 = "";

            return IbwonExists(Chart, Ymd, ref ibymd, ref teymd, ref fymd, ref fetc10);
        }

        //입원여부 체크
        public static bool IbwonExists(string Chart, string Ymd, ref string ibymd, ref string teymd, ref string fymd, ref string etc10)
        {
            // The join to ich lets the period check below use ch_startymd and ch_endymd of the
            // stay's ich rows.
            string SQL = " SELECT it_fymd, it_ibymd, it_teymd, it_etc10 FROM it ";
            SQL += " INNER JOIN ich ";
            SQL += " ON it_auto = ch_itauto ";
            SQL = SQL + " WHERE it_chart = '" + SqlStr(Chart) + "' ";
            // A non-empty ibymd from the caller selects that exact stay and ignores Ymd; otherwise
            // the stay must start on or before Ymd and have an ich period covering Ymd, where an
            // empty ch_endymd counts as still open.
            if (Operators.CompareString(ibymd, "", false) != 0)
            {
                SQL = SQL + " AND it_ibymd = '" + SqlStr(ibymd) + "' ";
            }
            else
            {
                SQL = SQL + " AND it_ibymd <= '" + SqlStr(Ymd) + "' ";
                SQL = SQL + " AND ch_startymd <= '" + SqlStr(Ymd) + "' ";
                SQL = SQL + " AND (ch_endymd = '' OR ch_endymd >= '" + SqlStr(Ymd) + "') ";
            }
            // With several matches the most recent admission comes first and only that row is
            // read.
            SQL += " ORDER BY it_ibymd DESC ";
            DataTable wRs = My_SELECT(myCon, SQL, WSREC.DBDir);

            if (wRs.Rows.Count > 0)
            {
                ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_ibymd"], "")));
                teymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_teymd"], "")));
                fymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_fymd"], "")));
                etc10 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_etc10"], "")));
            }
            else
            {
                // All outputs are reset on no match, so a caller's ibymd input is overwritten with
                // an empty string.
                ibymd = "";
                teymd = "";
                fymd = "";
                etc10 = "";
            }


            wRs.Dispose();
            wRs = null;

            // Existence is judged by the returned it_ibymd, so a matching row whose it_ibymd is
            // blank also yields false.
            return Operators.CompareString(ibymd, "", false) != 0;
        }

        //입원여부 체크
        public static bool GetLastIbwonTewonDate(string Chart, string Ymd, ref string Ibymd, ref string Teymd)
        {
            // Unlike IbwonExists there is no end-date condition, so a stay discharged before Ymd
            // can still be returned if it is the latest admission on or before Ymd.
            string SQL = string.Format("  SELECT it_ibymd, it_teymd FROM it\r\n" +
                                       "              INNER JOIN ich \r\n" +
                                       "              ON it_auto = ch_itauto\r\n" +
                                       "              WHERE it_chart = '{0}'\r\n" +
                                       "              AND it_ibymd <= '{1}' \r\n" +
                                       "              AND ch_startymd <= '{2}'\r\n" +
                                       "              ORDER BY it_ibymd DESC LIMIT 1 ", SqlStr(Chart), SqlStr(Ymd), SqlStr(Ymd));
            DataTable wRs = My_SELECT(myCon, SQL, WSREC.DBDir);

            if (wRs.Rows.Count > 0)
            {
                Ibymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_ibymd"], "")));
                Teymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0]["it_teymd"], "")));
            }
            else
            {
                Ibymd = "";
                Teymd = "";
            }
            // True only when a non-empty admission date was found; Ibymd and Teymd are cleared
            // otherwise.
            return Operators.CompareString(Ibymd, "", false) != 0;
        }
        /// <summary>
        /// 해당 일자가 속한 bscode 데이터가 있다면 fieldName으로 지정된 1가지 정보를 가져온다.
        /// 예) bsh_bscode, bsh_jungchal 등등
        /// </summary>
        public static string getBshData(string Chart, string Ymd, string FieldName, string ibYmd = "")
        {
            string SQL;
            string rtnVar = null;


            // FieldName is used both as the selected column and as the key read from the result
            // row, so it must be a single bsh column name.
            SQL = $@" SELECT {FieldName} FROM bsh 
                  WHERE bsh_chart = '{SqlStr(Chart)}'                   
                  AND bsh_ymd <= '{SqlStr(Ymd)}'";
            // Without ibYmd any bsh row whose stay began on or before Ymd qualifies; with it only
            // rows of that stay do.
            if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(ibYmd, "", false) == 0)
            {
                SQL += $" AND bsh_ibymd <= '{SqlStr(Ymd)}' ";
            }
            else
            {
                SQL += $" AND bsh_ibymd = '{SqlStr(ibYmd)}' ";
            }
            // The latest bsh_ymd not after Ymd wins, giving the value in force on that day.
            SQL += @"  ORDER BY bsh_ymd DESC LIMIT 1";

            DataTable wRs = My_SELECT(myCon, SQL, WSREC.DBDir);

            if (wRs.Rows.Count > 0)
            {
                // Returns null when no row qualifies, and an empty string when the row exists but
                // the field is blank.
                rtnVar = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wRs.Rows[0][FieldName], "")));
            }


            wRs.Dispose();

            return rtnVar;
        }
        //bs코드
        public static object GetBsCode(string Chart, string Ymd, string ibymd = "")
        {
            // Returns the string from getBshData typed as object, so callers receive null when no
            // bed record applies.
            return getBshData(Chart, Ymd, "bsh_bscode", ibymd);
        }

        //저장된 bsCode를 format에 맞춰 문자로 변환
        //예) bs_code 005000101 을 => 005/0001/01 로 바꾼다
        public static string GetBsCodeStr(string bsCode)
        {
            string rtnVar;
            // Any input that is null or not exactly 9 characters returns null rather than a
            // partial format.
            if (bsCode?.Length == 9)
            {
                rtnVar = Strings.Left(bsCode, 3) + "/" + Strings.Mid(bsCode, 4, 4) + "/" + Strings.Mid(bsCode, 8, 2);
            }
            else
            {
                rtnVar = null;
            }
            return rtnVar;
        }
        //저장된 bsCode를 세팅에 지정된 포맷으로 출력
        public static string GetBsCodeStr_Setting(string bsCode)
        {
            string rtnVar;
            // Null for any code that is not 9 characters long; the display style comes from
            // BaseListR.bsCodeDisp, and values 3 and unlisted ones use the slash format.
            if (bsCode?.Length != 9)
            {
                rtnVar = null;
            }
            else
            {
                string strVal = null;

                switch (BaseListR.bsCodeDisp)
                {
                    case 1: //N호
                        // Val drops the zero padding of the 4-digit middle part, e.g. "0012" gives
                        // "12" and the result "12호"; an all-zero part returns an empty string.
                        strVal = Conversion.Val(Strings.Mid(bsCode, 4, 4)).ToString();
                        rtnVar = Conversions.ToDouble(strVal) == 0 ? "" : strVal + "호";
                        break;
                    case 2: //N동-호
                        rtnVar = GetBsCodeStr_DongSil(bsCode);
                        break;
                    case 4: //N동-호 N번
                        // The last two digits go through Val as well, so "005000101" gives the
                        // ward-and-room text followed by " 1번".
                        rtnVar = $"{GetBsCodeStr_DongSil(bsCode)} {Conversion.Val(Strings.Mid(bsCode, 8, 2))}번";
                        break;
                    default:
                        rtnVar = GetBsCodeStr(bsCode);
                        break;
                }
            }

            return rtnVar;
        }
        //세팅이 동호수가 아닌 호수일때  0001 -> 1호 를 반환
        public static string GetBsCodeToSil(string bsCode)
        {
            string rtnVar;
            // Takes characters 4-7; "0012" parses to 12 and gives "12호", while "0000" gives "0호"
            // (unlike case 1 above), and non-numeric text gives an empty string.
            if (int.TryParse(Strings.Mid(bsCode, 4, 4), out int num))
            {
                rtnVar = $"{num}호";
            }
            else { 
                rtnVar = ""; 
            }
            return rtnVar;
        }
        //저장된 bsCode를 세팅에 지정된 포맷으로 출력
        public static string GetBsCodeStr_DongSil(string bsCode)
        {
            string rtnVar;
            // Codes that are not 9 characters skip the cache load entirely and return an empty
            // string.
            if (Strings.Len(bsCode) != 9)
            {
                rtnVar = "";
            }
            else
            {
                if (wy == null)
                {
                    wy = new Dictionary<string, string>();
                    // GROUP BY keeps one row per bsb_ward, and the cache is filled from this
                    // single query.
                    string SQL = @"
SELECT bsb_ward, bsb_wardname 
FROM bsbase 
WHERE bsb_index = '2' 
GROUP BY bsb_ward ";
                    DataTable wRs = My_SELECT(myCon, SQL, WSREC.DBDir);
                    if (wRs.Rows.Count > 0)
                    {
                        foreach (DataRow wR in wRs.Rows)
                        {
                            var k = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wR["bsb_ward"], "")));
                            var v = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wR["bsb_wardname"], "")));
                            wy.Add(k, v);
                        }
                    }
                }

                // The first three characters are the ward key; e.g. "005000101" looks up "005"
                // and, if cached, returns that ward name, a space and "1호".
                var ward = Strings.Left(bsCode, 3);
                // A ward missing from bsbase returns an empty string instead of just the room
                // part.
                if (!wy.Keys.Contains(ward)) { 
                    rtnVar = ""; 
                }
                else
                {
                    rtnVar = wy[ward] + " " + GetBsCodeToSil(bsCode);
                }
            }


            return rtnVar;
        }

        //입력된 병원의 희망병동 리스트 구하기
        public static List<string> getWards(string station)
        {
            List<string> rtnVar = new List<string>();
            // Returns distinct ward codes for the station in ascending order; the list is empty,
            // not null, when nothing matches.
            var sql = $@"SELECT bsb_ward FROM bsbase 
                 WHERE bsb_index = '2' 
                   AND bsb_station = '{SqlStr(station)}'
                 GROUP BY bsb_ward 
                 ORDER BY bsb_ward ";
            DataTable wRs = My_SELECT(myCon, sql, WSREC.DBDir);
            if (wRs.Rows.Count > 0)
            {
                foreach (DataRow wR in wRs.Rows)
                    rtnVar.Add(Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(wR["bsb_ward"], ""))));
            }
            wRs.Dispose();

            return rtnVar;
        }


        //입원기간 구하기
        //Weibgu 1이면 입원기간 구해줌
        public static Itch GetSEymd(string Chart, string Ymd, string Weibgu)
        {
            // An empty Ymd means today, formatted as yyyyMMdd.
            Ymd = Conversions.ToString(Operators.ConditionalCompareObjectEqual(Ymd, "", false) ? DateTime.Now.ToString("yyyyMMdd") : Ymd);

            Itch SEymd = default;

            // Weibgu "1" derives the range from the stay covering Ymd; any other value, including
            // null, gives the calendar month of Ymd.
            if (Operators.CompareString(Weibgu, "1", false) == 0)
            {
                // ItRead selects only it_ibymd, ch_startymd and ch_endymd, so only those fields of
                // the returned Itch can be non-empty here.
                var itch = ItRead(Chart, Ymd);
                //입원보서 작성일부터
                if (Operators.CompareString(Strings.UCase(Strings.Left(Strings.Trim(WSREC.Setup42), 1)), "Y", false) == 0)
                {
                    // Setup42 starting with Y or y takes the start from ch_startymd, otherwise
                    // from the admission date; either falls back to Ymd when empty, and so does
                    // the end date below.
                    SEymd.startYmd = Conversions.ToString(Operators.ConditionalCompareObjectEqual(itch.startYmd, "", false) ? Ymd : itch.startYmd);
                }
                else
                {
                    SEymd.startYmd = Conversions.ToString(Operators.ConditionalCompareObjectEqual(itch.ibYmd, "", false) ? Ymd : itch.ibYmd);
                }

                SEymd.endYmd = Conversions.ToString(Operators.ConditionalCompareObjectEqual(itch.endYmd, "", false) ? Ymd : itch.endYmd);

            }
            else
            {
                // When getDate returns the DateTime.MinValue fallback passed to it, Ymd becomes
                // "00010101", and the range becomes the first month of year 1.
                DateTime tempDate = getDate(Ymd, DateTime.MinValue);
                if (DateTime.Compare(tempDate, DateTime.MinValue) == 0)
                    Ymd = tempDate.ToString("yyyyMMdd");

                // First day of the month, e.g. a yyyyMMdd value in a 30-day month gives yyyyMM01
                // to yyyyMM30; the end-day count comes from tempDate, not from the text.
                SEymd.startYmd = Strings.Left(Ymd, 6) + "01";
                SEymd.endYmd = Strings.Left(Ymd, 6) + Conversions.ToString(DateTime.DaysInMonth(tempDate.Year, tempDate.Month));
            }

            return SEymd;
        }

        public static ItModel GetReRecentItModel(string chart, string beforeDay)
        {
            // Earliest admission from beforeDay up to, but not including, today; ascending order
            // with LIMIT 1 picks the oldest.
            return ItData.GetModel("*",
            $@"AND it_chart = '{SqlStr(chart)}'
AND it_ibymd < DATE_FORMAT(now(), '%Y%m%d')
      AND it_ibymd >= '{SqlStr(beforeDay)}'
ORDER BY it_ibymd limit 1");
        }

        public static ItModel GetRecentItModel(string chart, string beforeDay)
        {
            // Latest stay that began before beforeDay and whose ib-to-te span contains it; a stay
            // with an empty it_teymd never matches, since no non-empty date compares less than or
            // equal to ''.
            return ItData.GetModel("*",
            $@"AND it_chart = '{SqlStr(chart)}'
AND it_ibymd <= DATE_FORMAT(now(), '%Y%m%d')
      AND it_ibymd < '{SqlStr(beforeDay)}'
      AND '{SqlStr(beforeDay)}' BETWEEN it_ibymd AND it_teymd
ORDER BY it_ibymd DESC limit 1");
        }

        public static ItModel GetDateItModel(string Chart, string Ymd)
        {
            // Stays that began by Ymd and are either open (empty it_teymd) or ended on or after
            // Ymd, newest admission first.
            return ItData.GetModel("*",
            $@"AND it_chart = '{SqlStr(Chart)}'
                    AND it_ibymd <= '{SqlStr(Ymd)}'
                    AND (it_teymd = '' OR ( it_teymd <> '' AND it_teymd >= '{SqlStr(Ymd)}' ))
                    ORDER BY it_ibymd DESC");
        }
        public static Itch ItRead(string Chart, string Ymd)
        {
            string SQL;
            DataTable wRs;
            Itch rtnVar = default;

            // Joins on chart and admission date rather than it_auto, and accepts either a ch_gubun
            // '0' row with ch_jabo up to '1' started by Ymd, whatever its end date, or any ich row
            // whose period covers Ymd.
            SQL = $@" 
SELECT it_ibymd, ch_startymd, ch_endymd 
FROM it 
INNER JOIN ich 
ON it_chart = ch_chart 
AND it_ibymd = ch_ibymd 
WHERE ch_chart = '{SqlStr(Chart)}' 
AND ch_ibymd <= '{SqlStr(Ymd)}' 
AND ( (ch_gubun = '0' 
       AND ch_jabo <= '1'
       AND ch_startymd <= '{SqlStr(Ymd)}' 
    ) OR (
       ch_startymd <= '{SqlStr(Ymd)}' 
       AND ch_endymd >= '{SqlStr(Ymd)}' 
    )
)
ORDER BY ch_startymd DESC ";
            // Only the row with the latest ch_startymd is used; with no row the result is default
            // Itch, with null strings and itAuto 0.
            wRs = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (wRs.Rows.Count > 0)
            {
                DataRow r = wRs.Rows[0];
                rtnVar = new Itch(r);
            }
            wRs.Dispose();

            return rtnVar;
        }
        public static Itch GetIbwonData(string chart, string ymd, string fromQuery = "*")
        {
            // Delegates with no extra condition.
            return GetIbwonData(chart, ymd, fromQuery, null);
        }
        public static Itch GetIbwonData(string chart, string ymd, string fromQuery, string whereQuery)
        {
            Itch rtn = new Itch();
            // Picks the ich period covering ymd with ch_jabo below '1' as text; whereQuery is
            // placed on its own line after the last condition, so it must begin with its own AND
            // or OR.
            var sql = $@"
SELECT {fromQuery} FROM it
INNER JOIN ich
ON it_auto = ch_itauto
WHERE it_chart = '{SqlStr(chart)}'
AND it_ibymd <= '{SqlStr(ymd)}'
AND ch_startymd <= '{SqlStr(ymd)}'
AND (ch_endymd = '' OR ch_endymd >= '{SqlStr(ymd)}')
AND ch_jabo < '1' {(string.IsNullOrEmpty(whereQuery) ? "" : $"{"\r\n"}{whereQuery}")}
ORDER BY ch_startymd DESC LIMIT 1 ";

            DataTable wRs = My_SELECT(myCon, sql, WSREC.DBDir);
            // Without a match the caller receives new Itch(), whose string fields are null rather
            // than empty.
            if (wRs.Rows.Count > 0)
            {
                var dr = wRs.Rows[0];

                rtn = new Itch(dr);
            }
            wRs.Dispose();
            return rtn;
        }

        /// <summary>
        /// it, ich, bsh 통합쿼리
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="chart"></param>
        /// <param name="fromQuery"></param>
        /// <returns></returns>
        public static List<Itch> GetIbwonList(string ymd, string chart = null, string fromQuery = "*")
        {
            List<Itch> rtn = new List<Itch>();
            // The correlated subquery takes, for each stay, the bsh row with the latest bsh_sdate
            // not after ymd and packs its code and jinchal into bscodejinchal for the Itch
            // constructor; with no such row both fields end up empty.
            var sql = $@"
SELECT {fromQuery},
  (SELECT CONCAT(LPAD(bsh_bscode, 9, ' '), LPAD(bsh_jinchal, 2, ' ')) 
   FROM bsh 
   WHERE it_chart = bsh_chart 
   AND it_ibymd = bsh_ibymd 
   AND bsh_sdate <= '{SqlStr(ymd)}'
   ORDER BY bsh_sdate DESC LIMIT 1) bscodejinchal
FROM it
INNER JOIN ich
ON it_auto = ch_itauto
WHERE 1=1 
AND it_ibymd <= '{SqlStr(ymd)}'
AND ch_startymd <= '{SqlStr(ymd)}'
AND (ch_endymd = '' OR ch_endymd >= '{SqlStr(ymd)}')
AND ch_jabo < '1' ";

            // Null chart lists every stay covering ymd; there is no ORDER BY, so row order is
            // whatever the database returns.
            if(chart != null)
            {
                sql += $"\r\nAND it_chart = '{SqlStr(chart)}'";
            }

            DataTable wRs = My_SELECT(myCon, sql, WSREC.DBDir);
            if (wRs.Rows.Count > 0)
            {
                foreach (object _dr in wRs.Rows)
                {
                    // DataRowCollection enumerates as object, hence the cast.
                    var dr = (DataRow)_dr;



                    Itch itch = new Itch(dr);

                    rtn.Add(itch);
                }
            }

            wRs.Dispose();
            return rtn;
        }

        public static Dictionary<string, string> GetDictOf정액()
        {
            // A new dictionary is built on each call, so callers may change theirs without
            // affecting others; keys are the stored one-character codes.
            return new Dictionary<string, string>
            {
                { "0", "제외기간" },
                { "1", "정액기간" },
                { "2", "욕창군기간" },
                { "3", "특정기간" },
                { "9", "완화의료" },
            };
        }

        public static Dictionary<string, string> GetDictOf특정구분()
        {
            // Also rebuilt on each call; codes run 0 to 6, with 0 as the no-category entry.
            return new Dictionary<string, string>
            {
                { "0", "해당사항없음" },
                { "1", "폐렴" },
                { "2", "패혈증" },
                { "3", "ICU" },
                { "4", "격리실" },
                { "5", "외과적수술" },
                { "6", "체내출혈" },
            };
        }
    }
}
