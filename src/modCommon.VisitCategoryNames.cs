/*
 * A static helper class mixing several unrelated tools. One turns a category code into a display
 * label, picking a label table by a flag and by where a date string falls against fixed cutoffs.
 * Two run a single-table MySQL query through My_SELECT, read only the first returned row and hand
 * back trimmed column text, with "" when nothing matches. Two round numbers by a mode string, and
 * one finds an open form by name to restore or close it. The last cuts encoded text to a byte
 * count. The helpers share no state; only the FormActing overloads call one another, each filling
 * in false for the flags it lacks.
 */
using AutoMapper;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using FarPoint.Win.Spread.CellType;
using MySql.Data.MySqlClient;

using System;
using System.Data;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using ConvenientLib;
using Microsoft.VisualBasic;
using ctlExPage = Microsoft.VisualBasic.Collection;
using cspCalculateStructure;
using cspVarSetup;

using cspRepositories;
using cspModels;
using Dapper;


namespace lanviNix
{
    public static partial class modCommon
    {
        /// <summary>
        /// Returns the label for code Chojae, or "" for any code not in the chosen table. Weibgu
        /// picks between two families of tables. Ymd then picks the table inside that family,
        /// tested newest cutoff first, so the first cutoff that Ymd reaches decides. The method
        /// reads no database and keeps no state.
        /// </summary>
        public static string chojaeNameSeek(string Weibgu, string Chojae, string Ymd)
        {
            string chojaeNameSeekRet = default;
            // Only a trimmed "1" selects this family; any other Weibgu value, including a padded "
            // 1" once trimmed to "1", goes the same way as "1". Every other value falls to the
            // family further down.
            if (Strings.Trim(Weibgu) == "1")
            {
                // CompareOrdinal compares character codes, so this orders dates correctly only for
                // fixed-width eight-digit text. A shorter value such as "2024" is a prefix of the
                // cutoff and sorts below it, so it drops into an older table.
                if (string.CompareOrdinal(Strings.Trim(Ymd), "20240101") >= 0)
                {
                    // UCase lets lower-case letters match, so "a" gives the same label as "A".
                    // Chojae is not trimmed, so " 1" matches no case and yields "".
                    switch (Strings.UCase(Chojae))
                    {
                        case "1":
                            {
                                chojaeNameSeekRet = "일반실";
                                break;
                            }
                        case "2":
                            {
                                chojaeNameSeekRet = "일반실(야간)";
                                break;
                            }
                        case "3":
                            {
                                chojaeNameSeekRet = "ICU";
                                break;
                            }
                        case "4":
                            {
                                chojaeNameSeekRet = "ICU(야간)";
                                break;
                            }
                        case "5":
                            {
                                chojaeNameSeekRet = "격리(일반)";
                                break;
                            }

                        case "6":
                            {
                                chojaeNameSeekRet = "격리(음압)";
                                break;
                            }

                        case "7":
                            {
                                chojaeNameSeekRet = "외박";
                                break;
                            }

                        case "8":
                            {
                                chojaeNameSeekRet = "무료입원";
                                break;
                            }

                        case "9":
                            {
                                chojaeNameSeekRet = "협의진찰";
                                break;
                            }

                        case "A":
                            {
                                chojaeNameSeekRet = "낮병동";
                                break;
                            }

                        case "B":
                            {
                                chojaeNameSeekRet = "무료입원(입원료만)";
                                break;
                            }

                        case "C":
                            {
                                chojaeNameSeekRet = "ICU(신생아)";
                                break;
                            }

                        case "D":
                            {
                                chojaeNameSeekRet = "ICU(소아)";
                                break;
                            }

                        case "E":
                            {
                                chojaeNameSeekRet = "임종실";
                                break;
                            }

                        // Any code outside 1 to 9 and A to E gives "", so callers cannot tell an
                        // unknown code from an empty one.
                        default:
                            {
                                chojaeNameSeekRet = "";
                                break;
                            }
                    }
                }
                else if (string.CompareOrdinal(Strings.Trim(Ymd), "20140901") >= 0)
                {
                    // This middle table has codes 1 to 9 plus A and B. It has no C, D or E, so
                    // those codes give "" for dates in this range.
                    switch (Strings.UCase(Chojae))
                    {
                        case "1":
                            {
                                chojaeNameSeekRet = "일 반 평시";
                                break;
                            }
                        case "2":
                            {
                                chojaeNameSeekRet = "일 반 야간";
                                break;
                            }
                        case "3":
                            {
                                chojaeNameSeekRet = "I C U 평시";
                                break;
                            }
                        case "4":
                            {
                                chojaeNameSeekRet = "I C U 야간";
                                break;
                            }
                        case "5":
                            {
                                chojaeNameSeekRet = "격 리(일반)";
                                break;
                            }
                        case "6":
                            {
                                chojaeNameSeekRet = "격 리(음압)";
                                break;
                            }
                        case "7":
                            {
                                chojaeNameSeekRet = "외      박";
                                break;
                            }
                        case "8":
                            {
                                chojaeNameSeekRet = "무 료 입원";
                                break;
                            }
                        case "9":
                            {
                                chojaeNameSeekRet = "협 의 진찰";
                                break;
                            }
                        case "A":
                            {
                                chojaeNameSeekRet = "낮  병  동";
                                break;
                            }
                        case "B":
                            {
                                chojaeNameSeekRet = "무료입원(입원료만)";
                                break;
                            }
                        default:
                            {
                                chojaeNameSeekRet = "";
                                break;
                            }
                    }
                }
                else
                {
                    // This oldest table stops at A. Its labels for codes 5 and 6 differ from the
                    // middle table, and code B gives "".
                    switch (Strings.UCase(Chojae))
                    {
                        case "1":
                            {
                                chojaeNameSeekRet = "일 반 평시";
                                break;
                            }
                        case "2":
                            {
                                chojaeNameSeekRet = "일 반 야간";
                                break;
                            }
                        case "3":
                            {
                                chojaeNameSeekRet = "I C U 평시";
                                break;
                            }
                        case "4":
                            {
                                chojaeNameSeekRet = "I C U 야간";
                                break;
                            }
                        case "5":
                            {
                                chojaeNameSeekRet = "격 리 평시";
                                break;
                            }
                        case "6":
                            {
                                chojaeNameSeekRet = "격 리 야간";
                                break;
                            }
                        case "7":
                            {
                                chojaeNameSeekRet = "외      박";
                                break;
                            }
                        case "8":
                            {
                                chojaeNameSeekRet = "무 료 입원";
                                break;
                            }
                        case "9":
                            {
                                chojaeNameSeekRet = "협 의 진찰";
                                break;
                            }
                        case "A":
                            {
                                chojaeNameSeekRet = "낮  병  동";
                                break;
                            }
                        default:
                            {
                                chojaeNameSeekRet = "";
                                break;
                            }
                    }
                }
            }
            else if (string.CompareOrdinal(Strings.Trim(Ymd), "20120401") >= 0)
            {
                switch (Strings.UCase(Chojae))
                {
                    case "1":
                        {
                            chojaeNameSeekRet = "초      진";
                            break;
                        }
                    case "2":
                        {
                            chojaeNameSeekRet = "재      진";
                            break;
                        }
                    case "3":
                        {
                            chojaeNameSeekRet = "심 야 초진";
                            break;
                        }
                    case "4":
                        {
                            chojaeNameSeekRet = "심 야 재진";
                            break;
                        }
                    case "5":
                        {
                            chojaeNameSeekRet = "가 산 초진";
                            break;
                        }
                    case "6":
                        {
                            chojaeNameSeekRet = "가 산 재진";
                            break;
                        }
                    case "7":
                        {
                            chojaeNameSeekRet = "무 료 진찰";
                            break;
                        }
                    case "8":
                        {
                            chojaeNameSeekRet = "기      타";
                            break;
                        }
                    case "9":
                        {
                            chojaeNameSeekRet = "재진(물리)";
                            break;
                        }
                    case "A":
                        {
                            chojaeNameSeekRet = "재진(가족)";
                            break;
                        }
                    case "B":
                        {
                            chojaeNameSeekRet = "가 정 간호";
                            break;
                        }
                    case "C":
                        {
                            chojaeNameSeekRet = "가정(심야)";
                            break;
                        }
                    case "D":
                        {
                            chojaeNameSeekRet = "원외(시설)";
                            break;
                        }
                    case "E":
                        {
                            chojaeNameSeekRet = "검진-비청구";
                            break;
                        }
                    case "F":
                        {
                            chojaeNameSeekRet = "만성질환관리제";
                            break;
                        }
                    case "G":
                        {
                            chojaeNameSeekRet = "심야-만성질환관리제";
                            break;
                        }
                    default:
                        {
                            chojaeNameSeekRet = "";
                            break;
                        }
                }
            }
            else
            {
                // This table is used when Ymd sorts below the only cutoff of this family,
                // including an empty or padded-empty Ymd, since "" sorts below any non-empty
                // string.
                switch (Strings.UCase(Chojae))
                {
                    case "1":
                        {
                            chojaeNameSeekRet = "초      진";
                            break;
                        }
                    case "2":
                        {
                            chojaeNameSeekRet = "재      진";
                            break;
                        }
                    case "3":
                        {
                            chojaeNameSeekRet = "심 야 초진";
                            break;
                        }
                    case "4":
                        {
                            chojaeNameSeekRet = "심 야 재진";
                            break;
                        }
                    case "5":
                        {
                            chojaeNameSeekRet = "가 산 초진";
                            break;
                        }
                    case "6":
                        {
                            chojaeNameSeekRet = "가 산 재진";
                            break;
                        }
                    case "7":
                        {
                            chojaeNameSeekRet = "무 료 진찰";
                            break;
                        }
                    case "8":
                        {
                            chojaeNameSeekRet = "기      타";
                            break;
                        }
                    case "9":
                        {
                            chojaeNameSeekRet = "재진(물리)";
                            break;
                        }
                    case "A":
                        {
                            chojaeNameSeekRet = "재진(가족)";
                            break;
                        }
                    case "B":
                        {
                            chojaeNameSeekRet = "가 정 간호";
                            break;
                        }
                    case "C":
                        {
                            chojaeNameSeekRet = "가정(심야)";
                            break;
                        }
                    case "D":
                        {
                            chojaeNameSeekRet = "원외(시설)";
                            break;
                        }
                    case "E":
                        {
                            chojaeNameSeekRet = "검진초진-영유아";
                            break;
                        }
                    case "F":
                        {
                            chojaeNameSeekRet = "검진재진-영유아";
                            break;
                        }
                    case "G":
                        {
                            chojaeNameSeekRet = "검진재진-만성질환";
                            break;
                        }
                    case "H":
                        {
                            chojaeNameSeekRet = "일반검진-청구";
                            break;
                        }
                    case "I":
                        {
                            chojaeNameSeekRet = "일반검진-비청구";
                            break;
                        }
                    default:
                        {
                            chojaeNameSeekRet = "";
                            break;
                        }
                }
            }

            // Every path assigns a value, so the result is never null. It is at worst "".
            return chojaeNameSeekRet;
        }

        /// <summary>
        /// Looks up the wj row for Chart and returns its trimmed wj_post. Bunji is overwritten from
        /// wj_bunji. When no row matches, both results are "". Chart is escaped and left unchanged,
        /// and a null Chart is treated as "".
        /// </summary>
        public static string injukPostSeek(MySqlConnection tCon, ref string Chart, ref string Bunji)
        {
            string injukPostSeekRet = default;
            DataTable rs = default;
            string SQL = " SELECT wj_post, wj_bunji, wj_juso FROM wj ";
            // The chart value is escaped and quoted into the SQL text rather than sent as a
            // parameter. A null Chart matches only rows whose wj_chart is empty.
            SQL = SQL + " WHERE wj_chart = '" + MySqlHelper.EscapeString(Chart ?? "") + "' ";

            // The query has no ORDER BY and only the first row is read.
            rs = My_SELECT(tCon, SQL, WSREC.DBDir);

            if (rs.Rows.Count == 0)
            {
                injukPostSeekRet = "";
                Bunji = "";
            }
            else
            {
                // Appending "" turns a DBNull column into "", so a NULL wj_post or wj_bunji comes
                // back as "" rather than throwing.
                injukPostSeekRet = Strings.Trim(rs.Rows[0]["wj_post"] + "");
                Bunji = Strings.Trim(rs.Rows[0]["wj_bunji"] + "");
            }

            rs = null;

            return injukPostSeekRet;
        }

        /// <summary>
        /// Rounds a float to nDigits decimal places. With nSign true it rounds to 10^nDigits
        /// instead, for example hundreds when nDigits is 2. The value first goes through decimal,
        /// which keeps the float's seven significant digits, so 12.34f is scaled as 12.34 rather
        /// than its binary approximation. NaN, infinity and values beyond decimal's range make that
        /// conversion throw OverflowException. The arguments are ref but none is written back.
        /// </summary>
        public static float Round(ref float nValue, [Optional, DefaultParameterValue((short)0)] ref short nDigits, [Optional, DefaultParameterValue(false)] ref bool nSign, [Optional, DefaultParameterValue("")] ref string nRnd)
        {
            float RoundRet = default;
            // nRnd picks the mode. "+" adds 0.9 before flooring, "-" floors, and "" adds 0.5
            // before flooring. Any other text returns nValue untouched.
            if (Strings.Trim(nRnd) == "+")
            {
                if (nSign)
                {
                    // In "+" mode a step goes up only when the remainder is at least 0.1 of it.
                    // With nDigits 2, 1201 gives 12.01 + 0.9 = 12.91, which floors to 12, so the
                    // result is 1200. 1211 gives 13.01, which floors to 13, so the result is 1300.
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits) + 0.9) * Math.Pow(10, nDigits));
                }
                else
                {
                    // Example with nDigits 1: 12.34 scales to 123.4, plus 0.9 is 124.3, which
                    // floors to 124, giving 12.4. But 12.301 scales to 123.01, plus 0.9 is 123.91,
                    // which floors to 123, giving 12.3.
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits) + 0.9) / Math.Pow(10, nDigits));
                }
            }
            else if (Strings.Trim(nRnd) == "-")
            {
                if (nSign)
                {
                    // Conversion.Int floors toward negative infinity. A negative value therefore
                    // moves away from zero here: -12.34 with nDigits 1 becomes -124, then -12.4.
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits)) * Math.Pow(10, nDigits));
                }
                else
                {
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits)) / Math.Pow(10, nDigits));
                }
            }
            else if (Strings.Trim(nRnd) == "")
            {
                if (nSign)
                {
                    // Adding 0.5 then flooring rounds halves upward, toward positive infinity.
                    // With nDigits 2, 1250 gives 12.5 + 0.5 = 13, so the result is 1300.
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits) + 0.5) * Math.Pow(10, nDigits));
                }
                else
                {
                    // Example with nDigits 2: 2.345 scales to 234.5, plus 0.5 is 235, giving 2.35.
                    // A negative nDigits here acts like nSign true with the opposite count.
                    RoundRet = (float)(Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits) + 0.5) / Math.Pow(10, nDigits));
                }
            }
            else
            {
                // An unrecognised mode skips rounding entirely, with no error.
                RoundRet = nValue;
            }

            return RoundRet;
        }

        /// <summary>
        /// The double version of Round, with the same modes. It works on the magnitude and then
        /// reapplies the sign, so negative values round symmetrically about zero: -12.34 in "-"
        /// mode with nDigits 1 gives -12.3, where Round gives -12.4. The decimal step keeps fifteen
        /// significant digits of the double.
        /// </summary>
        public static double RoundD(ref double nValue, [Optional, DefaultParameterValue((short)0)] ref short nDigits, [Optional, DefaultParameterValue(false)] ref bool nSign, [Optional, DefaultParameterValue("")] ref string nRnd)
        {
            double RoundDRet = default;
            var Return_val = 0.0;
            // NaN and infinities would make the decimal constructor throw, so they are mapped to
            // 0.0 before any arithmetic.
            if (double.IsInfinity(nValue) || double.IsNaN(nValue))
            {
                RoundDRet = 0.0;
            }
            else
            {
                // nVal keeps the original sign, because nValue itself is negated in place below.
                double nVal = nValue;

                // nValue is a ref parameter, so the caller's variable is briefly made positive.
                // The sign is restored further down.
                if (nValue < 0.0)
                {
                    nValue = -nValue;
                }
                if (Strings.Trim(nRnd) == "+")
                {
                    if (nSign)
                    {
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits) + 0.9) * Math.Pow(10, nDigits);
                    }
                    else
                    {
                        // Example with nDigits 2: 3.141 scales to 314.1, plus 0.9 is 315, giving
                        // 3.15.
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits) + 0.9) / Math.Pow(10, nDigits);
                    }
                }
                else if (Strings.Trim(nRnd) == "-")
                {
                    if (nSign)
                    {
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits)) * Math.Pow(10, nDigits);
                    }
                    else
                    {
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits)) / Math.Pow(10, nDigits);
                    }
                }
                else if (Strings.Trim(nRnd) == "")
                {
                    if (nSign)
                    {
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) / Math.Pow(10, nDigits) + 0.5) * Math.Pow(10, nDigits);
                    }
                    else
                    {
                        Return_val = Conversion.Int(Convert.ToDouble(new decimal(nValue)) * Math.Pow(10, nDigits) + 0.5) / Math.Pow(10, nDigits);
                    }
                }
                else
                {
                    Return_val = nValue;
                }

                // This undoes the earlier negation of both the result and the caller's nValue.
                // Without the second assignment, the caller would be left holding the absolute
                // value.
                if (nVal < 0)
                {
                    Return_val = -Return_val;
                    nValue = -nValue;
                }

                RoundDRet = Return_val;
            }

            return RoundDRet;
        }

        /// <summary>
        /// Reports only whether a form with this name is open, changing nothing.
        /// </summary>
        public static bool FormActing(string FormName)
        {
            return FormActing(FormName, false);
        }

        /// <summary>
        /// Restores and activates the form when Acting is true. Otherwise it only reports whether
        /// the form is open.
        /// </summary>
        public static bool FormActing(string FormName, bool Acting)
        {
            return FormActing(FormName, Acting, false);
        }

        /// <summary>
        /// Finds an open form by name and returns whether it was found. It restores and focuses the
        /// form when Acting is true, or closes it when formClose is true. Acting wins when both are
        /// set.
        /// </summary>
        public static bool FormActing(string FormName, bool Acting, bool formClose)
        {
            bool FormActingRet = default;

            // The OpenForms string indexer matches on the form's Name property, not its caption,
            // and yields null when no open form has that name.
            System.Windows.Forms.Form Forms = System.Windows.Forms.Application.OpenForms[FormName];
            if (Forms == null)
            {
                FormActingRet = false;
            }
            else
            {
                if (Acting)
                {
                    // Setting Normal first brings a minimised form back before Activate brings it
                    // to the front.
                    Forms.WindowState = FormWindowState.Normal;
                    Forms.Activate();
                }
                else if (formClose)
                {
                    Forms.Close();
                    // Close alone only hides a form shown with ShowDialog. The Dispose call frees
                    // it in that case too, and does no harm when Close already disposed it.
                    Forms.Dispose();
                }
                // True means only that the form was open when called, not that an action was
                // taken.
                FormActingRet = true;
            }
            return FormActingRet;
        }

        /// <summary>
        /// Cuts src to about Count bytes of its encoded form and returns the decoded text. Count
        /// counts bytes, not characters, so a character taking two bytes costs two. For ASCII text
        /// such as "abc" with Count 2, the first decode gives "ab", whose length equals Count, so
        /// "ab" is returned as is.
        /// </summary>
        public static string GetWordByByte(string src, int Count)
        {
            // Bytes are counted in the named Korean code page, whose Hangul characters take two
            // bytes each. Other encodings would give different cut points.
            var encoding = Encoding.GetEncoding("ks_c_5601-1987");

            byte[] buffer = encoding.GetBytes(src);
            // A Count larger than the encoded length, or a negative Count, makes GetString throw
            // ArgumentOutOfRangeException. A null src throws as well.
            string str2 = encoding.GetString(buffer, 0, Count);

            // When the decoded character count differs from Count, the text is decoded again with
            // one more byte, unless Count already reaches the end of the text. In that case the
            // result can be one byte longer than Count. checked makes a Count of int.MaxValue throw
            // OverflowException instead of wrapping.
            if (Count != str2.Length && Count < buffer.Length)
                str2 = encoding.GetString(buffer, 0, checked(Count + 1));

            return str2;
        }
        /// <summary>
        /// Returns bsh_bscode from the bsh row for Chart and Ibymd with the latest bsh_ymd not
        /// after Ymd. The same row's bsh_jinchal goes out through Jinchal. Both come back as ""
        /// when no row qualifies. Null arguments are queried as empty text.
        /// </summary>
        public static string bsCodeSeek(MySqlConnection tCon, string Chart, string Ibymd, string Ymd, [Optional, DefaultParameterValue("")] ref string Jinchal)
        {
            string bsCodeSeekRet = default;
            DataTable rs = default;
            string SQL = " SELECT bsh_bscode, bsh_jinchal FROM bsh ";
            SQL = SQL + " WHERE bsh_chart = '" + MySqlHelper.EscapeString(Chart ?? "") + "' ";
            SQL = SQL + " AND bsh_ibymd = '" + MySqlHelper.EscapeString(Ibymd ?? "") + "' ";
            // Ymd is sent as quoted text. The <= test thus needs Ymd to be in the same format as
            // the stored bsh_ymd values to select the intended rows.
            SQL = SQL + " AND bsh_ymd <= '" + MySqlHelper.EscapeString(Ymd ?? "") + "' ";
            // Sorting newest first makes row 0 the most recent entry on or before Ymd. Without
            // this order, any qualifying row could be returned.
            SQL += " ORDER BY bsh_ymd DESC ";
            rs = My_SELECT(tCon, SQL, WSREC.DBDir);
            // Jinchal is cleared too, so a value a caller passed in never survives a failed
            // lookup.
            if (rs.Rows.Count == 0)
            {
                Jinchal = "";
                bsCodeSeekRet = "";
            }
            else
            {
                // Both values are trimmed, and a NULL column becomes "" through the string
                // concatenation.
                Jinchal = Strings.Trim(rs.Rows[0]["bsh_jinchal"] + "");
                bsCodeSeekRet = Strings.Trim(rs.Rows[0]["bsh_bscode"] + "");
            }
            rs = null;
            return bsCodeSeekRet;
        }

    }
}
