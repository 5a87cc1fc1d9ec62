/*
 * Declares Windows entry points in user32 and shcore that let the process mark itself as
 * DPI-aware; callers choose which of the two to call.
 */
namespace lanviNix.APIModule
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class ModAPI
    {
        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool SetProcessDPIAware();
        /// <summary>
        /// Returns an HRESULT as an int, where zero means success, unlike the bool result of
        /// SetProcessDPIAware above.
        /// </summary>
        [DllImport("shcore.dll", EntryPoint = "SetProcessDpiAwareness", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetProcessDpiAwareness(PROCESS_DPI_AWARENESS Value);
    }
}
