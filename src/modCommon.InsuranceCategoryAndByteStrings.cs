/*
 * Turns patient-category codes into display labels, looks up names by code in the br, hbr and jh
 * tables, slices Korean text by byte count, and switches a window's IME between Hangul and
 * alphanumeric input. The lookups build escaped SQL strings and run them through My_SELECT or
 * MyReader on the shared myCon connection with WSREC.DBDir, so they depend on that static state
 * being ready. The byte helpers all use the ks_c_5601-1987 code page, where a Hangul syllable
 * takes two bytes and an ASCII character one, so their lengths and offsets count bytes. HanOn and
 * HanOff each get an IME context, set its mode and release it again.
 */
using lanviNix;
using lanviNix.Common;
using cspRefInterface;
using cspVarSetup;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Formatting = Newtonsoft.Json.Formatting;
using Control = System.Windows.Forms.Control;
using Cursor = System.Windows.Forms.Cursor;

namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Picks a label from the trimmed Yuhyung code, then from one sub-code chosen by that type:
        /// Gongsang for "04", Jongbl for "05", saupKiho for "07" and "08", and a jh lookup for
        /// "09". dispType 1 gives short labels and "" for any unmatched code. dispType 2 prefixes
        /// the category and falls back to the bare category word. Any other dispType gives long
        /// names with fallbacks. For example, dispType 2, Yuhyung " 05 ", Jongbl "2" and Gongsang
        /// "4" give "의급 2종(보훈수급권자)".
        /// </summary>
        public static string yuhyungCategorySeek(string Yuhyung, string Jongbl, string Gongsang, string saupKiho, int dispType)
        {
            string functionReturnValue = "";

            // Only 1 and 2 are matched here; every other value, including 0 and negatives, takes
            // the default branch at the end.
            switch (dispType)
            {
                case 1:
                    // Only Yuhyung is trimmed; the sub-codes below are upper-cased but not
                    // trimmed, so " 1" will not match "1".
                    switch (Strings.Trim(Yuhyung))
                    {
                        case "04":
                            // Upper-casing lets a lower-case "c" match "C"; the ?? "" keeps a null
                            // result from reaching the switch.
                            switch (Strings.UCase(Gongsang) ?? "")
                            {
                                case "1":
                                    functionReturnValue = "공상";
                                    break;
                                case "4":
                                    functionReturnValue = "보훈수급권자";
                                    break;
                                case "7":
                                    functionReturnValue = "보훈무자격자";
                                    break;
                                case "C":
                                    functionReturnValue = "차상위1종";
                                    break;
                                case "E":
                                    functionReturnValue = "차상위2종";
                                    break;
                                case "F":
                                    functionReturnValue = "차상위2종장애인";
                                    break;
                                case "G":
                                    functionReturnValue = "긴급복지의료지원대상자";
                                    break;
                                case "H":
                                    functionReturnValue = "희귀난치성질환지원대상자";
                                    break;
                                default:
                                    functionReturnValue = "";
                                    break;
                            }
                            break;

                        case "05":
                            switch (Strings.UCase(Jongbl) ?? "")
                            {
                                case "1":
                                    functionReturnValue = "1종";
                                    break;
                                case "2":
                                    functionReturnValue = "2종";
                                    break;
                                case "4":
                                    functionReturnValue = "행려";
                                    break;
                                case "7":
                                    functionReturnValue = "2종장애";
                                    break;
                                case "9":
                                    functionReturnValue = "외국인/노숙자";
                                    break;
                                default:
                                    functionReturnValue = "";
                                    break;
                            }
                            break;

                        case "07":
                            // Both "07" and "08" reduce to one rule in this mode: saupKiho "88"
                            // gives "100%", and any other value gives "".
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "100%";
                                    break;
                                default:
                                    functionReturnValue = "";
                                    break;
                            }
                            break;

                        case "08":
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "100%";
                                    break;
                                default:
                                    functionReturnValue = "";
                                    break;
                            }
                            break;

                        case "09":
                            {
                                // Each "09" call runs a database query. saupKiho is passed through
                                // MySqlHelper.EscapeString, so any quotes it contains stay inside
                                // the string literal. Only the etc3 column of the returned model
                                // decides the label.
                                string tmpSangsin = Strings.Trim(JhData.GetModel("*", " AND jh_yuhyung = '09' AND jh_saupkiho = '" + MySqlHelper.EscapeString(saupKiho ?? "") + "' ").etc3);
                                switch (tmpSangsin ?? "")
                                {
                                    case "1":
                                        functionReturnValue = "의료급여100%";
                                        break;
                                    default:
                                        functionReturnValue = "";
                                        break;
                                }
                                break;
                            }

                        default:
                            functionReturnValue = "";
                            break;
                    }
                    break;

                // Here every known category gets a fallback label. An unmatched sub-code still
                // names the category, for example "보험" or "자보", rather than returning "".
                case 2:
                    switch (Strings.Trim(Yuhyung))
                    {
                        // 건보, 공상
                        case "04":
                            switch (Strings.UCase(Gongsang) ?? "")
                            {
                                case "1":
                                    functionReturnValue = "보험 공상";
                                    break;
                                case "4":
                                    functionReturnValue = "보험 보훈수급권자";
                                    break;
                                case "7":
                                    functionReturnValue = "보험 보훈무자격자";
                                    break;
                                case "C":
                                    functionReturnValue = "보험 차상위1종";
                                    break;
                                case "E":
                                    functionReturnValue = "보험 차상위2종";
                                    break;
                                case "F":
                                    functionReturnValue = "보험 차상위2종장애인";
                                    break;
                                case "G":
                                    functionReturnValue = "보험 긴급복지의료지원대상자";
                                    break;
                                case "H":
                                    functionReturnValue = "보험 희귀난치성질환지원대상자";
                                    break;
                                default:
                                    functionReturnValue = "보험";
                                    break;
                            }
                            break;

                        // 의급, 1,2종, 행려
                        case "05":
                            switch (Strings.UCase(Jongbl) ?? "")
                            {
                                case "1":
                                    // Interaction.IIf returns object, and string concatenation
                                    // turns it into text. The suffix is added only when the
                                    // trimmed Gongsang is exactly "4"; this check uses Trim, not
                                    // UCase.
                                    functionReturnValue = "의급 1종" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                                case "2":
                                    functionReturnValue = "의급 2종" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                                case "4":
                                    functionReturnValue = "의급 행려" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                                case "7":
                                    functionReturnValue = "의급 2종장애" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                                case "9":
                                    functionReturnValue = "의급 외국인/노숙자" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                                default:
                                    // An unknown Jongbl still gets the veteran suffix, so Jongbl
                                    // "X" with Gongsang "4" gives "의급(보훈수급권자)".
                                    functionReturnValue = "의급" + Interaction.IIf(Strings.Trim(Gongsang) == "4", "(보훈수급권자)", "");
                                    break;
                            }
                            break;

                        // 자보
                        case "07":
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "자보 100%";
                                    break;
                                default:
                                    functionReturnValue = "자보";
                                    break;
                            }
                            break;

                        // 산재
                        case "08":
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "산재 100%";
                                    break;
                                default:
                                    functionReturnValue = "산재";
                                    break;
                            }
                            break;

                        // 산정특례
                        case "09":
                            {
                                string tmpSangsin = Strings.Trim(JhData.GetModel("*", " AND jh_yuhyung = '09' AND jh_saupkiho = '" + MySqlHelper.EscapeString(saupKiho ?? "") + "' ").etc3);
                                switch (tmpSangsin ?? "")
                                {
                                    case "1":
                                        functionReturnValue = "의료급여100%";
                                        break;
                                    default:
                                        functionReturnValue = "보험100%";
                                        break;
                                }
                                break;
                            }

                        // Any Yuhyung other than 04, 05, 07, 08 or 09, including an empty one, is
                        // labelled as the general category.
                        default:
                            functionReturnValue = "일반";
                            break;
                    }
                    break;

                // This branch gives the long names. Its structure matches case 2, but without
                // prefixes on the "04" sub-labels and without the Gongsang suffix under "05".
                default:
                    switch (Strings.Trim(Yuhyung))
                    {
                        case "04":
                            switch (Strings.UCase(Gongsang) ?? "")
                            {
                                case "1":
                                    functionReturnValue = "공상";
                                    break;
                                case "4":
                                    functionReturnValue = "보훈수급권자";
                                    break;
                                case "7":
                                    functionReturnValue = "보훈무자격자";
                                    break;
                                case "C":
                                    functionReturnValue = "차상위1종";
                                    break;
                                case "E":
                                    functionReturnValue = "차상위2종";
                                    break;
                                case "F":
                                    functionReturnValue = "차상위2종장애인";
                                    break;
                                case "G":
                                    functionReturnValue = "긴급복지의료지원대상자";
                                    break;
                                case "H":
                                    functionReturnValue = "희귀난치성질환지원대상자";
                                    break;
                                default:
                                    functionReturnValue = "건강보험";
                                    break;
                            }
                            break;

                        case "05":
                            switch (Strings.UCase(Jongbl) ?? "")
                            {
                                case "1":
                                    functionReturnValue = "의료급여 1종";
                                    break;
                                case "2":
                                    functionReturnValue = "의료급여 2종";
                                    break;
                                case "4":
                                    functionReturnValue = "의료급여 행려";
                                    break;
                                case "7":
                                    functionReturnValue = "의료급여 2종장애";
                                    break;
                                case "9":
                                    functionReturnValue = "의료급여 외국인/노숙자";
                                    break;
                                default:
                                    functionReturnValue = "의료급여";
                                    break;
                            }
                            break;

                        case "07":
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "자보100%";
                                    break;
                                default:
                                    functionReturnValue = "자동차보험";
                                    break;
                            }
                            break;

                        case "08":
                            switch (Strings.UCase(saupKiho) ?? "")
                            {
                                case "88":
                                    functionReturnValue = "산재100%";
                                    break;
                                default:
                                    functionReturnValue = "산재보험";
                                    break;
                            }
                            break;

                        case "09":
                            {
                                string tmpSangsin = Strings.Trim(JhData.GetModel("*", " AND jh_yuhyung = '09' AND jh_saupkiho = '" + MySqlHelper.EscapeString(saupKiho ?? "") + "' ").etc3);
                                switch (tmpSangsin ?? "")
                                {
                                    case "1":
                                        functionReturnValue = "의료급여100%";
                                        break;
                                    default:
                                        functionReturnValue = "보험100%";
                                        break;
                                }
                                break;
                            }

                        default:
                            functionReturnValue = "일반";
                            break;
                    }
                    break;
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Builds a br_code from a prefix chosen by hCode, followed by Yongbup, and returns the
        /// trimmed br_myung of the first matching row. It returns "" when hCode is unmapped, when
        /// the query fails or when no row is found. For example, hCode "10" with Yongbup "05" looks
        /// up "1A05" in br.
        /// </summary>
        public static string YongbupNameSeek(MySqlConnection tCon, string hCode, string Yongbup, string Wecode, bool tHanbang = false)
        {
            string functionReturnValue = "";
            DataTable tmpData = null;
            string sql = "";
            functionReturnValue = "";

            string brCode = "";
            // The prefix table depends on tHanbang. With tHanbang true only hCode 03 to 07 are
            // mapped, to 13 to 17; everything else returns "" before any query is run.
            switch (tHanbang)
            {
                case true:
                    switch (Strings.Trim(hCode) ?? "")
                    {
                        case "03":
                            brCode = "13" + Yongbup;
                            break;
                        case "04":
                            brCode = "14" + Yongbup;
                            break;
                        case "05":
                            brCode = "15" + Yongbup;
                            break;
                        case "06":
                            brCode = "16" + Yongbup;
                            break;
                        case "07":
                            brCode = "17" + Yongbup;
                            break;
                        default:
                            return functionReturnValue;
                    }
                    break;
                default:
                    switch (Strings.Trim(hCode) ?? "")
                    {
                        case "03":
                            // hCode "03" is the only code whose prefix depends on Wecode. A blank
                            // trimmed Wecode gives "04", anything else gives "13".
                            if (Strings.Trim(Wecode).Equals("") == true)
                            {
                                brCode = "04" + Yongbup;
                            }
                            else
                            {
                                brCode = "13" + Yongbup;
                            }
                            break;

                        case "04":
                            brCode = "14" + Yongbup;
                            break;

                        case "05":
                            brCode = "15" + Yongbup;
                            break;

                        case "06":
                            brCode = "16" + Yongbup;
                            break;

                        case "07":
                            brCode = "17" + Yongbup;
                            break;

                        case "08":
                            brCode = "18" + Yongbup;
                            break;

                        case "09":
                            brCode = "19" + Yongbup;
                            break;

                        case "10":
                            // After "19" the prefixes continue as one hex-style digit, so hCode
                            // 10, 11 and 12 map to 1A, 1B and 1C.
                            brCode = "1A" + Yongbup;
                            break;

                        case "11":
                            brCode = "1B" + Yongbup;
                            break;

                        case "12":
                            brCode = "1C" + Yongbup;
                            break;

                        // An unmapped hCode returns "" here, so no SQL is built or logged for it.
                        default:
                            return functionReturnValue;
                    }
                    break;
            }

            // tHanbang chooses the hbr table instead of br; both are read through the same br_code
            // and br_myung columns.
            try
            {
                switch (tHanbang)
                {
                    case true:
                        sql = " SELECT br_myung FROM hbr ";
                        break;
                    default:
                        sql = " SELECT br_myung FROM br ";
                        break;
                }

                // brCode is escaped so that quotes in Yongbup stay inside the literal.
                sql += " WHERE br_code = '" + MySqlHelper.EscapeString(brCode) + "' ";
                tmpData = My_SELECT(myCon, sql, WSREC.DBDir);
            }
            catch (Exception)
            {
                // A failed query is logged with its SQL text. tmpData stays null, so the check
                // below returns "".
                ErrLog2(sql, true);
            }

            // Appending "" to the cell turns a DBNull into an empty string before Trim runs.
            if (tmpData == null || tmpData.Rows.Count == 0)
                functionReturnValue = "";
            else
                functionReturnValue = Strings.Trim(tmpData.Rows[0]["br_myung"] + "");

            tmpData = null;

            return functionReturnValue;
        }

        /// <summary>
        /// Returns the trimmed br_myung for an exact br_code, from hbr when tHanbang is true and
        /// from br otherwise. A null brCode is searched as ''. Any exception, including one raised
        /// while reading tmpData, is logged and turned into "".
        /// </summary>
        public static string brMyungSeek(string brCode, bool tHanbang = false)
        {
            string functionReturnValue = "";

            DataTable tmpData = null;
            string sql = "";

            try
            {
                switch (tHanbang)
                {
                    case true:
                        sql = " SELECT * FROM hbr ";
                        break;
                    default:
                        sql = " SELECT * FROM br ";
                        break;
                }

                sql += " WHERE br_code = '" + MySqlHelper.EscapeString(brCode ?? "") + "' ";
                tmpData = My_SELECT(myCon, sql, WSREC.DBDir);

                // When several rows match, only the first row's name is used.
                if (tmpData.Rows.Count == 0)
                    functionReturnValue = "";
                else
                    functionReturnValue = Strings.Trim(tmpData.Rows[0]["br_myung"] + "");

                tmpData = null;
            }
            catch (Exception)
            {
                ErrLog2(sql, true);
                functionReturnValue = "";
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Reads jh_hal and jh_saupmyung for the given saupkiho from the first row of the reader
        /// and returns the trimmed jh_saupmyung, or "" when there are no rows. The using block
        /// disposes the reader on every path, including the early return.
        /// </summary>
        public static string SaupkihoNameSeek(MySqlConnection Con, string Saupkiho, string Hal = "")
        {
            string sql = $@"SELECT jh_hal, jh_saupmyung FROM jh 
                WHERE jh_saupkiho = '{MySqlHelper.EscapeString(Saupkiho ?? "")}' ";

            using (MySqlDataReader myReader = MyReader(myCon, sql, WSREC.DBDir))
            {
                if (!myReader.HasRows)
                {
                    Hal = 0 + "";
                    return "";
                }

                myReader.Read();
                // Conversion.Val reads the leading number of the text, so "30" gives 30, "12.5%"
                // gives 12.5 and a blank or non-numeric value gives 0.
                Hal = Conversion.Val(Strings.Trim(myReader["jh_hal"] + "")) + "";
                // Keeps Hal in the range above 0 up to 100. For example, 0, -5 or 150 all become
                // "0", while 100 stays "100".
                if (Conversion.Val(Hal) <= Conversion.Val("0") | (Conversion.Val(Hal) > 100D))
                {
                    Hal = 0 + "";
                }

                return Strings.Trim(myReader["jh_saupmyung"] + "");
            }
        }

        /// <summary>
        /// Does the same as SaupkihoNameSeek but reads through a DataTable, and returns the clamped
        /// rate to the caller through the ref parameter Hal. Hal is "0" when no row is found or
        /// when the stored rate is not above 0 and up to 100.
        /// </summary>
        public static string SaupkihoNameSeek2(MySqlConnection Con, string Saupkiho, [Optional, DefaultParameterValue("")] ref string Hal)
        {
            string functionReturnValue = "";

            DataTable tmpData = null;
            string sql = " SELECT jh_hal, jh_saupmyung FROM jh ";
            sql += " WHERE jh_saupkiho = '" + MySqlHelper.EscapeString(Saupkiho ?? "") + "' ";
            tmpData = My_SELECT(myCon, sql, WSREC.DBDir);

            if (tmpData.Rows.Count == 0)
            {
                Hal = 0 + "";
                functionReturnValue = "";
            }
            else
            {
                // Val gives a number, which is turned back into text. For example, a stored " 20 "
                // becomes "20".
                Hal = Conversion.Val(Strings.Trim(tmpData.Rows[0]["jh_hal"] + "")) + "";

                // The bitwise | evaluates both comparisons. The result equals a logical OR here
                // because both sides are plain bool values with no side effects.
                if (Conversion.Val(Hal) <= Conversion.Val("0") | (Conversion.Val(Hal) > 100D))
                {
                    Hal = 0 + "";
                }

                functionReturnValue = Strings.Trim(tmpData.Rows[0]["jh_saupmyung"] + "");
            }

            tmpData = null;

            return functionReturnValue;
        }

        // 우리말 한글
        public static int HLen(string myString)
        {
            // Counts bytes, not characters, in the Korean code page. For example, "가A" has two
            // characters but gives 3. GetBytes throws ArgumentNullException when myString is null.
            return Encoding.GetEncoding("ks_c_5601-1987").GetBytes(myString).Length;
        }

        // 우리말 한글
        public static string HMid(string myString, int intStart, int intLen, bool TrimYn = false)
        {
            // intStart is a 1-based byte position and intLen a byte count. A range that runs past
            // the end is cut back to the last byte. A start below 1 leaves result as "". A
            // negative intLen is not clipped and reaches GetString, which then throws.
            string functionReturnValue = null;
            string result = "";
            byte[] bytes;
            intStart -= 1; // 한글표준에서는 0부터 시작해서 1을 빼준다.
            bytes = Encoding.GetEncoding("ks_c_5601-1987").GetBytes(myString);

            // When intStart is 0 or more but at or past the byte length, the clip below makes
            // intLen zero or negative and the method returns "". For example, "ABCDE" with start 6
            // gives intStart 5 and intLen 0.
            if (intStart >= 0)
            {
                // Worked example: "ABCDE" with start 4 and length 5 gives intStart 3; since 5 < 8,
                // intLen becomes 2 and the result is "DE".
                if (bytes.Length < (intLen + intStart))
                {
                    intLen = bytes.Length - intStart;
                    if (intLen <= 0)
                    {
                        return "";
                    }
                }

                // The slice is decoded straight from the byte array, so the offsets count bytes
                // and a Hangul syllable uses two of them.
                result = Encoding.GetEncoding("ks_c_5601-1987").GetString(bytes, intStart, intLen);
            }

            if (TrimYn)
            {
                functionReturnValue = Strings.Trim(result);
            }
            else
            {
                functionReturnValue = result;
            }

            return functionReturnValue;
        }

        // 우리말 한글
        public static string HLeft(string myString, int byteCount, bool TrimYn = false)
        {
            // LSet pads with spaces or cuts to byteCount characters. Every character encodes to at
            // least one byte, so the byte array is never shorter than byteCount and the GetString
            // range below stays in bounds.
            myString = Strings.LSet(myString, byteCount);
            string functionReturnValue = null;
            byte[] bytes = Encoding.GetEncoding("ks_c_5601-1987").GetBytes(myString);
            // Worked example: "가나다" with byteCount 4 is padded to "가나다 " (7 bytes), and the first
            // 4 bytes decode to "가나". "AB" with 4 gives "AB  ", or "AB" when TrimYn is true.
            string result = Encoding.GetEncoding("ks_c_5601-1987").GetString(bytes, 0, byteCount);

            if (TrimYn)
            {
                functionReturnValue = Strings.Trim(result);
            }
            else
            {
                functionReturnValue = result;
            }

            return functionReturnValue;
        }

        // 우리말 한글
        public static string HRight(string myString, int byteCount, bool TrimYn = false)
        {
            string functionReturnValue = null;
            // The slice below is taken from these bytes of the original string.
            byte[] bytes = Encoding.GetEncoding("ks_c_5601-1987").GetBytes(myString);
            myString = Strings.Trim(Strings.RSet(myString, bytes.Length));
            // Takes the last byteCount bytes. byteCount must be from 0 up to the byte length,
            // otherwise GetString throws. For example, "가나A" (5 bytes) with 3 gives bytes 2 to 4,
            // which decode to "나A".
            string result = Encoding.GetEncoding("ks_c_5601-1987").GetString(bytes, bytes.Length - byteCount, byteCount);

            if (TrimYn)
            {
                functionReturnValue = Strings.Trim(result);
            }
            else
            {
                functionReturnValue = result;
            }

            return functionReturnValue;
        }

        // 우리말 한글
        public static void HanOn(object src)
        {
            // Reads the Handle property through late binding, so src can be any object that
            // exposes one, such as a Control. A null handle becomes IntPtr.Zero. The steps then
            // set the IME to native (Hangul) conversion mode.
            var handle = NewLateBinding.LateGet(src, null, "Handle", new object[0], null, null, null);
            IntPtr tHan = (handle == null ? new IntPtr() : (IntPtr)handle);
            // The context taken here must be released with ReleaseImeContext after use; both calls
            // use the same window handle.
            var hImc = ImmGetContext(tHan);
            // IME_SMODE_NONE sets no sentence mode; only the conversion mode selects Hangul input.
            ImmSetConversionStatus(hImc, IME_CMODE_NATIVE, IME_SMODE_NONE);
            // Releasing the context after setting the status pairs this call with ImmGetContext
            // above.
            ReleaseImeContext(tHan, hImc);
        }

        // 우리말 한글
        public static void HanOff(object src)
        {
            // Gets the handle the same way as HanOn, then sets alphanumeric conversion so that
            // keys produce Latin characters.
            var handle = NewLateBinding.LateGet(src, null, "Handle", new object[0], null, null, null);
            IntPtr tHan = (handle == null ? new IntPtr() : (IntPtr)handle);
            var hImc = ImmGetContext(tHan);
            // Only the conversion constant differs from HanOn; the get, set and release order is
            // the same.
            ImmSetConversionStatus(hImc, IME_CMODE_ALPHANUMERIC, IME_SMODE_NONE);
            ReleaseImeContext(tHan, hImc);
        }

        /// <summary>
        /// Binds the Win32 ImmReleaseContext export under the name ReleaseImeContext, which HanOn
        /// and HanOff call to release the context each of them gets.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmReleaseContext")]
        private static extern bool ReleaseImeContext(IntPtr hWnd, IntPtr hIMC);
    }
}
