/*
 * Shared module state and helpers for the application: Win32 and IME entry points, window-message
 * and socket-port constants, process-wide globals, and transaction wrappers. The Transaction
 * overloads either run the supplied callback directly or, when run is true, pass the connection
 * and callback to one shared SavepointHelper. The other partial parts of modCommon share these
 * static fields, such as the socket clients, the MySQL connection and the lock object. The
 * slow-query service is built lazily, on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ConvenientLib;
using ConvenientLib.MessageSocket;
using cspModels;
using cspRefInterface.Interfaces;
using cspRefInterface;
using cspVarSetup;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace lanviNix
{
    public static partial class modCommon
    {
        public static clsVarSetup.BaseListRecord BaseListR;
        private static bool _applicationExited = false;
        private static SocketClient _callManagerSocketClient;
        private static SocketClient _MediHomeSocketClient;
        #region WinApi 선언 
        /// <summary>
        /// Native declarations marked SetLastError = true let callers read the Win32 error through
        /// Marshal.GetLastWin32Error right after a failed call.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern int SetParent(int child, int parent);
        [DllImport("user32", SetLastError = true)]
        public static extern int SendMessage(IntPtr hWnd, int uMsg, IntPtr WParam, IntPtr LParam);
        [DllImport("user32", EntryPoint = "SendMessageA", SetLastError = true)]
        public static extern int SendMessageStr(IntPtr hWnd, IntPtr wMsg, IntPtr wParam, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lParam);
        [DllImport("user32", SetLastError = true)]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);
        [DllImport("iphlpapi.dll", SetLastError = true)]
        public static extern int SendARP(uint DestIP, uint SrcIP, byte[] pMacAddr, ref int PhyAddrLen);
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);
        [DllImport("user32", SetLastError = true)]
        public static extern int GetInputState();
        /// <summary>
        /// Reads one INI value into the StringBuilder, whose capacity should be at least nSize. The
        /// VBByRefStr marshalling passes the strings by reference as ANSI buffers.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static private extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpDefault, StringBuilder lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpFileName);
        [DllImport("kernel32.dll", SetLastError = true)]
        static private extern int WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpFileName);
        [DllImport("imm32.dll", SetLastError = true)]
        static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("imm32.dll", SetLastError = true)]
        static extern bool ImmSetConversionStatus(IntPtr hIME, int dw1, int dw2);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern int SetProcessWorkingSetSize(int hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpClassName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpWindowName);


        const int EM_FMTLINES = 0xc8;  //200   접두사 EM 은 Edit 문서 메시지를 의미
        const int EM_GETLINE = 0xc4;   // 196
        const int EM_LINEINDEX = 0xbb;  //187
        const int EM_LINELENGTH = 0xc1;  // 193
        const int EM_GETLINECOUNT = 0xba; // 186

        /// <summary>
        /// The call manager port is a compile-time constant. MEDIHOME_SOCKET_PORT below is a plain
        /// static field, so it can be assigned at runtime and holds 0 until then.
        /// </summary>
        public const int CALLMANAGER_SOCKET_PORT = 40281;
        public static int MEDIHOME_SOCKET_PORT;
        public const int WM_COPYDATA = 0x4A;
        public const int WM_SETTEXT = 0x000C;
        #region 전역 변수 선언 
        public static clsVarSetup.SuRec WSREC;
        public static clsVarSetup.KwaSuRec[] WKSREC;
        public static string USERNAME;
        public static string COMIP;
        //컴퓨터IP
        public static string COMNAME = "";
        //컴퓨터명
        public static string ProgName;
        //프로그램 명
        public static clsVarSetup.EMRCertRecord certR;
        public static string BasePath;
        /// <summary>
        /// Captured once, during static initialization of modCommon, from the executable's startup
        /// folder.
        /// </summary>
        public static string APPPATH = Application.StartupPath;
        public static string wXmlStr = "";
        public static string kXmlStr = "";
        /// <summary>
        /// Read from settings only once, at type initialization, so later changes to the ENC_PWD
        /// setting are not reflected here.
        /// </summary>
        public static string EnKey = My.MySettings.Default.ENC_PWD;
        public static string LogoutTimerMessage;
        public static List<string> LogoutTimerMessageList = new List<string>();
        #endregion

        #endregion

        public const string ftpInstallPath = "http://www.install-server.example/EMR/InstallProgram";

        /// <summary>
        /// Created without a connection string, so it must be configured before it is opened.
        /// </summary>
        public static MySqlConnection myCon = new MySqlConnection();
        const int IME_CMODE_NATIVE = 0x0001;
        /// <summary>
        /// Has the same value, 1, as IME_CMODE_NATIVE, so either constant selects native (Hangul)
        /// input in ImmSetConversionStatus; 0 selects alphanumeric.
        /// </summary>
        const int IME_CMODE_HANGLE = 0x0001;
        const int IME_CMODE_ALPHANUMERIC = 0x0000;
        const int IME_SMODE_NONE = 0x0000;
        private static CirculaProgress.FrmCirculaProgress FrmBar;

        /// <summary>
        /// A single instance serves every Transaction call made with run set to true.
        /// </summary>
        private static SavepointHelper _savePointHelper = new SavepointHelper();

        /// <summary>
        /// Passes run = false, so func executes directly with no transaction, and con is not used.
        /// </summary>
        public static T Transaction<T>(IDbConnection con, Func<T> func)
        {
            return Transaction(con, func, false);
        }

        /// <summary>
        /// Only when run is true is the call wrapped by the savepoint helper. Otherwise func() runs
        /// as is, con is ignored, and any exception it throws propagates unchanged.
        /// </summary>
        public static T Transaction<T>(IDbConnection con, Func<T> func, bool run)
        {
            T result;

            if (run)
            {
                result = _savePointHelper.ExecuteWithTransaction(con, func);
            }
            else
            {
                result = func();
            }

            return result;
        }

        public static void Transaction(IDbConnection con, Action callback)
        {
            Transaction(con, callback, false);
        }

        /// <summary>
        /// Same branching as the generic overload, but for callbacks that return nothing.
        /// </summary>
        public static void Transaction(IDbConnection con, Action callback, bool run)
        {
            if (run)
            {
                _savePointHelper.ExecuteWithTransaction(con, callback);
                // Returning here keeps the callback from running a second time outside the
                // transaction.
                return;
            }

            callback();
        }

        #region LazyHelper
        /// <summary>
        /// Lazy defers the DllRef lookup and the cast to ISlowQueryService until Value is first
        /// read. By default it runs the factory once even under concurrent access. A failed cast
        /// throws InvalidCastException on that first access.
        /// </summary>
        private static Lazy<ISlowQueryService> _slowQuerySerivceLazy = new Lazy<ISlowQueryService>(
            () => (ISlowQueryService)DllRef("cspLogs.dll", "SlowQueryService")
        );
        #endregion

        private static System.Object connLock = new System.Object();
        private static string PrinterName = "";

    }
}
