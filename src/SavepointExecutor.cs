/*
 * Runs caller code on an open connection inside a named SQL savepoint, rolling back to it and
 * rethrowing if that code throws. No RELEASE is issued on success, so the savepoint lasts until
 * the enclosing transaction ends.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using Dapper;

namespace lanviNix
{

    public static partial class modCommon
    {

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCTURE
        {
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// The string is marshalled as a pointer to a null-terminated ANSI string.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string IpData;
        }
    }

}
namespace lanviNix
{
    public class SavepointExecutor
    {
        private readonly string _savepointName;

        public SavepointExecutor()
        {
            // Each instance gets its own GUID name, and the backtick quoting below lets its
            // hyphens stand in an identifier.
            _savepointName = Guid.NewGuid().ToString();
        }

        public T Execute<T>(IDbConnection con, Func<T> func)
        {
            try
            {
                con.Execute(string.Format("SAVEPOINT `{0}`", _savepointName));
                return func();
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so the caller sees the original exception.
                try { con.Execute(string.Format("ROLLBACK TO `{0}`", _savepointName)); } catch { }
                throw;
            }
        }

        public void Execute(IDbConnection con, Action callback)
        {
            try
            {
                con.Execute(string.Format("SAVEPOINT `{0}`", _savepointName));
                callback();
            }
            catch (Exception ex)
            {
                try { con.Execute(string.Format("ROLLBACK TO `{0}`", _savepointName)); } catch { }
                throw;
            }
        }
    }
}
