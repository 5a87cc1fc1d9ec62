/*
 * Declares the user32 entry points that register and release a system-wide hotkey, plus the
 * modifier flags passed as fsModifiers. The flags can be combined with bitwise OR; for example,
 * Ctrl | Shift gives 0x0006.
 */
using System.Runtime.InteropServices;

namespace lanviNix
{
    /// <summary>WindowsAPIでホットキーを送信できる</summary>
    public class CsHotKey
    {
        /// <summary>
        /// Returns nonzero on success. The same hwnd and id pair must later be passed to
        /// UnregisterHotKey.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "RegisterHotKey")]
        public static extern int RegisterHotKey(
            System.IntPtr hwnd,  //ウィンドウのハンドル
            int id,        //ホットキーの識別番号
            int fsModifiers, //特殊キーの設定
            int vk         //仮想キーコード
            );

        [DllImport("User32.dll", EntryPoint = "UnregisterHotKey")]
        public static extern int UnregisterHotKey(
            System.IntPtr hwnd, //ウィンドウのハンドル
            int id        //ホットキーの識別番号
            );

        /// <summary>The modifiers.</summary>
        public enum Modifiers
        {
            /// <summary>The alt.</summary>
            Alt     = 0x0001,
            /// <summary>The ctrl.</summary>
            Ctrl    = 0x0002,
            /// <summary>The shift.</summary>
            Shift   = 0x0004
        }
    }
}
