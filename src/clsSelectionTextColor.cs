/*
 * Produces RTF in which every occurrence of one or more search terms is highlighted. The three
 * public entry points accept either existing RTF or plain text and fill in a default highlight
 * colour. They return null for empty text or a null term array, and otherwise load the content
 * into a temporary RichTextBox. ReturnRtf then selects each match in that box and applies the
 * colours and optional bold. It returns the box's RTF and disposes the box.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class clsSelectionTextColor
    {
        /// <summary>
        /// Returns null when the RTF is empty or SearchText is null. An omitted BackColor becomes
        /// Aqua.
        /// </summary>
        public static string GetRTF_FromRTF(string RTFText, string[] SearchText, System.Drawing.Color BackColor = default)
        {
            string GetRTF_FromRTF = null;
            if (Operators.CompareString(RTFText, "", false) == 0 || SearchText == null)
            {
                GetRTF_FromRTF = null;
                return GetRTF_FromRTF;
            }

            var r = new System.Windows.Forms.RichTextBox();
            r.Rtf = RTFText;
            // Carriage returns are stripped so that positions found in mainText can be used
            // directly as selection offsets in the box.
            var mainText = Strings.Replace(r.Text, "\r", "");
            if (BackColor.Equals(default(System.Drawing.Color)))
            {
                BackColor = System.Drawing.Color.Aqua;
            }

            GetRTF_FromRTF = ReturnRtf(r, mainText, SearchText, BackColor);
            return GetRTF_FromRTF;
        }

        public static string GetRTF_FromText(string mainText, string[] SearchText, System.Drawing.Color BackColor = default)
        {
            if (BackColor.Equals(default(System.Drawing.Color)))
            {
                BackColor = System.Drawing.Color.Yellow;
            }

            string GetRTF_FromText = null;
            if (Operators.CompareString(mainText, "", false) == 0 || SearchText == null)
            {
                GetRTF_FromText = null;
                return GetRTF_FromText;
            }

            var r = new System.Windows.Forms.RichTextBox();
            r.Text = mainText;
            mainText = Strings.Replace(mainText, "\r", "");
            GetRTF_FromText = ReturnRtf(r, mainText, SearchText, BackColor);
            return GetRTF_FromText;
        }

        /// <summary> 텍스트를 입력하면 색상적용된 RTB Text를 뽑아줌. </summary>
        /// <param name="mainText"> 기본 텍스 </param>
        /// <param name="SearchText"> 검색 텍스트 </param>
        /// <param name="BackColor"> 배경색 </param>
        /// <param name="ForeColor"> 글자색 </param>
        public static string GetRTF_Text(string mainText, string[] SearchText, System.Drawing.Color BackColor = default, System.Drawing.Color ForeColor = default, bool Bold = false)
        {
            // Yellow is applied only when neither colour is given. If only ForeColor is passed,
            // BackColor keeps its default value and is still assigned to each match.
            if (BackColor.Equals(default(System.Drawing.Color)) && ForeColor.Equals(default(System.Drawing.Color)))
            {
                BackColor = System.Drawing.Color.Yellow;
            }

            string GetRTF_Text = null;
            if (Operators.CompareString(mainText, "", false) == 0 || SearchText == null)
            {
                GetRTF_Text = null;
                return GetRTF_Text;
            }

            var r = new System.Windows.Forms.RichTextBox();
            r.Text = mainText;
            mainText = Strings.Replace(mainText, "\r", "");
            GetRTF_Text = ReturnRtf(r, mainText, SearchText, BackColor, ForeColor, Bold);
            return GetRTF_Text;
        }

        /// <summary> 리턴 RTF 생성 </summary>
        static private string ReturnRtf(System.Windows.Forms.RichTextBox rtxtBox, string mainText, string[] SearchText, System.Drawing.Color BackColor, System.Drawing.Color ForeColor = default, bool Bold = false)
        {
            //https://docs.microsoft.com/ko-kr/dotnet/api/system.windows.forms.richtextbox.selectionlength?view=netframework-4.8
            var loopTo = Information.UBound(SearchText);
            // UBound of an empty array is -1, so an empty term list returns the box's RTF without
            // any highlighting.
            for (int i = 0, loopTo1 = loopTo; i <= loopTo1; i++)
            {
                string sText = SearchText[i];
                int tLen = mainText.Length;
                int intPos = 0;
                int startPos = 0;
                for (intPos = 1; intPos <= tLen; intPos = startPos + 1)
                {
                    // InStr is 1-based and case-insensitive here (CompareMethod.Text). The next
                    // search starts one character after the previous match's start, so overlapping
                    // matches are all found. For "aaa" and "aa": a match at 1, then at 2, then
                    // InStr from 3 returns 0 and the loop ends.
                    startPos = Strings.InStr(intPos, mainText, sText, CompareMethod.Text);
                    if (startPos <= 0)
                    {
                        break;
                    }

                    // The 1-based InStr result becomes the box's 0-based SelectionStart.
                    rtxtBox.SelectionStart = startPos - 1;
                    rtxtBox.SelectionLength = sText.Length;

                    rtxtBox.SelectionBackColor = BackColor;
                    // When no colour is given, the original text colour is kept.
                    if (!ForeColor.Equals(default(System.Drawing.Color)))
                    {
                        rtxtBox.SelectionColor = ForeColor;
                    }
                    if (Bold)
                    {
                        // A bold copy of the box's base font is applied to the current selection.
                        using (var boldFont = new System.Drawing.Font(rtxtBox.Font, System.Drawing.FontStyle.Bold))
                        {
                            rtxtBox.SelectionFont = boldFont;
                        }
                    }
                }
            }
            // The RTF is read before the box is disposed, so the box passed in cannot be used
            // afterwards.
            string GetRtf = rtxtBox.Rtf;
            rtxtBox.Dispose();
            rtxtBox = null;
            return GetRtf;
        }
    }
}
