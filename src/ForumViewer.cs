/*
 * Opens an external image viewer on the selected patient's chart by running its launch script with
 * login and patient arguments. Credentials come from Id and Pwd, which prefer per-user settings
 * text and fall back to the shared base configuration. The script location is probed on disk
 * before each launch, and failures are reported through message boxes rather than thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace lanviNix
{
    public class ForumViewer
    {
        /// <summary>
        /// Forum Viewer ID
        /// </summary>
        static string Id
        {
            get
            {
                // A blank or whitespace-only user setting counts as unset, so the configured
                // default is used; Pwd follows the same rule.
                if (string.IsNullOrWhiteSpace(SettingsText.ForumId))
                {
                    return modCommon.BaseListR.검안실.forumViewer.id;
                }
                return SettingsText.ForumId;
            }
        }

        /// <summary>
        /// Forum Viewer Password
        /// </summary>
        static string Pwd
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SettingsText.ForumPwd))
                {
                    return modCommon.BaseListR.검안실.forumViewer.pwd;
                }
                return SettingsText.ForumPwd;
            }
        }

        /// <summary>
        ///  Forum Viewer 차트연동
        /// </summary>
        /// <param name="chart">차트번호</param>
        /// <remarks>
        ///  <para>Forum Viewer : CZM Corporation 영상관리/검사결과 전송 시스템</para>
        /// </remarks>
        public static void ChartShow(string chart)
        {
            if (string.IsNullOrEmpty(chart))
            {
                modCommon.Msg("환자를 먼저 선택하세요.!!", MessageBoxButtons.OK, 1, "");
                return;
            }
            try
            {
                var launchPath = GetForumFilePath();
                if (string.IsNullOrEmpty(launchPath))
                {
                    modCommon.Msg("ForumViewer 설치를 확인하세요.!!", MessageBoxButtons.OK, 1, "");
                    return;
                }

                var id = Id;
                var pwd = Pwd;

                // Val turns the chart into a number, so leading zeros are dropped and "00123" is
                // passed as 123.
                var args = $"-username \"{id}\" -password \"{pwd}\" -patientId \"{Microsoft.VisualBasic.Conversion.Val(chart)}\"";

                Process.Start(launchPath, args);
            }
            catch (Exception ex)
            {
                // Any exception while launching is shown as a message rather than propagated.
                modCommon.Msg(ex.Message, MessageBoxButtons.OK, 1, "");
            }
        }

        /// <summary>
        /// launchFORUM.cmd 경로찾기(Program Files 또는 Program Files(x86):일반설치, C드라이브:프라이빗설치)
        /// </summary>
        /// <returns></returns>
        private static string GetForumFilePath()
        {
            var str = "CZM\\FORUM VIEWER\\api\\launchFORUM.cmd";
            var x86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

            var dirInfo = new DirectoryInfo(x86);
            // The 64-bit Program Files folder is built from the drive root of the x86 folder and
            // is checked first; a null result means neither folder holds the script.
            var pf = Path.Combine(dirInfo.Root.FullName, "Program Files");

            string[] paths = { pf, x86 };
            foreach (var path in paths)
            {
                var filePath = Path.Combine(path, str);

                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }
            return null;
        }
    }
}
