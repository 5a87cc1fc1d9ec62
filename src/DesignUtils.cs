/*
 * Reports design time when the current process name, uppercased, equals "DEVENV".
 */
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class DesignUtils
    {
        public static bool IsDesignTime
        {
            get => Operators.CompareString(Process.GetCurrentProcess().ProcessName.ToUpper(), "DEVENV", false) == 0;
        }
    }
}
