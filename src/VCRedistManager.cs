/*
 * Checks the registry for the Visual C++ 2013 and 2015–2022 runtimes, x86 and x64, and runs
 * bundled installers for any that are missing. Each entry in the shared target list is passed to
 * IsInstalled. Only when that returns false is an installer needed: FileDownload or
 * FileDownloadAsync first makes sure all four installer files exist under BasePath, fetching and
 * extracting one zip if any is absent, and then RunInstaller starts the installer elevated. The
 * async variants also keep a per-machine "cef설치유무" record through clsBaseList. When isRun is true
 * and that record exists, the whole check is skipped on later runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// The target list and registry paths are static, so every instance reads the same data.
    /// </summary>
    public class VCRedistManager
    {
        /// <summary>
        /// Static and filled by the constructor, so creating a new instance replaces the list seen
        /// by all existing instances.
        /// </summary>
        private static List<VCInstallInfo> _targets = null;
        /// <summary>
        /// These are the native and WOW6432Node uninstall roots under HKLM, so both 64-bit and
        /// 32-bit registrations are searched.
        /// </summary>
        private static string[] _regPaths = new string[]
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };
        /// <summary>
        /// Read only through BasePath; while it is blank or whitespace, the
        /// StartupPath\InstallProgram folder is used instead.
        /// </summary>
        private static string _basePath = "";

        /// <summary>
        /// Installer paths are fixed here by reading BasePath once, so they keep whatever folder it
        /// resolved to at construction time.
        /// </summary>
        public VCRedistManager()
        {
            // === 아래를 원하는 VC++ 재배포 패키지 전부 추가 해둠 ===
            _targets = new List<VCInstallInfo>();

            // 2013 (12.0.0) 
            _targets.Add(new VCInstallInfo
            {
                Name = "VC++ 2013 x86",
                ProductCodes = new string[]
                {
                    "{6031457b-1e35-46a2-9ae4-516ac306286b}" // x86
                },
                // DisplayName 토큰
                DisplayNameTokens = new[] { "Visual C++ 2013 Redistributable (x86)" },
                InstallerPath = string.Format(@"{0}\vcredist_x86.exe", BasePath) // 리소스 혹은 경로
            });

            // The 2013 packages each have one product code and one DisplayName token. The
            // 2015–2022 entries list several tokens because those runtimes appear under different
            // yearly display names.
            _targets.Add(new VCInstallInfo
            {
                Name = "VC++ 2013 x64",
                ProductCodes = new string[]
                {
                    "{ea14036a-96ff-4c95-a988-78d36f0ccffa}" // x64
                },
                DisplayNameTokens = new[] { "Visual C++ 2013 Redistributable (x64)" },
                InstallerPath = string.Format(@"{0}\vcredist_x64.exe", BasePath)
            });

            // 2015~2022 (14.x) 
            _targets.Add(new VCInstallInfo
            {
                Name = "VC++ 2015~2022 x86",
                ProductCodes = new string[]
                {
                    "{0C3457A0-3DCE-4A33-BEF0-9B528C557771}", // 일부 패치된 버전
                    "{5EA6C998-D5AC-4ED9-89C3-9F25B17CCD3D}",
                },
                // 정확히 DisplayName이 "Visual C++ 2015-2022 Redistributable (x86) - 14.xx.xxxx" 이런 식
                // 토큰 검색으로 "Visual C++ 2015" or "Visual C++ 2017" or "Visual C++ 2019" or "Visual C++ 2022" 를 찾음
                DisplayNameTokens = new[] { "Visual C++ 2015-2022 Redistributable (x86)", "Visual C++ 2015 Redistributable (x86)", "Visual C++ 2017 Redistributable (x86)", "Visual C++ 2019 Redistributable (x86)", "Visual C++ 2022 Redistributable (x86)" },
                InstallerPath = string.Format(@"{0}\vc_redist.x86.exe", BasePath) // 실제 파일명
            });

            _targets.Add(new VCInstallInfo
            {
                Name = "VC++ 2015~2022 x64",
                ProductCodes = new string[]
                {
                    "{B8B3BB4A-A10D-4F51-91B7-A64FFAC31EA7}",
                    "{59CED48F-EBFE-480C-8A38-FC079C2BEC0F}",
                },
                DisplayNameTokens = new[] { "Visual C++ 2015-2022 Redistributable (x64)", "Visual C++ 2015 Redistributable (x64)", "Visual C++ 2017 Redistributable (x64)", "Visual C++ 2019 Redistributable (x64)", "Visual C++ 2022 Redistributable (x64)" },
                InstallerPath = string.Format(@"{0}\vc_redist.x64.exe", BasePath)
            });
        }

        /// <summary>
        /// 체크 대상 목록
        /// </summary>
        public List<VCInstallInfo> Targets
        {
            // Returns the live shared list rather than a copy, so changes made by a caller affect
            // later checks.
            get { return _targets; }
        }

        /// <summary>
        /// 설치 실행파일 디렉터리
        /// stub에 세팅해서 배포하먼
        /// </summary>
        private string BasePath
        {
            get
            {
                // A blank value falls back to the application's startup folder plus
                // "InstallProgram".
                if (string.IsNullOrWhiteSpace(_basePath))
                    return Path.Combine(Application.StartupPath, "InstallProgram");
                return _basePath;
            }
        }

        /// <summary>
        /// 설치 여부 확인
        /// </summary>
        public bool IsInstalled(VCInstallInfo info)
        {
            // The first match under either root returns true at once. False is returned only after
            // both roots have been searched without a hit.
            foreach (string regPath in _regPaths)
            {
                // A root that cannot be opened, or is absent, is skipped rather than treated as an
                // error.
                using (RegistryKey root = Registry.LocalMachine.OpenSubKey(regPath))
                {
                    if (root == null) continue;

                    // (A) 코드값으로 먼저 체크
                    foreach (var code in info.ProductCodes)
                    {
                        // This is the fast path: if a subkey named after one of the known product
                        // codes exists, the package counts as installed without looking at any
                        // DisplayName.
                        using (RegistryKey subKey = root.OpenSubKey(code))
                        {
                            if (subKey != null)
                                return true; // 발견 => 이미 설치됨
                        }
                    }

                    // (B) 코드값 미체크시 DisplayName 전체 탐색
                    //     예: "Visual C++ 2015-2022 Redistributable (x64)" 형태
                    var subKeyNames = root.GetSubKeyNames();
                    // This is the slow path: every uninstall entry is opened and its DisplayName
                    // is tested with case-sensitive Contains. For example, "Visual C++ 2015-2022
                    // Redistributable (x64) - 14.xx" matches the first x64 token.
                    foreach (var subKeyName in subKeyNames)
                    {
                        using (var subKey = root.OpenSubKey(subKeyName))
                        {
                            string displayName = subKey != null ? subKey.GetValue("DisplayName") as string : null;
                            if (!string.IsNullOrEmpty(displayName))
                            {
                                // 토큰 매치 확인
                                bool found = info.DisplayNameTokens.Any(t => displayName.Contains(t));
                                
                                
                                if (found)
                                    return true; // 발견 => 이미 설치됨
                            }
                        }
                    }
                }
            }
            return false; // 못찾았으면 미설치
        }

        /// <summary>
        /// 설치 프로그램 실행
        /// </summary>
        /// <returns></returns>
        public bool RunInstaller(VCInstallInfo info)
        {
            bool isInstall = true;
            // A missing installer is reported and returns false without starting anything. Callers
            // count this as a failed install.
            if (!File.Exists(info.InstallerPath))
            {
                Console.WriteLine($"{info.Name}용 설치파일이 존재하지 않습니다: {info.InstallerPath}");
                return false;
            }

            try
            {
                // With UseShellExecute and the "runas" verb, Windows shows an elevation prompt. If
                // the user declines it, Process.Start throws, which the catch below turns into
                // false.
                var psi = new ProcessStartInfo
                {
                    FileName = info.InstallerPath,
                    Arguments = "/install /quiet /norestart",
                    UseShellExecute = true,
                    Verb = "runas" // 관리자 권한 요청
                };

                // The call blocks until the installer exits, so the callers handle the targets one
                // at a time.
                using (var proc = Process.Start(psi))
                {
                    proc.WaitForExit();
                    // Exit codes 0 and 3010 count as success. Any other code goes to
                    // HandleInstallerError, whose boxed bool result becomes this method's result.
                    if (proc.ExitCode == 0 || proc.ExitCode == 3010)
                    {
                        Console.WriteLine($"{info.Name} 설치 정상 종료");
                    }
                    else
                    {
                        // 오류 처리
                        isInstall = Conversions.ToBoolean(HandleInstallerError(info, proc.ExitCode));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{info.Name} 설치 중 예외: {ex.Message}");
                return false;
            }

            return isInstall;
        }

        public object HandleInstallerError(VCInstallInfo info, int exitCode)
        {
            // False unless the exit code falls into the "newer version already installed" case.
            bool isInstall = false;
            
            switch (exitCode)
            {
                // Per the message, both of these codes mean a newer runtime is already present.
                // They are logged and returned as true, so they do not fail the overall run.
                case 1638:
                case -2147023258:
                    string msg = string.Format( @"[{0}] 이미 최신 버전 이상의 VC++가 설치되어 설치하지 못했습니다. 일반적으로 무시해도 괜찮습니다. 꼭 특정 구버전이 필요하면 기존 최신 패키지를 '제어판-프로그램 추가/제거' 에서 제거 후 재시도하세요.", info.Name );
                    Console.WriteLine( msg );
                    modCommon.ErrLog2(msg, false);
                    isInstall = true;
                    break;

                // Every other code is logged in hex, for example 1603 is written as "0x643", and
                // false is returned.
                default:
                    string msg2 = string.Format( @"[{0}] 설치 중 오류! 종료 코드: 0x{1:X}", info.Name, exitCode );
                    Console.WriteLine( msg2 );
                    modCommon.ErrLog2(msg2, false);
                    // Removing the machine's record means that a later run with isRun true will
                    // not skip the check.
                    clsBaseList.Delete("cef설치유무", Environment.MachineName); // 미설치
                    break;
            }
            
            return isInstall;
        }

        /// <summary>
        /// 여러 개를 차례대로 체크/설치
        /// false가 하나라도 되면 중단할지, 전부 시도할지 설계 가능
        /// 일단 실패하더라도 다음 항목 진행
        /// </summary>
        public void CheckAndInstallAll()
        {
            // Installer results are ignored here. Every target is attempted, and no install record
            // is written.
            foreach (var item in Targets)
            {
                if (IsInstalled(item))
                {
                    Console.WriteLine($"{item.Name} 이미 설치됨!");
                }
                else
                {
                    Console.WriteLine($"{item.Name} 미설치! => 설치파일 실행");
                    // Runs before each missing target. Once all four files exist, later calls skip
                    // the download.
                    this.FileDownload();
                    RunInstaller(item); /* 설치 시도*/
                }
            }
        }

        /// <summary>
        /// 여러 개를 차례대로 체크/설치
        /// false가 하나라도 되면 중단할지, 전부 시도할지 설계 가능
        /// </summary>
        public Task<bool> CheckAndInstallAllAsync(bool isRun = false)
        {
            
            // The record keyed by this machine's name marks an earlier successful run.
            var isChk = clsBaseList.Exists("cef설치유무", Environment.MachineName);

            // When both conditions hold, the method returns true without looking at the registry.
            // Without isRun, the record is ignored and every target is checked.
            if (isRun == true && isChk == true)
            {
                Console.WriteLine("이미 설치된 정보가 존재합니다. 설치를 건너뜁니다.");
                return Task.FromResult(true);
            }
            
            // The work runs on a thread-pool thread. There is no try/catch here, so an exception
            // from the download or from clsBaseList faults the returned task.
            return Task.Run(() =>
            {
                bool isInstall = true;

                foreach (var item in Targets)
                {
                    
                    if (IsInstalled(item))
                    {
                        Console.WriteLine($"{item.Name} 설치 완료!");
                    }
                    else
                    {
                        Console.WriteLine($"{item.Name} 미설치! => 설치파일 실행");
                        // Blocking with Wait is acceptable only because this code already runs
                        // inside Task.Run. A download error is logged inside HttpDownloadAsync,
                        // and RunInstaller then reports the missing file.
                        this.FileDownloadAsync().Wait();

                        
                        if (RunInstaller(item) == false) /* 설치 시도*/
                            isInstall = false;
                    }
                }

                // Any single failed target means the record is deleted. Otherwise today's date is
                // stored as yyyyMMdd, for example 20240105.
                if (isInstall == true)
                {
                    clsBaseList.Replace("cef설치유무", Environment.MachineName, DateTime.Now.ToString("yyyyMMdd")); // 설치
                    return true;
                }
                else
                {
                    clsBaseList.Delete("cef설치유무", Environment.MachineName); // 미설치
                    return false;
                }
            });
        }
        
        /// <summary>
        /// 여러 개를 차례대로 체크/설치
        /// false가 하나라도 되면 중단할지, 전부 시도할지 설계 가능
        /// </summary>
        public Task CheckAndInstallAllAsync(IProgress<string> progress, bool isRun = false)
        {
            // Same skip rule as the bool overload, but the result is reported through progress and
            // the method returns a plain Task.
            var isChk = clsBaseList.Exists("cef설치유무", Environment.MachineName);

            if (isRun == true && isChk == true)
            {
                progress?.Report("이미 설치된 정보가 존재합니다. 설치를 건너뜁니다.");
                return Task.CompletedTask;
            }
            
            // Exceptions are caught inside the task, so the returned Task never faults. Callers
            // learn about failure only through progress messages and the deleted record.
            return Task.Run(() =>
            {
                bool isInstall = true;

                try
                {
                    foreach (var item in Targets)
                    {
                        if (IsInstalled(item))
                        {
                            progress?.Report($"{item.Name} 설치 완료!");
                        }
                        else
                        {
                            progress?.Report($"{item.Name} 미설치! => 설치파일 다운로드 중...");
                            
                            // 파일 다운로드 
                            FileDownloadAsync(progress).Wait();
                            
                            progress?.Report($"{item.Name} 설치 중...");
                            
                            // 설치 실행
                            if (RunInstaller(item) == false)
                                isInstall = false;
                        }
                    }
                
                    if (isInstall == true)
                    {
                        // This overload stores the date through Replace2, while the bool overload
                        // uses Replace.
                        clsBaseList.Replace2("cef설치유무", Environment.MachineName, DateTime.Now.ToString("yyyyMMdd")); // 설치
                        progress?.Report("모든 VC++ 재배포 패키지 설치 완료!");
                    }
                    else
                    {
                        clsBaseList.Delete("cef설치유무", Environment.MachineName); // 미설치
                        progress?.Report("일부 VC++ 재배포 패키지 설치에 실패했습니다.");
                    }
                }
                catch (Exception ex)
                {
                    // An exception thrown by Wait arrives wrapped in an AggregateException, so
                    // this message may be the wrapper's message rather than the inner one.
                    progress?.Report($"오류 발생: {ex.Message}");
                    modCommon.ErrLog2(string.Format( @"VC++ 설치 중 예외: {0}", ex.Message ), false);
                    clsBaseList.Delete("cef설치유무", Environment.MachineName); // 미설치
                }
            });
        }

        private void FileDownload()
        {
            // The whole zip is fetched when even one of the four installer files is missing.
            if (!this.HasInstallerFiles())
            {
                var url = "cefInstall.zip";
                var url2 = Path.Combine("http://downloads.example/EMR/InstallProgram", url);
                var path = Path.Combine(modCommon.InstallDirectory, url);

                if (modCommon.HttpDownload(url2, path))
                {
                    CsZip.ExtractToDirectory(path, BasePath);
                }
                
                // The zip is deleted whether or not the download or extraction succeeded. A failed
                // delete is recorded in the VB Err state and then cleared, so it is effectively
                // ignored.
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }

        private async Task FileDownloadAsync()
        {
            // Same steps as FileDownload, but the download is awaited and the extraction is moved
            // onto a thread-pool thread.
            if (!this.HasInstallerFiles())
            {
                var url = "cefInstall.zip";
                var url2 = Path.Combine("http://downloads.example/EMR/InstallProgram", url);
                var path = Path.Combine(modCommon.InstallDirectory, url);

                // HttpDownloadAsync returns false instead of throwing, so a failed download just
                // skips the extraction.
                if (await HttpDownloadAsync(url2, path))
                {
                    await Task.Run(() => CsZip.ExtractToDirectory(path, BasePath));
                }
                
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }
        
        private async Task FileDownloadAsync(IProgress<string> progress)
        {
            // HasInstallerFiles2 performs the same four-file check as HasInstallerFiles.
            if (!this.HasInstallerFiles2())
            {
                progress?.Report("필요한 설치 파일 다운로드 중...");
                var url = "cefInstall.zip";
                var url2 = Path.Combine("http://downloads.example/EMR/InstallProgram", url);
                var path = Path.Combine(modCommon.InstallDirectory, url);

                // Progress messages are sent only for the download and extraction steps; a failed
                // download produces no message here.
                if (await HttpDownloadAsync(url2, path))
                {
                    progress?.Report("설치 파일 압축 해제 중...");
                    await Task.Run(() => CsZip.ExtractToDirectory(path, BasePath));
                }
                
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }

        
        /// <summary>
        /// 주어진 URL에서 파일을 destinationFileName에 다운로드합니다.
        /// </summary>
        /// <param name="address">다운로드할 URL</param>
        /// <param name="destinationFileName">저장할 파일명(경로 포함)</param>
        private async Task<bool> HttpDownloadAsync(string address, string destinationFileName)
        {
            try
            {
                // DownloadFileTaskAsync writes directly to the destination path. Any exception,
                // including one from parsing an invalid URI, is logged and returns false.
                using (WebClient webClient = new WebClient())
                {
                    var uri = new Uri(address);

                    await webClient.DownloadFileTaskAsync(uri, destinationFileName);
                }

                return true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                modCommon.ErrLog2(string.Format( @"파일 다운로드 중 오류: {0}", ex.Message ), false);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// Returns false at the first missing file, so true means all four installer executables
        /// exist under BasePath.
        /// </summary>
        private bool HasInstallerFiles()
        {
            string[] locStrings = new string[]
            {
                "vc_redist.x64.exe",
                "vc_redist.x86.exe",
                "vcredist_x64.exe",
                "vcredist_x86.exe"
            };

            foreach (var file in locStrings)
            {
                var result = Path.Combine(BasePath, file);
                if (File.Exists(result) == false)
                    return false;
            }

            return true;
        }
        
        /// <summary>
        /// Same list and logic as HasInstallerFiles; only the progress-reporting download uses it.
        /// </summary>
        private bool HasInstallerFiles2()
        {
            string[] locStrings = new string[]
            {
                "vc_redist.x64.exe",
                "vc_redist.x86.exe",
                "vcredist_x64.exe",
                "vcredist_x86.exe"
            };

            foreach (var file in locStrings)
            {
                var result = Path.Combine(BasePath, file);
                if (File.Exists(result) == false)
                    return false;
            }

            return true;
        }
    }
}
