/*
 * Static text helpers for a WinForms UI: picking a field from a delimited string, wrapping text to
 * a pixel width, hyphenating phone numbers, building and trimming RTF, and rewriting clipboard
 * RTF. The methods are independent, except that GetCellPhoneArray formats through
 * GetCellPhoneFormatString and then splits on the hyphens.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace lanviNix
{
    /// <summary>クラス Cs文字列</summary>
    public class CsString
    {
        /// <summary>Gets the string split index.</summary>
        public static string GetStringSplitIndex(string value, int index, string separator = "|")
        {
            // For example, ("a|b|c", 1) returns "b". An index at or beyond the field count returns
            // null instead of throwing.
            string[] values = Strings.Split(value, separator);
            if (values.Length <= index)
                return null;

            return values[index];
        }


        /// <summary>
        /// 幅に合わせて文字列配列を分割する
        /// </summary>
        /// <param name="text">分割対象の文字列</param>
        /// <param name="font">分割する際の基準となるフォント</param>
        /// <param name="width">分割する際の基準となる幅</param>
        public static List<string> SplitWidth(string text, Font font, int width)
        {
            List<string> lines = new List<string>();

            StringBuilder buf = new StringBuilder();
            // Drops carriage returns so that CRLF and LF input split into the same lines.
            string[] textAry = Strings.Split(text?.Replace("\r", ""), "\n");
            for (var a = 0; a <= textAry.Count() - 1; a++)
            {
                text = textAry[a];

                //改行を含む場合は、注意する
                if (string.IsNullOrEmpty(text))
                {
                    // Keeps empty source lines as empty entries, so blank lines survive the wrap.
                    lines.Add(text);
                }
                else
                {
                    buf.Clear();
                    for (var b = 0; b <= text.Length - 1; b++)
                    {
                        buf.Append(text[b]);
                        // Measures each growing prefix again with TextRenderer, the measurement
                        // WinForms controls use when drawing text.
                        Size size = TextRenderer.MeasureText(buf.ToString(), font);
                        // When adding a character pushes the width over the limit, everything
                        // before it becomes a line and that character starts the next one. Because
                        // of the length check, a single character wider than width still forms a
                        // line of its own.
                        if (size.Width > width && buf.Length > 1)
                        {
                            lines.Add(buf.ToString(0, buf.Length - 1));
                            buf.Clear();
                            buf.Append(text[b]);
                        }
                    }
                    // Flushes the last partial line of this source line.
                    if (buf.ToString().Length > 0)
                    {
                        lines.Add(buf.ToString());
                    }
                }
            }


            return lines;
        }


        /// <summary>
        /// 沿った電話番号フォーマットを変換
        /// </summary>
        /// <param name="tel">対称電話番号</param>
        /// <returns>System.String.</returns>
        public static string GetHyphenatedPhoneNumber(string tel)
        {
            string result;
            if (!Versioned.IsNumeric(tel))
            {
                result = tel;
            }
            else
            {
                // Numbers starting with 02 use a two-digit area code. 021234567 (9 digits) gives
                // 02-123-4567 and 0212345678 (10 digits) gives 02-1234-5678. Any other length is
                // returned unchanged.
                if (Operators.CompareString(Strings.Left(tel, 2), "02", false) == 0)
                {
                    int length = tel.Length;
                    switch (length)
                    {
                        case 9:
                            {
                                result = string.Format("{0}-{1}-{2}", Strings.Left(tel, 2), Strings.Mid(tel, 3, 3), Strings.Mid(tel, 6));
                                return result;
                            }
                        case 10:
                            {
                                result = string.Format("{0}-{1}-{2}", Strings.Left(tel, 2), Strings.Mid(tel, 3, 4), Strings.Mid(tel, 7));
                                return result;
                            }
                        default:
                            {
                                return tel;
                            }
                    }
                }
                // Handles all other numeric input. 12345678 gives 1234-5678, 0311234567 gives
                // 031-123-4567, and 01012345678 gives 010-1234-5678. Other lengths are returned
                // unchanged.
                switch (tel.Length)
                {
                    case 8:
                        {
                            result = string.Format("{0}-{1}", Strings.Left(tel, 4), Strings.Mid(tel, 5));
                            break;
                        }
                    case 10:
                        {
                            result = string.Format("{0}-{1}-{2}", Strings.Left(tel, 3), Strings.Mid(tel, 4, 3), Strings.Mid(tel, 7));
                            break;
                        }
                    case 11:
                        {
                            result = string.Format("{0}-{1}-{2}", Strings.Left(tel, 3), Strings.Mid(tel, 4, 4), Strings.Mid(tel, 8));
                            break;
                        }
                    default:
                        {
                            result = tel;
                            break;
                        }
                }
            }
            return result;
        }

        /// <summary>
        /// 文字列をrtf形式に変換する.
        /// </summary>
        /// <param name="text">変換対象のテキスト</param>
        /// <returns>System.String.</returns>
        public static string GetRtf(string text)
        {
            // A temporary RichTextBox produces the RTF markup for the plain text and is disposed
            // straight after.
            var rtf = new RichTextBox() { Text = text };
            var rtfText = rtf.Rtf;
            rtf.Dispose();
            return rtfText;
        }

        /// <summary>
        /// RTFに含まれている最後の改行文字(\par+cr+lf)を削除する.
        /// </summary>
        /// <param name="rtf">改行削除対象(RTF形式)</param>
        /// <returns>System.String.</returns>
        public static string GetRTF_RemoveLastVbCrLf(string rtf)
        {
            string tmpChar = "\\par" + Environment.NewLine;
            // InStrRev returns the 1-based position of the last \par followed by a newline, or 0
            // when there is none. On 0 the input is returned unchanged.
            int cnt = Strings.InStrRev(rtf, tmpChar);
            if (cnt == 0) return rtf;
            string left = Strings.Left(rtf, cnt - 1);
            // The tail starts at that last occurrence, so only that one break is removed and the
            // text after it is kept.
            string right = Strings.Mid(rtf, cnt)?.Replace(tmpChar, "");
            return left + right;
        }

        /// <summary>
        /// RTFに含まれている最後の改行文字(\par +\cf17{cr+lf})を削除する.
        /// </summary>
        /// <param name="rtf">改行削除対象(RTF形式)</param>
        /// <returns>System.String.</returns>
        public static string GetRTFwithColor_RemoveLastVbCrLf(string rtf)
        {
            // Works the same way as GetRTF_RemoveLastVbCrLf, but removes the last \par followed by
            // a space.
            string tmpChar = @"\par ";
            int cnt = Strings.InStrRev(rtf, tmpChar);
            if (cnt == 0) return rtf;
            string left = Strings.Left(rtf, cnt - 1);
            string right = Strings.Mid(rtf, cnt)?.Replace(tmpChar, "");
            return left + right;
        }

        /// <summary>
        /// 携帯電話番号から携帯番号形式('-'付き)に変換する
        /// </summary>
        /// <param name="number">変換対象の携帯電話番号</param>
        /// <returns>変換された携帯電話番号(10桁もしくは11桁以外の場合は変換しない)</returns>
        public static string GetCellPhoneFormatString(string number)
        {
            string result;
            string tempNum = modCommon.GetOnlyNumber(number);
            int numLength = tempNum.Length;
            if (numLength == 10 || numLength == 11)
            {
                // \d{3,4} is greedy and backtracks. So 11 digits split 3-4-4 (01012345678 gives
                // 010-1234-5678) and 10 digits split 3-3-4 (0101234567 gives 010-123-4567).
                result = System.Text.RegularExpressions.Regex.Replace(tempNum, @"(\d{3})(\d{3,4})(\d{4})", "$1-$2-$3");
            }
            else
            {
                // Other lengths return the original argument, not the digits-only form.
                result = number;
            }
            return result;
        }

        /// <summary>
        /// 携帯番号形式('-'付き)に変換された文字列を配列(- を除いた値)に変換し返却する
        /// </summary>
        /// <param name="number">変換対象の携帯電話番号</param>
        /// <returns>変換された携帯電話番号配列(変換出来ない場合は元データが一つ格納されている要素数１の配列返却される)</returns>
        public static string[] GetCellPhoneArray(string number)
        {
            string tempNum = GetCellPhoneFormatString(number);
            // For example, this returns ["010", "1234", "5678"]. An unformatted input comes back
            // as one element, unless it already contained hyphens.
            return tempNum?.Split(new char[] { '-' });
        }

        /// <summary>コピー出来なくなるバグを解消する</summary>
        public static void BugFixRtfCopyError()
        {
            try
            {
                // Reads the clipboard RTF and writes the same text straight back. Any clipboard
                // exception is swallowed, so callers are never interrupted.
                string rtfText = Clipboard.GetText(TextDataFormat.Rtf);
                if (!string.IsNullOrWhiteSpace(rtfText)) { Clipboard.SetText(rtfText, TextDataFormat.Rtf); }
            }
            catch (Exception)
            {
            }
        }
    }
}
