/*
 * Shared helpers for the static modCommon class. They look up values in MySQL tables through
 * My_SELECT on the shared myCon connection, build SQL text for code lists, convert images between
 * files, byte arrays and Image objects, show message boxes in the Korean culture, set focus
 * highlighting on controls, fill combo boxes and write timestamps to INI files. Text values placed
 * in SQL go through EscapeSqlText and are wrapped in single quotes by the caller, but table names
 * passed in are joined into the query as given. BasePathSeek fills the shared BasePath, and both
 * custTimeSave methods build their INI path from it, so BasePathSeek must run before them. The
 * four image helpers catch their own errors and return null or false instead of throwing.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.Editors.DateTimeAdv;
using DevExpressLib.XtraMessageBoxL;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Used by every query builder here. A null value becomes an empty string, so the literal
        /// becomes '' instead of failing. Otherwise MySqlHelper.EscapeString escapes quote and
        /// backslash characters so the value stays inside the surrounding single quotes.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Returns the doctor_saup value of the doctor row that is in force on Ymd, and passes that
        /// row's doctor_kwamok out through Kwamok. Kwamok is cleared first, so a caller that gets
        /// "01" back because nothing matched also gets a null Kwamok.
        /// </summary>
        public static string DoctorSaupSeek3(string Jinchal, string Ymd, [Optional, DefaultParameterValue(null)] ref string Kwamok)
        {
            string myResult = "";
            DataTable DtTemp = new DataTable();
            string Sql = "";

            Kwamok = null;

            Sql = " SELECT doctor_saup, doctor_kwamok FROM doctor ";
            Sql = Sql + " WHERE doctor_code = '" + EscapeSqlText(Jinchal) + "' ";
            // A row counts when it has no stop date (blank doctor_jungji) and started on or before
            // Ymd, or when Ymd lies between its start and stop dates inclusive. The comparisons
            // are between strings, so Ymd must be written in the same fixed-width form as the
            // stored dates for the order to hold.
            Sql = Sql + " AND (( doctor_jungji = '' AND doctor_ymd <= '" + EscapeSqlText(Ymd) + "' ) ";
            Sql = Sql + " OR ( doctor_jungji <> '' AND doctor_ymd <= '" + EscapeSqlText(Ymd) + "' AND doctor_jungji >= '" + EscapeSqlText(Ymd) + "' ))";
            // The newest start date comes first, so when several rows match, Rows[0] is the latest
            // one in force.
            Sql += " ORDER BY doctor_ymd DESC ";
            DtTemp = My_SELECT(myCon, Sql, WSREC.DBDir);
            if (DtTemp.Rows.Count == 0)
            {
                myResult = "01";
            }
            else
            {
                DataRow row = DtTemp.Rows[0];
                // Appending "" turns a DBNull field into an empty string before it is trimmed.
                myResult = (Strings.Trim(Conversions.ToString(row["doctor_saup"] + "")));
                Kwamok = (Strings.Trim(Conversions.ToString(row["doctor_kwamok"] + "")));
            }

            DtTemp.Dispose();
            DtTemp = null;

            return myResult;
        }
        

        /// <summary>
        /// Runs only when WSREC.PassYn is true. It writes the current local time as yyyy-MM-dd
        /// HH:mm:ss under key 최종시간 in SuClient.ini inside BasePath, in the shared section
        /// 자동로그아웃기타설정.
        /// </summary>
        public static void custTimeSave()
        {
            string INIFile;
            string SectionStr;
            string ValueStr;

            if (WSREC.PassYn)
            {
                INIFile = BasePath + "\\SuClient.ini";
                SectionStr = "자동로그아웃기타설정";
                ValueStr =  Strings.Format(DateAndTime.Now, "yyyy-MM-dd HH:mm:ss");
                IniFile_Write(INIFile, SectionStr, "최종시간", ValueStr);
            }
        }
        /// <summary>
        /// Writes the same timestamp as custTimeSave, but into a section named after ProgName, so
        /// each program keeps its own last time. For example, ProgName "ABC" writes to section
        /// "ABC기타설정".
        /// </summary>
        public static void custTimeSave_program()
        {
            string INIFile = "";
            string SectionStr = "";
            string ValueStr = "";

            if (WSREC.PassYn)
            {
                INIFile = BasePath + "\\SuClient.ini";
                SectionStr = ProgName + "기타설정";
                ValueStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                IniFile_Write(INIFile, SectionStr, "최종시간", ValueStr);
            }
        }

        /// <summary>
        /// Gubun is a numeric index into the exported types of pelnodexKicho.exe, in the order
        /// reflection lists them. A non-numeric or out-of-range value throws. The result is null
        /// when the file is missing.
        /// </summary>
        public static object KiChoSeek(string Gubun)
        {
            string KiCho_DLL = "";
            Assembly KiCho_DLL2;
            KiCho_DLL = System.Windows.Forms.Application.StartupPath+ "\\pelnodexKicho.exe";

            if (File.Exists(KiCho_DLL) == false)
            {
                return null;
            }
            // LoadFile loads the assembly from this exact path.
            KiCho_DLL2 = Assembly.LoadFile(KiCho_DLL);

            if (KiCho_DLL2 == null)
            {
                return null;
            }
            else
            {
                // Activator.CreateInstance(Type) needs a public parameterless constructor on the
                // chosen type and throws if there is none.
                return Activator.CreateInstance(KiCho_DLL2.GetExportedTypes()[Conversions.ToInteger(Gubun)]);
            }
        }
        /// <summary>
        /// Shows a message box through XtraMBox, after setting the current thread's culture and UI
        /// culture to ko-KR. That change stays on the thread after the call returns. An empty
        /// caption is replaced with the fixed company caption.
        /// </summary>
        public static DialogResult Msg(string Text,
            MessageBoxButtons MsgBtn = MessageBoxButtons.OK,
            int Default_Selected_BtnIndex = 1,
            string MsgCaption = "")
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");

            if (Microsoft.VisualBasic.Information.IsDBNull(Text)) Text = "";

            if (Operators.CompareString(MsgCaption, "", false) == 0) MsgCaption = "예 시 상 사 (주)";

            // Callers may pass either a 1-based button number or a MessageBoxDefaultButton value.
            // The enum values Button1=0, Button2=256 and Button3=512 map to 1, 2 and 3, and any
            // other number is left as it is. For example, 256 becomes 2 and then index 1 below,
            // while the default 1 stays 1 and becomes index 0.
            switch (Default_Selected_BtnIndex)
            {
                case (int)MessageBoxDefaultButton.Button1:
                    Default_Selected_BtnIndex = 1;
                    break;
                case (int)MessageBoxDefaultButton.Button2:
                    Default_Selected_BtnIndex = 2;
                    break;
                case (int)MessageBoxDefaultButton.Button3:
                    Default_Selected_BtnIndex = 3;
                    break;
            }

            try
            {
                // The 1-based number, minus one, is passed to Clamp with bounds 0 and 2 to give
                // the zero-based default button.
                return XtraMBox.Show(Text, MsgCaption, MsgBtn, Clamp(Default_Selected_BtnIndex - 1, 0, 2));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // After a first failure the call is tried once more with the same arguments. An
                // exception from this second call is not caught and reaches the caller.
                DialogResult retryResult = XtraMBox.Show(Text, MsgCaption, MsgBtn, Clamp(Default_Selected_BtnIndex - 1, 0, 2));
                ProjectData.ClearProjectError();
                return retryResult;
            }
        }

        /// <summary>
        /// Same steps as Msg, except that OwnerForm is passed to XtraMBox.Show as the owner window;
        /// a null OwnerForm is passed on unchanged.
        /// </summary>
        public static DialogResult MsgWithOwnerForm(string Text, 
            MessageBoxButtons MsgBtn = MessageBoxButtons.OK, 
            int Default_Selected_BtnIndex = 1, 
            string MsgCaption = "", 
            IWin32Window OwnerForm = null)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");

            if (Microsoft.VisualBasic.Information.IsDBNull(Text)) Text = "";

            if (Operators.CompareString(MsgCaption, "", false) == 0) MsgCaption = "예 시 상 사 (주)";

            switch (Default_Selected_BtnIndex)
            {
                case (int)MessageBoxDefaultButton.Button1:
                    Default_Selected_BtnIndex = 1;
                    break;
                case (int)MessageBoxDefaultButton.Button2:
                    Default_Selected_BtnIndex = 2;
                    break;
                case (int)MessageBoxDefaultButton.Button3:
                    Default_Selected_BtnIndex = 3;
                    break;
            }

            try
            {
                return XtraMBox.Show(OwnerForm, Text, MsgCaption, MsgBtn, Clamp(Default_Selected_BtnIndex - 1, 0, 2));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                DialogResult retryResult = XtraMBox.Show(OwnerForm, Text, MsgCaption, MsgBtn, Clamp(Default_Selected_BtnIndex - 1, 0, 2));
                ProjectData.ClearProjectError();
                return retryResult;
            }
        }

        /// <summary>
        /// Walks the Controls collection of MyControl through late binding and recurses into any
        /// child with HasChildren. It turns on focus highlighting for DotNetBar text, combo,
        /// masked, integer and date inputs.
        /// </summary>
        public static void FocusHighLight(object MyControl)
        {
            try
            {

                foreach (object lll in (IEnumerable)NewLateBinding.LateGet(MyControl, null, "Controls", new object[0], null, null, null))
                {
                    if (lll is TextBoxX | lll is ComboBoxEx | lll is MaskedTextBoxAdv | lll is IntegerInput | lll is DateTimeInput)
                    {
                        NewLateBinding.LateSet(lll, null, "FocusHighlightEnabled", new object[] { true }, null, null);
                        // RGB(220,255,255) gives an OLE color value, which FromOle turns into the
                        // light cyan Color R=220, G=255, B=255.
                        NewLateBinding.LateSet(lll, null, "FocusHighlightColor", new object[] { ColorTranslator.FromOle(Information.RGB(220, 255, 255)) }, null, null);
                    }
                    if (Conversions.ToBoolean(NewLateBinding.LateGet(lll, null, "HasChildren", new object[0], null, null, null)))
                    {
                        FocusHighLight(lll);
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception anywhere in the walk ends the whole recursion. Controls not
                // reached yet stay unchanged, and the error is logged under the name modComSpread.
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                modCommon.ErrLog("modComSpread", "FocusHighLight", ex2.Message, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Decodes tValue and writes it to imgFile, always encoded as JPEG whatever the file
        /// extension. When ImgLoad returns null for bytes it cannot decode, the Save call throws,
        /// and the catch logs the error and returns false.
        /// </summary>
        public static bool ImageRead2String(byte[] tValue, string imgFile)
        {
            bool functionReturnValue = false;
            Image DBimg = null;
            try
            {
                DBimg = ImgLoad(tValue);
                DBimg.Save(imgFile, ImageFormat.Jpeg);
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                modCommon.ErrLog2(ex2.Message, true);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            finally
            {
                // The decoded Bitmap is disposed here in both the success and the failure path.
                DBimg?.Dispose();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns a new Image decoded from the bytes, or null on any failure, including a null
        /// array.
        /// </summary>
        public static Image ImgLoad(byte[] ImageByteArray)
        {
            Image imgf;
            try
            {
                using (var ms = new MemoryStream(ImageByteArray))
                {
                    using (Image imgc = Image.FromStream(ms))
                    {
                        // GDI+ needs the source stream for an image made by FromStream to stay
                        // open while that image is used. Copying into a new Bitmap gives an image
                        // that still works after both using blocks dispose the stream and the
                        // decoded image.
                        imgf = new Bitmap(imgc);
                        return imgf;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                imgf = null;
                ProjectData.ClearProjectError();
            }

            return imgf;
        }

        /// <summary>
        /// Reads the whole file into a byte array. The result is null when the file does not exist
        /// or when opening or reading throws.
        /// </summary>
        public static byte[] ImgUploadFs(string imgFile)
        {
            byte[] imgbyteData = null;
            FileStream imgFs = null;
            try
            {
                if (File.Exists(imgFile))
                {
                    imgFs = new FileStream(imgFile, FileMode.Open, FileAccess.Read);
                    // The array is exactly the length of the file.
                    imgbyteData = new byte[(int)imgFs.Length];
                    imgFs.Read(imgbyteData, 0, (int)imgFs.Length);
                    imgFs.Dispose();
                    imgFs.Close();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                ProjectData.ClearProjectError();
            }

            return imgbyteData;
        }

        /// <summary>
        /// Encodes tempImg into a byte array, in JPEG when no format is given. It returns null for
        /// a null image or when encoding throws.
        /// </summary>
        public static byte[] Image2Byte(Image tempImg, ImageFormat imgFormat = null)
        {
            var tempStream = new MemoryStream();
            byte[] returnImg_Value = null;
            try
            {
                if (tempImg is null)
                {
                    return returnImg_Value;
                }

                if (imgFormat == null)
                {
                    imgFormat = ImageFormat.Jpeg;
                }

                tempImg.Save(tempStream, imgFormat);
                returnImg_Value = tempStream.ToArray();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                ProjectData.ClearProjectError();
            }

            return returnImg_Value;
        }
        /// <summary>
        /// Returns the trimmed kt_myung for the exact kt_code, or "" when no row matches. The query
        /// runs on the shared myCon connection.
        /// </summary>
        public static string ktMyungSeek(string ktCode)
        {
            string ktMyung;
            DataTable dt;
            string sql = " SELECT kt_myung FROM kt ";

            sql = sql + " WHERE kt_code = '" + EscapeSqlText(ktCode) + "' ";

            dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                ktMyung = "";
            }
            else
            {
                DataRow dtRow = dt.Rows[0];
                ktMyung = Strings.Trim(Conversions.ToString(dtRow["kt_myung"] + ""));
            }

            dt = null;
            return ktMyung;
        }

        /// <summary>
        /// sIndex chooses the column used for the lookup. With "0" or "1" the row is matched on
        /// bsb_station and bsb_stationname is returned; with "2" it is matched on bsb_ward and
        /// bsb_wardname is returned. Any other sIndex filters only on bsb_index, and because the
        /// second switch has no case for it, the result is "" even when rows are found.
        /// </summary>
        public static string bsBaseNameSeek(string sIndex, string sStation)
        {
            string tempStr = "";
            DataTable dt;
            string sql = " SELECT bsb_stationname, bsb_wardname FROM bsbase ";

            sql = sql + " WHERE bsb_index = '" + EscapeSqlText(sIndex) + "' ";
            switch (sIndex)
            {
                case "0":
                case "1":
                    {
                        sql = sql + " AND bsb_station = '" + EscapeSqlText(sStation) + "' ";
                        break;
                    }
                case "2":
                    {
                        sql = sql + " AND bsb_ward = '" + EscapeSqlText(sStation) + "' ";
                        break;
                    }
            }

            dt = My_SELECT(myCon, sql, WSREC.DBDir);
            if (dt.Rows.Count > 0)
            {
                switch (sIndex)
                {
                    case "0":
                    case "1":
                        {
                            tempStr = Strings.Trim(Conversions.ToString(dt.Rows[0]["bsb_stationname"] + ""));
                            break;
                        }

                    case "2":
                        {
                            tempStr = Strings.Trim(Conversions.ToString(dt.Rows[0]["bsb_wardname"] + ""));
                            break;
                        }
                }
            }

            dt.Dispose();
            return tempStr;
        }

        /// <summary>
        /// Builds a display name "&lt;ward&gt; &lt;room&gt;호" from a bed code. Characters 4 to 7 of
        /// Code go through myVal and then to text; for example "1010012" takes "0012". With Dong
        /// set, the ward name is looked up from the first three characters through bsBaseNameSeek
        /// with index "2". Otherwise the text XX병동 is used. A blank or whitespace-only code returns
        /// "".
        /// </summary>
        public static string BsCodeConv(string Code, bool Dong)
        {
            string functionReturnValue = "";
            if (Operators.CompareString(Strings.Trim(Code), "", false) == 0)
            {
                functionReturnValue = "";
            }
            else
            {
                string myWardBedes = "XX병동";
                string Choso = Conversions.ToString(myVal(Strings.Mid(Code, 4, 4))) + "호";
                if (Dong == true)
                {
                    myWardBedes = bsBaseNameSeek("2", Strings.Mid(Code, 1, 3));
                }

                functionReturnValue = myWardBedes + Strings.Space(1) + Choso;
            }

            return functionReturnValue;
        }
        /// <summary>
        /// Works like ktMyungSeek but on the connection the caller passes in, and with "18" placed
        /// before the code. For example, buCode "05" looks up kt_code '1805'.
        /// </summary>
        public static string buCodeNameSeek(MySqlConnection tCon, string buCode)
        {
            string ktMyung;
            DataTable dt;
            string sql = " SELECT kt_myung FROM kt ";

            sql = sql + " WHERE kt_code = '18" + EscapeSqlText(buCode) + "' ";

            dt = My_SELECT(tCon, sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                ktMyung = "";
            }
            else
            {
                DataRow dtRow = dt.Rows[0];
                ktMyung = Strings.Trim(Conversions.ToString(dtRow["kt_myung"] + ""));
            }

            dt = null;

            return ktMyung;
        }

        /// <summary>
        /// Returns the database server's clock, not the local one, as 14 digits in the form
        /// yyyyMMddHHmmss, through DpQueryFirst.
        /// </summary>
        public static string ServerTimeSeek()
        {
            var query = " SELECT DATE_FORMAT(now(),'%Y%m%d%H%i%s') ";

            return DpQueryFirst<string>(myCon, query, null, "cs2002");
        }

        /// <summary>
        /// With an empty name it uses eSetup.ini in the startup folder. A missing file is created
        /// empty, and any error while creating it is swallowed. The trimmed value of key BasePath
        /// in section talneTro is stored in the shared BasePath, and the method returns false when
        /// that value is blank.
        /// </summary>
        public static bool BasePathSeek(string File)
        {
            bool Yn = true;

            if (Operators.CompareString(File, "", false) == 0)
            {
                File = System.Windows.Forms.Application.StartupPath + "\\eSetup.ini";
            }

            try
            {
                if (!System.IO.File.Exists(File))
                {
                    System.IO.File.Create(File).Dispose();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                ProjectData.ClearProjectError();
            }

            BasePath = Strings.Trim(IniFile_Read(File, "talneTro", "BasePath"));
            if (Operators.CompareString(BasePath, "", false) == 0)
            {
                Yn = false;
            }

            return Yn;
        }

        /// <summary>
        /// Looks up a program by name among pronew rows with pro_index '2'. If found, it sets
        /// progCode and returns true. If not found, it inserts a new row under the next free A0AA
        /// code and returns false, without setting progCode.
        /// </summary>
        public static bool ProgramExist(string progName, ref string progCode, string Etc1 = "")
        {
            bool tempYn;
            DataTable dt;

            var Sql = " SELECT pro_code, pro_myung, pro_etc1  FROM pronew ";
            Sql += " WHERE pro_index = '2' ";
            Sql = Sql + " AND pro_myung = '" + EscapeSqlText(progName) + "' ";

            dt = My_SELECT(myCon, Sql, WSREC.DBDir);
            if (dt.Rows.Count == 0)
            {
                tempYn = false;

                // ifnull gives 'A0AA000000' when no A0AA code exists, so the first inserted code
                // is A0AA000001.
                Sql = " SELECT ifnull(max(pro_code), 'A0AA000000')  as maxcode FROM pronew ";
                Sql += " WHERE pro_code like 'A0AA%' ";

                dt = My_SELECT(myCon, Sql, WSREC.DBDir);
                string serilNo;
                if (dt.Rows.Count > 0)
                {
                    // Mid(...,5) takes the six digits after the A0AA prefix, adds one and pads
                    // back to six digits. For example, A0AA000041 gives 41+1=42 and then
                    // A0AA000042.
                    serilNo = "A0AA" + Strings.Format(myVal(Strings.Mid(Conversions.ToString(dt.Rows[0]["maxcode"] + ""), 5)) + 1.0, "000000");
                }
                else
                {
                    serilNo = "A0AA" + "000001";
                }

                // REPLACE INTO without a column list fills the columns by position, so the values
                // must follow the table's column order.
                Sql = " REPLACE INTO pronew VALUES ( ";
                Sql = Sql + " '2', '" + serilNo + "' ,\t'', '',  '" + EscapeSqlText(progName) + "', 1, 0, 0, '', '1', '0', '1', '1', '', '', '', '', '' ) ";
                My_EXECUTE(myCon, Sql, WSREC.DBDir);
            }
            else
            {
                DataRow dtRow = dt.Rows[0];
                progCode = Strings.Trim(Conversions.ToString(dtRow["pro_code"] + ""));
                tempYn = true;

                Etc1 = Strings.Trim(Conversions.ToString(dtRow["pro_etc1"] + ""));
            }

            return tempYn;
        }

        /// <summary>
        /// Parses text such as "220,255,255" into a Color. UBound equal to 2 means the text split
        /// into exactly three parts. If the count is wrong, or any part is not numeric or is
        /// outside 0 to 255, the result is Color.Empty.
        /// </summary>
        public static Color ColorFromArgb_Str(string RGBstr)
        {
            Color returnColor = Color.Empty;

            string[] RGB = Strings.Split(RGBstr, ",", -1, CompareMethod.Binary);
            if (Information.UBound(Strings.Split(RGBstr, ",", -1, CompareMethod.Binary), 1) == 2)
            {
                for (var i = 0; i <= 2; i++)
                {
                    if (!Versioned.IsNumeric(RGB[i]) || Conversions.ToInteger(RGB[i]) < 0 || Conversions.ToDouble(RGB[i]) > 255d)
                    {
                        return returnColor;
                    }
                }

                returnColor = Color.FromArgb(Conversions.ToInteger(RGB[0]), Conversions.ToInteger(RGB[1]), Conversions.ToInteger(RGB[2]));
            }

            return returnColor;
        }

        /// <summary>
        /// The table name is inserted without escaping and must be a fixed name. MySQL mid(x,1,2) is
        /// the first two characters, the group. Codes ending in "00" and codes with
        /// blank characters 3-4 are group headers and are excluded.
        /// </summary>
        public static string KtSql(string kt_or_hkt, string Gubun)
        {
            string Sql = "SELECT kt_code, kt_myung , kt_kita FROM " + kt_or_hkt;
            Sql = Sql + " WHERE mid(kt_code,1,2) = '" + EscapeSqlText(Gubun) + "'  AND ";
            Sql = Sql + " RIGHT(kt_code,2) <>'00' AND ";
            Sql = Sql + " TRIM(MID(kt_code,3 , 2)) <>'' ";
            Sql = Sql + " ORDER BY kt_code ASC ";
            return Sql;
        }

        /// <summary>
        /// The table name is joined in without escaping. Rows are filtered by the two-character
        /// group Gubun and by the code after that group being at least Code. SearchGubun 코드 adds a
        /// second lower bound Value, 명칭 adds a substring match on br_myung, and any other value
        /// adds nothing.
        /// </summary>
        public static string brSql(string br_or_hbr, string Gubun, string Code, string SearchGubun = "", string Value = "")
        {
            string Sql = " SELECT * FROM " + br_or_hbr;
            Sql = Sql + " WHERE mid(br_code,1,2) = '" + EscapeSqlText(Gubun) + "' ";
            Sql = Sql + " AND MID(br_code,3) >= '" + EscapeSqlText(Code) + "' ";

            switch (SearchGubun)
            {
                case "코드":
                    {
                        Sql = Sql + " AND MID(br_code,3) >= '" + EscapeSqlText(Value) + "' ";
                        break;
                    }
                case "명칭":
                    {
                        Sql = Sql + " AND br_myung LIKE '%" + EscapeSqlText(Value) + "%'";
                        break;
                    }
            }

            Sql += " ORDER BY br_code ASC ";

            return Sql;
        }

        /// <summary>
        /// Returns the query text as an object. When the trimmed hIndex is not "2", rows are
        /// filtered on hy_index, using the untrimmed hIndex.
        /// </summary>
        public static object hySql(string hIndex)
        {
            string sql = " SELECT * FROM hhy ";

            if (Operators.CompareString(Strings.Trim(hIndex), "2", false) != 0) // 2 == 코드 전체
            {
                sql = sql + " WHERE hy_index = '" + EscapeSqlText(hIndex) + "' ";
            }

            sql += " ORDER BY hy_code ASC ";

            return sql;
        }

        /// <summary>
        /// Builds a query over sk_or_hsk for rows in force on Ymd, which defaults to today as
        /// yyyyMMdd. A row is in force when its sk_ymd is on or before Ymd and its sk_etc1 end date
        /// is blank or not before Ymd. WSREC.DBEtc decides the form of the query.
        /// </summary>
        public static string SkSql(string sk_or_hsk,
            string Gubun = "",
            string Code = "",
            string FindStr = "",
            string Ymd = "",
            bool engSang = false)
        {
            string Sql = "";

            if (Operators.CompareString(Strings.Trim(Ymd), "", false) == 0)
            {
                Ymd = Strings.Format(DateTime.Now, "yyyyMMdd");
            }

            if (Operators.CompareString(WSREC.DBEtc, "3", false) == 0)
            {
                // In mode "3" every version of a code that is in force is returned. The ORDER BY
                // below lists each code's newest version first.
                Sql = "SELECT A.sk_code,A.sk_ymd, A.sk_kormyung, " + "A.sk_chcode, A.sk_engmyung, A.sk_kwamok, A.sk_mansung, A.sk_username FROM " + sk_or_hsk + " A ";
            }
            else if (Operators.CompareString(WSREC.DBEtc, "4", false) == 0)
            {
                // In mode "4" the derived table B keeps, for each code, the latest sk_ymd that is
                // in force. Joining it back on code and date returns only that single newest row
                // per code.
                Sql = "SELECT A.sk_code,A.sk_ymd, A.sk_kormyung, " + "A.sk_chcode, A.sk_engmyung, A.sk_kwamok, A.sk_mansung, A.sk_username FROM " + "(SELECT DISTINCT sk_code ,MAX(sk_ymd) M FROM " + sk_or_hsk + " WHERE sk_ymd <= '" + EscapeSqlText(Ymd) + "' AND (sk_etc1 = '' OR sk_etc1 >= '" + EscapeSqlText(Ymd) + "') GROUP BY sk_code) B " + " INNER JOIN " + sk_or_hsk + " A " + " ON B.sk_code=A.sk_code" + " AND B.M = A.sk_ymd ";
            }

            Sql = Sql + " WHERE A.sk_ymd <= '" + EscapeSqlText(Ymd) + "' ";
            Sql = Sql + " AND ( A.sk_etc1 = '' OR A.sk_etc1 >= '" + EscapeSqlText(Ymd) + "' ) ";
            switch (Gubun)
            {
                case "코드":
                    {
                        // Under 코드 a blank Code starts the list at FindStr. A non-blank Code lists
                        // only codes strictly after it, which continues from the last code shown.
                        // Dots are removed first, so "A01.2" compares as "A012".
                        if (Operators.CompareString(Strings.Trim(Code), "", false) == 0)
                        {
                            Sql = Sql + " AND A.sk_code >= '" + EscapeSqlText(Strings.Replace(FindStr, ".", "", 1, -1, CompareMethod.Binary)) + "' ";
                        }
                        else
                        {
                            Sql = Sql + " AND A.sk_code > '" + EscapeSqlText(Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary)) + "' ";
                        }

                        break;
                    }
                case "명칭":
                    {
                        // engSang picks the English name column instead of the Korean one for the
                        // substring match.
                        if ((engSang))
                        {
                            Sql = Sql + " AND A.sk_engmyung LIKE '%" + EscapeSqlText(FindStr) + "%' ";
                        }
                        else
                        {
                            Sql = Sql + " AND A.sk_kormyung LIKE '%" + EscapeSqlText(FindStr) + "%' ";
                        }

                        break;
                    }
                case "과목":
                    {
                        Sql = Sql + " AND A.sk_kwamok = '" + EscapeSqlText(FindStr) + "' ";
                        break;
                    }
                case "검색":
                    {
                        // FindStr must hold "from,to" with a comma, such as "A00,A09", which gives
                        // an inclusive range of codes. Without a comma, Split returns one element
                        // and indexing [1] throws.
                        Sql = Sql + " AND A.sk_code >= '" + EscapeSqlText(FindStr.Split(',')[0]) + "' ";
                        Sql = Sql + " AND A.sk_code <= '" + EscapeSqlText(FindStr.Split(',')[1]) + "' ";
                        break;
                    }
                default:
                    {
                        // When Gubun is 완전코드 and Code is given, the query returns codes that start
                        // with Code, leaving out Code itself and rows marked sk_imperfect '1'. For
                        // any other Gubun, a non-blank Code lists codes after it.
                        if (Operators.CompareString(Strings.Trim(Code), "", false) != 0 & Operators.CompareString(Strings.Trim(Gubun), "완전코드", false) == 0)
                        {
                            Sql = Sql + " AND A.sk_code LIKE '" + EscapeSqlText(Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary)) + "%' ";
                            Sql = Sql + " AND A.sk_code <> '" + EscapeSqlText(Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary)) + "' ";
                            Sql += " AND A.sk_imperfect <> '1' ";
                        }
                        else if (Operators.CompareString(Strings.Trim(Code), "", false) != 0)
                        {
                            Sql = Sql + " AND A.sk_code > '" + EscapeSqlText(Strings.Replace(Code, ".", "", 1, -1, CompareMethod.Binary)) + "' ";
                        }
                        break;
                    }
            }

            Sql += " ORDER BY A.sk_code ASC, A.sk_ymd DESC ";
            return Sql;
        }

        /// <summary>
        /// Adds one month, goes back one day and returns that day number. When cYmd is the 1st this
        /// is the length of its month: 2024-02-01 gives 2024-03-01, then 2024-02-29, then "29". For
        /// other days AddMonths first moves the date to the end of a shorter month: 2024-01-31
        /// gives 2024-02-29, then "28".
        /// </summary>
        public static string NalsuGaesan(System.DateTime cYmd)
        {
            string nalsu;
            System.DateTime wworkDay;
            wworkDay = cYmd.AddMonths(1);
            wworkDay = wworkDay.AddDays(-1);
            nalsu = Convert.ToString(wworkDay.Day);
            return nalsu;
        }

        /// <summary>
        /// Pending user input is pumped at once. Otherwise messages are pumped only every
        /// EndLoopCount calls. doEventsCount is a shared static counter, so interleaved loops share the same
        /// count.
        /// </summary>
        public static void DoEvents(int EndLoopCount)
        {
            if (GetInputState() != 0)
            {
                Application.DoEvents();
                return;
            }

            // If EndLoopCount is zero or negative, doEventsCount passes it without ever being equal, and only
            // user input triggers pumping.
            doEventsCount++;
            if (EndLoopCount == doEventsCount)
            {
                Application.DoEvents();
                // Resetting the counter starts the next batch. With EndLoopCount 3 and no pending
                // input, messages are pumped on every third call.
                doEventsCount = 0;
            }
        }

        /// <summary>
        /// Binds a list of the distinct doctor_saup values to a combo box that must be both a
        /// ComboBox and a ComboBoxEx. The saup column holds "&lt;number&gt; 사업자". When the query
        /// returns no rows, DataSource is left as it was.
        /// </summary>
        public static void ComboSaupSet1(object ComObj, object VisibleCtl, bool AllInsert = false)
        {
            if (ComObj is ComboBox & ComObj is ComboBoxEx)
            {
                var Sql = " SELECT DISTINCT doctor_saup, '사업자' as doctor_myung, concat(doctor_saup, ' ', '사업자') as saup  FROM doctor ";
                Sql += " ORDER BY doctor_saup ASC ";
                DataTable MyTable = My_SELECT(myCon, Sql, WSREC.DBDir);

                if (MyTable.Rows.Count > 0)
                {
                    if ((AllInsert))
                    {
                        // 첫번째줄에 전체를 집어넣는다
                        DataRow row = MyTable.NewRow();
                        // The added 전  체 row uses code "00" and sits at index 0, so selecting
                        // index 0 chooses "all".
                        row["doctor_saup"] = "00";
                        row["doctor_myung"] = "전  체";
                        row["saup"] = "00 전  체";
                        MyTable.Rows.InsertAt(row, 0);
                    }

                    NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] { MyTable }, null, null);
                }

                // VisibleCtl is shown only when there are at least two rows. This count includes
                // the added 전  체 row, so one business with AllInsert set still shows the control.
                if (MyTable.Rows.Count >= 2)
                {
                    NewLateBinding.LateSet(ComObj, null, "SelectedIndex", new object[] { 0 }, null, null);
                    NewLateBinding.LateSet(VisibleCtl, null, "Visible", new object[] { true }, null, null);
                }
                else
                {
                    NewLateBinding.LateSet(VisibleCtl, null, "Visible", new object[] { false }, null, null);
                }

                MyTable = null;
            }
        }

        /// <summary>
        /// Binds the same list as ComboSaupSet1 but sorts by doctor_code and changes no visibility.
        /// </summary>
        public static void ComboSaupSet2(object ComObj, bool AllInsert = false)
        {
            if (ComObj is ComboBox & ComObj is ComboBoxEx)
            {
                var Sql = " SELECT DISTINCT doctor_saup, '사업자' as doctor_myung, concat(doctor_saup, ' ', '사업자') as saup  FROM doctor ";
                Sql += " ORDER BY doctor_code ASC ";
                DataTable MyTable = My_SELECT(myCon, Sql, WSREC.DBDir);

                if (MyTable.Rows.Count > 0)
                {
                    if ((AllInsert))
                    {
                        // 첫번째줄에 전체를 집어넣는다
                        DataRow row = MyTable.NewRow();
                        row["doctor_saup"] = "00";
                        row["doctor_myung"] = "전  체";
                        row["saup"] = "00 전  체";
                        MyTable.Rows.InsertAt(row, 0);
                    }

                    NewLateBinding.LateSet(ComObj, null, "DataSource", new object[] { MyTable }, null, null);
                }

                // Index 0 is selected only when there are exactly two rows. With any other count
                // the selection is left to the binding.
                if (MyTable.Rows.Count == 2)
                {
                    NewLateBinding.LateSet(ComObj, null, "SelectedIndex", new object[] { 0 }, null, null);
                }

                MyTable = null;
            }
        }
    }
}
