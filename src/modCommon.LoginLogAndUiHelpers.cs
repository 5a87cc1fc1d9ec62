/*
 * Shared static helpers for a Windows Forms client backed by MySQL. They write and close login
 * records, build history-table names and padded chart numbers, attach select-all and numeric-input
 * behaviour to editor controls, launch processes, resolve printer names through WMI, fill combo
 * boxes from the bsbase table, compute summary flag strings for a visit, and show a custom message
 * dialog. Database work goes through My_SELECT and My_EXECUTE on the shared connection myCon,
 * usually against WSREC.DBDir. The login helpers form a pair: LoginLogInsert returns the auto id
 * that LoginLogInsert_Out needs to stamp the end time on the same row. Caller-supplied values that
 * go inside quoted SQL literals are passed through EscapeSqlValue first.
 */
using cspCalculateStructure;
using cspModels;
using cspRepositories;
using cspVarSetup;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.Editors.DateTimeAdv;
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using static cspVarSetup.clsVarSetup;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Turns any value into text, with null becoming an empty string, and escapes it with
        /// MySqlHelper.EscapeString so it can sit between single quotes in hand-built SQL.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return MySqlHelper.EscapeString(System.Convert.ToString(value) ?? "");
        }

        /// <summary>
        /// Writes one loginlog row for the user and program and returns its auto-increment id,
        /// which the caller keeps and later passes to LoginLogInsert_Out. The start time is the
        /// server's current time as a 14-digit yyyyMMddHHmmss string, so the database clock is used
        /// rather than the client's.
        /// </summary>
        public static int LoginLogInsert (userRecord tUserR, string PRONAME)
        {
            string SqlStr;
            DataTable dt;
            // Stays 0 when the id lookup returns no rows, and that 0 is what the caller receives.
            int LogAuto = 0;

            // REPLACE INTO acts as a plain insert unless a row with the same unique key already
            // exists, in which case MySQL deletes that row and inserts this one.
            SqlStr = " REPLACE INTO loginlog ";

            SqlStr += " ( ll_date, ll_user, ll_username, ll_password, ll_computer, ll_computerip, ll_program, ll_all, ll_aselect, ll_ainsert, ll_adelete, ll_aupdate, ll_aprint, ";
            SqlStr += " ll_etc1, ll_etc2, ll_etc3, ll_etc4, ll_etc5 ) ";

            SqlStr += " VALUES ( ";
            // The password column and the five ll_etc columns are always written as empty strings.
            // Machine name and IP come from the shared COMNAME and COMIP values, and the
            // permission flags come from the user record.
            SqlStr += " DATE_FORMAT(now(),'%Y%m%d%H%i%s'), '" + EscapeSqlValue(tUserR.ID) + "', '" + EscapeSqlValue(tUserR.Name) + "', '', '" + EscapeSqlValue(COMNAME) + "', '" + EscapeSqlValue(COMIP) + "', '" + EscapeSqlValue(PRONAME) + "', '" + EscapeSqlValue(tUserR.All) + "', ";
            SqlStr += " '" + EscapeSqlValue(tUserR.aSelect) + "', '" + EscapeSqlValue(tUserR.aInsert) + "', '" + EscapeSqlValue(tUserR.aDelete) + "', '" + EscapeSqlValue(tUserR.aUpdate) + "', '" + EscapeSqlValue(tUserR.aPrint) + "', '', '', '', '', '' ) ";
            My_EXECUTE(myCon, SqlStr, WSREC.DBDir);

            // LAST_INSERT_ID is tracked per connection in MySQL, so this query must run on the
            // same myCon directly after the REPLACE to return the id of the row just written.
            SqlStr = " SELECT LAST_INSERT_ID() ";
            dt = My_SELECT(myCon, SqlStr, "");

            if (dt.Rows.Count > 0)
            {
                LogAuto = System.Convert.ToInt32(dt.Rows[0][0]);
            }

            return LogAuto;
        }

    // Optional Parameter (tUserR, PRONAME) => tUserR : user명, PRONAME : 프로그램 명
    public static void LoginLogInsert_Out(int LogAuto)
    {
        // Delegates with a default user record and an empty program name. Only LogAuto affects the
        // resulting update.
        LoginLogInsert_Out(LogAuto, default(userRecord), "");
    }

    public static void LoginLogInsert_Out(int LogAuto, userRecord tUserR, string PRONAME)
    {
        // Sets ll_enddate on the row whose ll_auto equals LogAuto, using the same 14-digit server
        // timestamp as the insert. The user record and program name take no part in the statement.
        string SqlStr = "";

            SqlStr = " UPDATE loginlog ";
            SqlStr += "  SET ll_enddate =  DATE_FORMAT(now(),'%Y%m%d%H%i%s') ";
            SqlStr += " WHERE ll_auto = " + System.Convert.ToString(LogAuto) + " ";
            My_EXECUTE(myCon, SqlStr, WSREC.DBDir);
        }

        public static string HistoryTableNameSeek(string Chart, bool tHanbang = false)
        {
            // Builds a history table name from a chart. A numeric chart is grouped 1000 per table:
            // it is rounded up to the next multiple of 1000 above it and zero-padded to eight
            // digits. Any other text is used unchanged. The prefix is "d", or "hd" when tHanbang
            // is true.
            string functionReturnValue = null;
            string Str = null; //이력TABLE명을 return 하기 위해...

            if (Microsoft.VisualBasic.Information.IsNumeric(Chart))
            {
                // Example: chart 12345 gives 12.345, truncated to 12, plus 1 gives 13, times 1000
                // gives 13000. An exact multiple such as 12000 also moves up, to 13000.
                Str = System.Convert.ToString((((long)(System.Math.Round(myVal(Chart)) / 1000L)) + 1) * 1000L);
                // 13000 becomes "00013000", so the final name is "d00013000" or "hd00013000".
                Str = Strings.Format(myVal(Str), "00000000");
            }
            else
            {
                Str = Chart; //차트번호
            }

            string TempHistoryTable = "d" + Str;

            if (tHanbang)
            {
                TempHistoryTable = "hd" + Str;
            }

            functionReturnValue = TempHistoryTable;

            return functionReturnValue;
        }

        public static void BlobToFile(byte[] ImageByteArray, string ImageFile)
        {
            // Creates the file, or overwrites it if it already exists, with exactly the given
            // bytes.
            System.IO.File.WriteAllBytes(ImageFile, ImageByteArray);
        }

        public static void SetTextBoxesInFormToSelectAll(Control control)
        {
            // Walks the control tree depth-first and hands every control of the four listed editor
            // types to TxtSelectALL. It recurses into any control that has children. The test is
            // exact type equality, so subclasses of these types are not matched. Handlers are
            // added with +=, so calling this twice on the same form attaches them twice.
            foreach (Control ctrl in control.Controls)
            {
                if (ctrl.GetType() == typeof(DevExpress.XtraEditors.TextEdit) 
                    || ctrl.GetType() == typeof(TextBox) 
                    || ctrl.GetType() == typeof(DevComponents.DotNetBar.Controls.TextBoxX) 
                    || ctrl.GetType() == typeof(DevComponents.DotNetBar.TextBoxItem))
                {
                    TxtSelectALL(ctrl);
                }

                if (ctrl.HasChildren)
                {
                    SetTextBoxesInFormToSelectAll(ctrl);
                }
            }
        }

        public static void TxtSelectALL(params object[] TxtObj)
        {
            // Subscribes each argument to the shared clsSelectALLEvent handlers, with a handler
            // set chosen by type. TextBoxX gets MouseUp and Leave. TextBoxItem gets MouseUp plus
            // GotFocus and LostFocus. Anything else is treated as a Control and gets MouseUp,
            // Enter and Leave.
            foreach (object tempLoopVar_TxtObj in TxtObj)
            {
                object TxtInstance = tempLoopVar_TxtObj;
                bool NoNull = true;
                if ((bool) NoNull && TxtInstance is DevComponents.DotNetBar.Controls.TextBoxX)
                {
                    var instance = (DevComponents.DotNetBar.Controls.TextBoxX)TxtInstance;
                    instance.MouseUp += clsSelectALLEvent.SelectAll_MouseUp;
                    instance.Leave += clsSelectALLEvent.SelectAll_Leave;
                }
                else if ((bool)NoNull && TxtInstance is DevComponents.DotNetBar.TextBoxItem)
                {
                    var instance = (DevComponents.DotNetBar.TextBoxItem)TxtInstance;
                    instance.MouseUp += clsSelectALLEvent.SelectAll_MouseUp;
                    instance.GotFocus += clsSelectALLEvent.SelectAll_Enter;
                    instance.LostFocus += clsSelectALLEvent.SelectAll_Leave;
                }
                else
                {
                    // This is a direct cast, so an argument that is not a Control throws
                    // InvalidCastException here. A null element passes the cast and is then
                    // skipped by the null check.
                    var instance = (Control)TxtInstance;
                    if (instance != null)
                    {
                        instance.MouseUp += clsSelectALLEvent.SelectAll_MouseUp;
                        instance.Enter += clsSelectALLEvent.SelectAll_Enter;
                        instance.Leave += clsSelectALLEvent.SelectAll_Leave;
                    }
                }
            }
        }

        public static void dtiSetMaxYear9999(params DateTimeInput[] dTiObj)
        {
            // Each control gets its own DateTimeMaxYearEvent instance, which installs its handlers
            // on that control.
            foreach (DateTimeInput Ctrl in dTiObj)
            {
                new DateTimeMaxYearEvent().SetHandler(Ctrl);
            }
        }

        public static void ProcessStart(string FileName, bool Hide = false)
        {
            // Starts the file using default start info, hiding the window only when Hide is true.
            // It returns without waiting and without keeping the Process object.
            System.Diagnostics.Process p1;
            p1 = new System.Diagnostics.Process();

            if (Hide) {
                p1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            }

            p1.StartInfo.FileName = FileName;
            p1.Start();
        }

        public static void ProcStart(string FileName, string Agu = "", System.Diagnostics.ProcessWindowStyle WinStyle = System.Diagnostics.ProcessWindowStyle.Normal)
        {
            // Both branches leave StartInfo.WindowStyle equal to WinStyle; the Normal branch
            // simply sets it explicitly. The Process object is not kept, so the caller cannot wait
            // on it or read its exit code.
            System.Diagnostics.Process p1;
            p1 = new System.Diagnostics.Process();

            if (WinStyle == System.Diagnostics.ProcessWindowStyle.Normal)
            {
                p1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            }
            else
            {
                p1.StartInfo.WindowStyle = WinStyle;
            }

            p1.StartInfo.FileName = FileName;
            p1.StartInfo.Arguments = Agu;
            p1.Start();
        }

        public static void TxtNumeric_Keypress (object sender, KeyPressEventArgs e, int Sosu = 0, double MinValue = -9999d, double MaxValue = 9999d)
        {
            // KeyPress filter for numeric text. It works on any sender that exposes
            // SelectionStart, SelectionLength and Text, reading and writing them by late binding.
            // Every key except backspace is marked handled, so the control never inserts it
            // itself. Instead the method builds the resulting text, writes it back when accepted,
            // and moves the caret. Sosu is the number of decimal places allowed, and MinValue and
            // MaxValue bound digit input.
            if (e.KeyChar != Convert.ToChar(8))
            { //삭제키

                e.Handled = true; //숫자이외는 키보드 입력실패
                // Accepts digits, '.' and '-', but refuses '.' when Sosu is 0. Because | binds
                // tighter than &&, the decimal-point test applies to all three alternatives.
                if (Char.IsDigit(e.KeyChar) | e.KeyChar.ToString() == "." | e.KeyChar.ToString() == "-" && !(Sosu == 0 & e.KeyChar.ToString() == "."))
                {
                    int selectedIndex = System.Convert.ToInt32(Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "SelectionStart", Microsoft.VisualBasic.CallType.Get));
                    int selectLen = System.Convert.ToInt32(Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "SelectionLength", Microsoft.VisualBasic.CallType.Get));
                    string AllNum = Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "Text", Microsoft.VisualBasic.CallType.Get).ToString();

                    // The typed key replaces the selected span. Example: text "12.5" with the
                    // caret at 2 and no selection gives BefText "12" and AftText ".5". Typing 3
                    // then gives "123.5".
                    string BefText = Strings.Left(AllNum, selectedIndex);
                    string AftText = Strings.Mid(AllNum, selectedIndex + selectLen + 1);

                    string RstText = BefText + e.KeyChar + AftText;

                    // A keystroke whose result IsNumeric rejects is swallowed, leaving the text
                    // unchanged.
                    if (Microsoft.VisualBasic.Information.IsNumeric(RstText))
                    {
                        // '.' and '-' skip the range and decimal-place checks. A '-' is accepted
                        // only at the very start of the text.
                        if (e.KeyChar.ToString() == "." | e.KeyChar.ToString() == "-")
                        {
                            if (e.KeyChar.ToString() == "-" & selectedIndex != 0) {
                                return;
                            }

                            Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "Text", Microsoft.VisualBasic.CallType.Set, RstText);
                        }
                        else if (System.Convert.ToDouble(RstText) >= MinValue & System.Convert.ToDouble(RstText) <= MaxValue)
                        {
                            // Truncation applies only when the text has exactly one decimal point.
                            if (RstText.Split(new char[]{ 
                                '.'
                                }).Count() == 2) {
                                // Keeps Sosu digits after the point. Example: Sosu 2 and "3.141"
                                // give InStr 2, so Mid(…, 1, 4) returns "3.14".
                                RstText = Strings.Mid(RstText, 1, Strings.InStr(RstText, ".") + Sosu);
                            }

                            // The text is written back as typed, so trailing zeros after the
                            // decimal point are kept.
                            Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "Text", Microsoft.VisualBasic.CallType.Set, RstText);
                        }

                        // Puts the caret just after the typed character. This also runs for a
                        // digit that failed the range check, in which case the text itself is
                        // unchanged.
                        Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(sender, "SelectionStart", Microsoft.VisualBasic.CallType.Set, Strings.Len(BefText + e.KeyChar));
                    }
                }
            }
        }

        public static string Bstrim (string Str, int Gu)
        {
            // Only nine-character input is reformatted; any other length, including null, is
            // returned as given. Gu 0 splits the code 3/4/2 with slashes. Gu 1, when the whole
            // code is numeric, returns the middle four digits as an integer followed by the suffix
            // "호". Other Gu values return the input unchanged.
            if (Strings.Len(Str) == 9)
            {
                if (Gu == 0)
                {
                    // Example: "123004501" gives "123/0045/01".
                    Str = Strings.Left(Str, 3) + "/" + Strings.Mid(Str, 4, 4) + "/" + Strings.Mid(Str, 8, 2);
                }
                else if (Gu == 1 && Microsoft.VisualBasic.Information.IsNumeric(Str))
                {
                    // Example: "123004501" gives "45호", because the integer conversion drops the
                    // leading zeros of "0045".
                    Str = System.Convert.ToString(System.Convert.ToInt32(Strings.Mid(Str, 4, 4))) + "호";
                }
            }

            return Str;
        }

        public static object Win32_PrinterObj
        {
            get
            {
                // Each read runs a fresh WMI query through the winmgmts moniker and returns the
                // Win32_Printer instance collection as a late-bound object.
                return Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Microsoft.VisualBasic.Interaction.GetObject("winmgmts:", null), "InstancesOf", Microsoft.VisualBasic.CallType.Method, "Win32_Printer");
            }
        }

        public static string Get_PrinterName(string pName, object Win32_Printer = null, bool ReturnPort = false)
        {
            // Matches pName case-insensitively against each printer's name or port, and returns
            // that printer's name, or its port when ReturnPort is true. An empty pName, or one
            // that matches nothing, falls back to the default printer's name. Passing in a
            // collection already read from Win32_PrinterObj avoids a new WMI query on each call.
            string PrinterName;

            if (Win32_Printer == null) {
                Win32_Printer = Win32_PrinterObj;
            }

            
            if (!string.IsNullOrEmpty(pName))
            {
                PrinterName = pName;
                bool HasPrinter;

                try
                {
                    // If reading Count fails, the error goes to ErrLog2 and pName is returned as
                    // given, with no default-printer fallback.
                    HasPrinter = Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Win32_Printer, "Count", Microsoft.VisualBasic.CallType.Get).ToString() != "0";
                }
                catch (Exception ex)
                {
                    ErrLog2(ex.ToString(), false);
                    PrinterName = pName;
                    return PrinterName;
                }

                if (HasPrinter)
                {
                    foreach (object Printer in (System.Collections.IEnumerable)Win32_Printer)
                    {
                        // The bitwise | always reads both the Name and the Portname property on
                        // each printer.
                        if (string.Compare(System.Convert.ToString(Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Printer, "Name", Microsoft.VisualBasic.CallType.Get)), pName, true) == 0 | string.Compare(System.Convert.ToString(Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Printer, "Portname", Microsoft.VisualBasic.CallType.Get)), pName, true) == 0)
                        {
                            PrinterName = System.Convert.ToString(Microsoft.VisualBasic.Interaction.IIf(ReturnPort, Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Printer, "Portname", Microsoft.VisualBasic.CallType.Get), Microsoft.VisualBasic.CompilerServices.Versioned.CallByName(Printer, "Name", Microsoft.VisualBasic.CallType.Get)));
                            return PrinterName;
                        }
                    }
                }
            }

            // Reached when pName is empty, when no printer is installed, or when nothing matched.
            PrinterSettings DefaultPrinter = new PrinterSettings();
            PrinterName = DefaultPrinter.PrinterName;

            return PrinterName;
        }

        public static void ComboBsbase(object ComObj, bool AllAdd = false)
        {
            // Binds a late-bound combo box to the station rows of bsbase (bsb_index '1'), keyed by
            // bsb_station and displaying bsb_stationname. AllAdd puts a "00" entry first. If the
            // query returns no rows, the control's binding is left untouched. A station code that
            // appears twice, or a code "00" when AllAdd is set, makes Dictionary.Add throw.
            string SQL = "";
            DataTable DtRd = new DataTable();

            SQL = "";
            SQL += "\n" + "SELECT bsb_station, bsb_stationname";
            SQL += "\n" + "FROM bsbase";
            SQL += "\n" + "WHERE bsb_index =  '1'";
            DtRd = My_SELECT(myCon, SQL, WSREC.DBDir);

            if (DtRd.Rows.Count > 0)
            {
                Dictionary<string, string> SUB = new Dictionary<string, string>();

                if (AllAdd)
                {
                    SUB.Add("00", "전체");
                }

                foreach (DataRow Dr in DtRd.Rows) {
                    SUB.Add(Dr["bsb_station"].ToString(), Dr["bsb_stationname"].ToString());
                }

                // Set by late binding, so ComObj can be any object exposing DataSource,
                // DisplayMember and ValueMember. The BindingSource over the dictionary yields
                // KeyValuePair items, hence "Value" for display and "Key" for the value.
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] { new BindingSource(SUB, null) }, null, null);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "DisplayMember", new object[] { "Value" }, null, null);
                Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(ComObj, null, "ValueMember", new object[] { "Key" }, null, null);
            }

            DtRd = null;
        }

        public static void ComboBsbase_sub(DevComponents.DotNetBar.Controls.ComboBoxEx ComObj, string bsStation)
        {
            string SQL = "";
            DataTable DtRd = null;

            // The "00" entry is always first and is selected at the end. With an empty station, no
            // query runs and it is the only entry. Otherwise the station's bsb_index '2' rows are
            // added, keyed by bsb_ward.
            Dictionary<string, string> SUB = new Dictionary<string, string>();
            SUB.Add("00", "전체");

            if (!string.IsNullOrEmpty(bsStation))
            {
                SQL = "";
                SQL += "\n" + "SELECT bsb_ward, bsb_wardname";
                SQL += "\n" + "FROM bsbase";
                SQL += "\n" + "WHERE bsb_index =  '2'";
                SQL += "\n" + " AND bsb_station = '" + EscapeSqlValue(bsStation) + "' ";
                DtRd = My_SELECT(myCon, SQL, WSREC.DBDir);
                if (DtRd.Rows.Count > 0)
                {
                    foreach(DataRow Dr in DtRd.Rows)
                    {
                        // A ward code repeated within the station makes Dictionary.Add throw.
                        SUB.Add(Dr["bsb_ward"].ToString(), Dr["bsb_wardname"].ToString());
                    }
                }

                DtRd = null;
            }

            ComObj.DataSource      = new System.Windows.Forms.BindingSource(SUB, null);
            ComObj.DisplayMember   = "Value";
            ComObj.ValueMember     = "Key";
            ComObj.SelectedIndex   = 0;
        }

        /// <summary>
        /// 재과금 체크
        /// </summary>
        /// <param name="DBName">DB명</param>
        /// <param name="jrTbl">진료내역 TABLE</param>
        /// <param name="jyTbl">진료요약 TABLE</param>
        /// <param name="Saup">사업장</param>
        /// <param name="Weibgu">외래구분</param>
        /// <param name="Chart">등록번호</param>
        /// <param name="Yuhyung">진료유형</param>
        /// <param name="Jinchal">진료일자</param>
        /// <param name="Ymd">내역일자</param>
        public static void jrInfoAdd(string DBName, string jrTbl, string jyTbl, string Saup, string Weibgu, string Chart, string Yuhyung, string Jinchal, string Ymd)
        {
            // Nothing runs when DBName is blank. The jyTbl and jrTbl queries go to DBName, while
            // progressnote and odr are read from WSREC.DBDir. The results become two flag strings,
            // which are written to jr_etc21 and jr_etc22 of the visit's jrTbl rows whose jr_dc is
            // not '1'.
            if (Strings.Trim(DBName) != "")
            {
                DataTable Dt;
                string SQL = "";
                string etc_a = "0"; //등록원무수가
                string etc_b = "0"; //진찰원무수가
                string etc_c = "0";
                string etc_d = "0"; //X-RAY/CT
                string etc_e = "0"; //초음파
                string etc_f = "0"; //재과금유무
                string etc_g = "0";
                string etc_h = "0";
                List<string> SetData = new List<string>();

                //치과정보
                string etc_i = "000000000000000";
                //기타정보
                string etc_j = "";

                // Escaped once here, so every later query reuses the escaped values without
                // escaping them again.
                Saup = EscapeSqlValue(Saup);
                Weibgu = EscapeSqlValue(Weibgu);
                Chart = EscapeSqlValue(Chart);
                Yuhyung = EscapeSqlValue(Yuhyung);
                Jinchal = EscapeSqlValue(Jinchal);
                Ymd = EscapeSqlValue(Ymd);

                //진료요약에서 치과 조회
                SQL = " SELECT jy_hcode, jy_gu, jy_dc, jy_changeorder FROM " + jyTbl + " ";
                SQL += " WHERE jy_saup = '" + Saup + "' ";
                SQL += " AND jy_weibgu = '" + Weibgu + "' ";
                SQL += " AND jy_chart = '" + Chart + "' ";
                SQL += " AND jy_yuhyung = '" + Yuhyung + "' ";
                SQL += " AND jy_jinchal = '" + Jinchal + "' ";
                SQL += " AND jy_ymd = '" + Ymd + "' ";
                SQL += " GROUP BY jy_hcode, jy_gu, jy_dc, jy_changeorder ";

                Dt = My_SELECT(myCon, SQL, DBName);
                if (Dt.Rows.Count > 0)
                {

                    SetData.Clear();
                    // Builds one character per jy_hcode from 01 to 15: '1' if that code has a row
                    // whose jy_dc is not '1'. Example: such rows for hcodes '02' and '15' give
                    // "010000000000001". With no summary rows, etc_i keeps its fifteen-zero
                    // default.
                    for (int LoopCnt = 1; LoopCnt <= 15; LoopCnt++)
                    {
                        if (Dt.Select("jy_hcode = '" + Strings.Format(LoopCnt, "00") + "' AND jy_dc <> '1' ").Count() > 0)
                        {
                            SetData.Add("1");
                        }
                        else
                        {
                            SetData.Add("0");
                        }
                    }

                    etc_i = Strings.Join(SetData.ToArray(), "");

                    if (Dt.Select("jy_gu = '8' AND jy_dc <> '1' ").Count() > 0)
                    {
                        etc_c = "1";
                    }

                    // Unlike the other tests, this flag is set by rows whose jy_dc is '1'.
                    if (Dt.Select("jy_dc = '1' ").Count() > 0)
                    {
                        etc_g = "1";
                    }

                    if (Dt.Select("jy_changeorder = '1' AND jy_dc <> '1' ").Count() > 0)
                    {
                        etc_h = "1";
                    }
                }

                Dt = null;

                //진행기록에서 원무수가 조회
                SQL = " SELECT prog_gubun FROM progressnote ";
                SQL += " WHERE prog_gubun IN ('A', 'B') ";
                SQL += "  AND prog_saup = '" + Saup + "' ";
                SQL += "  AND prog_weibgu = '" + Weibgu + "' ";
                SQL += "  AND prog_chart = '" + Chart + "' ";
                SQL += "  AND prog_yuhyung = '" + Yuhyung + "' ";
                SQL += "  AND prog_jinchal = '" + Jinchal + "' ";
                SQL += "  AND prog_ymd = '" + Ymd + "' ";
                SQL += "  AND prog_dc <> '1' ";
                SQL += "  GROUP BY prog_gubun ";

                // Read from WSREC.DBDir rather than DBName. Only the codes A and B are fetched, so
                // at most the two flags below can change.
                Dt = My_SELECT(myCon, SQL, WSREC.DBDir);

                if (Dt.Rows.Count > 0)
                {
                    SetData.Clear();

                    if (Dt.Select("prog_gubun = 'A' ").Count() > 0)
                    {
                        etc_a = "1";
                    }

                    if (Dt.Select("prog_gubun = 'B' ").Count() > 0)
                    {
                        etc_b = "1";
                    }
                }

                Dt = null;

                //오더에서 X-RAY/CT/초음파 조회
                SQL = " SELECT or_gubun FROM odr ";
                SQL += " WHERE or_saup = '" + Saup + "' ";
                SQL += " AND or_chart = '" + Chart + "' ";
                SQL += " AND or_ymd = '" + Ymd + "' ";
                SQL += " AND or_gubun IN ('C', 'D', 'R')";
                SQL += " AND or_dc <> '1' ";
                SQL += " GROUP BY or_gubun ";
                SQL += " ORDER BY or_gubun ";

                Dt = My_SELECT(myCon, SQL, WSREC.DBDir);
                if (Dt.Rows.Count > 0)
                {
                    SetData.Clear();

                    // Codes C and D both set etc_d, and R sets etc_e.
                    if (Dt.Select("or_gubun = 'C' OR or_gubun = 'D' ").Count() > 0)
                    {
                        etc_d = "1"; //X-RAY/CT
                    }

                    if (Dt.Select("or_gubun = 'R'").Count() > 0)
                    {
                        etc_e = "1"; //초음파
                    }
                }

                Dt = null;

                //진료내역에서 재과금 건 조회
                SQL = " SELECT 1 FROM " + jrTbl + " ";
                SQL += " WHERE jr_saup = '" + Saup + "' ";
                SQL += " And jr_weibgu = '" + Weibgu + "' ";
                SQL += " And jr_chart = '" + Chart + "' ";
                SQL += " And jr_yuhyung = '" + Yuhyung + "' ";
                // Looks for rows with the same patient keys and ymd but a different jinchal. Any
                // such row sets etc_f.
                SQL += " And jr_jinchal <> '" + Jinchal + "' ";
                SQL += " And jr_ymd = '" + Ymd + "' ";
                SQL += " AND jr_dc <> '1' ";

                Dt = My_SELECT(myCon, SQL, DBName);

                if (Dt.Rows.Count > 0)
                {
                    etc_f = "1";
                }

                Dt = null;

                // Fixes the order of the flags in etc_j as a, b, d, e, c, f, g, h. Example: a
                // progress note A, an R order and another jinchal on the same day give "10010100".
                etc_j = etc_a + etc_b + etc_d + etc_e + etc_c + etc_f + etc_g + etc_h;

                //정보 update
                SQL = " UPDATE " + jrTbl + " SET ";
                SQL += " jr_etc21 = '" + etc_i + "', ";
                SQL += " jr_etc22 = '" + etc_j + "' ";
                // The update uses the visit's own jinchal, so the rows found by the previous query
                // are not touched.
                SQL += " WHERE jr_saup = '" + Saup + "' ";
                SQL += " AND jr_weibgu = '" + Weibgu + "' ";
                SQL += " AND jr_chart = '" + Chart + "' ";
                SQL += " AND jr_yuhyung = '" + Yuhyung + "' ";
                SQL += " AND jr_jinchal = '" + Jinchal + "' ";
                SQL += " AND jr_ymd = '" + Ymd + "' ";
                SQL += " AND jr_dc <> '1' ";

                My_EXECUTE(myCon, SQL, DBName);
            }
        }

        public static bool dataBaseExist(string dbName)
        {
            bool Result;
            string SQL = " SHOW DATABASES LIKE '" + EscapeSqlValue(dbName) + "'";

            // True when SHOW DATABASES LIKE returns at least one row for the escaped name.
            if (My_SELECT(myCon, SQL, WSREC.DBDir).Rows.Count < 1)
            {
                Result = false;
            }
            else
            {
                Result = true;
            }

            return Result;
        }

        //20160707
        /// <summary>
        /// 사업장별 요양기호 Return
        /// </summary>
        /// <param name="saup">사업장구분</param>
        /// <param name="yuhyung">진료구분</param>
        /// <returns></returns>
        public static object GetYoyangkiho(string saup, string yuhyung)
        {
            int i;

            //사업장별 코드를 먼저 읽음
            i = (int)System.Math.Round(Conversion.Val(saup));

            if (yuhyung == "08")
            { 
                    //건강진단
                    return WKSREC[i].SYoyangNo; 
            }

            return WKSREC[i].Yoyangno;

        }

        /// <summary>
        /// Listbox를 같은 기능의 Message Box 로 사용하기 위한 프로시저
        /// </summary> 
        /// <param name="MainText">메인 텍스트</param>
        /// <param name="BtnText1">버튼명1</param>
        /// <param name="BtnText2">버튼명2(사용하지 않으면 Pass)</param>
        /// <param name="BtnText3">버튼명3(사용하지 않으면 Pass)</param>
        /// <param name="BtnSelect">초기 선택인덱스(Default = 1, 혹시나 취소 버튼이 1번에 있을 경우 생각해서 옵셔널로..)</param>
        /// <param name="HeaderText">Form의 Header명</param> 
        /// <returns>1, 2, 3 Label 별 선택된 결과를 Return(취소시 0)</returns>
        public static int MyMsg(string MainText, string BtnText1 = "확인", string BtnText2 = "", string BtnText3 = "", int BtnSelect = 1, string HeaderText = "한 빛 시 스 템 (주)")
        {
            // Shows frmMyMsg modally and returns its BtnIndex. Button 2 appears only when its text
            // is non-empty, and button 3 only when button 2 is also shown. The form is sized from
            // the measured text, and the visible buttons are centred in pnlBtn, spaced HORIZON_POS
            // pixels from the centre.
            var frmMyMsgX = new frmMyMsg();
            // Removing every \r before turning each \n into \r\n means both "\r\n" and "\n" end up
            // as one \r\n. A lone \r disappears.
            MainText = Microsoft.VisualBasic.Strings.Replace(MainText, "\r", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);
            MainText = Microsoft.VisualBasic.Strings.Replace(MainText, "\n", "\r\n", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary);

            const int HORIZON_POS = 50;
            int BtnInt;

            //Basic Setting
            frmMyMsgX.Text = HeaderText;
            frmMyMsgX.lblText.Text = MainText;
            // The text is set on both the label and the text box; the label's text and font are
            // what the sizing below measures.
            frmMyMsgX.txtMain.Text = MainText;

            //Label Visible: Default(1 만 보임)
            frmMyMsgX.btnText2.Visible = false;
            frmMyMsgX.btnText3.Visible = false;

            //Label Count: Default(1)
            BtnInt = 1;

            //Default Binding(1)
            frmMyMsgX.btnText1.Text = BtnText1;

            //BtnText Binding(1 제외)
            if (!string.IsNullOrEmpty(BtnText2))
            {
                BtnInt += 1;
                frmMyMsgX.btnText2.Visible = true;
                frmMyMsgX.btnText2.Text = BtnText2;

                if (!string.IsNullOrEmpty(BtnText3))
                {
                    BtnInt += 1;
                    frmMyMsgX.btnText3.Visible = true;
                    frmMyMsgX.btnText3.Text = BtnText3;
                }

            }

            // Form의 넓이와 높이를 결정
            Size SS = TextRenderer.MeasureText(frmMyMsgX.lblText.Text, frmMyMsgX.lblText.Font);

            // Width is the measured text plus 20% and height is the text plus 120 px. Example:
            // 900×30 text gives 1080 width, clamped to 1000; WidthPlus 1 then adds 13 px, for a
            // 1000×163 form.
            int FormW = (int)System.Math.Round(SS.Width * 1.20);
            int FormH = SS.Height + 120;

            if (FormW > 1000)
            {
                int WidthPlus = FormW / 1000;

                FormW = 1000;
                FormH = FormH + (WidthPlus * 13);
            }
            else if (FormW < 350)
            {
                if (BtnInt == 3)
                {
                    FormW = 350;
                }
                else if (FormW < 280)
                {
                    FormW = 280;
                }
            }

            // Height is capped at 1000 whatever the text length.
            if (FormH > 1000)
            {
                FormH = 1000;
            }

            frmMyMsgX.Size = new Size(FormW, FormH);

            // Button 위치 결정
            int BtnCenter = (int)System.Math.Round(frmMyMsgX.pnlBtn.Width / 2d);
            int BtnVertPos = (int)System.Math.Round((frmMyMsgX.pnlBtn.Height / 2d) - (frmMyMsgX.btnText1.Height / 2d));

            switch (BtnInt)
            {
                case 1:
                    int MPos = (int)System.Math.Round(BtnCenter - (frmMyMsgX.btnText1.Width / 2d));
                    frmMyMsgX.btnText1.Location = new Point(MPos, BtnVertPos);
                    break;

                case 2:
                    // Example: a panel 300 wide gives centre 150. With 75-wide buttons, x becomes
                    // Round(62.5) = 62 and Round(162.5) = 162, since Math.Round rounds halves to
                    // even.
                    int LePos = (int)System.Math.Round((BtnCenter - HORIZON_POS) - (frmMyMsgX.btnText1.Width / 2d));
                    int RiPos = (int)System.Math.Round((BtnCenter + HORIZON_POS) - (frmMyMsgX.btnText2.Width / 2d));

                    frmMyMsgX.btnText1.Location = new Point(LePos, BtnVertPos);
                    frmMyMsgX.btnText2.Location = new Point(RiPos, BtnVertPos);
                    break;

                case 3:
                    int BPos1 = (int)System.Math.Round((BtnCenter - (HORIZON_POS * 2)) - (frmMyMsgX.btnText1.Width / 2d));
                    int BPos2 = (int)System.Math.Round((BtnCenter) - (frmMyMsgX.btnText2.Width / 2d));
                    int BPos3 = (int)System.Math.Round((BtnCenter + (HORIZON_POS * 2)) - (frmMyMsgX.btnText3.Width / 2d));

                    frmMyMsgX.btnText1.Location = new Point(BPos1, BtnVertPos);
                    frmMyMsgX.btnText2.Location = new Point(BPos2, BtnVertPos);
                    frmMyMsgX.btnText3.Location = new Point(BPos3, BtnVertPos);
                    break;
            }

            // 기본 선택 버튼 지정
            frmMyMsgX.BtnSelect = BtnSelect; //기본 버튼 설정
            frmMyMsgX.ShowDialog();

            // The result is read while the form still exists. The form is then disposed
            // explicitly, because ShowDialog does not dispose the form when it closes.
            int BtnResult = frmMyMsgX.BtnIndex;
            frmMyMsgX.Dispose();
            return BtnResult;
        }

        /// <summary>
        /// 메모리 최적화
        /// </summary>
        public static void memoryDispose()
        {
            // Forces a full collection and waits for pending finalizers. On NT-based Windows it
            // then calls SetProcessWorkingSetSize with -1 for both sizes, which asks the OS to
            // trim the process working set.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize((int)System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// 등록번호에 대한 자리수 표시 변경
        /// </summary>
        /// <param name="iptNo"></param>
        public static string myChartFormat(string iptNo)
        {
            // Empty or null input returns an empty string. Input of up to seven characters is
            // trimmed and padded to eight digits. Longer input is padded to nine, except the one
            // value checked below, which is only trimmed. The length test uses the untrimmed
            // string, so "1234567 " with a trailing space gives "001234567".
            string formatIptNo = "";

            if (string.IsNullOrEmpty(iptNo))
            {
                return formatIptNo;
            }

            if (iptNo.Length > 7)
            {
                //요양기관 통합 전까지 69830937 제외
                if (iptNo.Trim() == "69830937")
                {
                    formatIptNo = iptNo.Trim().ToString();
                } else
                {
                    formatIptNo = iptNo.Trim().PadLeft(9, '0');
                }
                
            } else
            {
                // Example: "12345" gives "00012345". An eight-character input such as "12345678"
                // takes the branch above and gives "012345678".
                formatIptNo = iptNo.Trim().PadLeft(8, '0');
            }

            return formatIptNo;
        }
    }
}
