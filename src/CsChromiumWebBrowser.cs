/*
 * Makes sure the CefSharp runtime files sit next to the executable, and saves browser downloads
 * into a single folder. FileDownload checks for ten required files and, if any is absent,
 * downloads an archive, unpacks it into the startup folder and deletes it. DownLoadHandler is the
 * CefSharp download hook: it keeps only the bare file name that the browser suggests and resolves
 * it inside the configured folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CefSharp;

namespace lanviNix
{
    public class CsChromiumWebBrowser
    {
        public class DownLoadHandler : IDownloadHandler
        {
            /// <summary>
            /// Holds the folder given to the constructor, which may be null or empty.
            /// </summary>
            private string _downloadPath;

            private string DownloadFolder
            {
                // This is read on every access. A null or empty folder falls back to the
                // executable's directory.
                get => !string.IsNullOrEmpty(_downloadPath) ? _downloadPath : Application.StartupPath;
                set => _downloadPath = value;
            }

            public DownLoadHandler(string downloadFolder)
            {
                DownloadFolder = downloadFolder;
            }

            public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem,
                IBeforeDownloadCallback callback)
            {
                // If the callback is already disposed, nothing is done. Otherwise the using block
                // disposes it on every path, and an early return leaves Continue uncalled, so this
                // handler does not start the download.
                if (!callback.IsDisposed)
                {
                    using (callback)
                    {
                        // GetFileName drops any directory part and a null suggestion becomes
                        // empty. For example, "..\\report.pdf" becomes "report.pdf".
                        string fileName = Path.GetFileName(downloadItem.SuggestedFileName ?? string.Empty);
                        if (string.IsNullOrEmpty(fileName)) return;

                        string baseFolder = Path.GetFullPath(DownloadFolder);
                        string targetPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
                        // Trimming and then appending one separator gives "C:\dl\" for both
                        // "C:\dl" and "C:\dl\". A path such as "C:\dl2\x" therefore fails the
                        // prefix test.
                        string basePrefix = baseFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                                            + Path.DirectorySeparatorChar;
                        if (!targetPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase)) return;

                        // The second argument asks CefSharp to show the save dialog, starting at
                        // targetPath.
                        callback.Continue(targetPath, true);
                    }
                }
            }

            public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem,
                IDownloadItemCallback callback)
            {
            }
        }

        public static void FileDownload() // 크로미움있는지 확인 후 없을 경우 파일 서버에서 다운로드 받는 함수
        {
            // Returns false at the first missing file, and returns true only when all ten files
            // exist in the startup folder.
            Func<bool> fileCheck = () =>
            {
                string[] checkFile =
                {
                    "CefSharp.BrowserSubprocess.Core.dll",
                    "CefSharp.BrowserSubprocess.exe",
                    "CefSharp.Core.Runtime.dll",
                    "chrome_elf.dll",
                    "icudtl.dat",
                    "libcef.dll",
                    "libEGL.dll",
                    "libGLESv2.dll",
                    "resources.pak",
                    "v8_context_snapshot.bin"
                };

                foreach (var file in checkFile)
                {
                    if (File.Exists(Path.Combine(Application.StartupPath, file))) continue;
                    return false;
                }

                return true;
            };

            if (!fileCheck())
            {
                string fileName = @"cefSharp.zip";

                string url =
                    Path.Combine(
                        @"http://www.files.example/EMR/InstallProgram",
                        fileName);

                // The archive is stored in modCommon.InstallDirectory, not in the startup folder.
                string installPath = Path.Combine(modCommon.InstallDirectory, fileName);

                // Extraction happens only when HttpDownload reports success.
                if (modCommon.HttpDownload(url, installPath))
                {
                    CsZip.ExtractToDirectory(installPath, Application.StartupPath);
                }

                // The delete is attempted even after a failed download, and any exception it
                // throws is discarded.
                try
                {
                    File.Delete(installPath);
                }
                catch (Exception e)
                {
                    // ignored
                }
            }
        }
    }
}
