/*
 * Builds MySQL text for storing and reading encrypted columns, and encrypts or decrypts values
 * in-process through a late-bound external class. Also reads and writes the client INI file,
 * filters WinForms key presses and combo boxes, looks up the machine name, IPv4 and MAC addresses,
 * and derives age and sex from a Jumin string or an eight-digit birth date. The SQL helpers and
 * the value helpers share one mode switch, WSREC.Setup237: "Y" has MySQL do the work with
 * functions chosen by WSREC.DBEtc, "H" hands it to the external class, and any other value leaves
 * text plain. wjJuminSeek shows the intended pairing: it decrypts in SQL first, then in-process by
 * the row's own wj_enctype. The shared key EnKey is read by both paths and is reassigned after
 * every external call.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Copies the first StrSize characters of Myung and drops NUL, single-quote and backslash
        /// characters. A StrSize of 0, or one larger than the string, means the whole string; a
        /// null Myung has length 0 and gives "". Example: GetStrNew("a'b\\c", 3) looks only at
        /// "a'b" and returns "ab".
        /// </summary>
        public static String GetStrNew(String Myung, int StrSize = 0)
        {
            // Strings.Len counts in characters and is 1-based to match Strings.Mid below.
            if (StrSize == 0 || StrSize > Strings.Len(Myung))
            {
                StrSize = Strings.Len(Myung);
            }

            String Temp1;
            String Temp2 = "";
            for (Int32 i = 1; i <= StrSize; i++)
            {
                Temp1 = Strings.Mid(Myung, i, 1);
                if (Strings.Asc(Temp1) == 0)
                {
                    Temp1 = "";
                }
                else if (Temp1.CompareTo("'") == 0)
                {
                    Temp1 = "";
                }
                else if (Temp1.CompareTo("\\") == 0)
                {
                    Temp1 = "";
                }

                Temp2 = Temp2 + Temp1;
            }

            return Temp2;
        }


        /// <summary>
        /// Reports whether the named index exists on DBName.tblName, going by
        /// INFORMATION_SCHEMA.STATISTICS. Returns 0 when the table has no statistics rows at all,
        /// which includes a table that does not exist. Returns 2 when rows exist but none has the
        /// index name, and 1 when it is found.
        /// </summary>
        private static Int16 IndexExist(MySql.Data.MySqlClient.MySqlConnection myCon, string DBName, string tblName, string Index)
        {
            Int16 functionReturnValue;

            String mSql;
            DataTable myDt;
            mSql = " SELECT INDEX_NAME FROM INFORMATION_SCHEMA.STATISTICS";
            mSql += " WHERE table_schema ='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(DBName ?? "") + "' ";
            mSql += " AND table_name ='" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(tblName ?? "") + "' ";
            myDt = My_SELECT(myCon, mSql, DBName);
            if (myDt.Rows.Count == 0)
            {
                myDt = null;
                functionReturnValue = 0;
            }
            else if (myDt.Select("INDEX_NAME = '" + Index + "' ").Length == 0)
            {
                functionReturnValue = 2;
            }
            else
            {
                functionReturnValue = 1;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns a SQL expression, not a value: either a MySQL function call wrapping the escaped
        /// literal, or the quoted literal itself, ready to paste into an INSERT or UPDATE. Under
        /// "Y" the function is ENCODE when DBEtc is "3" and HEX(AES_ENCRYPT) when it is "4". Any
        /// other DBEtc leaves the result as the empty string. Under "H" the value is encrypted
        /// in-process first, so MySQL only sees ciphertext.
        /// </summary>
        public static String Encryptsql(String encodStr)
        {
            String functionReturnValue = "";

            switch (Strings.UCase(WSREC.Setup237))
            {
                case "Y":
                    {
                        if (Strings.Trim(WSREC.DBEtc).CompareTo("3") == 0)
                        {
                            functionReturnValue = "ENCODE('" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(encodStr ?? "") + "', '" + EnKey + "') ";
                        }
                        else if (Strings.Trim(WSREC.DBEtc).CompareTo("4") == 0)
                        {
                            // HEX makes the binary AES output storable in a text column;
                            // Decryptsql reverses it with UNHEX before AES_DECRYPT.
                            functionReturnValue = "HEX(AES_ENCRYPT('" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(encodStr ?? "") + "', '" + EnKey + "'))  ";
                        }

                        break;
                    }

                case "H":
                    {
                        // A null result from the external class becomes an empty literal ''.
                        functionReturnValue = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(EncryptValueFromHIRA(encodStr) ?? "") + "'";
                        break;
                    }

                default:
                    {
                        functionReturnValue = "'" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(encodStr ?? "") + "'";
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// decodStr is a column name or expression and is inserted unquoted, so the result can sit
        /// in a SELECT list. Only "Y" mode wraps it in DECODE, or in UNHEX plus AES_DECRYPT cast
        /// back to CHAR. Any other mode, including "H", returns the column unchanged, and the
        /// caller must then decrypt with DecryptValue. Under "Y" with a DBEtc other than "3" or
        /// "4", only the alias part, if any, is returned.
        /// </summary>
        public static String Decryptsql(String decodStr, String Aliasname = "")
        {
            String functionReturnValue = "";

            if (Strings.UCase(WSREC.Setup237) == "Y")
            {
                if (Strings.Trim(WSREC.DBEtc).CompareTo("3") == 0)
                {
                    functionReturnValue = "DECODE(" + decodStr + ", '" + EnKey + "') ";
                }
                else if (Strings.Trim(WSREC.DBEtc).CompareTo("4") == 0)
                {
                    functionReturnValue = "CAST(AES_DECRYPT(UNHEX(" + decodStr + "), '" + EnKey + "') AS CHAR) ";
                }
            }
            else
            {
                functionReturnValue = decodStr;
            }

            // The alias keeps the result column's name stable, for example "wj_jumin" instead of
            // the whole function text, so rows can be read by name.
            if (Strings.Trim(Aliasname).CompareTo("") != 0)
            {
                functionReturnValue = functionReturnValue + " AS " + Aliasname + " ";
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Encrypts in-process only for mode "H"; every other mode returns Value unchanged, because
        /// "Y" encryption happens inside the SQL built by Encryptsql. A blank or whitespace encType
        /// falls back to the global WSREC.Setup237.
        /// </summary>
        public static String EncryptValue(String Value, String encType = "")
        {
            String functionReturnValue;
            String EncType;

            EncType = encType;
            if (Strings.Trim(EncType).CompareTo("") == 0)
            {
                EncType = Strings.UCase(WSREC.Setup237);
            }

            switch (Strings.UCase(EncType))
            {
                case "H":
                    {
                        functionReturnValue = EncryptValueFromHIRA(Value);
                        break;
                    }

                default:
                    {
                        functionReturnValue = Value;
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Mirrors EncryptValue: only "H" decrypts, and a blank encType means the global mode. This
        /// lets a caller pass a per-row encryption type read from the database.
        /// </summary>
        public static String DecryptValue(String Value, String encType = "")
        {
            String functionReturnValue;
            String EncType;

            EncType = encType;
            if (Strings.Trim(EncType).CompareTo("") == 0)
            {
                EncType = Strings.UCase(WSREC.Setup237);
            }

            switch (Strings.UCase(EncType))
            {
                case "H":
                    {
                        functionReturnValue = DecryptValueFromHIRA(Value);
                        break;
                    }

                default:
                    {
                        functionReturnValue = Value;
                        break;
                    }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Creates the external crypt class through DllReflection and calls its HiraEncryption
        /// member late-bound with (EnKey, Value).
        /// </summary>
        private static String EncryptValueFromHIRA(String Value)
        {
            object argobject = DllReflection("pelnodexClickCrypt.dll", "clsClickCrypt");

            object[] argparam = new object[] { EnKey, Value };
            // Both copy-back flags are true, so the callee may write new values into argparam. The
            // next line stores whatever argparam[0] then holds back into EnKey, which later calls
            // on either path use.
            object retValue = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(argobject, null, "HiraEncryption", argparam, null, null, new bool[] { true, true });
            EnKey = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(argparam[0]), typeof(string));

            return Conversions.ToString(retValue);
        }

        /// <summary>
        /// Same late-bound pattern as EncryptValueFromHIRA, calling HiraDecryption. EnKey is again
        /// overwritten from the copied-back first argument.
        /// </summary>
        public static String DecryptValueFromHIRA(String Value)
        {
            object argobject = DllReflection("pelnodexClickCrypt.dll", "clsClickCrypt");

            object[] argparam = new object[] { EnKey, Value };
            object retValue = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(argobject, null, "HiraDecryption", argparam, null, null, new bool[] { true, true });
            EnKey = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(argparam[0]), typeof(string));
            return Conversions.ToString(retValue);
        }

        /// <summary>
        /// Returns the plain wj_jumin for a chart, or "" when no row matches; only the first row is
        /// used. In "Y" mode the SELECT already decrypts in MySQL. The row's wj_enctype then
        /// decides whether DecryptValue also decrypts in-process ("H") or passes the text through.
        /// An empty wj_enctype falls back to the global mode. Uses the shared myCon connection and
        /// the WSREC.DBDir database.
        /// </summary>
        public static String wjJuminSeek(String Chart, String Jinchal = "")
        {
            String functionReturnValue;

            String mSql;
            DataTable myDt;

            mSql = " SELECT " + Decryptsql("wj_jumin", "wj_jumin") + ", wj_enctype FROM wj ";
            mSql += " WHERE wj_chart = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(Chart ?? "") + "' ";

            myDt = My_SELECT(myCon, mSql, WSREC.DBDir);
            if (myDt.Rows.Count == 0)
            {
                functionReturnValue = "";
            }
            else
            {
                // Appending "" turns a DBNull field into an empty string before trimming.
                functionReturnValue = DecryptValue(Strings.Trim(Conversions.ToString(myDt.Rows[0]["wj_jumin"] + "")), Strings.Trim(Conversions.ToString(myDt.Rows[0]["wj_enctype"] + "")));
            }

            myDt = null;
            return functionReturnValue;
        }

        /// <summary>
        /// Reads one key through the Win32 profile API into a 255-character buffer, so longer
        /// values come back cut short. A missing file, section or key yields the default, "".
        /// </summary>
        public static String IniFile_Read(String iniFile, String iniSec, String iniCode)
        {
            System.Text.StringBuilder strBuff = new System.Text.StringBuilder(255);
            String strDefVal = "";

            GetPrivateProfileString(ref iniSec, ref iniCode, ref strDefVal, strBuff, 255, ref iniFile);

            return strBuff.ToString();
        }

        public static void IniFile_Write(String iniFile, String section, String key, String value)
        {
            WritePrivateProfileString(ref section, ref key, ref value, ref iniFile);
        }

        /// <summary>
        /// BasePath is filled in lazily with the application's startup folder, so the first call
        /// from either this method or clientSetupSave fixes where SuClient.ini lives.
        /// </summary>
        public static String clientSetupRead(String iniSec, String iniCode)
        {
            if (String.IsNullOrEmpty(BasePath))
            {
                BasePath = Application.StartupPath;
            }

            return IniFile_Read(BasePath + @"\SuClient.ini", iniSec, iniCode);
        }

        public static void clientSetupSave(String iniSec, String iniCode, String iniValue)
        {
            if (String.IsNullOrEmpty(BasePath))
            {
                BasePath = Application.StartupPath;
            }

            IniFile_Write(BasePath + @"\SuClient.ini", iniSec, iniCode, iniValue);
        }

        /// <summary>
        /// Meant for a KeyPress handler: any key other than a digit or backspace (character 8) is
        /// marked Handled, so the control does not accept it.
        /// </summary>
        public static void CheckNum(ref KeyPressEventArgs e)
        {
            if (!(char.IsDigit((e.KeyChar)) | e.KeyChar == System.Convert.ToChar(8)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns false at once unless Combo is both a ComboBox and a ComboBoxEx. With no
        /// SearchStr it first checks the combo's current Text against every item, trimmed and
        /// case-insensitive, and returns true on a full match without changing anything. Otherwise,
        /// or when SearchStr is given, it writes the search text into Text and compares only the
        /// first space-separated word. Example: Text "a1" and item "A1 xyz" do not match whole, but
        /// the first words match, so Text becomes "A1 xyz" and the result is true.
        /// </summary>
        public static Boolean GubunAuto(object Combo, String SearchStr = "")
        {
            Boolean functionReturnValue = false;

            if (!(Combo is System.Windows.Forms.ComboBox) | !(Combo is ComboBoxEx))
            {
                return false;
            }

            String Gubun;

            if (String.IsNullOrEmpty(SearchStr))
            {
                Gubun = Strings.Trim(Conversions.ToString(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "Text", new object[] { }, null, null, null)));
                {
                    Int32 forEndI = Conversions.ToInteger(Operators.SubtractObject(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "items", new object[] { }, null, null, null), null, "count", new object[] { }, null, null, null), 1));
                    for (Int32 I = 0; I <= forEndI; I++)
                    {
                        var retValue = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "items", new object[] { I }, null, null, null);
                        if (Strings.StrComp(Strings.Trim(retValue.ToString()), Strings.Trim(Gubun), Microsoft.VisualBasic.CompareMethod.Text) == 0)
                        {
                                functionReturnValue = true;
                                return functionReturnValue;
                        }
                    }
                }
            }
            else
            {
                Gubun = Strings.Trim(SearchStr);
            }

            // Text is set before searching, so on a miss the combo is left showing the trimmed
            // search text.
            Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(Combo, null, "Text", new object[] { Gubun }, null, null);

            // An empty item list ends with false, after Text has already been set.
            if (Operators.ConditionalCompareObjectEqual(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "Items", new object[] { }, null, null, null), null, "Count", new object[] { }, null, null, null), 0, false))
            {
                functionReturnValue = false;
            }
            else
            {
                Int32 forEndJ = Conversions.ToInteger(Operators.SubtractObject(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "Items", new object[] { }, null, null, null), null, "Count", new object[] { }, null, null, null), 1));
                for (Int32 j = 0; j <= forEndJ; j++)
                {
                    var arg1 = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "Items", new object[] { j }, null, null, null);
                    if (Strings.StrComp(Strings.Trim(arg1.ToString()).Split(' ')[0], Strings.Trim(Gubun).Split(' ')[0], Microsoft.VisualBasic.CompareMethod.Text) == 0)
                    {
                        // Text is cleared before it is set to the item's full string.
                        Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(Combo, null, "text", new object[] { null }, null, null);
                        var itemValue = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "Items", new object[] { j }, null, null, null);
                        Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(Combo, null, "text", new object[] { itemValue.ToString() }, null, null);
                        functionReturnValue = true;
                        return functionReturnValue;
                    }
                }
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Selects the first item whose trimmed text begins with Str over exactly Len characters,
        /// by ordinal (case-sensitive) comparison. Like GubunAuto, it does nothing unless Combo is
        /// both a ComboBox and a ComboBoxEx. An item shorter than Len makes Substring throw
        /// ArgumentOutOfRangeException. With no match the selection is left as it was.
        /// </summary>
        public static void ComboValueSearch(ref object Combo, string Str, int Len)
        {
            if (Combo is System.Windows.Forms.ComboBox & Combo is ComboBoxEx)
            {
                Int32 forEndI = Conversions.ToInteger(Operators.SubtractObject(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "items", new object[] { }, null, null, null), null, "count", new object[] { }, null, null, null), 1));
                for (Int32 I = 0; I <= forEndI; I++)
                {
                    var retValue = Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Combo, null, "items", new object[] { I }, null, null, null);
                    if (String.CompareOrdinal(Strings.Trim(retValue.ToString()).Substring(0, Len), Str) == 0)
                    {
                        Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateSet(Combo, null, "SelectedIndex", new object[] { I }, null, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the local machine name in the shared COMNAME field.
        /// </summary>
        public static void ComNameSeek()
        {
            COMNAME = My.MyProject.Computer.Name;
        }

        /// <summary>
        /// Resolves nComputer through DNS and returns its first IPv4 address as text. IPv6 entries
        /// are filtered out first. A host with only IPv6 addresses therefore has an empty list, and
        /// indexing [0] throws into the same catch as a failed lookup. In every failure case it
        /// shows a message containing the computer name and returns null.
        /// </summary>
        public static String ComputerIPSeek(String nComputer)
        {
            String functionReturnValue;

            try
            {
                System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(nComputer);
                if (!Information.IsNothing(hostEntry))
                {
                    hostEntry.AddressList = Array.FindAll(hostEntry.AddressList, (address) => address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                }

                functionReturnValue = hostEntry.AddressList[0].ToString();
            }
            catch (Exception)
            {
                Msg("컴퓨터를 찾을 수 없습니다. [" + nComputer + "]", MessageBoxButtons.OK, 1, "");
                return null;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the first network interface's physical address that is not empty, formatted as
        /// six dash-separated pairs, or null when none has one. PhysicalAddress.ToString gives bare
        /// hex such as "001A2B3C4D5E", which becomes "00-1A-2B-3C-4D-5E". Interfaces are taken in
        /// the order GetAllNetworkInterfaces returns them.
        /// </summary>
        public static String getMacAddress()
        {
            String functionReturnValue;

            String addr = "";
            String TmpAddr = "";
            System.Net.NetworkInformation.NetworkInterface[] networkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            for (Int32 i = 0; i < networkInterfaces.Length; i++)
            {
                TmpAddr = networkInterfaces[i].GetPhysicalAddress().ToString();

                if (TmpAddr.CompareTo("") != 0)
                {
                    addr = TmpAddr;
                    functionReturnValue = Strings.Left(addr, 2) + "-" + Strings.Mid(addr, 3, 2) + "-" + Strings.Mid(addr, 5, 2) + "-" + Strings.Mid(addr, 7, 2) + "-" + Strings.Mid(addr, 9, 2) + "-" + Strings.Mid(addr, 11, 2);
                    return functionReturnValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Asks the OS through SendARP for the hardware address of an IPv4 host and returns it as
        /// dash-separated hex from BitConverter. SendARP writes the number of address bytes into
        /// bytesLength, and only that many bytes are formatted. IPAddress.Parse throws
        /// FormatException on bad text. The Address property only works for IPv4, so an IPv6
        /// address throws there.
        /// </summary>
        public static String getMACAddressFromIP(String IPAddress)
        {
            System.Net.IPAddress addr = System.Net.IPAddress.Parse(IPAddress);
            byte[] bytes = new byte[7];
            int bytesLength = bytes.Length;
            // Passing 0 as the source address leaves the choice of local interface to the OS.
            SendARP(((uint)addr.Address), 0, bytes, ref bytesLength);
            return BitConverter.ToString(bytes, 0, bytesLength);
        }

        /// <summary>
        /// True when the text contains 01 followed by 0, 1, 6, 7, 8 or 9, then 3–4 digits and 4
        /// digits, each group optionally preceded by "-", "/" and one more character. The pattern
        /// has no anchors, so a match anywhere in longer text counts. Example: "010-1234-5678" and
        /// "01012345678" both match. A null argument makes Regex.IsMatch throw.
        /// </summary>
        public static Boolean IsCellPhoneNumber(String phoneNumber)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(01[0,1,6,7,8,9])-?\/?.?(\d{3,4})-?\/?.?(\d{4})");
            return reg.IsMatch(phoneNumber);
        }

        /// <summary>
        /// Computes age as "yyy mm" from a yyyyMMdd date Ymd and the first seven characters of
        /// Jumin (YYMMDD plus a digit). A non-numeric Jumin gives "000 00". Example: Ymd
        /// "20240315", Jumin starting "9005201" gives 2024-1990 = 34 years and 3-5 = -2 months.
        /// Because "0520" &gt; "0315", this becomes 33 years and 12-(5-3) = 10 months, returned as
        /// "033 10".
        /// </summary>
        public static String NaiGaesan(String Ymd, String Jumin)
        {
            String functionReturnValue;

            if (!Information.IsNumeric(Jumin))
            {
                functionReturnValue = "000 00";
            }
            else
            {
                String As, BD, JYear, JMonthDay, NaiYear, NaiMonth;
                String Ssex;

                As = Strings.Mid(Ymd, 1, 4);
                BD = Strings.Mid(Ymd, 5, 4);

                Ssex = Strings.Mid(Jumin, 7, 1);
                JYear = Strings.Mid(Jumin, 1, 2);
                JMonthDay = Strings.Mid(Jumin, 3, 4);

                // The seventh character picks the century: 0 or 9 means 18xx, 3, 4, 7 or 8 means
                // 20xx, and anything else 19xx.
                switch (Strings.Trim(Ssex))
                {
                    case "0":
                    case "9":
                        {
                            JYear = "18" + JYear;
                            break;
                        }

                    case "3":
                    case "4":
                    case "7":
                    case "8":
                        {
                            JYear = "20" + JYear;
                            break;
                        }

                    default:
                        {
                            JYear = "19" + JYear;
                            break;
                        }
                }

                NaiYear = Conversions.ToString(Conversions.ToLong(As) - Conversions.ToLong(JYear));
                NaiMonth = Conversions.ToString(Conversions.ToDouble(Strings.Mid(BD, 1, 2)) - Conversions.ToDouble(Strings.Mid(JMonthDay, 1, 2)));

                // Comparing the "MMDD" strings ordinally works because both are zero-padded to
                // four digits. Only a later month-day than the reference date lowers the year. A
                // birthday earlier in the same month leaves the month count as the plain month
                // difference.
                if (String.CompareOrdinal(JMonthDay, BD) > 0)
                {
                    NaiYear = Conversions.ToString(Conversions.ToDouble(NaiYear) - 1);
                    // In the birth month itself, before the birthday, it is 11 months, not 12.
                    NaiMonth = Conversions.ToString(Math.Min(11, 12 - (Conversions.ToDouble(Strings.Mid(JMonthDay, 1, 2)) - Conversions.ToDouble(Strings.Mid(BD, 1, 2)))));
                }

                // Both parts are zero-padded here, unlike NaiGaesan2 and AgeCalculate, which leave
                // the month unpadded, so a negative or one-digit month looks different between
                // them.
                functionReturnValue = Strings.Format(Conversion.Val(NaiYear), "000") + " " + Strings.Format(Conversion.Val(NaiMonth), "00");
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Same age rule as NaiGaesan, and it also writes the sex to Sex. Sex is "M" for an odd
        /// seventh character and "F" otherwise. When Jumin is not numeric, Sex is left as the
        /// caller passed it. The month part is appended as computed, without padding, so the result
        /// can be for example "033 3".
        /// </summary>
        public static String NaiGaesan2(String Ymd, String Jumin, ref String Sex)
        {
            String functionReturnValue;

            if (!Information.IsNumeric(Jumin))
            {
                functionReturnValue = "000 00";
            }
            else
            {
                String As, BD, JYear, JMonthDay, NaiYear, NaiMonth;
                String Ssex;

                As = Strings.Mid(Ymd, 1, 4);
                BD = Strings.Mid(Ymd, 5, 4);

                Ssex = Strings.Mid(Jumin, 7, 1);
                JYear = Strings.Mid(Jumin, 1, 2);
                JMonthDay = Strings.Mid(Jumin, 3, 4);
                switch (Strings.Trim(Ssex))
                {
                    case "0":
                    case "9":
                        {
                            JYear = "18" + JYear;
                            break;
                        }

                    case "3":
                    case "4":
                    case "7":
                    case "8":
                        {
                            JYear = "20" + JYear;
                            break;
                        }

                    default:
                        {
                            JYear = "19" + JYear;
                            break;
                        }
                }

                if (Ssex.CompareTo("1") == 0 | Ssex.CompareTo("3") == 0 | Ssex.CompareTo("5") == 0 | Ssex.CompareTo("7") == 0 | Ssex.CompareTo("9") == 0)
                {
                    Sex = "M";
                }
                else
                {
                    Sex = "F";
                }

                NaiYear = Conversions.ToString(Conversions.ToLong(As) - Conversions.ToLong(JYear));
                NaiMonth = Conversions.ToString(Conversions.ToDouble(Strings.Mid(BD, 1, 2)) - Conversions.ToDouble(Strings.Mid(JMonthDay, 1, 2)));

                if (String.CompareOrdinal(JMonthDay, BD) > 0)
                {
                    NaiYear = Conversions.ToString(Conversions.ToDouble(NaiYear) - 1);
                    // In the birth month itself, before the birthday, it is 11 months, not 12.
                    NaiMonth = Conversions.ToString(Math.Min(11, 12 - (Conversions.ToDouble(Strings.Mid(JMonthDay, 1, 2)) - Conversions.ToDouble(Strings.Mid(BD, 1, 2)))));
                }

                functionReturnValue = Strings.Format(myVal(NaiYear), "000") + " " + NaiMonth;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Takes the first three characters of AgeCalculate's result, the zero-padded years, as an
        /// integer. "033 10" gives 33, and the invalid-input result "000 00" gives 0.
        /// </summary>
        public static Int32 AgeCalculate2(String Ymd, String BirthDay)
        {
            return (int)Math.Round(Conversion.Val(Strings.Left(AgeCalculate(Ymd, BirthDay), 3)));
        }

        /// <summary>
        /// Age from a full yyyyMMdd BirthDay instead of Jumin, so no century guess is needed.
        /// BirthDay must be numeric and exactly eight characters, otherwise the result is "000 00".
        /// Example: Ymd "20240510", BirthDay "19900520" gives 34 years and 0 months. Because "0520"
        /// &gt; "0510", this becomes 33 years and min(11, 12-0) = 11 months, "033 11".
        /// </summary>
        public static String AgeCalculate(String Ymd, String BirthDay)
        {
            String functionReturnValue;

            if (!Information.IsNumeric(BirthDay) | !(Strings.Len(BirthDay) == 8))
            {
                functionReturnValue = "000 00";
            }
            else
            {
                String As, BD, ASYear, ASMonth, BD_YEAR, BD_Month;

                As = Strings.Mid(Ymd, 1, 4);
                BD = Strings.Mid(Ymd, 5, 4);

                BD_YEAR = Strings.Mid(BirthDay, 1, 4);
                BD_Month = Strings.Mid(BirthDay, 5, 4);

                ASYear = Conversions.ToString(Conversions.ToLong(As) - Conversions.ToLong(BD_YEAR));
                ASMonth = Conversions.ToString(Conversions.ToDouble(Strings.Mid(BD, 1, 2)) - Conversions.ToDouble(Strings.Mid(BD_Month, 1, 2)));

                if (String.CompareOrdinal(BD_Month, BD) > 0)
                {
                    ASYear = Conversions.ToString(Conversions.ToDouble(ASYear) - 1);
                    // In the birth month itself, before the birthday, it is 11 months, not 12.
                    ASMonth = Conversions.ToString(Math.Min(11, 12 - (Conversions.ToDouble(Strings.Mid(BD_Month, 1, 2)) - Conversions.ToDouble(Strings.Mid(BD, 1, 2)))));
                }

                functionReturnValue = Strings.Format(myVal(ASYear), "000") + " " + ASMonth;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Uses the seventh character of Jumin: odd digits give "M", even digits "F". A shorter
        /// string or a non-digit there gives "".
        /// </summary>
        public static String sexSeek(String Jumin)
        {
            String functionReturnValue;

            String Ssex;
            Ssex = Strings.Mid(Jumin, 7, 1);

            switch (Ssex)
            {
                case "1":
                case "3":
                case "5":
                case "7":
                case "9":
                    {
                        functionReturnValue = "M";
                        break;
                    }
                case "0":
                case "2":
                case "4":
                case "6":
                case "8":
                    {
                        functionReturnValue = "F";
                        break;
                    }
                default:
                    {
                        functionReturnValue = "";
                        break;
                    }
            }

            return functionReturnValue;
        }
    }
}
