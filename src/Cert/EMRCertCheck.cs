/*
 * Decides whether a record may be printed by looking for unsigned certification rows in the yearly
 * emrcert tables, and bundles lookup keys in RequestKey. A caller builds EMRCertCheck with a
 * RequestKind, fills the public filter fields that kind needs, then calls CertCheck, which
 * dispatches to one per-kind query method. Range checks walk EcTables over every year from sYmd to
 * eYmd, while single-day checks go straight to the table named by the year in ymd. Each query is
 * built by interpolation, with every string value passed through SqlText first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using lanviNix;

namespace lanviNix.Cert
{
    public class EMRCertCheck
    {
        /// <summary>
        /// Set once in the constructor; it selects the check CertCheck runs and, for
        /// CertCheck_지시기록, which ec_code is queried.
        /// </summary>
        private RequestKind reqKind;

        /// <summary>
        /// Public filter values read straight into SQL conditions; set the ones the chosen kind
        /// uses before calling CertCheck. Range kinds read sYmd and eYmd, and single-day kinds read
        /// ymd.
        /// </summary>
        public string saup;
        public string chart;
        public string weibgu;
        public string ymd;
        public string sYmd;
        public string eYmd;
        public string code;
        public string jinchal;

        public bool hanbang;

        /// <summary>
        /// Only CertCheck_지시기록 reads this; its items become the ec_saup IN list, so it must be
        /// non-null on that path.
        /// </summary>
        public List<string> saupList;
        /// <summary>
        /// CertCheck_EMR서식 compares this unquoted, as a number, against ec_eauto.
        /// </summary>
        public long eAuto;

        public EMRCertCheck(RequestKind reqKind)
        {
            this.reqKind = reqKind;
        }

        /// <summary>
        /// Escapes a value with MySqlHelper.EscapeString for use inside quotes; null stays null,
        /// and interpolation turns it into empty text, so the condition compares with ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Lazily yields one emrcert table name per calendar year from sYmd to eYmd, skipping years
        /// whose table does not exist. Dates that fail to parse fall back to DateTime.MinValue, and
        /// because the loop is do/while the start year is always checked even when eYmd lies in an
        /// earlier year. Example: a range from year Y to Y+2 probes emrcertY, Y+1 and Y+2; if only
        /// Y and Y+2 exist, two names are yielded. Callers return on the first failing table, so
        /// later years are then never probed.
        /// </summary>
        private IEnumerable<string> EcTables()
        {
            DateTime bd = modCommon.getDate(sYmd, DateTime.MinValue);
            DateTime ed = modCommon.getDate(eYmd, DateTime.MinValue);
            DateTime d = bd;
            do
            {
                string tbl = string.Format("emrcert{0}", d.Year);

                if (TableManagement.Instance.Exists(modCommon.WSREC.DBDir, tbl))
                {
                    yield return string.Format("emrcert{0}", d.Year);
                }

                // Years are compared as four-digit strings, which orders them the same way as
                // numbers.
                d = d.AddYears(1);
            } while (Operators.CompareString(d.ToString("yyyy"), ed.ToString("yyyy"), false) <= 0);
        }


        /// <summary>
        /// Returns true without querying when Setup30 is not "Y" or EMR인증.사용 is off. Otherwise it
        /// runs the per-kind check, and kinds with no case stay true. On false it shows a message
        /// itself, so callers only need the bool.
        /// </summary>
        public bool CertCheck()
        {
            if (Operators.CompareString(modCommon.WSREC.Setup30, "Y", false) != 0) return true;
            if (!modCommon.BaseListR.EMR인증.사용) return true;

            bool yeah = true;
            switch (this.reqKind)
            {
                case RequestKind.진료_진료기록: yeah = this.CertCheck_진료기록(); break;
                case RequestKind.진료_초진차트: yeah = this.CertCheck_초진차트(); break;
                // Both kinds share one method, which picks ec_code from reqKind.
                case RequestKind.진료_경과기록:
                case RequestKind.진료_의사지시기록: yeah = this.CertCheck_지시기록(); break;
                case RequestKind.병동_간호기록: yeah = this.CertCheck_간호기록(); break;
                case RequestKind.병동_투약주사기록: yeah = this.CertCheck_투약주사기록(); break;
                case RequestKind.EMR서식: yeah = this.CertCheck_EMR서식(); break;
            }

            if (!yeah)
            {
                modCommon.Msg("공인인증 처리가 되지 않아 출력할 수 없습니다.");
            }

            return yeah;
        }



        /// <summary>
        /// Fails as soon as any year table holds a row for the chart, saup and date range that is
        /// not marked ec_dc '1' and still has ec_status '0'. The weibgu condition is added only
        /// when Val(weibgu) is nonzero, so null, blank or "0" matches every weibgu. The jinchal
        /// condition is added only when jinchal is not blank, and CompareString treats null as
        /// blank.
        /// </summary>
        private bool CertCheck_진료기록()
        {
            foreach (string tbl in EcTables())
            {
                if (EMRCertData.GetList(tbl, "ec_status",
                    $@"
AND ec_index = '01' 
AND ec_code = '01' 
AND ec_saup = '{SqlText(saup)}'
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd >= '{SqlText(sYmd)}'
AND ec_ymd <= '{SqlText(eYmd)}'
AND ec_dc <> '1'
AND ec_status = '0'
{(Conversion.Val(weibgu) == 0 ? "" : $"AND ec_weibgu = '{SqlText(weibgu)}'")}
{(Operators.CompareString(jinchal, "", false) == 0 ? "" : $"AND ec_jinchal = '{SqlText(jinchal)}'")} ").Count > 0)
                {
                    return false;
                };
            }
            return true;
        }

        /// <summary>
        /// Same rule as CertCheck_진료기록, but with its own ec_index/ec_code pair and no saup or
        /// weibgu condition.
        /// </summary>
        private bool CertCheck_투약주사기록()
        {
            foreach (string tbl in EcTables())
            {
                if (EMRCertData.GetList(tbl, "ec_status",
                    $@"
AND ec_index = '02' 
AND ec_code = '03' 
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd >= '{SqlText(sYmd)}'
AND ec_ymd <= '{SqlText(eYmd)}'
AND ec_dc <> '1'
AND ec_status = '0'
{(Operators.CompareString(jinchal, "", false) == 0 ? "" : $"AND ec_jinchal = '{SqlText(jinchal)}'")} ").Count > 0)
                {
                    return false;
                };
            }
            return true;
        }

        /// <summary>
        /// Identical to CertCheck_투약주사기록 except for the ec_code value.
        /// </summary>
        private bool CertCheck_간호기록()
        {
            foreach (string tbl in EcTables())
            {
                if (EMRCertData.GetList(tbl, "ec_status",
                    $@"
AND ec_index = '02' 
AND ec_code = '01' 
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd >= '{SqlText(sYmd)}'
AND ec_ymd <= '{SqlText(eYmd)}'
AND ec_dc <> '1'
AND ec_status = '0'
{(Operators.CompareString(jinchal, "", false) == 0 ? "" : $"AND ec_jinchal = '{SqlText(jinchal)}'")} ").Count > 0)
                {
                    return false;
                };
            }
            return true;
        }

        /// <summary>
        /// Checks a single day: only the table named by the first four characters of ymd is
        /// queried, and only rows whose ec_ymd equals ymd. Rows are sorted newest ec_auto first,
        /// and only that newest row decides. Its status must compare at least "1" as a string, so
        /// "0", blank or null fail, while no rows at all passes.
        /// </summary>
        public bool CertCheck_초진차트()
        {
            List<EMRCertModel> datas = EMRCertData.GetList(
                $"emrcert{Strings.Left(ymd, 4)}", 
                "ec_status",
                $@"
AND ec_index = '01' 
AND ec_code = '06' 
AND ec_saup = '{SqlText(saup)}'  
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd = '{SqlText(ymd)}'
AND ec_dc <> '1'
{(Conversion.Val(weibgu) == 0 ? "" : $"AND ec_weibgu = '{SqlText(weibgu)}'")}
{(Operators.CompareString(jinchal, "", false) == 0 ? "" : $"AND ec_jinchal = '{SqlText(jinchal)}'")} 
ORDER BY ec_auto DESC ");

            if (datas.Count > 0 && Operators.CompareString(datas[0].status, "1", false) < 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Applies the newest-row rule of CertCheck_초진차트 to each year table over the sYmd to eYmd
        /// range, matching any saup in saupList. Each table is judged by its own newest row, so an
        /// older unsigned row is ignored when a newer row in the same table has status "1" or more.
        /// The first failing table ends the loop with false.
        /// </summary>
        public bool CertCheck_지시기록()
        {
            foreach (string tbl in EcTables())
            {
                List<EMRCertModel> datas = EMRCertData.GetList(tbl, "ec_status",
                    $@"
AND ec_index = '01' 
AND ec_code = '{ (this.reqKind == RequestKind.진료_경과기록 ? "02" : "03")}' 
AND ec_saup IN ('{ string.Join("','", saupList.Select(SqlText))}')  
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd >= '{SqlText(sYmd)}'
AND ec_ymd <= '{SqlText(eYmd)}'
AND ec_dc <> '1'
{(Conversion.Val(weibgu) == 0 ? "" : $"AND ec_weibgu = '{SqlText(weibgu)}'")}
{(Operators.CompareString(jinchal, "", false) == 0 ? "" : $"AND ec_jinchal = '{SqlText(jinchal)}'")} 
ORDER BY ec_auto DESC ");
                if (datas.Count > 0 && Operators.CompareString(datas[0].status, "1", false) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A single-day check like CertCheck_초진차트, keyed by the caller's code and eAuto instead of
        /// weibgu and jinchal; the newest matching row decides.
        /// </summary>
        public bool CertCheck_EMR서식()
        {
            List<EMRCertModel> datas = EMRCertData.GetList(
                $"emrcert{Strings.Left(ymd, 4)}", 
                "ec_status",
                $@"
AND ec_index = '05' 
AND ec_code = '{SqlText(code)}' 
AND ec_saup = '{SqlText(saup)}'  
AND ec_chart = '{SqlText(chart)}'
AND ec_ymd = '{SqlText(ymd)}'
AND ec_eauto = {eAuto}
AND ec_dc <> '1'
ORDER BY ec_auto DESC ");

            if (datas.Count > 0 && Operators.CompareString(datas[0].status, "1", false) < 0)
            {
                return false;
            }
            return true;
        }
    }


    /// <summary>
    /// Plain holder of lookup keys. Each constructor fills only its own subset and leaves the other
    /// fields null or zero, so readers must know which constructor built the instance.
    /// </summary>
    public class RequestKey
    {
        public List<string> autoList;
        public long auto;
        public string chart;
        public string ymd;
        public string time;

        public string saup;
        public string weibgu;
        public string yuhyung;
        public string jinchal;



        public string suname;
        public string sex;
        public string age;
        public string bsCode;
        public int gdAuto;
        public int jrAuto;
        public string ysCode;
        public string Myung;
        public string Result;
        public string MeonHeo;
        public string DocName;
        public string FilmDate;
        public string PdDate;
        public string PdTime;
        public string Gubun;

        public RequestKey(long auto)
        {
            this.auto = auto;
        }
        public RequestKey(List<string> autoList)
        {
            this.autoList = autoList;
        }

        public RequestKey(string chart, string ymd)
        {
            this.chart = chart;
            this.ymd = ymd;
        }

        public RequestKey(string chart, string ymd, string time)
        {
            this.chart = chart;
            this.ymd = ymd;
            this.time = time;
        }

        public RequestKey(string saup, string chart, string ymd, string weibgu, string yuhyung, string jinchal)
        {
            this.saup = saup;
            this.chart = chart;
            this.ymd = ymd;
            this.weibgu = weibgu;
            this.yuhyung = yuhyung;
            this.jinchal = jinchal;
        }

        public RequestKey(string chart, string weibgu, string yuhyung, string jinchal, string ymd, string time, string gubun)
        {
            this.chart = chart;
            this.weibgu = weibgu;
            this.yuhyung = yuhyung;
            this.jinchal = jinchal;
            this.ymd = ymd;
            this.time = time;
            this.Gubun = gubun;
        }

        /// <summary>
        /// Parameter names differ from the fields they fill: Chart and Ymd land in chart and ymd,
        /// and Pandokjinchal is stored in jinchal.
        /// </summary>
        public RequestKey(int gdAuto, int jrAuto, string Chart, string Ymd, string ysCode, string Myung,
            string Result, string Pandokjinchal, string MeonHeo, string DocName, string FilmDate,
            string PdDate, string PdTime)
        {
            this.gdAuto = gdAuto;
            this.jrAuto = jrAuto;
            this.chart = Chart;
            this.ymd = Ymd;
            this.ysCode = ysCode;
            this.Myung = Myung;
            this.Result = Result;
            this.jinchal = Pandokjinchal;
            this.MeonHeo = MeonHeo;
            this.DocName = DocName;
            this.FilmDate = FilmDate;
            this.PdDate = PdDate;
            this.PdTime = PdTime;
        }
    }
}
