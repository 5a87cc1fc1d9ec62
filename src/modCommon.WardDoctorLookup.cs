/*
 * Looks up the newest bsh row for a chart and admission date, either from a caller-supplied
 * DataSet table or by querying MySQL, and returns its bsh_jinchal value. The code, date, time,
 * reason and flag outputs are filled through ref parameters. A chain of overloads fills in the
 * outputs a caller omits and passes everything to one full method, which chooses between the
 * in-memory and the database source. The same partial class also holds smaller helpers: loading
 * the setup logo and a member's signature over the shared connection, widening a combo box
 * drop-down to fit its items, escaping strings for SQL literals, creating a type from a plug-in
 * DLL by index, appending to dated log files, and a character check on an ID string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using cspModels;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using MySql.Data.MySqlClient;


using Dapper;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Reads the newest row of the DataSet's "bsh" table whose chart and admission date match
        /// and whose date is not after Ymd, and returns its bsh_jinchal. If no row matches, bsCode
        /// and the result become "" and every other ref output keeps whatever value the caller
        /// passed in.
        /// </summary>
        public static string bshJinchalSeekDS(DataSet ibwonDS, string Chart, string Ibymd, string Ymd, ref string bsCode, [Optional, DefaultParameterValue("")] ref string bedYmd, [Optional, DefaultParameterValue("")] ref string bedTime, [Optional, DefaultParameterValue("")] ref string bedReason, [Optional, DefaultParameterValue("")] ref string bedReasonText, [Optional, DefaultParameterValue("0")] ref string bedDay, [Optional, DefaultParameterValue("0")] ref string notDeferBed)
        {
            string bshJinchalSeekDS = default;
            string Query = default;
            string Bscode;
            string Myung = "";
            string Ymd2;
            string BedTime2;
            int k = 0;
            // The DataSet must contain a table named "bsh"; the Tables indexer yields null for a
            // missing name.
            DataTable dt = ibwonDS.Tables["bsh"];

            #region ★Query문 만들기 ★

            // Builds a DataTable.Select filter expression, not SQL. The column names are literal
            // strings inserted as they are, and the argument values go between single quotes
            // without passing through SqlStr, unlike the database path.
            Query = $@"
                    {"bsh_chart"} = '{Chart}' 
                   AND {"bsh_ibymd"} = '{Ibymd}' 
                   AND {"bsh_ymd"} <= '{Ymd}' ";
            #endregion

            #region   Sql 문 만들어서 실행하기

            // Sorting by bsh_ymd descending puts the most recent entry on or before Ymd first, and
            // the loop treats that entry as the current one.
            DataRow[] Dr = dt.Select(Query , " bsh_ymd DESC ");

            if (Dr.Count() < 1)
            {
                bsCode = "";
                bshJinchalSeekDS = "";
            }
            else
            {
                //반복구문
                k = 0;
                // The loop reads at most two rows. The first sets all outputs, and a second row is
                // visited only in the one case described below, where it overrides just bedTime.
                foreach (DataRow row in Dr)
                {
                    k = k + 1;
                    Bscode = Convert.ToString(row["bsh_bscode"] + "").Trim();
                    Ymd2 = Convert.ToString(row["bsh_ymd"] + "").Trim();
                    BedTime2 = Convert.ToString(row["bsh_time"] + "").Trim();

                    if (k == 1)
                    {
                        Myung = Convert.ToString(row["bsh_jinchal"] + "").Trim();
                        bsCode = Bscode.Trim();
                        bedYmd = Ymd2.Trim();
                        // bedTime is not the row's bsh_time. It comes from bsGubunSeek, given the
                        // code's first three characters and characters four to seven and evaluated
                        // at Ymd; e.g. a code "ABC1234X" passes "ABC" and "1234".
                        bedTime = bsGubunSeek(Strings.Left(bsCode, 3), Strings.Mid(bsCode, 4, 4), Ymd); 
                        bedReason = Convert.ToString(row["bsh_etc1"] + "").Trim();
                        bedReasonText = Convert.ToString(row["bsh_etc2"] + "").Trim();
                        notDeferBed = Convert.ToString(row["bsh_etc3"] + "").Trim();

                        // The checks that follow decide whether to stop at this row. When Ibymd
                        // equals Ymd the loop stops. Otherwise it stops if this row's date differs
                        // from Ymd, or if the date equals Ymd and bsh_time is non-empty with a
                        // numeric value under 1200. E.g. time "0930" (Val 930) stops, while "1300"
                        // or an empty time moves on to the previous row.
                        bedDay = "0";
                        //퇴원의경우
                        if ((Strings.Trim(Ibymd) ?? "") != (Strings.Trim(Ymd) ?? ""))
                        {
                            //퇴원일자만 없는경우에만 수납
                            if ((Strings.Trim(Ymd2) ?? "") == (Strings.Trim(Ymd) ?? ""))
                            {
                                //투약일수가 있는경우에만 수납 -> 201408 퇴원일 투약된경우
                                if ((Strings.Trim(BedTime2) ?? "") != "" && Conversion.Val(BedTime2) < 1200)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Reached only for the second-newest row. bedTime is recomputed from that
                        // row's code, every other output keeps the newest row's values, and the
                        // loop ends.
                        bedTime = bsGubunSeek(Strings.Left(Bscode, 3), Strings.Mid(Bscode, 4, 4), Ymd);
                        break;
                    }
                } 
                #endregion
                bshJinchalSeekDS = Myung;
            }

            Dr = null;
            dt.Dispose();
            dt = null;
            return bshJinchalSeekDS;
        }

        /// <summary>
        /// Overload for callers that only need the returned bsh_jinchal value; it supplies
        /// throwaway locals for every ref output.
        /// </summary>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd)
        {
            string bsCode = "";
            string bedYmd = "";
            string bedTime = "";
            string bedReason = "";
            string bedReasonText = "";
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode)
        {
            // Each overload in this chain keeps the outputs its caller asked for and fills the
            // rest with empty locals before delegating to the full signature. Those locals are
            // discarded on return, so their starting values never reach the caller.
            string bedYmd = "";
            string bedTime = "";
            string bedReason = "";
            string bedReasonText = "";
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd)
        {
            string bedTime = "";
            string bedReason = "";
            string bedReasonText = "";
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime)
        {
            string bedReason = "";
            string bedReasonText = "";
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime, ref string bedReason)
        {
            string bedReasonText = "";
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime, ref string bedReason, ref string bedReasonText)
        {
            string bedDay = "";
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime, ref string bedReason, ref string bedReasonText, ref string bedDay)
        {
            string notDeferBed = "";
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime, ref string bedReason, ref string bedReasonText, ref string bedDay, ref string notDeferBed)
        {
            // Passing a null DataSet makes the full method query the database through tCon.
            return bshJinchalSeek(tCon, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed, (DataSet)null);
        }

        /// <summary>
        /// 수납대상 세팅
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Ibymd"></param>
        /// <param name="Ymd"></param>
        /// <param name="bsCode"></param>
        /// <param name="bedYmd"></param>
        /// <param name="bedTime"></param>
        /// <param name="bedReason"></param>
        /// <param name="bedReasonText"></param>
        /// <param name="bedDay"></param>
        /// <param name="notDeferBed"></param>
        /// <param name="ibwonDS"></param>
        /// <returns></returns>
        public static string bshJinchalSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, ref string bsCode, ref string bedYmd, ref string bedTime, ref string bedReason, ref string bedReasonText, ref string bedDay, ref string notDeferBed, DataSet ibwonDS = null)
        {
            string bshJinchalSeek = default;
            string Filter = default;
            string Bscode;
            string Myung = "";
            string Ymd2;
            string BedTime2;
            int k = 0;

            // A DataSet is used only when it has at least one table. It is then searched in memory
            // and tCon is not touched.
            if (ibwonDS != null && ibwonDS.Tables.Count > 0)    //dataSet 이 존재한다면
            {
                bshJinchalSeek = bshJinchalSeekDS(ibwonDS, Chart, Ibymd, Ymd, ref bsCode, ref bedYmd, ref bedTime, ref bedReason, ref bedReasonText, ref bedDay, ref notDeferBed);
            }
            else
            {
                // In the database path every output except bsCode is reset before querying. When
                // no row is found, the caller therefore gets "" for the date, time and reason
                // outputs and "0" for bedDay and notDeferBed, rather than its previous values.
                bedYmd = "";
                bedTime = "";
                bedReason = "";
                bedReasonText = "";
                bedDay = "0";
                notDeferBed = "0";

                #region ★Query문 만들기 ★

                // Values pass through SqlStr so that quotes and backslashes inside them cannot end
                // the string literal. Rows dated after Ymd are excluded, and the newest row comes
                // first.
                Filter = $@" SELECT bsh_ymd, bsh_time, bsh_bscode, bsh_jinchal, bsh_etc1, bsh_etc2, bsh_etc3 FROM bsh 
                 WHERE bsh_chart = '{SqlStr(Chart)}' 
                   AND bsh_ibymd = '{SqlStr(Ibymd)}' 
                   AND bsh_ymd <= '{SqlStr(Ymd)}' 
                 ORDER BY bsh_ymd DESC ";
                #endregion

                #region   Sql 문 만들어서 실행하기

                // My_SELECT runs the text against the given connection, with WSREC.DBDir passed
                // along unchanged.
                DataTable dt = My_SELECT(tCon, Filter, WSREC.DBDir);
                if (dt.Rows.Count < 1)
                {
                    bsCode = "";
                    bshJinchalSeek = "";
                }
                else
                {
                    //반복구문
                    k = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        k = k + 1;
                        Bscode = Convert.ToString(row["bsh_bscode"] + "").Trim();
                        Ymd2 = Convert.ToString(row["bsh_ymd"] + "").Trim();
                        BedTime2 = Convert.ToString(row["bsh_time"] + "").Trim();

                        // Unlike the DataSet path, this loop stops after the first row, so every
                        // output, bedTime included, comes from the newest row.
                        if (k == 1)
                        {
                            Myung = Convert.ToString(row["bsh_jinchal"] + "").Trim();
                            bsCode = Bscode.Trim();
                            bedYmd = Ymd2.Trim();
                            bedTime = bsGubunSeek(Strings.Left(bsCode, 3), Strings.Mid(bsCode, 4, 4), Ymd);
                            bedReason = Convert.ToString(row["bsh_etc1"] + "").Trim();
                            bedReasonText = Convert.ToString(row["bsh_etc2"] + "").Trim();
                            notDeferBed = Convert.ToString(row["bsh_etc3"] + "").Trim();

                            bedDay = "0";
                            break;
                        }
                        else
                        {
                            bedTime = bsGubunSeek(Strings.Left(Bscode, 3), Strings.Mid(Bscode, 4, 4), Ymd);
                            break;
                        }
                    } 
                    #endregion
                    bshJinchalSeek = Myung;
                }
                dt.Dispose();
                dt = null;
            }
            return bshJinchalSeek;
        }

        /// <summary>
        /// Loads the logo stored in the setup row with su_kwamok '01' and su_no '040' over the
        /// shared myCon connection. tImage becomes null when no such row exists or its su_image is
        /// DBNull.
        /// </summary>
        public static void LogoSearch(ref Image tImage)
        {
            #region ★Query문 만들기 ★

            string Query = $@" SELECT su_image FROM setup";
            Query += $@" WHERE {"su_kwamok"} = '01'";
            Query += $@" AND {"su_no"} = '040'";
            // Rows whose su_image is an empty string are excluded in the query itself.
            Query += $@" AND {"su_image"} <> '' ";

            #endregion



            #region   Sql 문 만들어서 실행하기
            DataTable dt = My_SELECT(myCon, Query, WSREC.DBDir);

            if (dt.Rows.Count > 0)
            {
                if (!Information.IsDBNull(dt.Rows[0]["su_image"]))
                {
                    // Only the first returned row is used, and ImgLoad turns its bytes into an
                    // Image.
                    tImage = ImgLoad((byte[])dt.Rows[0]["su_image"]);
                }
                else
                {
                    tImage = null;
                }
            }
            else
            {
                tImage = null;
            }

            #endregion

            dt = null;
        }

        /// <summary>
        /// Returns the member's user_sign bytes as a hex string via Bytes_To_Hex. The result is
        /// null when the user_id has no row or the column is DBNull.
        /// </summary>
        public static string SignStringByID(string Id)
        {
            string SignStringByID = default;
            string Query;

            Query = string.Format(" SELECT user_sign FROM member WHERE user_id = '{0}' ", SqlStr(Id));

            DataTable dt = My_SELECT(myCon, Query, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                // DBNull is mapped to null before the cast, because casting DBNull to byte[] would
                // throw.
                byte[] signBytes = dt.Rows[0]["user_sign"] == System.DBNull.Value ? null : (byte[])dt.Rows[0]["user_sign"];
                if (signBytes != null)
                {
                    SignStringByID = Bytes_To_Hex(signBytes);
                }
                else
                {
                    SignStringByID = null;
                }
            }
            else
            {
                SignStringByID = null;
            }

            return SignStringByID;
        }

        /// <summary>
        /// Sets a combo-like control's DropDownWidth so that the widest item fits. Late binding
        /// lets any object exposing Width, Items, Font, DrawMode and DropDownWidth be passed.
        /// </summary>
        public static void ComboDropDownWidth(object sender)
        {
            int fontWidth;
            // Starts from the control's own width, so the drop-down is never made narrower than
            // the control.
            int accessWidth = Conversions.ToInteger(NewLateBinding.LateGet(sender, null, "Width", new object[] { }, null, null, null));
            foreach (var vT in (IEnumerable)NewLateBinding.LateGet(sender, null, "Items", new object[] { }, null, null, null))
            {
                fontWidth = TextRenderer.MeasureText(RuntimeHelpers.GetObjectValue(vT).ToString(), (Font)NewLateBinding.LateGet(sender, null, "Font", new object[] { }, null, null, null)).Width;
                // Each item is compared against the running width, which may already include
                // padding added for an earlier item.
                if (fontWidth > accessWidth)
                {
                    // With DrawMode.Normal the measured text width is used directly. For other
                    // modes, or when DrawMode is not a DrawMode value, padding of 21 plus 5.1% of
                    // the text width is added; e.g. 200 px of text gives Math.Round(21 + 10.2) =
                    // 31, so 231.
                    if (NewLateBinding.LateGet(sender, null, "DrawMode", new object[] { }, null, null, null) is DrawMode comboBox && comboBox == DrawMode.Normal)
                    {
                        accessWidth = fontWidth;
                    }
                    else
                    {
                        int scrolldif = (int)Math.Round(21 + fontWidth * 0.051);
                        accessWidth = fontWidth + scrolldif;
                    }
                }
            }
            // DropDownWidth is set once, after all items are measured. An empty Items list leaves
            // it equal to Width.
            NewLateBinding.LateSet(sender, null, "DropDownWidth", new object[] { accessWidth }, null, null);
        }
        ///<summary>
        /// 특정 문자 변환모듈
        /// </summary>    
        /// <param name="Myung"></param>
        /// <returns></returns>
        public static string SqlStr(string Myung, int StrSize = 0)
        {
            // A null input passes through as null instead of throwing.
            if (Myung == null)
            {
                return null;
            }
            else
            {
                // Backslashes must be doubled before quotes are escaped. In the reverse order, the
                // backslash added before each quote would itself be doubled and the quote would be
                // left unescaped. E.g. O'Neil becomes O\'Neil, and a\b becomes a\\b.
                Myung = Myung.Replace("\\", "\\\\");
                Myung = Myung.Replace("'", "\\'");
                // NUL characters are removed rather than escaped.
                return Myung.Replace("\0", "");
            }
        }

        /// <summary>
        /// Applies the same three replacements as SqlStr, in the same order, working on a separate
        /// variable.
        /// </summary>
        public static string SqlString(string Myung)
        {
            string Myung2;
            if (Myung == null)
            {
                return null;
            }

            Myung2 = Myung.Replace("\\", "\\\\");
            Myung2 = Myung2.Replace("'", "\\'");
            return Myung2.Replace("\0", "");
        }
        /// <summary>
        /// 특정 동적폼을 호출하는 함수
        /// </summary>
        /// <param name="Gubun"></param>
        /// <returns></returns>
        public static object Seek(string Gubun)
        {
            string msUTILDLL;
            System.Reflection.Assembly assemDLL;
            // The plug-in must be named pelnodexSeek.dll and sit in the application's startup
            // folder. If the file is absent, the method returns null without raising an error.
            msUTILDLL = Application.StartupPath + "\\" + "pelnodexSeek" + ".dll";
            if (!System.IO.File.Exists(msUTILDLL))
            {
                return null;
            }
            else
            {
                assemDLL = System.Reflection.Assembly.LoadFile(msUTILDLL);
                if (assemDLL is null)
                {
                    return null;
                }
                else
                {
                    // Gubun is parsed as an integer and used as an index into the assembly's
                    // exported types. A non-numeric value or an index past the end throws, and
                    // which type each number selects depends on the order GetExportedTypes
                    // returns. The chosen type needs a public parameterless constructor for
                    // Activator.CreateInstance.
                    return RuntimeHelpers.GetObjectValue(Activator.CreateInstance(assemDLL.GetExportedTypes()[Conversions.ToInteger(Gubun)]));
                }
            }
        }

        /// <summary>
        /// Appends a tab-separated line to Log\yyyy\yyyyMMdd\&lt;pelnodexName&gt;.txt under the
        /// startup folder. Any failure, including in the popup, is swallowed so logging never
        /// throws to the caller.
        /// </summary>
        public static void ErrLog(string pelnodexName, string JobGubun, string Message, bool PopupMsg = true)
        {
            StreamWriter sw;
            string Dir;
            string FileName;
            string FileFolder;
            string FileLastDir;
            // The year and day folders come from the clock at call time, which gives one file per
            // log name per day.
            FileLastDir = "\\Log\\" + DateTime.Now.ToString("yyyy") + "\\" + DateTime.Now.ToString("yyyyMMdd");
            Dir = Application.StartupPath + FileLastDir;
            FileName = pelnodexName + ".txt";
            FileFolder = Dir + "\\" + FileName;
            try
            {
                // The popup runs inside the try, so an error while showing it is swallowed too. It
                // is shown before the line is written to the file.
                if (PopupMsg)
                {
                    Msg(Message, MessageBoxButtons.OK, 1, "");
                }

                if (!System.IO.Directory.Exists(Dir))
                {
                    System.IO.Directory.CreateDirectory(Dir);
                }

                // Opening with append set to true adds to an existing file or creates a missing
                // one. Each line holds the timestamp, JobGubun and Message, separated by tabs.
                sw = new StreamWriter(FileFolder, true);
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + JobGubun + "\t" + Message);
                sw.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Logs the same way as ErrLog, but the file name and job label are derived from the call
        /// stack instead of being passed in.
        /// </summary>
        public static void ErrLog2(string Message, bool PopupMsg = true)
        {
            StackTrace stackTrace;
            StackFrame Frame;
            string Dir;
            string FileName;
            string FileFolder;
            string FileLastDir;
            string JobGubun;
            StreamWriter sw;
            // The stack and path work happens before the try, so an exception raised here reaches
            // the caller, whereas failures while writing are swallowed.
            stackTrace = new StackTrace();
            // Frame 1 is the method that called ErrLog2. Its reflected type name and method name,
            // e.g. SomeForm.Save, become the job label.
            Frame = stackTrace.GetFrame(1);
            FileLastDir = "\\Log\\" + DateTime.Now.ToString("yyyy") + "\\" + DateTime.Now.ToString("yyyyMMdd");
            Dir = Application.StartupPath + FileLastDir;
            // Frame 0 is ErrLog2 itself, so the log file is named after the assembly that contains
            // this class, not after the caller's assembly.
            FileName = stackTrace.GetFrame(0).GetMethod().ReflectedType.Assembly.GetName().Name + ".txt";
            JobGubun = Frame.GetMethod().ReflectedType.Name + "." + Frame.GetMethod().Name;
            FileFolder = Dir + "\\" + FileName;

            try
            {
                if (PopupMsg)
                {
                    Msg(Message, MessageBoxButtons.OK, 1, "");
                }

                if (!System.IO.Directory.Exists(Dir))
                {
                    System.IO.Directory.CreateDirectory(Dir);
                }

                sw = new StreamWriter(FileFolder, true);
                sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + JobGubun + "\t" + Message);
                sw.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 영유아건강검진 가능여부 체크
        /// </summary>
        /// <param name="Jumin"></param>
        /// <param name="Ymd"></param>
        public static string BabyCheck(string Jumin, string Ymd)
        {
            // Returns "1" only when the seventh character of Jumin is 3, 4, 7 or 8 and characters
            // eight to twelve are "00000"; every other input returns "0".
            string BabyCheck = default;
            string Gender, BirthYmd;

            // Strings.Mid is 1-based, so this takes the seventh character. A Jumin shorter than
            // seven characters yields an empty string here and falls through to "0".
            Gender = Strings.Trim(Strings.Mid(Jumin, 7, 1));
            if (Gender == "3" || Gender == "4" || Gender == "7" || Gender == "8")
            {
                BirthYmd = "20" + Strings.Mid(Jumin, 1, 6);

                //예방접종등록시 오류나므로 대체예방접종여부 체크 안하기로함 2011.12.09
                if (Strings.Mid(Jumin, 8, 5) == "00000")
                {
                    BabyCheck = "1";
                }
                else
                {
                    BabyCheck = "0";
                }
            }
            else
            {
                BabyCheck = "0";
            }
            return BabyCheck;
        }
    }
}
