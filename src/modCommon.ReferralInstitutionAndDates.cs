/*
 * Static helpers on the partial modCommon class, most of them lookups that run SQL on the shared
 * myCon connection through My_SELECT, DpQueryFirst or My_EXECUTE and turn the first row into plain
 * strings, lists or images. Other helpers check the registry for installed programs, turn compact
 * digit strings into DateTime values and elapsed-time text, test characters, and send lines to a
 * printer through cmd.exe. The dpYoyangkihoSeek overloads share one lookup rule and pick either a
 * database query or a filter over a cached DataSet table. The title helpers chain together: the
 * base-list title is tried first, then a per-user lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using ConvenientLib;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

using MySql.Data.MySqlClient;

using Dapper;

using cspVarSetup;
using cspRefInterface;
using cspModels;
using cspRepositories;
using System.Drawing;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Reads wj_etc13 for one chart as a comma-separated string and returns its parts trimmed,
        /// dropping blank ones, so " A, ,B " gives ["A","B"].
        /// </summary>
        public static List<string> GetList_WjBunryu(string chart)
        {
            string SQL;
            var ret = new List<string>();

            SQL = string.Format(@"SELECT wj_etc13 FROM wj 
                WHERE wj_chart = '{0}' ", SqlEscape(chart));
            foreach (var str in Strings.Split(DpQueryFirst<string>(myCon, SQL, null, "cs2002"), ","))
            {
                if (Strings.Trim(str) != "")
                {
                    ret.Add(Strings.Trim(str));
                }
            }

            return ret;
        }

        /// <summary>
        /// Scans the HKLM uninstall subkeys and returns a boxed bool: true when some entry's
        /// DisplayName matches and its DisplayVersion is acceptable.
        /// </summary>
        public static object ApplicationExists(string DisplayName, string DisplayVersion)
        {
            object ret;

            bool APP_FLAG = false;
            string UNINSTALL_KEY;

            RegistryKey objParent;
            RegistryKey objChild;

            object DName;
            object DVersion;

            UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            objParent = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY);
            if (objParent != null)
            {
                foreach (string test in objParent.GetSubKeyNames())
                {
                    objChild = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY + @"\" + test);
                    // GetValue is given "" as its default, so an entry with no DisplayName is
                    // compared as an empty name rather than being skipped.
                    DName = objChild.GetValue("DisplayName", "");
                    if (DName != null)
                    {
                        DVersion = objChild.GetValue("DisplayVersion", "");
                        if (DVersion != null)
                        {
                            // Both names are upper-cased before comparing, so the name match
                            // ignores case.
                            string param = Strings.UCase(DisplayName);
                            if (Operators.CompareString(param, Strings.UCase(Conversions.ToString(DName)), false) == 0)
                            {
                                // This reduces to: the requested version is empty, or it equals
                                // the registry value. Passing ("Foo", "") therefore matches any
                                // installed version of "FOO".
                                if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareString(DisplayVersion, "", false) == 0, Operators.AndObject(Operators.CompareString(DisplayVersion, "", false) != 0, Operators.CompareObjectEqual(DisplayVersion, DVersion, false)))))
                                {
                                    APP_FLAG = true;
                                    // The child key is closed here because the break skips the
                                    // Close call at the end of the loop body.
                                    objChild.Close();
                                    break;
                                }
                            }
                        }
                    }
                    objChild.Close();
                }

                objParent.Close();
                ret = APP_FLAG;
            }
            else
            {
                // When the uninstall key cannot be opened the method reports true, so callers
                // treat an unreadable registry as the program being present.
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Inserts or updates the zhrt0010 row whose emp_key is Chart, filling department fields
        /// from the first three characters of bsCode and setting state from whether Teymd is blank.
        /// </summary>
        public static void CAPSInterface(string Chart, string Suname, string Teymd, string bsCode)
        {
            // For example, a bsCode of "ABC12" gives sBuCode "ABC", and bsBaseNameSeek looks up
            // its name under group "0".
            string sBuCode = Strings.Left(bsCode, 3), sBuName = bsBaseNameSeek("0", Strings.Left(bsCode, 3));
            // A blank code falls back to the fixed code "R099" and a fixed name, so dept_code is
            // never stored empty.
            if (Strings.Trim(sBuCode) == "")
            {
                sBuCode = "R099";
                sBuName = "조직없음";
            }
            string sEmpNo = Chart;

            string SQL = " SELECT * FROM zhrt0010 ";
            SQL = SQL + " WHERE emp_key = '" + SqlEscape(Chart) + "' ";
            using (DataTable dt = My_SELECT(myCon, SQL, WSREC.DBDir))
            {
                if (dt.Rows.Count == 0)
                {
                    // Runs only when no row has this emp_key. Columns take, in order: Chart twice,
                    // Suname, code, name, name again as position_code, an empty position_name,
                    // state, Chart as card_no, then the current time twice.
                    SQL = " REPLACE INTO zhrt0010 ";
                    SQL = SQL + " ( emp_key, emp_code, emp_name, dept_code, dept_code_name, position_code, position_name, state, card_no, erp_last_edit_date, create_date ) ";
                    SQL = SQL + " VALUES ( ";
                    // state is "N" when Teymd is non-blank and "Y" when it is blank; the UPDATE
                    // branch uses the same rule.
                    SQL = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(SQL + " '" + SqlEscape(Chart) + "', '" + SqlEscape(Chart) + "', '" + SqlEscape(Suname) + "', '" + SqlEscape(sBuCode) + "', '" + SqlEscape(sBuName) + "', '" + SqlEscape(sBuName) + "', '', '", Interaction.IIf(Strings.Trim(Teymd) != "", "N", "Y")), "', '"), SqlEscape(sEmpNo)), "', "));
                    SQL = SQL + " DATE_FORMAT(now(),'%Y-%m-%d %H:%i:%s'), DATE_FORMAT(now(),'%Y-%m-%d %H:%i:%s') ) ";
                    My_EXECUTE(myCon, SQL, WSREC.DBDir);
                }
                else
                {
                    string sCreateDate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(dt.Rows[0]["create_date"], "")));
                    SQL = " UPDATE zhrt0010 SET ";
                    // create_date is filled only when the stored value is empty, so a date that
                    // was set before is kept.
                    if (Strings.Trim(sCreateDate) == "")
                        SQL = SQL + " create_date = DATE_FORMAT(now(),'%Y-%m-%d %H:%i:%s'), ";
                    SQL = SQL + " dept_code = '" + SqlEscape(sBuCode) + "', ";
                    SQL = SQL + " dept_code_name = '" + SqlEscape(sBuName) + "', ";
                    SQL = SQL + " position_code = '" + SqlEscape(sBuName) + "', ";
                    SQL = SQL + " position_name = '', ";
                    SQL = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(SQL + " state = '", Interaction.IIf(Strings.Trim(Teymd) != "", "N", "Y")), "', "));
                    SQL = SQL + " erp_last_edit_date = DATE_FORMAT(now(),'%Y-%m-%d %H:%i:%s') ";
                    // With a non-blank Teymd the WHERE uses LIKE '%Chart', which matches every
                    // emp_key that ends with Chart, not only the exact key.
                    if (Strings.Trim(Teymd) != "")
                    {
                        SQL = SQL + " WHERE emp_key LIKE '%" + SqlEscape(Chart) + "' ";
                    }
                    else
                    {
                        SQL = SQL + " WHERE emp_key = '" + SqlEscape(Chart) + "' ";
                    }
                    My_EXECUTE(myCon, SQL, WSREC.DBDir);
                }
            }
        }

        /// <summary>
        /// Returns the two-digit numbers of entries 1 to 3 of WKSREC, picked by whether kSetup11 is
        /// "Y". For example, if only entry 2 has "Y", true gives ["02"] and false gives
        /// ["01","03"], so the two calls split the three entries between them.
        /// </summary>
        public static List<string> GetSaups(bool hanbang)
        {
            var ret = new List<string>();
            int i = 1;

            do
            {
                if (hanbang)
                {
                    if (Operators.CompareString(WKSREC[i].kSetup11, "Y", false) == 0)
                        ret.Add(i.ToString("00"));
                }
                else
                {
                    if (Operators.CompareString(WKSREC[i].kSetup11, "Y", false) != 0)
                        ret.Add(i.ToString("00"));
                }
                i++;
            }
            while (i <= 3);

            return ret;
        }

        /// <summary>
        /// TryGetMuliTitle already puts the default literal into title on failure, so both branches
        /// of the ternary give the same text when no title is registered.
        /// </summary>
        public static string GetMuliTitle()
        {
            string title = "";
            return TryGetMuliTitle(ref title) ? title : "물리치료실";
        }

        /// <summary>
        /// Returns the text "True" or "False" rather than a bool, and callers convert it back with
        /// Conversions.ToBoolean.
        /// </summary>
        public static string TryGetMuliTitleBySebu(clsVarSetup.userRecord mUsrR, ref string proMyung)
        {
            string TryResult;
            // Only Bu "04" with a Jinchal that is set and not "99" qualifies. For example, Jinchal
            // "05" looks up the name for "1905", and in every other case proMyung is left as the
            // caller passed it.
            if (mUsrR.Bu == "04" && string.IsNullOrEmpty(mUsrR.Jinchal) == false && mUsrR.Jinchal != "99")
            {
                string GjJong = string.Format("19{0}", mUsrR.Jinchal);
                proMyung = KtRepository.GetKtMyung(GjJong);
                TryResult = Conversions.ToString(true);
            }
            else
                TryResult = Conversions.ToString(false);

            return TryResult;
        }

        /// <summary>
        /// 물리치료실 기본 타이틀 Label을 리턴
        /// </summary>
        /// <returns>True : jwbase에 등록된 title이 있음</returns>
        public static bool TryGetMuliTitle(ref string title)
        {
            // Reads bl_myung for group "JW" and key "m_타이틀" through clsBaseList.Seeks.
            title = clsBaseList.Seeks("JW", "m_타이틀", "bl_myung");
            // A whitespace-only value counts as missing, and title is overwritten with the default
            // so the caller always gets displayable text.
            if (string.IsNullOrWhiteSpace(title))
            {
                title = "물리치료실";
                return false;
            }

            return true;
        }

        /// <summary>
        /// The base-list title wins. The per-user title is used only when there is none, and if
        /// that lookup also fails the default literal already set by TryGetMuliTitle is returned.
        /// </summary>
        public static string GetMuliTitle(clsVarSetup.userRecord mUsrR)
        {
            string title = null;
            if (!TryGetMuliTitle(ref title))
            {
                string TryResult = null;
                if (Conversions.ToBoolean(TryGetMuliTitleBySebu(mUsrR, ref TryResult)))
                    title = TryResult;
            }
            return title;
        }

        /// <summary>
        /// Passes null for both Etc1 and baseDS, so this always reaches the database path of the
        /// six-argument overload; the Gasan and dpMyung outputs are thrown away.
        /// </summary>
        public static string dpYoyangkihoSeek(ref string dpGubun, ref string dpCode)
        {
            string dpGasan = "", dpMyung = "";
            return dpYoyangkihoSeek(ref dpGubun, ref dpCode, ref dpGasan, ref dpMyung, null, null);
        }

        /// <summary>
        /// Same as the two-argument form but also hands back Gasan, which becomes "1" on a hit and
        /// "" on a miss.
        /// </summary>
        public static string dpYoyangkihoSeek(ref string dpGubun, ref string dpCode, ref string Gasan)
        {
            string dpMyung = "";
            return dpYoyangkihoSeek(ref dpGubun, ref dpCode, ref Gasan, ref dpMyung, null, null);
        }

        /// <summary>
        /// Queries dp on its own instead of delegating. On a miss it clears only dpGubun and
        /// dpCode, leaving Gasan and dpMyung as the caller passed them, whereas the six-argument
        /// overload clears all four.
        /// </summary>
        public static string dpYoyangkihoSeek(ref string dpGubun, ref string dpCode, ref string Gasan, ref string dpMyung)
        {
            string ret;
            try
            {
                string SQL;
                DataTable DtDp;

                SQL = " SELECT dp_yoyangkiho, dp_myung FROM dp ";
                SQL = SQL + " WHERE dp_gubun = '" + SqlEscape(dpGubun) + "' ";
                SQL = SQL + " AND dp_code = '" + SqlEscape(dpCode) + "' ";
                DtDp = My_SELECT(myCon, SQL, WSREC.DBDir);

                if (DtDp.Rows.Count == 0)
                {
                    dpGubun = "";
                    dpCode = "";

                    ret = "";
                }
                else
                {
                    Gasan = "1";
                    // Concatenating with "" turns a DBNull column into "" before Trim, so NULL
                    // name or code values come back as empty strings.
                    dpMyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtDp.Rows[0]["dp_myung"], "")));
                    ret = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtDp.Rows[0]["dp_yoyangkiho"], "")));
                }

                DtDp.Dispose();
                DtDp = null;

            }
            catch (Exception ex)
            {
                // Any failure is logged through ErrLog2 and treated like a miss, with gubun and
                // code cleared and "" returned, so callers never see an exception.
                ProjectData.SetProjectError(ex);
                Exception e = ex;

                ErrLog2(e.Message, true);
                dpGubun = "";
                dpCode = "";
                ret = "";

                ProjectData.ClearProjectError();
            }

            return ret;
        }

        /// <summary>
        /// Uses the cached DataSet only when it is non-null and holds at least one table; otherwise
        /// it runs the same query and the same miss, hit and error rules against the database.
        /// </summary>
        public static string dpYoyangkihoSeek(ref string dpGubun, ref string dpCode, ref string Gasan, ref string dpMyung, string Etc1, DataSet baseDS = null)
        {
            string ret;
            if (baseDS is object && baseDS.Tables.Count > 0)
            {
                ret = dpYoyangkihoSeekDS(baseDS, ref dpGubun, ref dpCode, ref Gasan, ref dpMyung);
            }
            else
            {
                try
                {
                    string SQL;
                    DataTable DtDp;

                    SQL = " SELECT dp_yoyangkiho, dp_myung FROM dp ";
                    SQL = SQL + " WHERE dp_gubun = '" + SqlEscape(dpGubun) + "' ";
                    SQL = SQL + " AND dp_code = '" + SqlEscape(dpCode) + "' ";
                    DtDp = My_SELECT(myCon, SQL, WSREC.DBDir);

                    if (DtDp.Rows.Count == 0)
                    {
                        dpGubun = "";
                        dpCode = "";
                        Gasan = "";
                        dpMyung = "";

                        ret = "";
                    }
                    else
                    {
                        Gasan = "1";
                        dpMyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtDp.Rows[0]["dp_myung"], "")));
                        ret = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtDp.Rows[0]["dp_yoyangkiho"], "")));
                    }

                    DtDp.Dispose();
                    DtDp = null;

                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception e = ex;
                    ErrLog2(e.Message, true);
                    dpGubun = "";
                    dpCode = "";
                    ret = "";

                    ProjectData.ClearProjectError();
                }
            }

            return ret;
        }

        /// <summary>
        /// Finds the row in the in-memory "dp" table with DataTable.Select and applies the same hit
        /// and miss rules as the database overloads. The table is read before the try, so a DataSet
        /// with no "dp" table fails at Select inside the try and takes the logged-error path.
        /// </summary>
        public static string dpYoyangkihoSeekDS(DataSet baseDS, ref string dpGubun, ref string dpCode, [Optional, DefaultParameterValue("")] ref string Gasan, [Optional, DefaultParameterValue("")] ref string dpMyung)
        {
            string ret;
            var dt = baseDS.Tables["dp"];
            try
            {
                string SQL;
                DataRow[] drs;

                // Values are escaped with FilterEscape because this is DataTable filter syntax,
                // not SQL sent to the server.
                SQL = " dp_gubun = '" + FilterEscape(dpGubun) + "' ";
                SQL = SQL + " AND dp_code = '" + FilterEscape(dpCode) + "' ";
                drs = dt.Select(SQL, "");

                if (drs.Count() == 0)
                {
                    dpGubun = "";
                    dpCode = "";
                    Gasan = "";
                    dpMyung = "";

                    ret = "";
                }
                else
                {
                    Gasan = "1";
                    dpMyung = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(drs[0]["dp_myung"], "")));
                    ret = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(drs[0]["dp_yoyangkiho"], "")));
                }

                drs = null;
                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                ErrLog2(e.Message, true);
                dpGubun = "";
                dpCode = "";
                ret = "";

                ProjectData.ClearProjectError();
            }

            return ret;
        }

        /// <summary>
        /// Builds a quoted, comma-separated list of the distinct wards of a station, meant for an
        /// SQL IN clause. A blank station, or one with no wards, gives null.
        /// </summary>
        public static string Get_StationSql(string Station)
        {
            string ret;
            string SQL;
            List<string> sList;
            DataTable DtBsBase;

            if (Strings.Trim(Station) == "")
            {
                ret = null;
            }
            else
            {
                sList = new List<string>();

                SQL = "SELECT bsb_ward FROM bsbase ";
                SQL = SQL + " WHERE bsb_index = '2' ";
                SQL = SQL + " AND bsb_station = '" + SqlEscape(Station) + "' ";
                // GROUP BY removes duplicate wards and ORDER BY keeps the list in ascending order,
                // so wards A and B give "'A','B'".
                SQL = SQL + " GROUP BY bsb_ward ";
                SQL = SQL + " ORDER BY bsb_ward ASC ";
                DtBsBase = My_SELECT(myCon, SQL, WSREC.DBDir);

                if (DtBsBase.Rows.Count > 0)
                {
                    foreach (DataRow VR in DtBsBase.Rows)
                    {
                        string Ward = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(VR["bsb_ward"], "")));
                        // Each ward is escaped here because the joined text is spliced straight
                        // into later SQL.
                        sList.Add(SqlEscape(Ward));
                    }
                }

                DtBsBase.Dispose();
                DtBsBase = null;

                ret = (sList.Count > 0) ? "'" + string.Join("','", sList.ToArray()) + "'" : null;
            }
            return ret;
        }

        /// <summary>
        /// Loads the su_image blob for this saup from the setup row with su_no '041' and returns it
        /// as a Bitmap, or null when there is no row or the column is NULL.
        /// </summary>
        public static Image Getimg_Seal(string Saup)
        {
            Image ret = null;
            string SQL = " SELECT su_image FROM setup ";
            SQL = SQL + " WHERE su_kwamok = '" + SqlEscape(Saup) + "' ";
            SQL = SQL + " AND su_no = '041' ";
            var dtSu = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (dtSu.Rows.Count > 0 && !dtSu.Rows[0].IsNull("su_image"))
            {
                byte[] Imgs = (byte[])dtSu.Rows[0]["su_image"];

                Bitmap bmpReturn = null;

                // Copying into a new Bitmap lets the using block dispose the first bitmap while
                // the returned image stays usable.
                using (Bitmap imgIn = new Bitmap(ImgLoad(Imgs)))
                {
                    bmpReturn = new Bitmap(imgIn);
                }

                ret = bmpReturn;
            }

            dtSu.Dispose();
            dtSu = null;

            return ret;
        }

        /// <summary>
        /// Returns the column names of one table as a comma-joined string from information_schema,
        /// in the order the server returns them, or "" when the table is not found.
        /// </summary>
        public static string GetFieldStr_FromTable(string DBName, string TableName)
        {
            string SQL;
            var fields = new List<string>();

            SQL = " SELECT COLUMN_NAME FROM information_schema.COLUMNS ";
            SQL = SQL + " WHERE `TABLE_SCHEMA` = '" + SqlEscape(DBName) + "'";
            SQL = SQL + " AND `TABLE_NAME` = '" + SqlEscape(TableName) + "'";

            DataTable Dt2 = My_SELECT(myCon, SQL, WSREC.DBDir);

            if (Dt2.Rows.Count > 0)
            {
                foreach (DataRow row in Dt2.Rows)
                {
                    fields.Add(Conversions.ToString(row["COLUMN_NAME"])); // 필드명을 리스트에 추가합니다.
                }
            }

            Dt2.Dispose();
            Dt2 = null;

            return String.Join(",", fields.ToArray());
        }

        public static bool IsDateYmd(string Ymd)
        {
            // Val reads the leading number and the pattern inserts dashes: 12345678 becomes
            // "1234-56-78", which IsDate rejects because 56 is not a month. Text with no leading
            // digits becomes "0000-00-00", which also fails.
            return Information.IsDate(Strings.Format(Conversion.Val(Ymd), "0000-00-00"));
        }

        /// <summary>
        /// Takes the latest patientstate value on or before Ymd for this chart and ps_ibymd and
        /// maps each character to its 1-based position. For example, "ABN" gives {1:"A", 2:"B",
        /// 3:"N"}; with no row, or a NULL value, the map is empty.
        /// </summary>
        public static Dictionary<int, string> GetDic_PState(string Chart, string Ibymd, string Ymd)
        {
            string SQL;
            DataTable Dt;

            var dic = new Dictionary<int, string>();

            SQL = " SELECT ps_value FROM patientstate ";
            SQL = SQL + " WHERE ps_chart = '" + SqlEscape(Chart) + "' ";
            SQL = SQL + " AND ps_ibymd = '" + SqlEscape(Ibymd) + "' ";
            // Combined with the descending sort, row 0 is the most recent state not later than
            // Ymd.
            SQL = SQL + " AND ps_ymd <= '" + SqlEscape(Ymd) + "' ";
            SQL = SQL + " ORDER BY ps_ymd DESC ";
            Dt = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (Dt.Rows.Count > 0)
            {
                string Value = Conversions.ToString(Dt.Rows[0]["ps_value"] + "");
                for (int i = 0; i <= Value.Length - 1; i++)
                {
                    dic.Add(i + 1, Conversions.ToString(Value[i]));
                }
            }
            Dt.Dispose();

            return dic;
        }

        /// <summary>
        /// The input length picks the layout: 4 digits as hh:mm, 6 as hh:mm:ss, 8 as a date, 12 as
        /// a date with hh:mm, and 14 as a full date-time. Any other length, or null, leaves sDate
        /// null and returns defaultValue, which defaults to DateTime.MinValue.
        /// </summary>
        public static DateTime getDate(string str, [Optional, DateTimeConstant(0)] DateTime defaultValue)
        {
            string sDate = null;
            var len = str?.Length;

            if (len == 4)
            {
                // Val stops at the first non-digit, so "12a4" becomes 12 and formats as "00:12"
                // rather than failing.
                sDate = Strings.Format(Conversion.Val(str), "00:00");
            }
            else if (len == 6)
            {
                sDate = Strings.Format(Conversion.Val(str), "00:00:00");
            }
            else if (len == 8)
            {
                sDate = Strings.Format(Conversion.Val(str), "0000-00-00");
            }
            else if (len == 12)
            {
                sDate = Strings.Format(Conversion.Val(str), "0000-00-00 00:00");
            }
            else if (len == 14)
            {
                sDate = Strings.Format(Conversion.Val(str), "0000-00-00 00:00:00");
            }

            // Text that formats but is not a real date or time, such as "99:99", also falls back
            // to defaultValue.
            if (!Information.IsDate(sDate))
                return defaultValue;

            return Conversions.ToDate(sDate);
        }

        /// <summary>
        /// Whole days from Ymd (yyyyMMdd) to NowDays, or to the current moment when NowDays is
        /// empty or null; any Ymd that is not exactly 8 characters gives 0.
        /// </summary>
        public static int GetDaysBySpecificDate(string Ymd, string NowDays)
        {
            int ret;

            if (Strings.Len(Ymd) != 8)
            {
                ret = 0;
            }
            else
            {
                string DateFormat = "yyyyMMdd";
                // ParseExact throws on 8 characters that are not a valid yyyyMMdd date; nothing
                // here catches it.
                DateTime SD = DateTime.ParseExact(Ymd, DateFormat, System.Globalization.CultureInfo.InvariantCulture);
                DateTime ED;
                if (Operators.CompareString(NowDays, "", false) == 0)
                {
                    ED = DateTime.Now;
                }
                else
                {
                    ED = DateTime.ParseExact(NowDays, DateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                // Days truncates toward zero and includes the time of day of DateTime.Now: from
                // midnight to the afternoon of the same day is 0, and an end before the start
                // gives a negative count.
                TimeSpan time = (TimeSpan)(ED - SD);
                ret = time.Days;
            }

            return ret;
        }

        /// <summary>
        /// Returns the time from PrevDate to NewDate, both yyyyMMddHHmmss, as text in the unit
        /// chosen by Gubun. A PrevDate that is not exactly 14 characters gives "0".
        /// </summary>
        public static string GetTimeBySpecificDateTime(string PrevDate, string NewDate, string Gubun)
        {
            string ret;

            if (Strings.Len(PrevDate) != 14)
            {
                ret = Conversions.ToString(0);
            }
            else
            {
                DateTime dt = ConvertStringToDateTime(PrevDate);
                // NewDate is not length-checked here. If it is not 14 characters,
                // ConvertStringToDateTime returns DateTime.MinValue and the span comes out
                // negative.
                TimeSpan ts = ConvertStringToDateTime(NewDate) - dt;

                switch (Gubun)
                {
                    case "H":
                        // Math.Floor rounds negative spans away from zero, so -30 minutes gives
                        // "-1" hours.
                        ret = Conversions.ToString(Convert.ToInt32(Math.Floor(ts.TotalHours)));
                        break;
                    case "M":
                        ret = Conversions.ToString(Convert.ToInt32(Math.Floor(ts.TotalMinutes)));
                        break;
                    case "S":
                        ret = Conversions.ToString(Convert.ToInt32(Math.Floor(ts.TotalSeconds)));
                        break;
                    // Over one full day it shows days, the hours component and minutes; otherwise
                    // total hours and minutes. For example, 90 minutes gives "1시간 30분" and exactly
                    // one day gives "24시간 0분", because the test is strictly greater than 1.
                    case "HM":
                        if (ts.TotalDays > 1)
                            ret = $"{Convert.ToInt32(Math.Floor(ts.TotalDays))}일 {Convert.ToInt32(Math.Floor(new decimal(ts.Hours)))}시간 {ts.Minutes}분";
                        else
                            ret = $"{Convert.ToInt32(Math.Floor(ts.TotalHours))}시간 {ts.Minutes}분";
                        break;
                    default:
                        ret = Conversions.ToString(Convert.ToInt32(Math.Floor(ts.TotalHours)));
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Parses a fixed yyyyMMddHHmmss layout field by field. Any other length gives
        /// DateTime.MinValue, while non-digits or out-of-range fields throw from int.Parse or the
        /// DateTime constructor.
        /// </summary>
        public static DateTime ConvertStringToDateTime(string dateTimeString)
        {
            DateTime ret;
            if (dateTimeString.Length != 14)
                ret = DateTime.MinValue;
            else
            {
                int year = int.Parse(dateTimeString.Substring(0, 4));
                int month = int.Parse(dateTimeString.Substring(4, 2));
                int day = int.Parse(dateTimeString.Substring(6, 2));
                int hour = int.Parse(dateTimeString.Substring(8, 2));
                int minute = int.Parse(dateTimeString.Substring(10, 2));
                int second = int.Parse(dateTimeString.Substring(12, 2));

                ret = new DateTime(year, month, day, hour, minute, second);
            }

            return ret;
        }

        /// <summary>
        /// Returns true as soon as any character is an ASCII letter, so "가a" is true; null, empty
        /// or letter-free text such as "123" is false.
        /// </summary>
        public static bool isEnglish(string text)
        {
            bool ret;
            if (string.IsNullOrEmpty(text))
                return false;

            foreach (char c in text)
            {
                if (((int)'A' <= c && c <= (int)'Z') || ((int)'a' <= c && c <= (int)'z'))
                    return true;
            }

            ret = false;
            return ret;
        }

        public static bool isKorean(string text)
        {
            bool ret;
            ret = !string.IsNullOrEmpty(text) && text.Any(delegate (char c)
            {
                int num = Strings.AscW(Conversions.ToString(c));
                // True when any UTF-16 code unit falls in either of these two inclusive ranges;
                // null or empty text is false.
                return num >= 12593 && num <= 12684 || num >= 44032 && num <= 55203;
            });

            return ret;
        }

        /// <summary>
        /// Writes the lines to a fixed temp file and prints it with the Windows print command on
        /// the given port, returning true once the print process exits.
        /// </summary>
        public static bool DirectPrint(string Port, List<string> Datas)
        {
            bool ret;
            // Ports containing cmd metacharacters or line breaks are refused because Port is
            // pasted into the cmd argument string; a null Port passes this check.
            if (Datas == null || Datas.Count == 0 || (Port != null && Port.IndexOfAny(new[] { '&', '|', '<', '>', '^', '"', '%', '\r', '\n' }) >= 0))
            {
                ret = false;
            }
            else
            {
                var di = new DirectoryInfo(string.Format("{0}\\temp", Application.StartupPath));
                if (di.Exists == false)
                    di.Create();

                string prtFile = $"{di.FullName}\\rollprint.txt";

                // The old file is deleted first because the writer below opens in append mode and
                // would otherwise add to leftover content.
                var fi = new FileInfo(prtFile);
                if (fi.Exists)
                    fi.Delete();

                // Encoding.Default writes in the system ANSI code page, so non-ASCII text reaches
                // the printer in that code page.
                using (StreamWriter writer = new StreamWriter(prtFile, true, Encoding.Default))
                {
                    foreach (var item in Datas)
                        writer.WriteLine(item);

                    writer.Close();
                }

                Process process = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = "cmd.exe";

                info.CreateNoWindow = true;
                info.UseShellExecute = false;
                info.Verb = "runas";
                // "&&exit" closes the inner shell that /k would keep open, and without it
                // WaitForExit would not return.
                info.Arguments = $"cmd /k print /d:{Port} \"{prtFile}\"&&exit";
                process.StartInfo = info;
                process.Start();
                // Waiting lets the temp file be deleted safely afterwards. The process exit code
                // is not checked, so true means only that the command finished.
                process.WaitForExit();
                process.Dispose();

                fi = new FileInfo(prtFile);
                if (fi.Exists)
                    fi.Delete();

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Returns the trimmed wj_suname for a chart, or "" when there is no row or the value is
        /// NULL.
        /// </summary>
        public static string wjSunameSeek(string Chart)
        {
            string ret;
            string SQL = " SELECT wj_suname FROM wj";
            SQL = SQL + " WHERE wj_chart = '" + SqlEscape(Chart) + "' ";
            var DtWj = My_SELECT(myCon, SQL, WSREC.DBDir);
            if (DtWj.Rows.Count < 1)
            {
                ret = "";
            }
            else
            {
                ret = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(DtWj.Rows[0]["wj_suname"], "")));
            }

            return ret;
        }

        /// <summary>
        /// Lazy iterator that yields the elapsed time until the deadline passes. The clock starts
        /// on the first MoveNext rather than at the call, this overload never sleeps, and a zero or
        /// negative duration yields nothing.
        /// </summary>
        public static IEnumerable<TimeSpan> LoopWhileMilliseconds(int milliseconds)
        {
            DateTime startTime = DateTime.Now;
            while (startTime.AddMilliseconds(milliseconds) > DateTime.Now)
                yield return DateTime.Now - startTime;
        }

        public static IEnumerable<TimeSpan> LoopWhileMilliseconds(int milliseconds, int sleepMilliseconds)
        {
            DateTime startTime = DateTime.Now;
            while (startTime.AddMilliseconds(milliseconds) > DateTime.Now)
            {
                yield return DateTime.Now - startTime;
                // The sleep comes after each yield, so the loop can run past the deadline by up to
                // one sleepMilliseconds before it ends.
                Thread.Sleep(sleepMilliseconds);
            }
        }

        /// <summary>
        /// Uses decimal.TryParse with the current culture's number style on the trimmed text, so
        /// signs, a decimal point and group separators are accepted; null is false.
        /// </summary>
        public static bool IsNumerics(string value)
        {
            return decimal.TryParse(value?.Trim(), out decimal Result);
        }

        public static string NumFormat(string code)
        {
            code = Strings.Trim(code);
            // A numeric code of at most 8 characters is zero-padded to 8 digits, so "123" gives
            // "00000123". Non-numeric or longer codes come back trimmed, and null comes back as
            // "".
            return (IsNumerics(code) && code.Length <= 8) ? Strings.Format(Conversion.Val(code), "00000000") : code;
        }

        /// <summary>
        /// Prepares a value for a DataTable.Select string literal: null becomes "" and each single
        /// quote is doubled, so O'Neil becomes O''Neil.
        /// </summary>
        private static string FilterEscape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
