/*
 * Decides whether a user may open a patient chart for a given date, and lists the date ranges they
 * may view, using approved rows in the reading table, admission and discharge data from clsIt, and
 * periods kept in BaseListR and baselist. ReadingDays does the core work: it adds synthetic ranges
 * to the user's approved permits, limits them to a requested window and returns "chart|start|end"
 * strings. MakeQuery turns these strings into a SQL filter. CanReading uses them with further
 * checks and may open a request dialog and check again once. Other static helpers fill a combo
 * from baselist, copy reading rows into readinglog, check authnew permissions, and pass viewer,
 * request and permit actions to a DLL loaded by reflection. All shared state comes from globals
 * such as WSREC, myCon and BaseListR.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ConvenientLib;
using ConvenientLib.Utils;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using static lanviNix.modCommon;
using static lanviNix.My.MyProject;


namespace lanviNix
{
    /// <summary>
    /// Every member is static except the empty constructor, so an instance holds no state and no
    /// call order is needed.
    /// </summary>
    public class cls열람
    {
        public cls열람()
        {

        }

        /// <summary>
        /// 열람 요청 기록 구조체
        /// </summary>
        public struct ReadingRecord
        {
            /// <summary>
            /// readReadFromDR fills these fields from the re_* columns of one row. Request_inYmd
            /// comes from re_request_ymd, not re_request_inymd.
            /// </summary>
            public int Auto;
            public string Chart;
            public string Request_ID;
            public string Request_Symd;
            public string Request_Eymd;
            public string Request_inYmd;
            public string Request_inDate;
            public string Request_Sayu;
            public string Permit;
            public string Permit_ID;
            public string Permit_eDate;
            public string Permit_inYmd;
            public string Permit_inDate;
            public string Permit_Sayu;
        }

        /// <summary>
        /// Columns missing from the row's table read as null rather than throwing. ReadingDays
        /// passes rows that hold only re_request_symd and re_request_eymd, so in those rows Auto
        /// becomes 0 through Conversions.ToInteger(null).
        /// </summary>
        public static ReadingRecord readReadFromDR(DataRow dRc)
        {
            // Looks a column up by name on the row's own table, so one mapper serves full reading
            // rows and the two-column union rows alike.
            Func<string, object> iNV = (string FieldName) =>
            {
                if (dRc.Table.Columns.Contains(FieldName) == true)
                {
                    return dRc[FieldName];
                }
                else
                {
                    return null;
                }
            };

            return new ReadingRecord
            {
                Auto = Conversions.ToInteger(iNV("re_auto")),
                Chart = Conversions.ToString(iNV("re_chart")),
                Request_ID = Conversions.ToString(iNV("re_request_id")),
                Request_Symd = Conversions.ToString(iNV("re_request_symd")),
                Request_Eymd = Conversions.ToString(iNV("re_request_eymd")),
                Request_inYmd = Conversions.ToString(iNV("re_request_ymd")),
                Request_inDate = Conversions.ToString(iNV("re_request_indate")),
                Request_Sayu = Conversions.ToString(iNV("re_request_sayu")),
                Permit = Conversions.ToString(iNV("re_permit")),
                Permit_ID = Conversions.ToString(iNV("re_permit_id")),
                Permit_eDate = Conversions.ToString(iNV("re_permit_edate")),
                Permit_inYmd = Conversions.ToString(iNV("re_permit_inymd")),
                Permit_inDate = Conversions.ToString(iNV("re_permit_indate")),
                Permit_Sayu = Conversions.ToString(iNV("re_permit_sayu")),
            };
        }

        /// <summary>
        /// Returns code, name and bl_etc1 for one baselist group, ordered by code. Gubun goes
        /// through SqlString before it is put into the text.
        /// </summary>
        public static DataTable GetDT_Sayu(string Gubun)
        {
            string SQL = "";
            SQL = " SELECT bl_code, bl_myung, bl_etc1 FROM baselist ";
            SQL = SQL + " WHERE bl_gubun = '" + modCommon.SqlString(Gubun) + "' ";
            SQL += " ORDER BY bl_code ";

            return modCommon.My_SELECT(modCommon.myCon, SQL, WSREC.DBDir);
        }

        /// <summary>
        /// Refills the combo from GetDT_Sayu. An empty result leaves the combo and its selection as
        /// they were. The value that was selected before is restored. If nothing was selected, the
        /// first row whose bl_etc1 is "1" becomes the default. With doNotSelect set, the items are
        /// loaded but no selection is made.
        /// </summary>
        public static void ComboSet_Sayu(DevComponents.DotNetBar.Controls.ComboBoxEx Cmb, string Gubun, bool doNotSelect = false)
        {
            DataTable dt = GetDT_Sayu(Gubun);

            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return;
            }

            // Read before Items.Clear, because clearing the combo would lose the current
            // selection.
            string selValue = modCommon.FormatTrim(csCombo.get_SelectedValue(Cmb, 0));

            Cmb.Items.Clear();
            foreach (DataRow dRc in dt.Rows)
            {
                string tVal = Strings.Trim(dRc["bl_myung"] + "");
                string tTag = Convert.ToString(dRc["bl_code"]);
                string Etc1 = Strings.Trim(dRc["bl_etc1"] + "");

                csCombo.ItemsAdd(Cmb, tVal,tTag);
                // Once selValue is set, later rows with bl_etc1 "1" are ignored, so only the first
                // default counts.
                if ((selValue == "" && Etc1 == "1"))
                    selValue = tTag;
            }

            if (doNotSelect == false && selValue != "")
                csCombo.set_SelectedValue(Cmb, 0, selValue);
        }

        /// <summary>
        /// Sets y, m and d for a period code. "승인기간" starts at 0,0,3 and "외래조회기간" at 0,1,0. Any
        /// other code keeps the values the caller passed in. A baselist "열람" row can then override
        /// these.
        /// </summary>
        public static void GetDate_Reading(string Code, ref int y, ref int m, ref int d)
        {
            if (Code == "승인기간")
            {
                y = 0;
                m = 0;
                d = 3;
            }
            else if (Code == "외래조회기간")
            {
                y = 0;
                m = 1;
                d = 0;
            }

            DataTable dt = clsBaseList.Get_DataTable("열람", Code, new string[] { "bl_myung" });

            if (dt.Rows.Count > 0)
            {
                // bl_myung is expected as "y,m,d". For example, "1,2,10" gives y=1, m=2, d=10, and
                // Conversion.Val turns text that is not numeric into 0.
                string[] Vals = Strings.Split(Strings.Trim(dt.Rows[0]["bl_myung"] + ""), ",");

                // The values are used only when there are exactly three parts. A value such as
                // "1,2" leaves the defaults in place.
                if (Information.UBound(Vals, 1) == 2)
                {
                    y = (int)Math.Round(Conversion.Val(Vals[0]));
                    m = (int)Math.Round(Conversion.Val(Vals[1]));
                    d = (int)Math.Round(Conversion.Val(Vals[2]));
                }
            }
        }

        /// <summary>
        /// 열람 로그 저장 (생성, 수정, 승인, 승인 반려)
        /// </summary>
        public static void ReadingLogSave(string logGubun, int reAuto, string ID, string EMRSignAuto = "")
        {
            string SQL;

            // For "A", the re_auto passed in is replaced by last_insert_id(), which MySQL keeps
            // per connection. The call must therefore run on myCon right after the insert into
            // reading. The query returns one identical row per reading row. Only the first is
            // read, and an empty table leaves reAuto unchanged.
            if (logGubun == "A")
            {
                SQL = " SELECT last_insert_id() FROM reading";
                DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);

                if (dt.Rows.Count > 0)
                {
                    reAuto = Convert.ToInt32(dt.Rows[0][0]);
                }

                dt.Dispose();
                dt = null;
            }

            // Copies every reading column named by GetFieldStr_FromTable, so readinglog must have
            // columns with the same names plus the four log columns.
            string FLDs = modCommon.GetFieldStr_FromTable(WSREC.DBDir, "reading");
            SQL = "INSERT INTO readinglog(re_loggubun, re_loguser, re_logcomputer, re_logsign, " + FLDs + ") ";
            // INSERT ... SELECT copies the row as it is now, stamped with the log type, user,
            // computer name and sign number. If no reading row has this re_auto, nothing is
            // inserted.
            SQL = SQL + " SELECT '" + modCommon.SqlString(logGubun) + "', '" + modCommon.SqlString(ID) + "', '" + modCommon.SqlString(My.MyProject.Computer.Name) + "', '" + modCommon.SqlString(EMRSignAuto) + "', " + FLDs + " FROM reading WHERE re_auto = " + Convert.ToString(reAuto);

            My_EXECUTE(myCon, SQL, WSREC.DBDir);
        }

        /// <summary>
        /// Turns the user's readable ranges into a SQL fragment for FieldName. For example, ranges
        /// 20240101–20240110 and 20240201–20240205 give " AND ( (F &gt;= '20240101' AND F &lt;=
        /// '20240110') OR ( (F &gt;= '20240201' AND F &lt;= '20240205') ) )". No ranges gives "",
        /// so no filter is added. The comparison is on text, so FieldName must hold yyyyMMdd-style
        /// values.
        /// </summary>
        public static string MakeQuery(string FieldName, cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu)
        {
            string RetVal;
            // An empty start falls back to 19950101 inside ReadingDays, and the end of 99991231
            // lets the last range run open-ended.
            List<string> queryList = ReadingDays(mUsrR, Chart, Weibgu, "", "99991231");

            if (queryList.Count > 0)
            {
                List<string> Qry = new List<string>();
                foreach (var readStr in queryList)
                {
                    // Each entry is "chart|start|end", so index 1 is the start and index 2 is the
                    // end.
                    string[] retVals2 = Strings.Split(readStr, "|");
                    Qry.Add(" (" + FieldName + " >= '" + retVals2[1] + "' AND " + FieldName + " <= '" + retVals2[2] + "') ");
                }
                RetVal = string.Format(" AND ({0})", Strings.Join(Qry.ToArray(), " OR "));
            }
            else
            {
                RetVal = "";
            }

            return RetVal;
        }

        /// <summary>
        /// Public entry point. isCalledBack is false, so the user may be prompted to file a
        /// request.
        /// </summary>
        public static bool CanReading(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Ymd)
        {
            return CanReading(mUsrR, Chart, Weibgu, Ymd, false);
        }

        /// <summary>
        /// Returns true as soon as any rule grants access. When prompted, the user can open the
        /// request dialog, and the method then calls itself once with isCalledBack true. That call
        /// never prompts again, so there is no further recursion.
        /// </summary>
        private static bool CanReading(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Ymd, bool isCalledBack)
        {
            bool CR = false;
            
            // When the reading feature is off, or ReadingAuth is "9", access is granted at once.
            if (WSREC.UseReading == false || Operators.CompareString(mUsrR.ReadingAuth, "9", false) == 0)
            {
                CR = true;
            }
            else
            {
                string ibwon = "";
                string iTewon = "";
                string teymd = "";
                string iTeWeon = "";


                // Weibgu values that sort at or below "1" in ordinal order, such as "", "0" or
                // "1", take this branch. All other values take the else branch.
                if (string.CompareOrdinal(Weibgu,"1") <= 0)
                {
                    // Fills the admission and discharge strings for Ymd through ref. When no
                    // admission is found, the last admission and discharge are looked up instead.
                    clsIt.IbwonExists(Chart, Ymd, ref ibwon, ref iTewon, ref teymd, ref iTeWeon);

                    if (ibwon == "")
                    {
                        clsIt.GetLastIbwonTewonDate(Chart, Ymd, ref ibwon, ref iTewon);
                    }

                    if (iTewon != "")
                    {
                        // This rule applies only when the discharge date is already in the past.
                        if (string.CompareOrdinal(iTewon, DateTime.Now.ToString("yyyyMMdd")) < 0)
                        {
                            // A negative day count moves the date forward. With iTewon 20240110
                            // and 퇴원후기간_일 7, liPrev is 20240117, so viewing is allowed up to and
                            // including that day.
                            string liPrev = GetPreviousDate(iTewon, -BaseListR.기간.퇴원후기간_일);

                            if (string.CompareOrdinal(DateTime.Now.ToString("yyyyMMdd"), liPrev) <= 0 )
                            {
                                CR = true;
                            }
                            else
                            {
                                // Looks for this user's approved, unexpired permit on the chart
                                // that has re_dc other than '1'. Any such row grants access.
                                string aQuery = String.Format(@"
SELECT re_request_symd, re_request_eymd FROM reading 
WHERE re_chart = '{0}' 
AND re_request_id = '{1}' 
AND re_permit = '1' 
AND re_permit_edate >= '{2}' 
AND re_dc <> '1' 
ORDER BY re_request_symd, re_request_eymd ", modCommon.SqlString(Chart), modCommon.SqlString(mUsrR.ID), Strings.Format(DateTime.Now, "yyyyMMddHHmmss"));

                                if (modCommon.My_SELECT(modCommon.myCon, aQuery, WSREC.DBDir).Rows.Count > 0)
                                {
                                    CR = true;
                                }
                                else
                                {
                                    // Only users whose Part is "0" need a request. Other Part
                                    // values are granted here.
                                    if (Operators.CompareString(mUsrR.Part, "0", false) == 0)
                                    {
                                        // A MyMsg result of 1 opens the request dialog and then
                                        // checks again. Any other answer, or a call that is
                                        // already a re-check, denies access.
                                        if (isCalledBack == false && modCommon.MyMsg("열람권한이 없습니다.\r\n\r\n(열람요청기록 없음)", "열람요청", "확인", "", 1, "한 결 시 스 템 (주)") == 1)
                                        {
                                            FormManager.ShowDialog열람요청(mUsrR, Chart);
                                            CR = CanReading(mUsrR, Chart, Weibgu, Ymd, true);
                                        }
                                        else
                                        {
                                            CR = false;
                                        }
                                    }
                                    else
                                    {
                                        CR = true;
                                    }
                                }
                            }

                            // Returns here whether or not access was granted, so a past discharge
                            // never reaches the range checks below.
                            return CR;
                        }
                    }


                    // Passing Ymd as Jymd makes the post-discharge window in ReadingDays depend on
                    // the admission that covers Ymd.
                    List<string> aList = ReadingDays(mUsrR, Chart, Weibgu, "", "", Ymd);
                    // Each pass through the loop replaces this list, so the prompt shows only the
                    // range set by the last pass. With no ranges it stays null.
                    List<string> aList2 = null;

                    foreach (var rStr in aList)
                    {
                        string[] rVals = Strings.Split(rStr, "|");

                        // This overload fills only ibwon and teymd. It runs with the same
                        // arguments on every pass.
                        clsIt.IbwonExists(Chart, Ymd, ref ibwon, ref teymd);

                        if (ibwon != "")
                        {
                            // An admission with no discharge date found by TeymdSeek grants access
                            // at once.
                            if (clsIt.TeymdSeek(Chart, ibwon) == "")
                            {
                                CR = true;
                                return CR;
                            }
                        }

                        // Dates are compared as yyyyMMdd text. An empty ibwon sorts before any
                        // range start, so it goes to the else branch.
                        if (string.CompareOrdinal(rVals[1], ibwon) <= 0)
                        {
                            if (string.CompareOrdinal(Ymd, rVals[1]) >= 0)
                            {
                                CR = true;
                                return CR;
                            }
                            else
                            {
                                aList2 = new List<string>();
                                aList2.Add(" > " + modCommon.sFormat(rVals[1], "0000-00-00") + "~" + "9999-12-31");

                            }
                        }
                        else
                        {
                            // Here the day count is positive, so liPrev is today minus 퇴원후기간_일
                            // days. With today 20240120 and 7 days, any Ymd from 20240113 onward
                            // is allowed.
                            string liPrev = GetPreviousDate(DateTime.Now.ToString("yyyyMMdd"), BaseListR.기간.퇴원후기간_일);

                            if (string.CompareOrdinal(Ymd, liPrev) >= 0)
                            {
                                CR = true;
                                return CR;
                            }
                            else if (string.CompareOrdinal(Ymd, rVals[1]) >= 0 & string.CompareOrdinal(Ymd, rVals[2]) <= 0)
                            {
                                CR = true;
                                return CR;
                            }
                            else
                            {
                                aList2 = new List<string>();
                                aList2.Add(" > " + modCommon.sFormat(liPrev, "0000-00-00") + "~"+ "9999-12-31");
                            }
                        }
                    }

                    // The prompt lists the readable period that was collected. Confirming opens
                    // the request dialog and checks once more.
                    if (isCalledBack == false && modCommon.MyMsg("열람권한이 없습니다.\r\n―――――열람가능기간―――――\r\n" + Strings.Join(aList2.ToArray(), "\r\n"), "열람요청", "확인", "", 1, "한 결 시 스 템 (주)") == 1)
                    {
                        FormManager.ShowDialog열람요청(mUsrR, Chart);
                        CR = CanReading(mUsrR, Chart, Weibgu, Ymd, true);
                    }
                    else
                    {
                        CR = false;
                    }
                }


                else
                {

                    // In this branch an empty range list skips the loop and the method returns
                    // false without a prompt.
                    List<string> aList = ReadingDays(mUsrR, Chart, Weibgu, "", "", Ymd);

                    foreach (var rStr in aList)
                    {
                        string[] rVals = Strings.Split(rStr, "|");
                        clsIt.IbwonExists(Chart, Ymd, ref ibwon, ref teymd);

                        if (ibwon != "")
                        {
                            if (clsIt.TeymdSeek(Chart, ibwon) == "")
                            {
                                CR = true;
                                return CR;
                            }
                        }

                        if (string.CompareOrdinal(rVals[1], ibwon) <= 0)
                        {
                            if (string.CompareOrdinal(Ymd, rVals[1]) >= 0)
                            {
                                CR = true;
                                return CR;
                            }
                            else
                            {
                                List<string> aList2 = new List<string>();
                                aList2.Add(" > " + modCommon.sFormat(rVals[1], "0000-00-00") + "~" +"9999-12-31");
                            }
                        }
                        else
                        {
                            // An empty 외래조회기간 setting shows a message and denies access.
                            if (Operators.CompareString(BaseListR.열람.외래조회기간, "", false) == 0)
                            {
                                modCommon.Msg("열람 외래조회기간이 저장되어 있지 않습니다. 열람관리자로 외래조회기간을 저장해주세요!!", MessageBoxButtons.OK, 1);
                                CR = false;
                                return CR;
                            }

                            string[] lz = Strings.Split(BaseListR.열람.외래조회기간, ",");
                            // The "y,m,d" setting is turned into days using 365 days per year and
                            // 30 per month. For example, "0,1,0" gives 30 days.
                            int liTmp = (int)Math.Round(Conversion.Val(lz[0]) * 365d + Conversion.Val(lz[1]) * 30d + Conversion.Val(lz[2]));
                            // ltPrev is Ymd plus liTmp days. With Ymd 20240101 and 30 days, it is
                            // 20240131, so viewing is allowed while today is on or before that
                            // date.
                            string ltPrev = GetPreviousDate(Ymd, 0 - liTmp);

                            if (string.CompareOrdinal(DateTime.Now.ToString("yyyyMMdd"), ltPrev) <= 0)
                            {
                                CR = true;
                                return CR;
                            }

                            string aQuery = string.Format(@"
    SELECT re_request_symd, re_request_eymd FROM reading 
    WHERE re_chart = '{0}' 
    AND re_request_id = '{1}' 
    AND re_permit = '1' 
    AND re_permit_edate >= '{2}' 
    AND re_dc <> '1' 
    ORDER BY re_request_symd, re_request_eymd ", modCommon.SqlString(Chart), modCommon.SqlString(mUsrR.ID), Strings.Format(DateTime.Now, "yyyyMMddHHmmss"));

                            if (My_SELECT(myCon, aQuery, WSREC.DBDir).Rows.Count > 0)
                            {
                                CR = true;
                                return CR;
                            }
                            else
                            {
                                // As in the other branch, only Part "0" users are sent to the
                                // request prompt.
                                if (Operators.CompareString(mUsrR.Part, "0", false) == 0)
                                {
                                    if (isCalledBack == false && modCommon.MyMsg("열람권한이 없습니다.\r\n\r\n(열람요청기록 없음)", "열람요청", "확인", "", 1, "한 결 시 스 템 (주)") == 1)
                                    {
                                        FormManager.ShowDialog열람요청(mUsrR, Chart);
                                        CR = CanReading(mUsrR, Chart, Weibgu, Ymd, true);
                                    }
                                    else
                                    {
                                        CR = false;
                                    }
                                }
                                else
                                {
                                    CR = true;
                                }
                            }

                            // This branch always returns on the first range it reaches.
                            return CR;
                        }
                    }
                }
            }

            return CR;
        }

        public static List<string> ReadingDays(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu)
        {
            return ReadingDays(mUsrR, Chart, Weibgu, "", "");
        }

        public static List<string> ReadingDays(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Symd, string Eymd)
        {
            return ReadingDays(mUsrR, Chart, Weibgu, Symd, Eymd, "");
        }

        /// <summary>
        /// Builds the list of readable ranges inside Symd..Eymd. Approved permit rows are combined
        /// with synthetic rows for the current or last admission, or for the outpatient lookback,
        /// and for the post-discharge window. The combined rows are then put into date order,
        /// limited to the window and merged into "chart|yyyyMMdd|yyyyMMdd" entries.
        /// </summary>
        public static List<string> ReadingDays(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Weibgu, string Symd, string Eymd, string Jymd)
        {
            // A start that is not a valid date falls back to 19950101, and an end that is not a
            // valid date falls back to 99991231.
            if (Information.IsDate(modCommon.sFormat(Symd, "0000-00-00")) == false)
            {
                Symd = "19950101";
            }

            if (Information.IsDate(modCommon.sFormat(Eymd, "0000-00-00")) == false)
            {
                Eymd = "99991231";
            }

            DateTime dSymd = Convert.ToDateTime(modCommon.sFormat(Symd, "0000-00-00"));
            DateTime dEymd = Convert.ToDateTime(modCommon.sFormat(Eymd, "0000-00-00"));
            

            List<string> RD = new List<string>();
            

            // Users without restriction get the whole window as one range.
            if (WSREC.UseReading == false || Operators.CompareString(mUsrR.ReadingAuth, "9", false) == 0)   //열람기능 미사용, 관리자는 열람가능
            {
                RD.Add(Chart + "|" + Strings.Format(dSymd, "yyyyMMdd") + "|" + Strings.Format(dEymd, "yyyyMMdd"));
                return RD;
            }

            string today = Strings.Format(DateTime.Now, "yyyyMMdd");
            
            // joeiYmd stays at MinValue unless one of the admission cases sets it. Its value
            // decides below whether the last range is stretched to Eymd.
            DateTime joeiYmd = DateTime.MinValue;
            string ibwon = null;
            string iTewon = "";

            DataTable rstU = null;

            string iPart = null;
            string tTime = null;

            if (string.CompareOrdinal(Weibgu, "1") <= 0)
            {
                clsIt.IbwonExists(Chart, today, ref ibwon, ref iTewon, ref tTime, ref iPart);
            }
            
            string iDr = "";
            // When no current admission is found, the last admission and discharge are read into
            // ibwon and iDr.
            if (string.IsNullOrEmpty(ibwon))
            {
                clsIt.GetLastIbwonTewonDate(Chart, today, ref ibwon, ref iDr);
            }

            string aQuery = String.Format(@"
SELECT re_request_symd, re_request_eymd FROM reading 
WHERE re_chart = '{0}' 
AND re_request_id = '{1}' 
AND re_permit = '1' 
AND re_permit_edate >= '{2}' 
AND re_dc <> '1' ", modCommon.SqlString(Chart), modCommon.SqlString(mUsrR.ID), Strings.Format(DateTime.Now, "yyyyMMddHHmmss"));

            if (string.CompareOrdinal(Weibgu, "1") <= 0)
            {
                // iPart "2" gives the range tTime..today. A tTime that is not a valid date becomes
                // today.
                if (iPart == "2")    //2:퇴원예약자
                {
                    if (Information.IsDate(modCommon.sFormat(tTime, "0000-00-00")) == false)
                    {
                        tTime = today;
                        
                    }

                    joeiYmd = Convert.ToDateTime(modCommon.sFormat(tTime, "0000-00-00"));
                    aQuery += string.Format(@" 
UNION ALL 
SELECT '{0}' re_request_symd, '{1}' re_request_eymd ", tTime, today);
                }
                else if (!string.IsNullOrEmpty(ibwon) && !string.IsNullOrEmpty(iDr))
                {
                    aQuery += string.Format(@" 
UNION ALL 
SELECT '{0}' re_request_symd, '{1}' re_request_eymd ", ibwon, iDr);
                }
                else
                {
                    // Otherwise the range runs from ibwon to today, and from today to today when
                    // ibwon is not a valid date.
                    if (Information.IsDate(modCommon.sFormat(ibwon, "0000-00-00")) == false)
                    {
                        ibwon = today;
                    }

                    joeiYmd = Convert.ToDateTime(modCommon.sFormat(ibwon, "0000-00-00"));
                    aQuery += string.Format(@" 
UNION ALL 
SELECT '{0}' re_request_symd, '{1}' re_request_eymd ", ibwon, today);
                }
            }
            else
            {
                int y = 0, m = 0, d = 0;
                // Uses the default of 0,1,0 or the baselist setting. With today 20240315 and one
                // month, the added range is 20240215..20240315.
                GetDate_Reading("외래조회기간", ref y, ref m, ref d);
                aQuery += string.Format(@" 
UNION ALL 
SELECT '{0}' re_request_symd, '{1}' re_request_eymd ", 
(DateTime.Now.AddYears(0 - y).AddMonths(0 - m)).AddDays(0 - d).ToString("yyyyMMdd"), 
Strings.Format(DateTime.Now, "yyyyMMdd"));
            }

            ItModel it = default(ItModel);
            // When the post-discharge window applies, it.teymd has already been moved forward by
            // 퇴원후기간_일 days, so the added range ends at that later date.
            if (퇴원후열람가능(Chart, ref it, Jymd))
            {
                aQuery += string.Format(@"
    UNION ALL 
SELECT '{0}' re_request_symd, '{1}' re_request_eymd ", it.ibymd, it.teymd);
            }

            // The sort applies to the whole union, so the rows arrive in start-date order.
            aQuery += " ORDER BY re_request_symd, re_request_eymd ";

            rstU = My_SELECT(myCon, aQuery, WSREC.DBDir);

            List<ValueTuple<DateTime, DateTime>> vtList = new List<ValueTuple<DateTime, DateTime>>();

            if (rstU.Rows.Count > 0)
            {
                for (int i = 0; i <= rstU.Rows.Count - 1; i++)
                {
                    // Only Request_Symd and Request_Eymd are used from each row.
                    ReadingRecord rReRd = readReadFromDR(rstU.Rows[i]);

                    DateTime rsDate = getDate(rReRd.Request_Symd);
                    DateTime reDate = getDate(rReRd.Request_Eymd);

                    vtList.Add(new ValueTuple<DateTime, DateTime>(rsDate, reDate));
                }

            }

            rstU.Dispose();

            // The lambda keeps only values from GetDateTimesByRanges that fall inside
            // dSymd..dEymd, ends included. GetDateTimeRangesByList then builds the returned ranges
            // from the values that are kept.
            List<ValueTuple<DateTime, DateTime>> futureReadingList = DateTimeUtils.GetDateTimeRangesByList(DateTimeUtils.GetDateTimesByRanges(vtList).FindAll(x =>
            {
                return DateTime.Compare(x, dSymd) >= 0 && DateTime.Compare(x, dEymd) <= 0;
            }));

            for (int i = 0; i <= futureReadingList.Count - 1; i++)
            {
                ValueTuple<DateTime, DateTime> vtDt = futureReadingList[i];
                // The last range is stretched to dEymd when joeiYmd is unset or not after dEymd.
                // With MakeQuery's 99991231, the last range becomes open-ended.
                if(i==(futureReadingList.Count - 1))
                {
                    if (DateTime.Compare(joeiYmd, DateTime.MinValue) == 0 ||
                        DateTime.Compare(joeiYmd, dEymd) <= 0)
                    {
                        // vtDt is a copy of the tuple, so only the output string changes and the
                        // list itself is left as it was.
                        vtDt.Item2 = dEymd;
                    }
                }

                RD.Add($"{Chart}|{vtDt.Item1:yyyyMMdd}|{vtDt.Item2:yyyyMMdd}");
            }

            return RD;
        }

        #region 권한 구분
        /// <summary>
        /// AuthCheck maps each value to an authnew column. Select, and any value without a case,
        /// map to auth_select.
        /// </summary>
        public enum Auth
        {
            Select = 1,
            Insert = 2,
            Update = 3,
            Delete = 4,
            Print = 5
        }
        #endregion

        /// <summary>
        /// Reads the user's authnew row for a program where auth_index is '1'. auth_auth "1" grants
        /// every kind of access. Otherwise the column for the requested kind must be "1". No row
        /// means false, and only the first row is read.
        /// </summary>
        public static bool AuthCheck(string ID, string proMyung, Auth auth = Auth.Select)
        {
            bool RetVal = false;
            string title = null;
            switch (auth)
            {
                case Auth.Insert:
                    title = "auth_insert";
                    break;
                case Auth.Update:
                    title = "auth_update";
                    break;
                case Auth.Delete:
                    title = "auth_delete";
                    break;
                case Auth.Print:
                    title = "auth_print";
                    break;
                default:
                    title = "auth_select";
                    break;
            }

            string authQry = $@"
        SELECT auth_auth, {title} subauth FROM authnew 
        WHERE auth_index = '1'
        AND auth_user = '{modCommon.SqlString(ID)}'
        AND auth_promyung = '{modCommon.SqlString(proMyung)}'";

            DataTable authDt = modCommon.My_SELECT(myCon, authQry, WSREC.DBDir);
            if (authDt.Rows.Count == 0)
            {
                authDt.Dispose();
                RetVal = false;
            }
            else
            {
                string auth_auth = Strings.Trim(authDt.Rows[0]["auth_auth"] + "");
                string auth_select = Strings.Trim(authDt.Rows[0]["subauth"] + "");
                authDt.Dispose();
                RetVal = (auth_auth == "1" || auth_select == "1") ? true : false;
            }

            return RetVal;
        }

        #region 퇴원후열람가능
        /// <summary>
        /// 퇴원후열람가능
        /// </summary>
        public static bool 퇴원후열람가능(string chart)
        {
            // The model filled by the call below is discarded, so only the yes or no result
            // reaches the caller.
            string chk = chart;
            ItModel it = new ItModel();

            return 퇴원후열람가능(chk, ref it);
        }

        /// <summary>
        /// 퇴원후열람가능
        /// </summary>
        public static bool 퇴원후열람가능(string chart, ref ItModel it)
        {
            // An empty Ymd makes the main overload look for recent discharges instead of the
            // admission for a specific date.
            return 퇴원후열람가능(chart, ref it, "");
        }

        /// <summary>
        /// 퇴원후열람가능
        /// </summary>
        public static bool 퇴원후열람가능(string chart, ref ItModel it, string Ymd)
        {
            // A setting of 0 days turns the post-discharge window off entirely.
            if (BaseListR.기간.퇴원후기간_일 == 0) return false;

            if (Strings.Trim(Ymd) != "")
            {
                // With a date given, only the admission that covers Ymd counts, and it must have a
                // discharge date.
                it = clsIt.GetDateItModel(chart, Ymd);

                if (string.IsNullOrEmpty(it.teymd))
                {
                    return false;
                }
            }
            else
            {
                // Without a date, the search starts from today minus 퇴원후기간_일 days.
                // GetReRecentItModel is tried when GetRecentItModel gives no discharge date.
                string opd = GetPreviousDate(DateTime.Now.ToString("yyyyMMdd"), BaseListR.기간.퇴원후기간_일);
                it = clsIt.GetRecentItModel(chart, opd);

                if (string.IsNullOrEmpty(it.teymd))
                {
                    it = clsIt.GetReRecentItModel(chart, opd);
                }

                if (string.IsNullOrEmpty(it.teymd))
                    return false;
            }

            DateTime td = getDate(it.teymd);

            // TimeSpan.Days counts whole days only. With discharge 20240101, 14 days and now
            // 20240110, tdd is 9 and the result is true.
            int tdd = DateAndTime.Now.Subtract(td).Days;
            // it.teymd is rewritten to the discharge date plus the window, here 20240115, even
            // when the method returns false. ReadingDays uses this later date as the range end.
            it.teymd = td.AddDays(BaseListR.기간.퇴원후기간_일).ToString("yyyyMMdd");

            return (tdd <= BaseListR.기간.퇴원후기간_일);
        }

        /// <summary>
        /// Moves a yyyyMMdd date back by days, or forward when days is negative. For example,
        /// ("20240110", 3) gives "20240107" and ("20240110", -7) gives "20240117". ParseExact
        /// throws on input that is not in that form.
        /// </summary>
        public static string GetPreviousDate(string inputDate, int days)
        {
            // 문자열을 DateTime로 변환
            DateTime date = DateTime.ParseExact(inputDate, "yyyyMMdd", null);

            // 날짜 계산
            return date.AddDays(0 - days).ToString("yyyyMMdd");
        }
        #endregion

        ///<summary>
        /// 차트내용보기를 켜고 끔.
        /// </summary>
        public static void EMRViewerLoad(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Ibymd = "", bool isChartLoading = false)
        {
            // Calls the full overload with no date window, no form codes and an empty weibgu.
            EMRViewerLoad(mUsrR, Chart, Ibymd, isChartLoading, null, null);
        }

        ///<summary>
        /// 차트내용보기를 켜고 끔.
        /// </summary>
        public static void EMRViewerLoad(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Ibymd, bool isChartLoading, string startYmd, string endYmd)
        {
            EMRViewerLoad(mUsrR, Chart, Ibymd, isChartLoading, startYmd, endYmd, null, "");
        }

        /// <summary>
        /// An open frmEMRViewer, or else an open FrmEMRList, is told to reload the chart, but only
        /// when its ProductName in upper case is "CSPEMRMANAGEMENT". Exceptions from that call are
        /// discarded. With no such form open and isChartLoading false, the viewer is started
        /// through clsEMRManagement in the DLL. With isChartLoading true and no form open, nothing
        /// happens.
        /// </summary>
        public static void EMRViewerLoad(cspVarSetup.clsVarSetup.userRecord mUsrR, string Chart, string Ibymd, bool isChartLoading, string startYmd, string endYmd, string[] formCodes, string weibgu = "")
        {
            object argform2 = Application.OpenForms["frmEMRViewer"];
            if (argform2 == null)
            {
                argform2 = Application.OpenForms["FrmEMRList"];
            }

            if (argform2 != null)
            {
                if (Strings.UCase(((Form)argform2).ProductName) == "CSPEMRMANAGEMENT")
                {
                    try
                    {
                        // Late binding passes the arguments at run time, so a wrong method name or
                        // argument list shows up only as an exception, and the empty catch
                        // discards it.
                        NewLateBinding.LateCall(argform2, null, "ChartLoading", new object[] { startYmd, endYmd, Chart, Ibymd, false }, new string[] { "startYmd", "endYmd" }, null, null, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else if (isChartLoading == false)
            {
                var argform3 = modCommon.DllReflection("pelnodexEMRManagement.dll", "clsEMRManagement");
                // The named-argument list covers five of the eight arguments passed to EMRViewer.
                NewLateBinding.LateCall(argform3, null, "EMRViewer", new object[] { Ibymd, formCodes, startYmd, endYmd, weibgu, null, mUsrR, Chart }, new string[] { "Ibymd", "FormCodes", "startYmd", "endYmd", "weibgu" }, null, null, true);
            }
        }


        /// <summary>
        /// 화면열람 요청
        /// </summary>
        public static void Request(cspVarSetup.clsVarSetup.userRecord mUsrR)
        {
            // Calls the DLL's Permit method, not its Request method, passing the user and a null
            // second argument.
            var argform2 = modCommon.DllReflection("pelnodexEMRManagement.dll", "clsEMRManagement");
            NewLateBinding.LateCall(argform2, null, "Permit", new object[] { mUsrR, null }, null, null, null, true);
        }

        /// <summary>
        /// 화면열람요청(환자정보로 의뢰대기환자 가능한 쿼리 호출 후 사유기재)
        /// </summary>
        public static void Request(cspVarSetup.clsVarSetup.userRecord mUsrR, string chart)
        {
            var argform2 = modCommon.DllReflection("pelnodexEMRManagement.dll", "clsEMRManagement");
            // Calls the DLL's Request method for one chart.
            NewLateBinding.LateCall(argform2, null, "Request", new object[] { mUsrR, chart }, null, null, null, true);
        }

        /// <summary>
        /// 열람요청승인요청환자의 경우 승인없이 바로 열람가능하도록 조회
        /// 의뢰대기적극권고환자도 조회
        /// </summary>
        public static void Permit(cspVarSetup.clsVarSetup.userRecord mUsrR)
        {
            var argform2 = modCommon.DllReflection("pelnodexEMRManagement.dll", "clsEMRManagement");
            // Calls the same Permit method as the one-argument Request, but passes only the user.
            NewLateBinding.LateCall(argform2, null, "Permit", new object[] { mUsrR }, null, null, null, true);
        }

    }
}
