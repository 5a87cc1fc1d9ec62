/*
 * ErrorOfMySetting recognizes a configuration-file load failure by its HResult and exact exception
 * type. It deletes the named settings file and starts a fresh copy of the executable with the same
 * arguments. A true result means the file was deleted and a restart was attempted.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace lanviNix
{
    public class CsException
    {
        public CsException()
        {
        }

        public static bool ErrorOfMySetting(Exception ex)
        {
            bool rtnVal = false;
            // 설정파일 오류로 네트워크 경로에 저장된 설정파일 삭제시
            // 프로그램이 중단되지 않고 재실행 되도록 처리
            if (ex.HResult == -2146232062
               && ex.GetType() == typeof(ConfigurationErrorsException))
            {
                // The cast assumes the inner exception is itself a ConfigurationErrorsException
                // carrying the file name.
                ConfigurationErrorsException inEx = (ConfigurationErrorsException)(ex.InnerException);

                if (!string.IsNullOrWhiteSpace(inEx.Filename))
                {
                    // The delete sits outside the try, so a failure here reaches the caller
                    // instead of being swallowed.
                    System.IO.File.Delete(inEx.Filename);
                    try
                    {
                        string[] args = Environment.GetCommandLineArgs();
                        // The executable path in element 0 is dropped and the rest are joined with
                        // single spaces, so "app.exe", "/a", "/b" becomes "/a /b".
                        args = args.ToList().GetRange(1, args.Count() - 1).ToArray();
                        Process.Start(string.Format("{0}/{1}", Application.StartupPath, AppDomain.CurrentDomain.FriendlyName), string.Join(" ", args));
                    }
                    catch (Exception exe)
                    {
                        // A failed restart is swallowed, and the method still returns true.
                        ProjectData.SetProjectError(exe);
                        ProjectData.ClearProjectError();
                    }

                    rtnVal = true;
                }
            }

            return rtnVal;
        }
    }
}
