using ConvenientLib.UnsafeExtension;
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace lanviNix
{
    /// <summary>
    /// Reads pstatus rows, which hold completion (0000), payment closing (0100) and claim closing
    /// (0200) periods per chart, and decides from them whether a user may edit or view a patient's
    /// records.
    /// </summary>
    public class PStatusData
    {
        public static PStatusModel GetModel(
            string fromQuery = "*",
            string whereQuery = null
            )
        {
            // Returns the first row in query order, or a default struct when nothing matches;
            // callers cannot tell "no row" from a row with empty fields except by auto being 0.
            var lists = GetList(fromQuery, whereQuery);
            return lists.Count > 0 ? lists[0] : default;
        }

        public static List<PStatusModel> GetList(
            string fromQuery = "*",
            string whereQuery = null
            )
        {
            var lists = new List<PStatusModel>();

            // fromQuery and whereQuery are pasted into the SQL as they are, so callers must escape
            // any values they build into them; whereQuery has to start with "AND" because it
            // follows "WHERE 1 = 1".
            var sql = $@"
    SELECT {fromQuery} FROM pstatus
WHERE 1 = 1 ";
            // This condition is always true, so a null whereQuery appends nothing and the full
            // table is read.
            if ((whereQuery ?? "") != null)
            {
                sql += whereQuery;
            }

            var iRecs = modCommon.My_SELECT(modCommon.myCon, sql, modCommon.WSREC.DBDir);

            if (iRecs.Rows.Count > 0)
            {
                foreach (DataRow row in iRecs.Rows)
                {
                    lists.Add(new PStatusModel(row));
                }
            }

            // The DataTable is disposed only after every row has been copied into a model.
            iRecs.Dispose();

            return lists;
        }

        #region 마감시킴? 기능

        /// <summary>
        /// 해당환자의 수납마감 상태를 확인하여 수정 권한이 있는지를 반환합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <param name="ymd">날짜</param>
        /// <returns>빈 문자열 : 마감 되지 않음 / 문구 : X y2kCheck mUsrR.Part, chart, weibgu, ymd.다음과 같은 형식으로 반환</returns>
        public static string GetCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Ymd)
        {
            return GetCheckMsg(mUsrR, "", Chart, Weibgu, Ymd, "");
        }

        /// <summary>
        /// 해당환자의 수납마감 상태를 확인하여 수정 권한이 있는지를 반환합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="saup">사업장기호, "" : 전체 사업장</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <param name="ymd">날짜</param>
        /// <returns>빈 문자열 : 마감 되지 않음 / 문구 : X y2kCheck mUsrR.Part, chart, weibgu, ymd.다음과 같은 형식으로 반환</returns>
        public static string GetCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd)
        {
            return GetCheckMsg(mUsrR, Saup, Chart, Weibgu, Ymd, "");
        }

        /// <summary>
        /// 해당환자의 수납마감 상태를 확인하여 수정 권한이 있는지를 반환합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="saup">사업장기호, "" : 전체 사업장</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <param name="ymd">날짜</param>
        /// <param name="ibYmd">입원일자 : 청구확인</param>
        /// <returns>빈 문자열 : 마감 되지 않음 / 문구 : X y2kCheck mUsrR.Part, chart, weibgu, ymd.다음과 같은 형식으로 반환</returns>
        public static string GetCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd, string ibYmd)
        {
            // When Setup153 is not "Y" the closing check is switched off and every caller gets
            // null, meaning not locked.
            if (modCommon.WSREC.Setup153.ToUpper() == "Y")
            {
                string mgymd = null;
                if (PStatusSeek(mUsrR, Saup, Chart, Weibgu, Ymd, ibYmd, ref mgymd))//2009-01-03 : ibYmd 추가, 청구외래 마감수정권한이 원무과장 권한으로만 되도록함.
                {
                    // The first letter is the verdict and the rest is the message: part 8 gets "U"
                    // (cannot update), part 9 gets null (no restriction) and any other part gets
                    // "N" (neither update nor view). For example, part 8 gives "U 수납마감된 환자를
                    // 수정(삭제)할 권한이 없습니다.!!".
                    switch (mUsrR.Part.ToUpper()) //Msg 팀장 미만
                    {
                        case "8": return $"U {mgymd}";
                        case "9": return null;
                        default: return $"N {mgymd}";
                    }
                }
            }
                
            return null;
        }

        /// <summary>
        /// Wraps GetCheckMsg and splits its "X message" string into a FinishState and the message
        /// text.
        /// </summary>
        public static (FinishState finish, string msg) Checking(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Ymd)
        {
            return Checking(mUsrR, "", Chart, Weibgu, Ymd);
        }

        public static (FinishState finish, string msg) Checking(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd)
        {
            return Checking(mUsrR, Saup, Chart, Weibgu, Ymd, "");
        }

        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="saup">사업장기호, "" : 전체 사업장</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <param name="ymd">날짜</param>
        /// <param name="ibYmd">입원일자 : 청구확인</param>
        public static (FinishState finish, string msg) Checking(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd, string ibYmd)
        {
            string data = GetCheckMsg(mUsrR, Saup, Chart, Weibgu, Ymd, ibYmd);
            // GetCheckMsg returns null when the record is not locked, so Left and Mid must
            // tolerate null here. Anything that is not "U" or "N" falls through to OK.
            string ret = data.Left(1);
            string msg = data.Mid(2)?.Trim();

            switch (ret)
            {
                case "U": return (FinishState.CanNotUpdate, msg);
                case "N": return (FinishState.NO, msg);
                default : return (FinishState.OK, msg);
            }
        }

        /// <summary>
        /// 해당환자의 수납마감 상태 여부를 확인하여 마감상태가 맞다면 메세지를 팝업합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        ///
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="ymd">날짜</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <returns>
        /// "" : 마감 되지 않음<br/>
        /// "N" : 수정 및 확인 불가<br/>
        /// "U" : 수정 불가
        /// </returns>
        public static string ShowCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Ymd)
        {
            return ShowCheckMsg(mUsrR, "", Chart, Weibgu, Ymd, "");
        }

        /// <summary>
        /// 해당환자의 수납마감 상태 여부를 확인하여 마감상태가 맞다면 메세지를 팝업합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="saup">사업장기호, "" : 전체 사업장</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="ymd">날짜</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <returns>
        /// "" : 마감 되지 않음<br/>
        /// "N" : 수정 및 확인 불가<br/>
        /// "U" : 수정 불가
        /// </returns>
        public static string ShowCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd)
        {
            return ShowCheckMsg(mUsrR, Saup, Chart, Weibgu, Ymd, "");
        }

        /// <summary>
        /// 해당환자의 수납마감 상태 여부를 확인하여 마감상태가 맞다면 메세지를 팝업합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)<br/>
        /// 2019-06-24 : 월별 년도 마감 체크 추가
        /// </summary>
        /// <param name="mUsrR">로그인 정보</param>
        /// <param name="saup">사업장기호, "" : 전체 사업장</param>
        /// <param name="chart">환자 차트번호</param>
        /// <param name="ymd">날짜</param>
        /// <param name="weibgu">0 : 수정, 1 : 확인</param>
        /// <param name="ibYmd">입원일자 : 청구확인</param>
        public static string ShowCheckMsg(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd, string ibYmd)
        {
            // Returns "", "U" or "N", and shows the message text in a popup only when there is
            // both a verdict and a message.
            string data = GetCheckMsg(mUsrR, Saup, Chart, Weibgu, Ymd, ibYmd);
            string ret = data.Left(1)?.Trim();
            string msg = data.Mid(2)?.Trim();

            if (ret != "" && msg != "")//프로그램 제작 의도에 따른 마감 수정 혹은 확인이 가능합니다.
            {
                modCommon.Msg(msg, MessageBoxButtons.OK, 1);
            }

            return ret;
        }

        /// <summary>
        /// 해당환자의 수납마감 상태를 확인하여 수정 권한이 있는지를 반환합니다.<br/>
        /// Public Function Y2kCheck(ByVal Arg As Boolean)
        /// </summary>
        /// <param name="Weibgu">0 : 수정, 1 : 확인</param>
        /// <returns>false : 마감 되지 않음 / true : 마감됨 (errMsg에 문구)</returns>
        static bool PStatusSeek(cspVarSetup.clsVarSetup.userRecord mUsrR, string Saup, string Chart, string Weibgu, string Ymd, string ibYmd, ref string errMsg)
        {
            DateTime ctimer; // 당일 일시
            string msg;
            // An empty date means today. This year's sn table is then made ready, because
            // PStatusWe_Complete queries sn plus the four-digit year.
            if (Ymd == "") //입력된 날짜가 없는 경우 당일을 자동으로 가져옴
            {
                ctimer = DateTime.Now;
                Ymd = ctimer.ToString("yyyyMMdd");

                #region [마감처리 테이블 생성]
                string schema = "";
                string tableName = "sn" + Ymd.Left(4);
                bool tableFlag = false;
                if (modCommon.TableExist(ref modCommon.myCon, ref schema, ref modCommon.WSREC.DBDir, ref tableName, ref tableFlag) == false) modCommon.TableCreate(modCommon.myCon, "", modCommon.WSREC.DBDir, "sn" + Ymd.Left(4));
                #endregion
            }

            // 2022-12-21 : 퇴원후 열람가능 환자는 수납마감건도 수정가능
            if (PStatusSeek_ItComplete(Chart, Weibgu, Ymd, ibYmd) == true
                || PStatusSeek_Complete(Chart) == true
                || PStatusWe_Complete(Chart, Ymd) == true
                )
            {
                // 0100/0200 환자 : 완료(==0000)/OPD마감(==0200) 환자는 수정/삭제 불가 //2008-02-02
                if (Weibgu == "1")
                {
                    string opdfin = PSindexChk(Chart);
                    if (opdfin != "")
                    {
                        switch (opdfin)
                        {
                            case "0100": msg = "수납마감된 환자를"; break;
                            case "0200": msg = "청구마감된 환자를"; break;
                            default: msg = "완료된 환자를"; break;
                        }

                        switch (mUsrR.Part)	//Msg 팀장 미만
                        {
                            case "8":
                                errMsg = $"{msg} 수정(삭제)할 권한이 없습니다.!!";
                                break;
                            case "9":
                                // 결과값은 앞에서 이미 True로 선언되어 있으므로 생략 //2008-09-24
                                break;
                            default:
                                errMsg = $"{msg} 확인할 권한이 없습니다.!!";
                                break;
                        }
                    }
                }
                else
                {
                    switch (mUsrR.Part)	//Msg 팀장 미만
                    {
                        case "8":
                            errMsg = $"수납마감된 환자를 수정(삭제)할 권한이 없습니다.!!";
                            break;
                        case "9":
                            // 결과값은 앞에서 이미 True로 선언되어 있으므로 생략 //2008-09-24
                            break;
                        default:
                            errMsg = $"수납마감된 환자를 확인할 권한이 없습니다.!!";
                            break;
                    }
                }

                return true;
            }
            else if (PStatusSeek_Magam(Saup, Chart, Weibgu, Ymd, ref errMsg))
            {
                return true;
            }

            return false;
        }

        static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        static bool PStatusSeek_ItComplete(string chart, string weibgu, string ymd, string ibYmd)
        {
            // A patient who may be viewed after discharge is never treated as locked by an
            // inpatient stay.
            if (cls열람.퇴원후열람가능(chart)) return false; //퇴원후 열람 가능설정확인.

            bool ret = false;

            // Only view checks (weibgu "1") look up inpatient stays. Edit checks always return
            // false here.
            if (weibgu.Trim() == "1")
            {
                string sqlCmd = $@"
SELECT it_ing FROM it 
WHERE it_chart = '{EscapeSql(chart)}' ";
                // Without an admission date, any stay admitted on or before ymd that is still open
                // or discharged on or after ymd matches. With an admission date, only that stay is
                // checked.
                if (string.IsNullOrWhiteSpace(ibYmd))
                {
                    sqlCmd += $@"
AND it_ibymd <= '{EscapeSql(ymd)}' ";
                }
                else
                {
                    sqlCmd += $@"
AND it_ibymd = '{EscapeSql(ibYmd)}' ";
                }

                sqlCmd += $@"
AND ( it_teymd = '' OR ( it_teymd <> '' AND it_teymd >= '{EscapeSql(ymd)}' )) ";

                using (var iRecs = modCommon.MyReader(modCommon.myCon, sqlCmd, modCommon.WSREC.DBDir))
                {
                    if (iRecs.HasRows)
                    {
                        iRecs.Read();

                        //2017-02-13 : 퇴원후 수정 가능
                        if ((iRecs["it_ing"] + "").Trim() == "1")
                        {
                            iRecs.Close();
                            iRecs.Dispose();
                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }

        static string PSindexChk(string Chart)
        {
            // The rows are sorted newest first, so the index of the latest non-deleted row wins.
            // When there is no such row the result is "".
            string queryPs = $@" SELECT ps_index FROM pstatus
                 WHERE ps_chart = @Chart
                 AND ps_status <> '1' 
                 AND ps_dc <> '1' 
                 ORDER BY ps_sdate DESC ";

            string psIndex = modCommon.DpQueryFirst<string>(modCommon.myCon, queryPs, new { Chart }, modCommon.WSREC.DBDir);

            return psIndex ?? "";
        }

        /// <summary>
        /// True when any non-deleted completion row (0000) exists for the chart, whatever its
        /// dates.
        /// </summary>
        static bool PStatusSeek_Complete(string chart)
        {
            bool ret = false;
            string sqlCmd = $@"
SELECT 1 FROM pstatus 
WHERE ps_chart = '{EscapeSql(chart)}' 
AND ps_index = '0000'
AND ps_status <> '1' 
AND ps_dc <> '1' 
ORDER BY ps_sdate DESC ";

            using (var iRecs = modCommon.MyReader(modCommon.myCon, sqlCmd, modCommon.WSREC.DBDir))
            {
                ret = iRecs.HasRows;
            }

            return ret;
        }

        /// <summary>
        /// True only when outpatient payment closing is enabled and that day's sn row has sn_kumak2
        /// = "1". The year table name comes from ymd, so ymd must start with a four-digit year.
        /// </summary>
        public static bool PStatusWe_Complete(string Chart, string Ymd)
        {
            if (modCommon.BaseListR.외래수납마감.사용 == false)
                return false;

            string syear = Ymd.Left(4);
            string sqlCmd = $@" 
    SELECT sn_kumak2 FROM sn{syear} WHERE sn_chart = @Chart and sn_ymd = @Ymd ";

            string data2 = modCommon.DpQueryFirst<string>(modCommon.myCon, sqlCmd, new { Chart, Ymd }, modCommon.WSREC.DBDir);
            if (data2 != null)
            {
                if (data2 == "1")
                {
                    return true;
                }
            }

            return false;
        }

        public static bool PStatusSeek_Magam(string saup, string chart, string weibgu, string ymd, ref string errMsg)
        {
            // Only the closing kinds enabled in options are checked. With neither enabled, nothing
            // is ever locked by closing.
            List<string> indexs = new List<string>();

            if (modCommon.BaseListR.수납마감.사용)
            {
                indexs.Add("0100");
            }

            if (modCommon.BaseListR.청구마감.사용)
            {
                indexs.Add("0200");
            }

            if (indexs.Count == 0)
            {
                return false;
            }

            // Edit checks (weibgu other than "1") never report a closing period here.
            if (weibgu == "1")    // 마감확인에서 사용되는 가장 일반적인 체크
            {
                //0100, 0200인 경우만 확인

                //2018-07-24 : 청구확인체크에서 PS테이블의 ps_etc1에 사업장코드가 있는지 여부체크를 해서 결과를 냄.
                string sqlCmd = $@"
AND ps_etc1 IN ('', '{EscapeSql(saup)}')
AND ps_chart = '{EscapeSql(chart)}'
AND ps_index IN ('{string.Join("','", indexs.ToArray())}')
AND (ps_sdate <= '{EscapeSql(ymd)}' AND ps_edate >= '{EscapeSql(ymd)}')
AND ps_status <> '1'
AND ps_dc <> '1' ";

                var psList = GetList("ps_index, ps_sdate, ps_edate", sqlCmd);

                if(psList.Count == 0) return false;
                else
                {
                    errMsg = GetMessageFromPsList(psList);
                    return true;
                }
            }
      
            return false;
        }

        /// <summary>
        /// Loads once, up front, every closing period that overlaps a date range, so that many
        /// charts can then be checked in memory without a query per chart.
        /// </summary>
        public class Complete : PStatusData
        {
            cspVarSetup.clsVarSetup.userRecord mUsrR;


            List<PStatusModel> psList = new List<PStatusModel>();
            List<PStatusModel> psList_selected = new List<PStatusModel>();

            string startYmd = "";
            string endYmd = "";


            public Complete(cspVarSetup.clsVarSetup.userRecord mUsrR, string ymd)
            {
                Init(mUsrR, ymd, ymd);
            }

            public Complete(cspVarSetup.clsVarSetup.userRecord mUsrR, string startYmd, string endYmd)
            {
                Init(mUsrR, startYmd, endYmd);
            }


            public void Init(cspVarSetup.clsVarSetup.userRecord mUsrR, string startYmd, string endYmd)
            {
                this.mUsrR = mUsrR;
                this.startYmd = startYmd;
                this.endYmd = endYmd;

                // Part 9 gets no list, so IsComplete is always false for it.
                if(mUsrR.Part != "9")
                {
                    SetList();
                }
            }

            void SetList()
            {

                List<string> indexs = new List<string>();

                if (modCommon.BaseListR.수납마감.사용 == true)
                {
                    indexs.Add("0100");
                }
                if (modCommon.BaseListR.청구마감.사용)
                {
                    indexs.Add("0200");
                }

                if (indexs.Count == 0) return;

                // The three OR branches catch periods that contain the start date, contain the end
                // date, or lie strictly inside the range. Only active rows (status 0) that have
                // both dates are taken.
                psList = GetList("ps_index, ps_chart, ps_sdate, ps_edate, ps_etc1", $@"
                AND ps_status = '0' 
                AND ps_index IN ('{string.Join("','", indexs.ToArray())}')
                AND ps_sdate <> ''
                AND ps_edate <> ''
                AND (
                        (ps_sdate <= '{EscapeSql(startYmd)}' 
                         AND ps_edate >= '{EscapeSql(startYmd)}'
                        ) OR 
                        (ps_sdate <= '{EscapeSql(endYmd)}' 
                         AND ps_edate >= '{EscapeSql(endYmd)}'
                        ) OR
                        (ps_sdate > '{EscapeSql(startYmd)}' 
                         AND ps_edate < '{EscapeSql(endYmd)}'
                        )
                    )
                AND ps_dc <> '1' 
                ");
            }

            /// <summary>
            /// ' 지정된 환자가 마감여부를 확인한다.<br/>
            /// ' 마감의 경우 결과 판단없이 지정한 환자의 마감의 상태일 때는 마감일자에 따라 해당 일자의 수정 혹은 삭제를 할 수 없도록 한다.<br/>
            /// ' 2005-11-07 청구마감시 내원일->청구마감 환자를 마감기간에 따라 수정/삭제에 대한 사항을 제한 할 수 있도록 조정.<br/>
            /// </summary>
            /// <param name="chart">환자번호</param>
            /// <param name="ymd">확인할 년월일</param>
            /// <returns></returns>
            public bool IsComplete(string chart, string ymd, string saup)
            {
                // Payment closing (0100) matches any site. Claim closing (0200) matches only when
                // etc1 equals saup exactly, with null saup treated as "".
                psList_selected = psList.Where(ps =>
                ps.chart == chart &&
                ps.sdate.CompareTo(ymd) <= 0 &&
                ps.edate.CompareTo(ymd) >= 0 &&
                (
                    ps.index != "0200" || (

                    ps.index == "0200" && ps.etc1 == (saup ?? "")
                    
                    )
                )
                ).ToList();

                return psList_selected.Count > 0;
            }

            /// <summary>
            /// Ignores the business site, so a claim closing for any site counts.
            /// </summary>
            public bool IsComplete(string chart, string ymd)
            {
                psList_selected = psList.Where(ps =>
                ps.chart == chart &&
                ps.sdate.CompareTo(ymd) <= 0 &&
                ps.edate.CompareTo(ymd) >= 0
                ).ToList();

                return psList_selected.Count > 0;
            }

            /// <summary>
            /// Shows the periods matched by the most recent IsComplete call. It stays silent when
            /// nothing matched.
            /// </summary>
            public void ShowCompleteMessage()
            {
                string message = GetMessageFromPsList(psList_selected);

                if (message != "")
                {
                    modCommon.Msg(message, MessageBoxButtons.OK, 1);
                }                
            }

        }

        public static string GetMessageFromPsList(List<PStatusModel> psList)
        {
            List<string> addMsg = new List<string>();

            // Sorted by index, so payment closing lines come before claim closing lines. Each
            // period takes two lines, for example "수납마감된 환자입니다." followed by " => 2019-06-01 ~
            // 2019-06-30".
            foreach (var ps in psList.OrderBy(x => x.index))
            {
                string item1 = ps.index switch
                {
                    "0100" => "수납",
                    "0200" => "청구",
                    _ => null,
                };

                string item2 =
                $"{item1}마감된 환자입니다." + "\r\n" +
                $" => {ps.sdate.getDate(DateTime.MinValue):yyyy-MM-dd} ~ {ps.edate.getDate(DateTime.MinValue):yyyy-MM-dd}";

                addMsg.Add(item2);
            }

            return string.Join("\r\n", addMsg.ToArray());
        }

        #endregion

        public static void CancelCompletion(string userId, string chart)
        {
            // Only the latest row for the chart has its status changed. When auto is 0 or less, no
            // row was found and nothing is written.
            long auto = PStatusRepository.GetLatestAuto(chart);

            if (auto > 0)
            {
                PStatusRepository.UpdateStatus(auto, userId, PStatusRepository.PsStatus.CancelCompletion);
            }
        }
    }
}
