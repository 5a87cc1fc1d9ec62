/*
 * Builds a text-only label in memory and sends it to a TSC label printer through the native
 * tsclib.dll. A caller supplies the printer name and label size, may change the default font, and
 * queues texts with AddText; each entry captures the font settings current at that moment. Print
 * opens the port, sends the page setup, clears the buffer, draws each queued text as a Windows
 * font, prints, closes the port and empties the queue, but only when opening succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;

namespace lanviNix
{
    /// <summary>
    /// TSC 프린터 라벨 출력 클래스
    /// </summary>
    public class TscPrint : IDisposable
    {
        #region [DLL Import]

        /// <summary>
        /// Each string parameter is marshalled as VBByRefStr, passed by reference so the native
        /// side may write back into it; this is why Print passes local copies rather than the
        /// fields. Print treats an openport result of 0 as failure.
        /// </summary>
        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int openport(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string PrinterName);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void closeport();

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void sendcommand(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string command);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void setup(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string LabelWidth,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string LabelHeight,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Speed,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Density,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Sensor,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Vertical,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Offset);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void downloadpcx(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Filename,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string ImageName);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void barcode(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string X,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Y,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string CodeType,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Height,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Readable,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Rotation,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Narrow,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Wide,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Code);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void printerfont(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string X,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Y,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string FontName,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Rotation,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Xmul,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Ymul,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string Content);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void clearbuffer();

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void printlabel(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string NumberOfSet,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string NumberOfCopy);

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void formfeed();

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void nobackfeed();

        [DllImport("tsclib.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void windowsfont(
            int X, int Y, int FontHeight, int Rotation,
            int fontstyle, int fontunderline,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string FaceName,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref string TextContent);

        #endregion

        /// <summary>
        /// One queued text with its position and the font settings copied in at AddText time, so
        /// later changes to the defaults do not alter it.
        /// </summary>
        private struct PrintInfo
        {
            public string Text;
            public int X;
            public int Y;
            public string FontFamily;
            public int FontHeight;
            public int Rotation;
            public int FontStyle;
            public int FontUnderLine;
        }

        /// <summary>
        /// Queued texts, drawn in insertion order by Print and emptied after a successful print.
        /// </summary>
        private List<PrintInfo> _pInfos;
        private readonly string _printerName;
        private readonly Size _labelSize;
        /// <summary>
        /// Speed, density, sensor, vertical and offset go to setup as strings; like rotation,
        /// underline and copy count, nothing in the class changes them after the constructor sets
        /// them.
        /// </summary>
        private int _speed;
        private int _density;
        private int _sensor;
        private int _vertical;
        private int _offset;
        private string _fontFamily;
        private int _fontHeight;
        private int _rotation;
        private int _fontStyle;
        private int _fontUnderLine;
        private int _copyNumber;

        /// <summary>
        /// Maps only exact combinations: Italic to 1, Bold to 2, Italic|Bold to 3 and anything else
        /// to 0, so Bold|Underline gives 0 rather than 2, and underline never reaches the printer
        /// through this path.
        /// </summary>
        private int ConvertFontStyleToBixFontStyleInt(FontStyle fontStyle)
        {
            FontStyle fontStyle2 = fontStyle;
            if (fontStyle2 == FontStyle.Italic)
            {
                return 1;
            }
            if (fontStyle2 == FontStyle.Bold)
            {
                return 2;
            }
            if (fontStyle2 == (FontStyle.Italic | FontStyle.Bold))
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Starts with a copy count of 1, font height 23, style 0 and no rotation or underline; the
        /// printer name and label size cannot change afterwards.
        /// </summary>
        public TscPrint(string printerName, Size labelSize)
        {
            _pInfos = new List<PrintInfo>();
            _speed = 3;
            _density = 13;
            _sensor = 0;
            _vertical = 3;
            _offset = -2;
            _fontFamily = "돋움";
            _fontHeight = 23;
            _rotation = 0;
            _fontStyle = 0;
            _fontUnderLine = 0;
            _copyNumber = 1;
            _printerName = printerName;
            _labelSize = labelSize;
        }

        /// <summary>
        /// The default setters affect only texts added later, since AddText copies the values into
        /// each entry.
        /// </summary>
        public void SetDefaultFontFamily(string fontFamily)
        {
            _fontFamily = fontFamily;
        }

        public void SetDefaultFontHeight(int fontHeight)
        {
            _fontHeight = fontHeight;
        }

        public void SetDefaultFontStyle(FontStyle fontStyle)
        {
            _fontStyle = ConvertFontStyleToBixFontStyleInt(fontStyle);
        }

        /// <summary>
        /// With the defaults, AddText(10, 20, "A") queues X 10, Y 20, height 23, style 0, rotation
        /// 0, underline 0 and the current default family.
        /// </summary>
        public void AddText(int x, int y, string text)
        {
            AddText(x, y, text, _fontHeight, _fontStyle);
        }

        public void AddText(int x, int y, string text, int fontHeight)
        {
            AddText(x, y, text, fontHeight, _fontStyle);
        }

        public void AddText(int x, int y, string text, int fontHeight, FontStyle fontStyle)
        {
            int fontStyle2 = ConvertFontStyleToBixFontStyleInt(fontStyle);
            AddText(x, y, text, fontHeight, fontStyle2);
        }

        /// <summary>
        /// All the overloads end here; the font family always comes from the current default, even
        /// when height and style are given.
        /// </summary>
        public void AddText(int x, int y, string text, int fontHeight, int fontStyle)
        {
            _pInfos.Add(new PrintInfo
            {
                Text = text,
                X = x,
                Y = y,
                FontFamily = _fontFamily,
                FontHeight = fontHeight,
                FontStyle = fontStyle,
                FontUnderLine = _fontUnderLine,
                Rotation = _rotation
            });
        }

        public bool Print()
        {
            bool result;
            // A null or blank name returns false before any native call: ?. yields null, VB
            // comparison treats null as equal to "", and "  " trims to "".
            if (Operators.CompareString(_printerName?.Trim(), "", false) == 0)
            {
                result = false;
            }
            else
            {
                string text = _printerName;
                // On failure the queue is left untouched, so a later Print call tries the same
                // texts again.
                if (openport(ref text) == 0)
                {
                    result = false;
                }
                else
                {
                    text = Conversions.ToString(_labelSize.Width);
                    string text2 = Conversions.ToString(_labelSize.Height);
                    string text3 = Conversions.ToString(_speed);
                    string text4 = Conversions.ToString(_density);
                    string text5 = Conversions.ToString(_sensor);
                    string text6 = Conversions.ToString(_vertical);
                    string text7 = Conversions.ToString(_offset);
                    setup(ref text, ref text2, ref text3, ref text4, ref text5, ref text6, ref text7);
                    // Clears the printer buffer before drawing, after setup has sent the page
                    // settings.
                    clearbuffer();
                    foreach (PrintInfo item in _pInfos)
                    {
                        // The foreach variable is read-only and cannot be passed by ref, so each
                        // entry is first copied into a local.
                        PrintInfo info = item;
                        windowsfont(info.X, info.Y, info.FontHeight, info.Rotation, info.FontStyle, info.FontUnderLine, ref info.FontFamily, ref info.Text);
                    }
                    // text7 and text6 are reused here as the set count, fixed at 1, and the copy
                    // count taken from _copyNumber.
                    text7 = "1";
                    text6 = Conversions.ToString(_copyNumber);
                    printlabel(ref text7, ref text6);
                    closeport();
                    // Emptying the queue after the port closes lets the same object print its next
                    // label from scratch.
                    _pInfos.Clear();
                    result = true;
                }
            }
            return result;
        }

        public void Dispose()
        {
            // Calls closeport whether or not a port is open; Print already closes the port after
            // each successful job.
            closeport();
        }
    }
}
