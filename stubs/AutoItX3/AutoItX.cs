// Stand-in for AutoItX (AutoIt.AutoItX): Send, turned into WinForms SendKeys syntax and sent to this program's focused window.
using System;
using System.Text;
using System.Windows.Forms;

namespace AutoIt
{
    public static class AutoItX
    {
        /// <summary>mode 0: ! ^ + are Alt, Ctrl, Shift and {Name} is a key; mode 1: the text is sent as it is. Returns 1.</summary>
        public static int Send(string sendText, int mode = 0)
        {
            var keys = new StringBuilder();
            for (int i = 0; i < (sendText ?? "").Length; i++)
            {
                char c = sendText[i];
                int end = sendText.IndexOf('}', Math.Min(i + 2, sendText.Length));
                if (mode == 0 && c == '{' && end > i)
                {
                    string name = sendText.Substring(i + 1, end - i - 1);
                    keys.Append(name.Equals("SPACE", StringComparison.OrdinalIgnoreCase) ? " " : "{" + name + "}");
                    i = end;
                }
                else if (mode == 0 && c == '!') keys.Append('%');
                else if ((mode == 0 ? "%~()[]{}" : "+^%~()[]{}").IndexOf(c) >= 0) keys.Append('{').Append(c).Append('}');
                else keys.Append(c);
            }
            if (keys.Length > 0) SendKeys.Send(keys.ToString());
            return 1;
        }
    }
}
