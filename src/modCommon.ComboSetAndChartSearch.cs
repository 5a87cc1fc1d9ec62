/*
 * Static helpers for the shared modCommon class: database lookups, filling combo boxes,
 * chart-number text boxes, panel placement and closing outside windows or processes. Every query
 * is built as text with values passed through SqlText, then run by My_SELECT on the shared myCon
 * connection with WSREC.DBDir. InjukSearchShow may replace WSREC and myCon with the values the
 * search component hands back, so later queries use them. A chart text box gets its Enter lookup,
 * search button and Tag syncing only after txtChartEvent_Setting has been called on it. Each
 * ComboSet method reads the current selection first, rebuilds the list, then passes the old value
 * back to the combo.
 */
using System;
using ConvenientLib;
using CefSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO.Compression;
using System.Diagnostics;
using FarPoint.Win;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Policy;
using cspRefInterface;
using cspVarSetup;
using DevComponents.DotNetBar.Controls;
using static lanviNix.modCommon;

using System.Collections.Generic;
using System.Drawing;
using DevComponents.DotNetBar;
using System.Data;
using System.Linq;
using FarPoint.Win.Spread;
using MySql.Data.MySqlClient;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using DevComponents.DotNetBar.SuperGrid;
using cspRepositories;
using DevComponents.Editors;
using DevExpress.XtraEditors;
using FarPoint.Win.Spread.CellType;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Returns the bs_gubun code of the first bs row for this ward and room whose period covers
        /// Ymd. The ends are inclusive, and the dates are compared as strings, so Ymd must use the
        /// stored format. Codes "1" to "14" pass through trimmed, "S" maps to "1", and any other
        /// value, no row, or an error gives "0". For example, " 7 " gives "7" and "X" gives "0".
        /// </summary>
        public static string bsGubunSeek(string Ward, string Room, string Ymd)
        {
            string bsGubunSeekRet = "";

            try
            {
                string SQL = " SELECT * FROM bs ";
                SQL += $" WHERE bs_dong = '{SqlText(Ward)}' ";
                SQL += $" AND bs_sil = '{SqlText(Room)}' ";
                SQL += $" AND bs_symd <= '{SqlText(Ymd)}' ";
                SQL += $" AND bs_eymd >= '{SqlText(Ymd)}' ";
                var dt = My_SELECT(myCon, SQL, WSREC.DBDir);

                if (dt.Rows.Count == 0)
                {
                    bsGubunSeekRet = 0.ToString();
                }
                else
                {
                    // Only the first matching row counts, even if several periods overlap Ymd.
                    string strBsGubun = Strings.Trim($"{dt.Rows[0]["bs_gubun"]}");
                    switch (Strings.Trim(strBsGubun))
                    {
                        case "1": case "2": case "3": case "4": case "5": case "6": case "7":
                        case "8": case "9": case "10": case "11": case "12": case "13": case "14":
                            break;
                        case "S":
                            strBsGubun = "1";
                            break;
                        default:
                            strBsGubun = 0.ToString();
                            break;
                    }

                    bsGubunSeekRet = strBsGubun;
                }

                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and not thrown, so callers get "0" just as when no row
                // matches.
                ErrLog2(ex.Message);
                bsGubunSeekRet = 0.ToString();
            }

            return bsGubunSeekRet;
        }

        /// <summary>
        /// Subscribes the four chart handlers to this text box. Calling it twice on the same box
        /// subscribes them twice, and each event then runs its handler twice.
        /// </summary>
        public static void txtChartEvent_Setting(TextBoxX txtChart)
        {
            txtChart.ButtonCustomClick += txtChart_ButtonCustomClick;
            txtChart.ButtonCustom2Click += txtChart_ButtonCustom2Click;
            txtChart.KeyDown += txtChart_KeyDown;
            txtChart.TextChanged += txtChart_TextChanged;
        }

        /// <summary>
        /// Clearing Text raises TextChanged, which also resets Tag to "" because an empty string is
        /// not numeric.
        /// </summary>
        private static void txtChart_ButtonCustomClick(object sender, EventArgs e)
        {
            NewLateBinding.LateSet(sender, null, "Text", new object[] { "" }, null, null);
        }
        /// <summary>
        /// Opens the search component loaded from cspSeek.dll, passing the shared record, the
        /// connection, a fixed mode label and an optional prefill. The chosen entry comes back in
        /// Value. The first 8 characters are the chart and the name starts at character 11. For
        /// example, "00001234  Kim" becomes "00001234 (Kim)" in the sender's Text.
        /// </summary>
        private static void InjukSearchShow(object sender, string Value = "")
        {
            object obj = RuntimeHelpers.GetObjectValue(DllReflection("cspSeek.dll", "clsSeek"));
            object[] args = new object[] { WSREC, myCon, "통합", Value };
            // These flags ask the late binder to copy arguments 0, 1 and 3 back after the call. On
            // return each flag tells whether that argument was really passed by reference, so only
            // those values are read back.
            bool[] copyBack = new bool[] { true, true, false, true };
            NewLateBinding.LateCall(obj, null, "InjukSearch", args, null, null, copyBack, true);

            if (copyBack[0])
            {
                WSREC = (clsVarSetup.SuRec)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(clsVarSetup.SuRec));
            }
            if (copyBack[1])
            {
                myCon = (MySqlConnection)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(MySqlConnection));
            }
            if (copyBack[3])
            {
                Value = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[3]), typeof(string));
            }

            string tmpChart = Strings.Mid(Value, 1, 8);
            // A blank chart part, such as an empty Value after a cancelled search, leaves Text
            // unchanged.
            if (Strings.Trim(tmpChart) != "")
            {
                string tmpName = Strings.Mid(Value, 11);

                NewLateBinding.LateSet(sender, null, "Text", new object[] { tmpChart + " (" + tmpName + ")" }, null, null);
            }
        }
        /// <summary>
        /// Opens the search with no prefill.
        /// </summary>
        private static void txtChart_ButtonCustom2Click(object sender, EventArgs e)
        {
            InjukSearchShow(RuntimeHelpers.GetObjectValue(sender));
        }

        /// <summary>
        /// On Enter, looks up the first 8 characters of Text in wj. A numeric entry is padded to 8
        /// digits and matched on wj_chart; any other entry is matched exactly on wj_suname. For
        /// example, "1234" is searched as "00001234". Because Text is shown as "chart (name)",
        /// pressing Enter again re-reads the chart number from the first 8 characters.
        /// </summary>
        private static void txtChart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return; //auto exit

            string strChart = Strings.Trim(Strings.Left(Conversions.ToString(NewLateBinding.LateGet(sender, null, "Text", new object[0], null, null, null)), 8));
            string SQL = " SELECT wj_chart, wj_suname FROM wj";

            if (Information.IsNumeric(strChart))
            {
                strChart = Strings.Format(Conversion.Val(strChart), "00000000");
                SQL += $" WHERE wj_chart = '{SqlText(strChart)}' ";
            }
            else
            {
                // Only the first 8 characters reach this name comparison, so longer names are cut
                // before matching.
                SQL += $" WHERE wj_suname = '{SqlText(strChart)}' ";
            }

            DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            switch (dt.Rows.Count)
            {
                // No match opens an empty search, one match is shown directly, and several matches
                // open the search prefilled with the typed value.
                case 0:
                    InjukSearchShow(RuntimeHelpers.GetObjectValue(sender));
                    break;
                case 1:
                    NewLateBinding.LateSet(sender, null, "Text", new object[] { Strings.Trim(Conversions.ToString(dt.Rows[0]["wj_chart"])) + " (" + Strings.Trim(Conversions.ToString(dt.Rows[0]["wj_suname"])) + ")" }, null, null);
                    break;
                default:
                    InjukSearchShow(RuntimeHelpers.GetObjectValue(sender), strChart);
                    break;
            }
        }

        /// <summary>
        /// Keeps Tag equal to the zero-padded 8-digit chart whenever the first 8 characters of Text
        /// are numeric, and "" otherwise. For example, "00001234 (Kim)" gives "00001234" and "12"
        /// gives "00000012". Setting Text in the other handlers comes back through here, so Tag
        /// stays in step.
        /// </summary>
        private static void txtChart_TextChanged(object sender, EventArgs e)
        {
            string strChart = Strings.Left(Conversions.ToString(NewLateBinding.LateGet(sender, null, "Text", new object[0], null, null, null)), 8);

            if (Information.IsNumeric(strChart))
            {
                strChart = Strings.Format(Conversion.Val(strChart), "00000000");
            }
            else
            {
                strChart = "";
            }

            NewLateBinding.LateSet(sender, null, "Tag", new object[] { strChart }, null, null);
        }

        /// <summary>
        /// Lists one item per doctor_saup among doctors active on Ymd, which defaults to today.
        /// When YHALL is false, only rows with doctor_kwamok at or above '80' (Hanbang true) or
        /// below '80' (Hanbang false) are used.
        /// </summary>
        public static void ComboSet_Saup(ComboBoxEx Cmb, string Ymd = "", bool AddAll = false, bool YHALL = true, bool Hanbang = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValue(Cmb, 0));

            if (Ymd == "")
            {
                Ymd = Strings.Format(DateTime.Now, "yyyyMMdd");
            }

            Cmb.Items.Clear();

            if (AddAll)
            {
                csCombo.ItemsAdd(Cmb, "00 전체", "");
            }

            string SQL = " SELECT doctor_saup, doctor_kwamok FROM doctor";
            // A doctor counts as active when started on or before Ymd and either has no stop
            // value, or has a stop value on or after Ymd.
            SQL += $" WHERE ((doctor_jungji = '' AND doctor_ymd <= '{SqlText(Ymd)}' ) ";
            SQL += $" OR (doctor_jungji <> '' AND doctor_ymd <= '{SqlText(Ymd)}' AND doctor_jungji >= '{SqlText(Ymd)}' ))";
            if (!YHALL)
            {
                SQL += " AND doctor_kwamok " + RuntimeHelpers.GetObjectValue(Interaction.IIf(Hanbang, ">=", "<")) + " '80' ";
            }
            SQL += $" GROUP BY doctor_saup ";
            SQL += $" ORDER BY doctor_saup ";
            DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string tmpSaup = Strings.Trim($"{dr["doctor_saup"]}");
                    // The flag passed to ItemsAdd is true when the group's kwamok value is 80 or
                    // more. For example, "85" gives true, while "12" or a blank value (Val gives
                    // 0) gives false.
                    bool IsDisableGroup = !(Conversion.Val(Strings.Trim($"{dr["doctor_kwamok"]}")) < 80);

                    csCombo.ItemsAdd(Cmb, tmpSaup + " 사업자", tmpSaup, IsDisableGroup);
                }
            }
            dt.Dispose();
            dt = null;

            if (strPosition != "")
            {
                csCombo.set_SelectedValue(Cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// Fills a DevExpress combo with the bsb_index '1' rows of bs base data as "station name"
        /// items valued by station code. The optional first item holds an empty value.
        /// </summary>
        public static void ComboSet_Station(DevExpress.XtraEditors.ComboBoxEdit Cmb, bool AddAll = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValueDev(Cmb, 0));

            Cmb.Properties.Items.Clear();

            if (AddAll)
            {
                csCombo.DevItemsAdd(Cmb, "00 전체", "");
            }

            List<BsBaseModel> ls = BsBaseData.GetList("bsb_station, bsb_stationname", $"AND bsb_index = '1' ORDER BY bsb_station");
            if (ls.Count > 0)
            {
                foreach (BsBaseModel item in ls)
                {
                    csCombo.DevItemsAdd(Cmb, item.station + " " + item.stationname, item.station);
                }
            }

            if (strPosition != "")
            {
                csCombo.set_SelectedValueDev(Cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// Same list as the DevExpress overload, for a ComboBoxEx.
        /// </summary>
        public static void ComboSet_Station(ComboBoxEx Cmb, bool AddAll = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValue(Cmb, 0));

            Cmb.Items.Clear();

            if (AddAll)
            {
                csCombo.ItemsAdd(Cmb, "00 전체", "");
            }

            List<BsBaseModel> ls = BsBaseData.GetList("bsb_station, bsb_stationname", $"AND bsb_index = '1' ORDER BY bsb_station");
            if (ls.Count > 0)
            {
                foreach (BsBaseModel item in ls)
                {
                    csCombo.ItemsAdd(Cmb, item.station + " " + item.stationname, item.station);
                }
            }

            if (strPosition != "")
            {
                csCombo.set_SelectedValue(Cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// Fills the combo with the same station list as ComboSet_Station.
        /// </summary>
        public static void ComboSet_Ward(ComboBoxEx Cmb, bool AddAll = false)
        {
            ComboSet_Station(Cmb, AddAll);
        }

        /// <summary>
        /// Lists the bsb_index '2' rows that belong to the given station, as "ward name" items
        /// valued by ward code.
        /// </summary>
        public static void ComboSet_Dong(ComboBoxEx cmb, string station, bool addAll = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValue(cmb, 0));

            cmb.Items.Clear();

            if (addAll)
            {
                csCombo.ItemsAdd(cmb, "00 전체", "");
            }

            List<BsBaseModel> ls = BsBaseData.GetList("bsb_ward, bsb_wardname", $"AND bsb_index = '2' AND bsb_station = '{SqlText(station)}' ORDER BY bsb_ward");
            if (ls.Count > 0)
            {
                foreach (BsBaseModel item in ls)
                {
                    csCombo.ItemsAdd(cmb, item.ward + " " + item.wardname, item.ward);
                }
            }

            if (strPosition != "")
            {
                csCombo.set_SelectedValue(cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// Lists each doctor code active on Ymd once, using the same active and kwamok filters as
        /// ComboSet_Saup. Here YHAll defaults to false, so the kwamok filter applies unless asked
        /// otherwise.
        /// </summary>
        public static void ComboSet_Doctor(DevExpress.XtraEditors.ComboBoxEdit cmb, string Ymd, bool AddAll = false, bool YHAll = false, bool Hanbang = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValueDev(cmb, 0));

            if (Ymd == "")
            {
                Ymd = Strings.Format(DateTime.Now, "yyyyMMdd");
            }

            cmb.Properties.Items.Clear();

            if (AddAll)
            {
                csCombo.DevItemsAdd(cmb, "00 전체", "");
            }

            string SQL = $@" SELECT doctor_code, doctor_myung FROM doctor 
            WHERE ((doctor_jungji = '' AND doctor_ymd <= '{SqlText(Ymd)}' ) 
            OR (doctor_jungji <> '' AND doctor_ymd <= '{SqlText(Ymd)}' AND doctor_jungji >= '{SqlText(Ymd)}' ))";
            if (!YHAll)
            {
                SQL += $" AND doctor_kwamok {Interaction.IIf(Hanbang, ">=", "<")} '80' ";
            }
            // Sorting by code, then newest doctor_ymd first, puts each code's latest row first,
            // and the loop below keeps only that row.
            SQL += " ORDER BY doctor_code, doctor_ymd DESC ";

            DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                string tmpCode = "";
                foreach (DataRow dr in dt.Rows)
                {
                    string strCode = Strings.Trim($"{dr["doctor_code"]}");
                    string strMyung = Strings.Trim($"{dr["doctor_myung"]}");

                    // Rows are skipped while the code repeats. For example, two "D1" rows named A
                    // (newer) and B (older) give the single item "D1 A".
                    if (tmpCode != strCode)
                    {
                        csCombo.DevItemsAdd(cmb, strCode + " " + strMyung, strCode);
                    }
                    tmpCode = strCode;
                }
            }
            dt.Dispose();

            if (strPosition != "")
            {
                csCombo.set_SelectedValueDev(cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// ComboBoxEx version of the DevExpress overload above, with the same filters and the same
        /// rule of one latest row per code.
        /// </summary>
        public static void ComboSet_Doctor(ComboBoxEx Cmb, string Ymd, bool AddAll = false, bool YHAll = false, bool Hanbang = false)
        {
            string strPosition = Conversions.ToString(csCombo.get_SelectedValue(Cmb, 0));

            if (Ymd == "")
            {
                Ymd = Strings.Format(DateTime.Now, "yyyyMMdd");
            }

            Cmb.Items.Clear();

            if (AddAll)
            {
                csCombo.ItemsAdd(Cmb, "00 전체", "");
            }

            string SQL = " SELECT doctor_code, doctor_myung FROM doctor";
            SQL += $" WHERE ((doctor_jungji = '' AND doctor_ymd <= '{SqlText(Ymd)}' ) ";
            SQL += $" OR (doctor_jungji <> '' AND doctor_ymd <= '{SqlText(Ymd)}' AND doctor_jungji >= '{SqlText(Ymd)}' ))";
            if (!YHAll)
            {
                SQL += " AND doctor_kwamok " + RuntimeHelpers.GetObjectValue(Interaction.IIf(Hanbang, ">=", "<")) + " '80' ";
            }
            SQL += " ORDER BY doctor_code, doctor_ymd DESC ";

            DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                string tmpCode = "";
                foreach (DataRow dr in dt.Rows)
                {
                    string strCode = Strings.Trim($"{dr["doctor_code"]}");
                    string strMyung = Strings.Trim($"{dr["doctor_myung"]}");

                    if (tmpCode != strCode)
                    {
                        csCombo.ItemsAdd(Cmb, strCode + " " + strMyung, strCode);
                    }
                    tmpCode = strCode;
                }
            }
            dt.Dispose();

            if (strPosition != "")
            {
                csCombo.set_SelectedValue(Cmb, 0, strPosition);
            }
        }

        /// <summary>
        /// Returns the trimmed wj_csuname of the first wj row for Chart, or Suname unchanged when
        /// no row exists. The local named SQL holds this result value.
        /// </summary>
        public static string cSunameSeek(string Chart, string Suname = "")
        {
            string cSunameSeekRet = "";
            string SQL = Suname;

            {
                string SQL2 = " SELECT wj_csuname FROM wj WHERE wj_chart = '" + SqlText(Chart) + "' ";

                var dt = My_SELECT(myCon, SQL2, WSREC.DBDir);

                if (dt.Rows.Count > 0)
                {
                    SQL = Strings.Trim($"{dt.Rows[0]["wj_csuname"]}");
                }
                dt.Dispose();
                dt = null;
            }

            cSunameSeekRet = SQL;
            return cSunameSeekRet;
        }

        /// <summary>
        /// Formats Str with Style. A zero or non-numeric Str gives the formatted zero only if that
        /// result is itself numeric, otherwise "". For example, Style "#" turns 0 into "", which is
        /// then returned as "".
        /// </summary>
        public static object sFormat(string Str, string Style)
        {
            object sFormatRet;
            if (Conversion.Val(Str) == 0d)
            {
                sFormatRet = ((Information.IsNumeric(Strings.Format(Conversion.Val(Str), Style)) ? (Strings.Format(Conversion.Val(Str), Style)) : ""));
            }
            else if (Strings.InStr(Str, ".") == 0 && Information.IsDate(Str))
            {
                sFormatRet = Strings.Format(Conversions.ToDate(Str), Style);
            }
            else
            {
                // Everything else is formatted from Val. For example, "1234.5" with "#,##0.0"
                // gives "1,234.5".
                sFormatRet = Strings.Format(Conversion.Val(Str), Style);
            }

            return sFormatRet;
        }

        /// <summary>
        /// Attaches the panel to the form and shows it centred horizontally and 25 pixels above
        /// vertical centre. For example, an 800x600 form and a 300x200 panel give (250, 175).
        /// </summary>
        public static void Panel_Show(System.Windows.Forms.Form ParentCtrl, PanelEx pnl, string Text = "")
        {
            pnl.Text = Text;
            pnl.Parent = ParentCtrl;
            pnl.Visible = true;

            int tmpWidth;
            int tmpHeight;

            // Math.Round rounds halves to even, so 250.5 becomes 250. Negative offsets, when the
            // panel is larger than the form, are clamped to 0 so the panel's top-left corner stays
            // visible.
            tmpWidth = checked((int)System.Math.Round(ParentCtrl.Width / 2d - pnl.Width / 2d));
            if (tmpWidth < 0)
            {
                tmpWidth = 0;
            }

            tmpHeight = checked((int)System.Math.Round(ParentCtrl.Height / 2d - pnl.Height / 2d - 25d));
            if (tmpHeight < 0)
            {
                tmpHeight = 0;
            }

            pnl.Location = new System.Drawing.Point(tmpWidth, tmpHeight);
            pnl.BringToFront();
            ParentCtrl.Refresh();
        }

        /// <summary>
        /// Hides the panel but leaves its parent and position as Panel_Show set them.
        /// </summary>
        public static void Panel_Hide(PanelEx pnl)
        {
            pnl.Visible = false;
            pnl.Invalidate();
        }

        /// <summary>
        /// Changes the text of a panel that is already shown, without moving it, and invalidates it
        /// so it repaints.
        /// </summary>
        public static void Panel_Loading(PanelEx pnl, string Text)
        {
            pnl.Text = Text;
            pnl.Invalidate();
        }

        /// <summary>
        /// Returns labels indexed by baselist code for bl_gubun '11'. Slot 0 is never filled, and
        /// the query limits codes to 1 to 10, so Val of each code fits the 11 slots. For example,
        /// code "3" fills slot 3. Codes missing from the table leave their slots null.
        /// </summary>
        public static string[] Get_PStateArr()
        {
            string[] strRtn = new string[11];

            string SQL = " SELECT bl_code, bl_myung FROM baselist ";
            SQL += " WHERE bl_gubun = '11' ";
            SQL += " AND bl_code IN ('1', '2', '3', '4', '5', '6', '7', '8', '9', '10') ";
            SQL += " ORDER BY bl_code ";

            DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string strCode = Strings.Trim($"{dr["bl_code"]}");
                    strRtn[checked((int)System.Math.Round(Conversion.Val(strCode)))] = Strings.Trim($"{dr["bl_myung"]}");
                }
            }
            else
            {
                // These fixed labels are used only when the table has no matching rows at all, and
                // they fill slots 1 to 6 only.
                strRtn[1] = "낙상";
                strRtn[2] = "통증";
                strRtn[3] = "욕창";
                strRtn[4] = "감염";
                strRtn[5] = "억제";
                strRtn[6] = "DNR";
            }

            dt.Dispose();
            dt = null;

            return strRtn;
        }

        /// <summary>
        /// Starts FileName with Arguments and returns true when Start does not throw. A blank name
        /// returns false without trying. It does not wait for the process, and disposing the
        /// Process object here does not end the started process.
        /// </summary>
        public static bool commandExecute(string FileName, string Arguments = "", bool CreateNoWindow = false, bool UseShellExecute = false)
        {
            bool commandExecuteRet = false;

            ProcessStartInfo info = new ProcessStartInfo();
            Process process = new Process();

            if (Strings.Trim(FileName) == "")
            {
                commandExecuteRet = false;
            }
            else
            {
                info.FileName = FileName;
                info.CreateNoWindow = CreateNoWindow;
                info.UseShellExecute = UseShellExecute;
                // The "runas" verb takes effect only when UseShellExecute is true.
                info.Verb = "runas";
                info.Arguments = Arguments;

                process.StartInfo = info;

                try
                {
                    process.Start();
                    commandExecuteRet = true;
                }
                catch (Exception)
                {
                    commandExecuteRet = false;
                }
            }

            process.Dispose();
            return commandExecuteRet;
        }


        /// <summary>
        /// Repeatedly finds a window by class and title and sends it message 0x0010 until no such
        /// window remains, which returns true. If one is still found after 5000 ms, it returns
        /// false. The loop sends messages without pausing between tries.
        /// </summary>
        public static bool FindWindowClose(string lpClassName = "", string lpWindowName = "")
        {
            Stopwatch stopwatch = new Stopwatch();
            bool bRes = true;

            stopwatch.Start();

            while (true)
            {
                IntPtr intptr = FindWindow(ref lpClassName, ref lpWindowName);

                if (intptr == IntPtr.Zero)
                {
                    break;
                }

                if (stopwatch.ElapsedMilliseconds >= 5000)
                {
                    bRes = false;
                    break;
                }

                SendMessage(intptr, 0x0010, IntPtr.Zero, IntPtr.Zero);
            }

            stopwatch.Stop();
            stopwatch.Reset();

            return bRes;
        }

        /// <summary>
        /// Sends message 0x0010 to each process with this name and waits up to 5000 ms for it to
        /// exit. The stopwatch is reset for each process, so each one gets its own 5000 ms. The
        /// result is false if any process was still running when its time ran out, boxed as an
        /// object.
        /// </summary>
        public static object ProcessClose(string ProcessName)
        {
            bool ProcessCloseRet = true;
            Stopwatch stopwatch = new Stopwatch();

            foreach (Process item in Process.GetProcessesByName(ProcessName))
            {
                SendMessage(item.MainWindowHandle, 0x0010, IntPtr.Zero, IntPtr.Zero);

                stopwatch.Start();

                while (true)
                {
                    if (item.HasExited) break;

                    if(stopwatch.ElapsedMilliseconds >= 5000)
                    {
                        ProcessCloseRet = false;
                        break;
                    }
                }

                stopwatch.Stop();
                stopwatch.Reset();
            }

            return ProcessCloseRet;
        }

        /// <summary>
        /// Shorthand for the popup with an empty date.
        /// </summary>
        public static void PopUp_WjBunryu(string Chart) => PopUp_WjBunryu(Chart, "");

        public static void PopUp_WjBunryu(string chart, string ymd)
        {
            // A blank or whitespace-only chart returns without opening anything.
            if (Strings.Trim(chart) == "") return;

            Ref.CspSeek.PopUpWjBunryu(chart, ymd);
        }

        /// <summary>
        /// Escapes a value for use inside the single-quoted literals built in this file, and turns
        /// null into "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

    }
}
