/*
 * Shared helpers of the partial modCommon class: printer lookup, code and 13-digit Jumin checks,
 * line splitting for Windows edit controls, string, date, time and hex formatting, small MySQL
 * lookups, reflective creation of classes from DLLs next to the executable, and a chain of
 * overloads that opens a search popup over a FarPoint Spread column. Most methods stand alone.
 * isJuminValidate hands off to one of two checksum routines chosen by the seventh digit, and
 * Blob_To_Str builds on Bytes_To_Hex. The database helpers build SQL text, escape the caller's
 * value with MySqlHelper.EscapeString and run it through My_SELECT on the shared myCon connection.
 * Every SprSearchShow and ShowSheetSearch overload that opens the popup fills in defaults for
 * sort, selection mode, position, IME mode or callback, and ends in the private ShowSheetSearch,
 * which configures and shows a new FrmSpreadSearch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using static cspVarSetup.clsVarSetup;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.Controls;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using FarPoint.Win.Spread;
using MySql.Data.MySqlClient;
using Devcom = DevComponents.DotNetBar;

namespace lanviNix
{
    static public partial class modCommon
    {
        public static void PrinterCheck(ref string PrtName)
        {
            System.Drawing.Printing.PrinterSettings setps = new System.Drawing.Printing.PrinterSettings();
            // A non-blank shared PrinterName always wins over the caller's value, and DevPrt is
            // used only when both are blank. PrtName is left as the chosen name if it is installed
            // and becomes null otherwise.
            if (Strings.Trim(PrinterName) != "") { PrtName = PrinterName; }
            if (Strings.Trim(PrtName) == "") { PrtName = DevPrt; }

            foreach (String p in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                // Names are compared case-insensitively by upper-casing both sides, so "hp laser"
                // matches an installed "HP Laser".
                if (Strings.UCase(Conversions.ToString(p)) == Strings.UCase(PrtName))
                {
                    return;
                }
            }

            PrtName = null;
        }

        public static string GetPrintName(string pName, bool ReturnPort = false)
        {
            // Queries WMI through the "winmgmts:" moniker with late binding, then reads the
            // Win32_Printer instances and their Name and Portname properties.
            object computer = Interaction.GetObject("winmgmts:", null);
            object printers;
            string rtn;
            printers = NewLateBinding.LateGet(computer, null, "InstancesOf", new object[] { "Win32_Printer" }, null, null, null);
            if (!string.IsNullOrEmpty(pName))
            {
                // An unmatched name is returned as given, while an empty printer list turns the
                // result into "".
                rtn = pName;
                if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(printers, null, "Count", new object[] { }, null, null, null), 0, false)))
                {
                    rtn = "";
                }
                else
                {
                    foreach (object printer in (System.Collections.IEnumerable)printers)
                    {
                        // A printer matches when either its name or its port equals pName,
                        // ignoring case, so a caller may pass either one and ask for either one
                        // back.
                        if ((string.Compare(Conversions.ToString(NewLateBinding.LateGet(printer, null, "Name", new object[] { }, null, null, null)), pName, true) == 0) | (string.Compare(Conversions.ToString(NewLateBinding.LateGet(printer, null, "Portname", new object[] { }, null, null, null)), pName, true) == 0))
                        {
                            // IIf evaluates both branches, so both Portname and Name are read
                            // before one of them is picked. ReturnPort true gives the port, false
                            // gives the name. The first match ends the loop.
                            rtn = Conversions.ToString(Interaction.IIf(ReturnPort, NewLateBinding.LateGet(printer, null, "Portname", new object[] { }, null, null, null), NewLateBinding.LateGet(printer, null, "Name", new object[] { }, null, null, null)));
                            break;
                        }
                    }
                }
            }
            else
            {
                // A null or empty pName yields the system default printer, taken from a fresh
                // PrinterSettings.
                System.Drawing.Printing.PrinterSettings defps = new System.Drawing.Printing.PrinterSettings();
                rtn = defps.PrinterName;

            }

            return rtn;
        }

        public static string gongsangValidate(string tGongsang, string Yuhyung)
        {

            // On success the input is returned as passed, not upper-cased, so "c" with Yuhyung
            // "04" comes back as "c". Every rejected pair returns "0".
            string rtn = tGongsang;
            switch (Strings.UCase(tGongsang))
            {
                // Codes 1, 8, 9, C, E, F, G and 7 are kept only when Yuhyung is "04". Codes 4 and
                // H also accept "05". Any other code, including "0" and the empty string, becomes
                // "0".
                case "1":
                case "8":
                case "9":
                case "C":
                case "E":
                case "F":
                case "G":
                    if (Strings.Trim(Yuhyung) != "04")
                        rtn = "0";
                    break;
                case "4":
                case "H":
                    if (Strings.Trim(Yuhyung) != "04" && Strings.Trim(Yuhyung) != "05")
                        rtn = "0";
                    break;
                case "7":
                    if (Strings.Trim(Yuhyung) != "04")
                        rtn = "0";
                    break;
                default:
                    rtn = "0";
                    break;
            }

            return rtn;
        }

        public static int NalsuGaesan2(int Cyy, int Cmm)
        {
            // Day 0 of the next month is the last day of month Cmm. For example, 2024 and 2 gives
            // DateSerial(2024, 3, 0), which is Feb 29, so the result is 29. Cmm 12 rolls over to
            // month 13, which gives Dec 31.
            return Conversion.Int(DateAndTime.Day(DateAndTime.DateSerial(Cyy, Cmm + 1, 0)));
        }

        public static void TextLengthCheck(TextBox Obj, ref string[] rArr)
        {
            string the_string;
            // For blank or whitespace-only text, the array is only resized to two elements,
            // keeping existing entries or filling with nulls, and the text is not split.
            if (Strings.Trim(Obj.Text) == "")
            {
                Array.Resize(ref rArr, 2);
                return;
            }

            // A nonzero wParam for EM_FMTLINES makes the edit control insert "\r\r\n" at each
            // word-wrap point. Collapsing "\r\r" to "\r" turns those into "\r\n", so the split
            // gives one element per displayed line, wrapped lines included.
            _ = SendMessage(Obj.Handle, EM_FMTLINES, new IntPtr(-1), IntPtr.Zero);
            the_string = Obj.Text;
            the_string = Strings.Replace(the_string, "\r\r", "\r", 1, -1, Constants.vbBinaryCompare);
            rArr = Strings.Split(the_string, "\r\n", -1, Constants.vbBinaryCompare);
        }

        public static string[] TextReturn(object Obj)
        {
            // Same soft-break split as TextLengthCheck, but the control is reached by late
            // binding, so any object with Handle and Text properties works, and blank text is not
            // special-cased.
            _ = SendMessage((IntPtr)NewLateBinding.LateGet(Obj, null, "handle", new object[] { }, null, null, null), EM_FMTLINES, new IntPtr(-1), IntPtr.Zero);
            var rArr = Strings.Split(Strings.Replace(Conversions.ToString(NewLateBinding.LateGet(Obj, null, "Text", new object[] { }, null, null, null)), "\r\r", "\r", 1, -1, Constants.vbBinaryCompare), "\r\n", -1, Constants.vbBinaryCompare);
            return rArr;
        }

        public static string[] Text_Return(object Obj)
        {
            string[] rArr;
            object the_string;
            _ = SendMessage((IntPtr)NewLateBinding.LateGet(Obj, null, "handle", new object[] { }, null, null, null), EM_FMTLINES, new IntPtr(-1), IntPtr.Zero);
            the_string = NewLateBinding.LateGet(Obj, null, "Text", new object[] { }, null, null, null);
            the_string = Strings.Replace(Conversions.ToString(the_string), "\r\r", "\r", 1, -1, Constants.vbBinaryCompare);
            // Unlike TextReturn, this writes the collapsed text back into the control. The wrap
            // points then stay in its Text as real "\r\n" breaks.
            NewLateBinding.LateSet(Obj, null, "Text", new object[] { the_string }, null, null);
            rArr = Strings.Split(Conversions.ToString(the_string), "\r\n", -1, Constants.vbBinaryCompare);
            return rArr;
        }

        public static bool RichTextReturn(object Obj)
        {
            long nLine;
            long lineCount;
            string lpBuffer;
            long fltLength = 0, i;

            // The line count is read once before the loop, so the loop visits that many line
            // indexes even as the inserts change the text. The method always returns true.
            lineCount = SendMessage((IntPtr)NewLateBinding.LateGet(Obj, null, "Handle", new object[] { }, null, null, null), EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero);
            // A CRLF is inserted at the end of each line: the line's start (EM_LINEINDEX, asked after
            // the earlier inserts) plus its length.
            for (i = 0; i <= lineCount - 1; i++)
            {
                nLine = SendMessage((IntPtr)NewLateBinding.LateGet(Obj, null, "Handle", new object[] { }, null, null, null), EM_LINEINDEX, (IntPtr)i, IntPtr.Zero);
                // The buffer is pre-filled with spaces to the line's length, because EM_GETLINE
                // copies into it and its length sets where the CRLF goes.
                lpBuffer = Strings.Space(Conversion.Int(SendMessage((IntPtr)NewLateBinding.LateGet(Obj, null, "Handle", new object[] { }, null, null, null), EM_LINELENGTH, (IntPtr)nLine, IntPtr.Zero)));
                SendMessageStr((IntPtr)NewLateBinding.LateGet(Obj, null, "Handle", new object[] { }, null, null, null), (IntPtr)EM_GETLINE, (IntPtr)i, ref lpBuffer);
                fltLength = nLine + Strings.Len(lpBuffer);
                NewLateBinding.LateSet(Obj, null, "SelectionStart", new object[] { fltLength }, null, null);
                NewLateBinding.LateSet(Obj, null, "SelectedText", new object[] { "\r\n" }, null, null);
            }
            return true;
        }

        public static void ComboBaseListSet(string Gubun, object ComObj)
        {
            DataTable dTable;

            // Only an object that is both a ComboBox and a ComboBoxEx is filled. Anything else is
            // ignored without error.
            if (ComObj is ComboBox && ComObj is ComboBoxEx)
            {
                string SqlStr;

                SqlStr = " SELECT bl_code, bl_myung   FROM baselist ";
                // A null Gubun is sent as an empty string, and the value is escaped before it is
                // placed inside the quotes. Rows come back as bl_code and bl_myung pairs in
                // ascending code order.
                SqlStr = SqlStr + " WHERE bl_gubun = '" + MySqlHelper.EscapeString(Gubun ?? "") + "' ";
                SqlStr += " ORDER BY bl_code ASC ";

                dTable = My_SELECT(myCon, SqlStr, WSREC.DBDir);
                // When no rows come back, DataSource and the selection are left as they were.
                if (dTable.Rows.Count > 0)
                {
                    NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] { dTable }, null, null);
                    NewLateBinding.LateSet(ComObj, null, "SelectedIndex", new object[] { 0 }, null, null); //콤보박스 첫번째값 디폴트
                }

                // Setting the local to null only drops this reference. When rows were found, the
                // table is still held by the combo's DataSource.
                dTable = null;
            }
        }

        public static string Mtrim(string Str)
        {
            if (!string.IsNullOrEmpty(Str))
            {
                // Removes NUL characters and hyphens, so "2024-01-05" becomes "20240105". Null or
                // empty input is returned unchanged.
                Str = Str.Replace("\0", "").Replace("-", "");
            }
            return Str;
        }

        public static string Dtrim(string Str)
        {
            if (!string.IsNullOrEmpty(Str))
            {
                // Val reads only the leading number, so the input is expected to be plain digits.
                // For example, "20240105" becomes 20240105 and formats as "2024-01-05". Null or
                // empty input is returned unchanged.
                Str = Strings.Format(Conversion.Val(Str), "0000-00-00");
            }

            return Str;
        }

        public static string Ttrim(string Str)
        {
            if (!string.IsNullOrEmpty(Str))
            {
                // Only lengths 4 and 6 are reformatted: "0930" becomes 930 and then "09:30", and
                // "093015" becomes "09:30:15". Other lengths pass through unchanged. ToInteger
                // throws on non-numeric text of those lengths.
                switch (Strings.Len(Str))
                {
                    case 4:
                        Str = Strings.Format(Conversions.ToInteger(Str), "00:00");
                        break;
                    case 6:
                        Str = Strings.Format(Conversions.ToInteger(Str), "00:00:00");
                        break;
                }
            }
            return Str;
        }

        public static double myVal(string Str)
        {
            var retVar = default(double);

            if (Strings.Trim(Str) == "")
            {
                retVar = 0.0d;
            }
            // Val reads the leading numeric part and gives 0 when there is none. For example,
            // "12abc" gives 12 and "abc" gives 0.
            retVar = Conversion.Val(Str);
            return retVar;
        }

        public static bool isJuminValidate(string Jumin)
        {
            bool rtn;
            // Hyphens are removed first, so both "9001011234568" and "900101-1234568" are
            // accepted. After that the value must be numeric and exactly 13 characters.
            var jumin = Strings.Replace(Jumin, "-", "", 1, -1, Constants.vbBinaryCompare);

            if (!Versioned.IsNumeric(jumin))
            {
                rtn = false;
            }
            else if (Strings.Len(jumin) != 13)
            {
                rtn = false;
            }
            else
            {
                var tmp_Mgubun = Strings.Mid(jumin, 7, 1);
                // A seventh digit of 5 to 8 goes to the foreigner checksum. Every other digit goes
                // to isJuminVal.
                if (tmp_Mgubun == "5" || tmp_Mgubun == "6" || tmp_Mgubun == "7" || tmp_Mgubun == "8")
                {
                    rtn = IsForeignerVal(jumin);
                }
                else
                {
                    rtn = isJuminVal(jumin);
                }
            }
            return rtn;
        }

        static bool isJuminVal(string Jumin)
        {
            bool rtn;
            int i = 0;
            int LSum = 0;
            string bigo = "";

            string juminbonho = "";

            string frontString = "";

            string monthStr = "";
            string dayStr = "";
            bigo = "234567892345";

            //임신부체크
            var tmp_Mgubun = Strings.Mid(Jumin, 7, 1);

            // When the seventh digit is 3 or 4 and the first six characters compare ordinally at
            // or above "201001", the number is accepted at once. The checksum and date checks are
            // skipped.
            if (tmp_Mgubun == "3" || tmp_Mgubun == "4")
            {
                if (String.Compare(Strings.Left(Jumin, 6), "201001", StringComparison.Ordinal) >= 0)
                {
                    //임신부
                    rtn = true;
                    goto exitHandler;
                }
            }

            // Weighted sum of the first 12 digits using the weights in bigo. For example,
            // 900101123456 gives 18+0+0+5+0+7+8+18+6+12+20+30 = 124.
            for (i = 1; i <= 12; i++)
            {
                LSum = (int)Math.Round(LSum + myVal(Strings.Mid(Jumin, i, 1)) * myVal(Strings.Mid(bigo, i, 1)));
            }

            // The check digit is the last digit of 11 minus sum mod 11. For 124, that is 124 mod
            // 11 = 3, then 11 - 3 = 8, so "9001011234568" passes. A remainder of 0 gives 11, whose
            // last digit is 1. A remainder of 1 gives 10, whose last digit is 0.
            LSum = (int)Math.Round(Conversion.Val(Strings.Right(Conversions.ToString(11 - LSum % 11), 1)));

            if (Conversion.Val(Strings.Right(Jumin, 1)) != LSum)
            {
                rtn = false;
            }
            else
            {
                //생년월일검사 추가
                frontString = Strings.Left(Jumin, 2);
                monthStr = Strings.Mid(Jumin, 3, 2);
                dayStr = Strings.Mid(Jumin, 5, 2);
                // Months outside 01 to 12 are rejected before DaysInMonth below, which throws for
                // them.
                if (Conversion.Val(monthStr) > 12 || Conversion.Val(monthStr) < 1)
                {
                    rtn = false;
                    goto exitHandler;
                }
                juminbonho = Strings.Mid(Jumin, 7, 1).Trim();

                // The seventh digit picks the century: 1 or 2 gives the 1900s, 3 or 4 the 2000s,
                // and any other digit the 1800s. This makes "900101-1…" the year 1990.
                if (juminbonho == "1" || juminbonho == "2")
                {
                    frontString = "19" + frontString;
                }
                else if (juminbonho == "3" || juminbonho == "4")
                {
                    frontString = "20" + frontString;
                }
                else
                {
                    frontString = "18" + frontString;
                }

                //일체크
                if ((modCommon.myVal(dayStr) > DateTime.DaysInMonth((int)Math.Round(modCommon.myVal(frontString)), (int)Math.Round(modCommon.myVal(monthStr)))))
                {
                    rtn = false;
                }
                else
                {
                    rtn = true;
                }
            }

        exitHandler:
            return rtn;
        }

        public static bool IsForeignerVal(string Jumin)
        {
            bool rtn = false;
            long i;

            string myString;
            int digit, lastDigit, tot, a, b;

            string jumin = Strings.Trim(Jumin);
            // The seventh digit and the six-digit prefix are read from Jumin as passed. The
            // remaining checks use the trimmed copy.
            var tmp_Mgubun = Strings.Mid(Jumin, 7, 1);

            // Seventh digit 7 or 8 with a prefix at or above "201001" (ordinal comparison) is
            // accepted without a checksum, as in isJuminVal.
            if (tmp_Mgubun == "7" || tmp_Mgubun == "8")
            {
                if (String.Compare(Strings.Left(Jumin, 6), "201001", StringComparison.Ordinal) >= 0)
                {
                    //임신부
                    rtn = true;
                    goto exitHandler;
                }
            }

            // The two-digit number formed by the 8th and 9th characters must be even. For example,
            // "12" passes and "13" returns false.
            if (Operators.ConditionalCompareObjectNotEqual(Operators.ModObject(myVal(Strings.Mid(jumin, 8, 2)), 2), 0, false))
            {
                rtn = false;
                goto exitHandler;
            }

            lastDigit = (int)Math.Round(myVal(Strings.Right(jumin, 1)));
            myString = "234567892345";
            tot = 0;
            for (i = 1; i <= 12; i++)
            {
                a = (int)Math.Round(myVal(Strings.Mid(jumin, (int)i, 1)));
                b = (int)Math.Round(myVal(Strings.Mid(myString, (int)i, 1)));
                tot = tot + (a * b);
            }
            // The check digit is folded twice. For example, a total with remainder 3 gives 11 - 3
            // = 8, then 8 + 2 = 10, which wraps to 0. A remainder of 0 gives 11, which wraps to 1,
            // then 1 + 2 = 3.
            digit = 11 - tot % 11;
            if (digit > 9)
            {
                digit = digit - 10;
            }
            digit = digit + 2;
            if (digit > 9)
            {
                digit = digit - 10;
            }
            rtn = Conversions.ToBoolean(Interaction.IIf(digit == lastDigit, true, false));

        exitHandler:
            return rtn;
        }

        public static bool jaboKihoExist(string jKiho)
        {
            bool rtn;
            //결합선팅을 위한 함수 ('FrmTwoPrintNiv.cs' 에서 참조중)
            string SqlStr = " SELECT * FROM br ";
            // The code is always looked up as "09" followed by the given value, with null treated
            // as empty. Any matching row makes the result true.
            SqlStr = SqlStr + " WHERE br_code = '09" + MySqlHelper.EscapeString(jKiho ?? "") + "' ";
            if (My_SELECT(myCon, SqlStr, WSREC.DBDir).Rows.Count == 0)
            {
                rtn = false;
            }
            else
            {
                rtn = true;
            }
            return rtn;
        }

        public static string jaboKihoSeek(string Saupkiho)
        {
            string rtn;
            //결합선팅을 위한 함수(사업장기호가 입력되었을때 작용중) frmAnual.cs
            string SqlStr;

            SqlStr = " SELECT jh_etc1 FROM jh\r\n     ";
            SqlStr = SqlStr + " WHERE jh_saupkiho = '" + MySqlHelper.EscapeString(Saupkiho ?? "") + "'\r\n                 ";
            SqlStr = SqlStr + " AND jh_yuhyung = '07' ";
            // Only rows with jh_yuhyung '07' for the escaped Saupkiho are considered. When there
            // are none, the result is "".
            var yOsiT = My_SELECT(myCon, SqlStr, WSREC.DBDir);
            if (yOsiT.Rows.Count == 0)
            {
                rtn = "";
                goto exitHandler;
            }

            // Reads jh_etc1 from the first returned row only. Concatenating with "" lets a null
            // column give an empty string before the trim.
            rtn = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(yOsiT.Rows[0]["jh_etc1"], "")));

        exitHandler:
            return rtn;
        }

        public static byte[] Hex_To_Bytes(string hex)
        {
            int hexLen = hex.Length;

            // Converts two hex characters per byte, from the end back to the start. An odd-length
            // string gets a leading "0", so "ABC" becomes "0ABC" and then {0x0A, 0xBC}. An empty
            // string gives an empty array. Non-hex characters throw in Convert.ToByte.
            int maxDigit = hexLen / 2;
            if (hexLen % 2 == 0) { maxDigit -= 1; }
            else { hex = "0" + hex; }

            byte[] bArray = new byte[maxDigit + 1];
            for (int i = maxDigit; i >= 0; i--)
            {
                bArray[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bArray;
        }

        public static string Bytes_To_Hex(byte[] Input)
        {
            StringBuilder sb = new StringBuilder(Input.Length * 2);

            foreach (byte b in Input)
            {
                string hex = Conversion.Hex(b);
                // Conversion.Hex gives upper-case digits without a leading zero, so single digits
                // are padded. For example, {0x0A, 0xFF} gives "0AFF".
                if (hex.Length == 1) { hex = "0" + hex; }
                sb.Append(hex);
            }
            return sb.ToString();
        }

        public static string Blob_To_Str(byte[] buffer)
        {
            var rtn = "";

            // The result is a MySQL SQL fragment padded with spaces for concatenation. Null or
            // empty input gives " NULL ", and {0x0A, 0xBC} gives " UNHEX('0ABC') ".
            if (buffer == null || buffer.Length == 0) { rtn = " NULL "; goto exitHandler; }

            string strBuf = modCommon.Bytes_To_Hex(buffer) as string;
            rtn = " UNHEX('" + strBuf + "') ";

        exitHandler:
            return rtn;

        }

        public static object DllReflection(string Dll_NM, string Cls_NM)
        {
            // With no arguments, DllRef receives an empty array, so the class is created through
            // its parameterless constructor.
            return DllRef(Dll_NM, Cls_NM);
        }

        public static object DllReflection(string Dll_NM, string Cls_NM, string[] Agu)
        {
            // A string[] converts to object[], so it is passed as the params array itself, and
            // each string becomes one constructor argument.
            return DllRef(Dll_NM, Cls_NM, Agu);
        }

        public static object DllRef(string Dll_NM, string Cls_NM, params object[] Agu)
        {
            object rtn = default;
            try
            {
                // The DLL is always loaded from the application's startup folder. A missing file
                // returns null without a message.
                string strDLL = string.Format(@"{0}\{1}", Application.StartupPath, Dll_NM);
                if (!System.IO.File.Exists(strDLL)) { return null; }

                System.Reflection.Assembly rAssemb = System.Reflection.Assembly.LoadFile(strDLL);
                if (rAssemb == null) { return null; }

                Type[] typeArray = rAssemb.GetExportedTypes();
                Type temp = null;
                var endIndex = Information.UBound(typeArray, 1);

                for (int index = 0; index <= endIndex; index++)
                {
                    // Types are matched by simple name, ignoring case and namespace. The first
                    // exported type with that name is used.
                    if (string.Compare(typeArray[index].Name, Cls_NM, true) == 0)
                    {
                        {
                            temp = typeArray[index];
                            break;
                        }
                    }
                }

                if (temp == null) { return null; }
                // CreateInstance picks the public constructor whose parameters fit Agu. Any
                // exception here, or during loading, is shown in a message box and null is
                // returned.
                rtn = Activator.CreateInstance(temp, Agu);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly, null);
            }

            return rtn;
        }

        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, string SearchTitle)
        {
            // Sort 0 leaves the rows in their current order.
            modCommon.SprSearchShow(Spread, SheetIndex, Column, SearchTitle, 0);
         }
        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, int Sort = 0)
        {
            FarPoint.Win.Spread.SheetView sheetView = Spread.Sheets[SheetIndex];
            // The title is the text of the first column-header row for that column, or "" when the
            // sheet has no header rows.
            var SearchTitle = sheetView.ColumnHeader.RowCount > 0 ? sheetView.ColumnHeader.Cells[0, Column].Text : "";
            modCommon.SprSearchShow(Spread, SheetIndex, Column, SearchTitle, Sort);

        }

        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column,FrmSpreadSearch.SelectInfo sInfo)
        {
            FarPoint.Win.Spread.SheetView sheetView = Spread.Sheets[SheetIndex];
            var SearchTitle = sheetView.ColumnHeader.RowCount > 0 ? sheetView.ColumnHeader.Cells[0, Column].Text : "";
            // Uses the sheet's own header text as the title with no sorting, like the overload
            // above, but with the caller's selection mode.
            modCommon.SprSearchShow(Spread, SheetIndex, Column, SearchTitle, 0, sInfo);

        }
        /// <summary>
        /// 셀 클릭시 검색상자가 나타나는 기능
        /// </summary>
        /// <param name="Spread"></param>
        /// <param name="SheetIndex"></param>
        /// <param name="Column"></param>
        /// <param name="SearchTitle"></param>
        /// <param name="Sort"></param>
        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, string SearchTitle, int Sort, SelectedCellHandler selectedCellCallback)
        {
            // The popup opens at the mouse cursor with the onFocus selection mode. Any cell chosen
            // in it is passed to selectedCellCallback.
            ShowSheetNodeSearch(Spread, SheetIndex, Column, SearchTitle, Sort, FrmSpreadSearch.SelectInfo.onFocus, Point.Empty, selectedCellCallback);
        }

        /// <summary>
        /// 소트  1= 오름, 2 = 내림
        /// 셀 클릭시 검색상자가 나타나는 기능
        /// </summary>
        /// <param name="Spread"></param>
        /// <param name="SheetIndex"></param>
        /// <param name="Column"></param>
        /// <param name="SearchTitle"></param>
        /// <param name="Sort"></param>
        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, string SearchTitle, int Sort)
        {
            // Defaults the selection mode to onFocus.
            SprSearchShow(Spread, SheetIndex, Column, SearchTitle, Sort, FrmSpreadSearch.SelectInfo.onFocus);
        }

        /// <summary>
        /// 소트  1= 오름, 2 = 내림
        /// 셀 클릭시 검색상자가 나타나는 기능
        /// </summary>
        /// <param name="Spread"></param>
        /// <param name="SheetIndex"></param>
        /// <param name="Column"></param>
        /// <param name="SearchTitle"></param>
        /// <param name="Sort"></param>
        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, string SearchTitle, int Sort, FrmSpreadSearch.SelectInfo sinfo)
        {
            // Point.Empty makes the popup open at the current cursor position, and the IME mode
            // stays at its Hangul default.
            ShowSheetSearch(Spread, SheetIndex, Column, SearchTitle, Sort, sinfo, Point.Empty);
        }


        public static void SprSearchShow(FarPoint.Win.Spread.FpSpread Spread, int SheetIndex, int Column, string SearchTitle, int Sort, FrmSpreadSearch.SelectInfo sinfo, System.Windows.Forms.ImeMode imeMode)
        {
            ShowSheetSearch(Spread, SheetIndex, Column, SearchTitle, Sort, sinfo, Point.Empty, imeMode);
        }
        public static void ShowSheetSearch(FarPoint.Win.Spread.SheetView sheetView, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Click handlers can pass their arguments straight through. Sort 0 leaves the rows in
            // order, and the selection mode defaults to onFocus.
            ShowSheetSearch(sheetView, e, 0);
        }


        public static void ShowSheetSearch(FarPoint.Win.Spread.SheetView sheetView, FarPoint.Win.Spread.CellClickEventArgs e, int sort)
        {
            ShowSheetSearch(sheetView, e, sort, FrmSpreadSearch.SelectInfo.onFocus);
        }
        public static void ShowSheetSearch(FarPoint.Win.Spread.SheetView sheetView, FarPoint.Win.Spread.CellClickEventArgs e, int sort, FrmSpreadSearch.SelectInfo selectInfo)
        {
            ShowSheetSearch(sheetView, e, sort, selectInfo, false);
        }

        /// <summary>
        /// 소트 1 =  오름  3 2 = 내림
        /// </summary>
        /// <param name="sheetView"></param>
        /// <param name="e"></param>
        /// <param name="sort"></param>
        /// <param name="selectInfo"></param>
        public static void ShowSheetSearch(FarPoint.Win.Spread.SheetView sheetView, FarPoint.Win.Spread.CellClickEventArgs e, int sort, FrmSpreadSearch.SelectInfo selectInfo, bool autoPoint)
        {
            // The popup is placed at the mouse position at the moment of the click.
            ShowSheetSearch(sheetView, e, sort, selectInfo, Cursor.Position);
        }
        public static void ShowSheetSearch(FarPoint.Win.Spread.SheetView sheetView, FarPoint.Win.Spread.CellClickEventArgs e, int sort, FrmSpreadSearch.SelectInfo selectInfo, System.Drawing.Point popupLocation)
        {
            // Only clicks on a column header open the popup. Clicks on data cells do nothing.
            if (e.ColumnHeader)
            {
                // The sheet index is taken from the spread's active sheet. The title is the
                // trimmed value of the clicked header cell.
                var sheetIndex = sheetView.FpSpread.ActiveSheetIndex;
                var Title = Strings.Trim(Conversions.ToString(sheetView.ColumnHeader.Cells[e.Row, e.Column].Value));

                ShowSheetSearch(sheetView.FpSpread, sheetIndex, e.Column, Title, sort, selectInfo, popupLocation);
            }
        }

        /// <summary>
        /// The search popup whose selected cell goes to selectedCellCallback.
        /// </summary>
        public static void ShowSheetNodeSearch(FarPoint.Win.Spread.FpSpread spread, int sheetIndex, int column, string title, int Sort, FrmSpreadSearch.SelectInfo sinfo, System.Drawing.Point popupLocation, SelectedCellHandler selectedCellCallback)
            => ShowSheetSearch(spread, sheetIndex, column, title, Sort, sinfo, popupLocation, selectedCellCallback: selectedCellCallback);

        /// <summary>
        /// 스프레드검색
        /// 소팅 : 1= asc, 2 = desc
        /// </summary>
        /// <param name="spread"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="column"></param>
        /// <param name="title"></param>
        /// <param name="Sort"></param>
        /// <param name="sinfo"></param>
        static void ShowSheetSearch(FarPoint.Win.Spread.FpSpread spread, int sheetIndex, int column, string title, int Sort, FrmSpreadSearch.SelectInfo sinfo, System.Drawing.Point popupLocation, System.Windows.Forms.ImeMode imeMode = System.Windows.Forms.ImeMode.Hangul, SelectedCellHandler selectedCellCallback = null)
        {
            // Each call creates and shows a new modeless FrmSpreadSearch, and nothing here closes
            // or disposes it.
            FrmSpreadSearch frmSearch = new FrmSpreadSearch();
            frmSearch.txtSearch.ImeMode = imeMode;
            // The callback is attached only when one was given, before the form is shown, so no
            // selection can be missed.
            if (selectedCellCallback != null) frmSearch.CellSelected += e => selectedCellCallback(e);
            frmSearch.sInfo = sinfo;
            // Spread and SheetIdx are set before sorting because the sort goes through
            // frmSearch.Spread.
            frmSearch.Spread = spread;
            frmSearch.SheetIdx = sheetIndex;
            // Sort 1 sorts the sheet's rows by the column in ascending order, and 2 in descending
            // order. Any other value leaves the order as it is. The sort changes the sheet itself,
            // so the new order remains after the popup closes.
            switch (Sort)
            {
                case 1:
                    frmSearch.Spread.Sheets[frmSearch.SheetIdx].SortRows(column, true, false);
                    break;
                case 2:
                    frmSearch.Spread.Sheets[frmSearch.SheetIdx].SortRows(column, false, false);
                    break;
            }
            frmSearch.Column = column;
            frmSearch.lblSearchTitle.Text = title + " 검색";
            frmSearch.TopMost = true;
            // A Point.Empty location means "at the mouse cursor". Any other point is used as the
            // form's screen position.
            frmSearch.Location = popupLocation == Point.Empty ? Cursor.Position : popupLocation;
            frmSearch.Show();
        }

    }


}
