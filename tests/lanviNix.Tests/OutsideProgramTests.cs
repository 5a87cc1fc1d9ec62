/*
 * Tests code that reaches past the database: update checks, the .NET registry keys, monitor
 * placement, printing, the PACS viewer, the Chromium download and save path, Visual C++ installs,
 * the DUR engine, the claim socket, and the tablet call and viewer. Other programs are replaced by
 * sh scripts from Script that append their arguments to a record file under Dir. Those scripts are
 * found through a configured path or through WithPath. WaitFor polls for work done by other
 * processes or timers. Tests that change WSREC, ini keys, registry keys or static fields save the
 * old values and restore them in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using lanviNix;
using Xunit;
using static lanviNix.Tests.TestDb;
using static cspVarSetup.clsVarSetup;

namespace lanviNix.Tests
{
    /// <summary>Through the stand-ins: updates, windows, printing, other programs, sockets, files, tablet.</summary>
    [Collection("Program")]
    public class OutsideProgramTests
    {
        /// <summary>
        /// A shared temp folder for every script, record file and download site these tests make.
        /// It is not emptied between runs, so each test deletes its own record file first.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "t19_standins");
        static readonly userRecord User = new userRecord { ID = "t19_user", Name = "t19", MeditongId = "" };

        // An executable sh script standing in for another program.
        static string Script(string path, string body)
        {
            // Callers pass paths inside folders that may not exist yet, so the folder is created
            // before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The shebang lets the file run under its .exe name. chmod then marks it executable,
            // and WaitForExit makes sure that has happened before the path is returned.
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        static bool WaitFor(Func<bool> done, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            // Application.DoEvents lets window messages run while waiting, so callbacks raised on
            // the UI thread can arrive. Each pass sleeps 20 ms.
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            // Checks once more after the loop, so a condition met right at the deadline still
            // counts as done.
            return done();
        }

        // Runs with a PATH that finds the given directory first.
        static void WithPath(string dir, Action run)
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // The colon separator is the Unix PATH format that finding the sh scripts relies on.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            // PATH is put back even when run throws, since the process environment is shared with
            // later tests.
            try { run(); } finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        [Fact]
        public void UpdateIsOfferedForAListedNewerVersionUpToTheCap()
        {
            string ini = Application.StartupPath + "\\SuClient.ini";
            // Key 150 of section 0002 holds the client version, as the assert through
            // CsVersion.ClientVersion shows.
            string oldVersion = modCommon.IniFile_Read(ini, "0002", "150");
            var saved = modCommon.WSREC;
            // The t19 prefix limits the cleanup to this test's rows in both version tables.
            const string clean = "DELETE FROM {0} WHERE vl_version LIKE 't19%'";
            Sql(string.Format(clean, "versionlist")); Sql(string.Format(clean, "versionlist_test"));
            try
            {
                modCommon.IniFile_Write(ini, "0002", "150", "t19.1");
                Assert.Equal("t19.1", CsVersion.ClientVersion);
                // Setup59 is the highest version that may be offered.
                modCommon.WSREC.Setup59 = "t19.3";
                Sql("INSERT INTO versionlist (vl_version, vl_etc2) VALUES ('t19.1', ''), ('t19.4', ''), ('t19.2', '1')");
                Assert.False(VersionListRepository.IsUpdateExists()); // the same, above the cap, withdrawn
                // t19.3 equals the cap and its vl_etc2 is NULL, not '1', so this version is
                // offered.
                Sql("INSERT INTO versionlist (vl_version, vl_etc2) VALUES ('t19.3', NULL)");
                Assert.True(VersionListRepository.IsUpdateExists());
                // With true, the check reads versionlist_test. The t19.3 row in versionlist does
                // not count there, and listing t19.2 in versionlist_test turns the result true.
                Assert.False(VersionListRepository.IsUpdateExists(true));
                Sql("INSERT INTO versionlist_test (vl_version) VALUES ('t19.2')");
                Assert.True(VersionListRepository.IsUpdateExists(true));
            }
            finally
            {
                modCommon.WSREC = saved;
                modCommon.IniFile_Write(ini, "0002", "150", oldVersion);
                Sql(string.Format(clean, "versionlist")); Sql(string.Format(clean, "versionlist_test"));
            }
        }

        [Fact]
        public void FrameworkVersionIsReadFromTheRegistry()
        {
            const string setup = @"SOFTWARE\Microsoft\NET Framework Setup";
            // Records whether the setup key existed, so the finally block removes the tree only
            // when this test created it.
            bool had = Registry.LocalMachine.OpenSubKey(setup) != null;
            try
            {
                // With only the v3.5 entry, GetVersion gives v4_5down. The full text is the
                // Version value, and the short form keeps three parts, "v3.5.3".
                using (var k = Registry.LocalMachine.CreateSubKey(setup + @"\NDP\v3.5")) k.SetValue("Version", "3.5.30729.4926");
                Assert.Equal(CsWindow.FrameWork.Version.v4_5down, CsWindow.FrameWork.GetVersion());
                Assert.Equal("3.5.30729.4926", CsWindow.FrameWork.GetVersionText());
                Assert.Equal("v3.5.3", CsWindow.FrameWork.GetVersionText(true));
                // Adding a v4\Full Release value makes GetVersion report v4_7_2. VersionCheck is
                // then true for the older v4_7_1 and false for the newer v4_8_0.
                using (var k = Registry.LocalMachine.CreateSubKey(setup + @"\NDP\v4\Full")) k.SetValue("Release", 461808);
                Assert.Equal(CsWindow.FrameWork.Version.v4_7_2, CsWindow.FrameWork.GetVersion());
                Assert.Equal("v4.7.2", CsWindow.FrameWork.GetVersionText());
                Assert.True(CsWindow.FrameWork.VersionCheck(CsWindow.FrameWork.Version.v4_7_1));
                Assert.False(CsWindow.FrameWork.VersionCheck(CsWindow.FrameWork.Version.v4_8_0));
            }
            finally { if (!had) Registry.LocalMachine.DeleteSubKeyTree(setup, false); }
        }

        [Fact]
        public void ChildWindowGoesToAnotherScreenOrKeepsItsPlace()
        {
            using (var form = new Form())
            using (var child = new Form { StartPosition = FormStartPosition.CenterParent })
            {
                form.Show();
                // With a second monitor, the child is set to Manual at that screen's working-area
                // origin. With one monitor, its CenterParent start is left unchanged.
                CsScreen.SetLocation_AnotherMonitor(form, child);
                var other = Screen.AllScreens.FirstOrDefault(s => s.DeviceName != Screen.FromControl(form).DeviceName);
                Assert.Equal(other == null ? FormStartPosition.CenterParent : FormStartPosition.Manual, child.StartPosition);
                if (other != null) Assert.Equal(other.WorkingArea.Location, child.Location);
            }
        }

        [Fact]
        public void PrintersAreCheckedAndLinesGoToThePrintCommand()
        {
            string name = "t19 없는 프린터";
            // A name that no installed printer has is set to null through the ref argument. DevPrt
            // then holds the default printer's name.
            modCommon.PrinterCheck(ref name);
            Assert.Null(name);
            Assert.Equal(new System.Drawing.Printing.PrinterSettings().PrinterName, modCommon.DevPrt);
            var info = new FarPoint.Win.Spread.FpSpread().Sheets[0].PrintInfo;
            // Expects two rules, with the sheet limited to one page wide and up to 1000 pages
            // tall.
            clsSpread.SetSmartPrintRule(info);
            Assert.Equal((2, 1, 1000), (info.SmartPrintRules.Count, info.SmartPrintPagesWide, info.SmartPrintPagesTall));

            string bin = Path.Combine(Dir, "cmd"), rec = Path.Combine(Dir, "print.txt");
            File.Delete(rec);
            // cmd.exe stand-in: records its arguments and the spool file it names.
            Script(Path.Combine(bin, "cmd.exe"), $"printf '%s\\n' \"$*\" > '{rec}'\nf=$(printf %s \"${{5%&&exit}}\" | tr '\\\\' '/')\ncat \"$f\" >> '{rec}'");
            WithPath(bin, () =>
            {
                // A port name containing & is refused: DirectPrint returns false, and the missing
                // record file shows the command never ran.
                Assert.False(modCommon.DirectPrint("LPT1&del", new List<string> { "x" }));
                Assert.False(File.Exists(rec));
                // A plain port writes the lines to a spool file and passes that file's path to
                // cmd.
                Assert.True(modCommon.DirectPrint("LPT1", new List<string> { "영수증 19", "합계 1900" }));
            });
            var lines = File.ReadAllLines(rec);
            // The command line is "cmd /k print /d:" plus the port, then the rollprint.txt path,
            // then "&&exit".
            Assert.StartsWith("cmd /k print /d:LPT1 ", lines[0]);
            Assert.EndsWith("rollprint.txt&&exit", lines[0]);
            Assert.Equal(new[] { "영수증 19", "합계 1900" }, lines.Skip(1));
            // The spool file under temp is removed once printing has been handed off.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "temp", "rollprint.txt")));
        }

        [Fact]
        public void PacsViewerIsStartedWithTheArgumentsOfItsMode()
        {
            var saved = modCommon.WSREC;
            // PACS구분 lives outside WSREC, so it is saved and restored separately.
            string gubun = modCommon.BaseListR.지원실.PACS구분;
            string ini = modCommon.BasePath + @"\suclient.ini";
            string oldId = modCommon.IniFile_Read(ini, "0002", "111"), oldPw = modCommon.IniFile_Read(ini, "0002", "112");
            string rec = Path.Combine(Dir, "pacs.txt");
            File.Delete(rec);
            try
            {
                // Setup190 holds the viewer path. The script appends one line of arguments per
                // launch.
                modCommon.WSREC.Setup190 = Script(Path.Combine(Dir, "pacs", "viewer.exe"), $"printf '%s\\n' \"$*\" >> '{rec}'");
                modCommon.IniFile_Write(ini, "0002", "111", "//ixnenexid//"); // the marker: the signed-in user's id
                modCommon.IniFile_Write(ini, "0002", "112", "pw19");
                // An empty PACS구분 leaves the choice of argument form to Setup19.
                modCommon.BaseListR.지원실.PACS구분 = "";
                // Each of the three Setup19 values launches the viewer once, with an argument form
                // of its own.
                foreach (var mode in new[] { "1", "9", "j" })
                {
                    modCommon.WSREC.Setup19 = mode;
                    clsPacs.ViewerCallFromChart("19000001", "20240105", "M", "홍길동", "t19_user");
                }
                // The launches are separate processes, so the test waits up to 10 s for all three
                // lines. It sorts them before comparing because they may arrive in any order.
                Assert.True(WaitFor(() => File.Exists(rec) && File.ReadAllLines(rec).Length == 3, 10000));
                // The user id passed to ViewerCallFromChart appears where the ini holds the
                // marker, and pw19 comes from key 112.
                Assert.Equal(new[] { "-USER_ID:t19_user -PATIENT_ID:19000001 -O_DATE:20240105", "-Ut19_user -FMS -K19000001#", "t19_user pw19 RAYPAX 19000001 20240105" },
                    File.ReadAllLines(rec).OrderBy(l => l, StringComparer.Ordinal));
            }
            finally
            {
                modCommon.WSREC = saved;
                modCommon.BaseListR.지원실.PACS구분 = gubun;
                modCommon.IniFile_Write(ini, "0002", "111", oldId);
                modCommon.IniFile_Write(ini, "0002", "112", oldPw);
            }
        }

        [Fact]
        public void ChromiumFilesAreDownloadedAndUnpackedWhenMissing()
        {
            string[] files = { "CefSharp.BrowserSubprocess.Core.dll", "CefSharp.BrowserSubprocess.exe", "CefSharp.Core.Runtime.dll", "chrome_elf.dll",
                "icudtl.dat", "libcef.dll", "libEGL.dll", "libGLESv2.dll", "resources.pak", "v8_context_snapshot.bin" };
            // The download site is HttpStandIn serving a folder that holds the zip, reached through the process's proxy.
            string site = Path.Combine(Dir, "site"), zip = Path.Combine(site, "EMR", "InstallProgram", "cefSharp.zip");
            // Builds a zip that holds every listed file, each containing the text t19, so the
            // unpacked copies can be recognised.
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            File.Delete(zip);
            using (var a = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (var f in files) using (var w = new StreamWriter(a.CreateEntry(f).Open())) w.Write("t19");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                using (var server = new StandInJobsTests.StandIn("--files", site))
                {
                    // Pointing the default proxy at the server sends FileDownload's web request to
                    // that server.
                    WebRequest.DefaultWebProxy = new WebProxy(server.Url);
                    CsChromiumWebBrowser.FileDownload();
                }
                WebRequest.DefaultWebProxy = proxy;
                // Every listed file must be unpacked into the startup folder with the zip's
                // contents.
                Assert.All(files, f => Assert.Equal("t19", File.ReadAllText(Path.Combine(Application.StartupPath, f))));
                // The zip must not be left in the install folder after unpacking.
                Assert.False(File.Exists(Path.Combine(modCommon.InstallDirectory, "cefSharp.zip")));
                // The proxy has been put back and the server is closed, so this call passes only
                // if it skips the download.
                CsChromiumWebBrowser.FileDownload(); // all there: no download (no proxy answers now)
            }
            finally { WebRequest.DefaultWebProxy = proxy; foreach (var f in files) File.Delete(Path.Combine(Application.StartupPath, f)); }

            // A download goes into the folder under its own file name only.
            var continued = new List<string>();
            // Downloads through this handler are saved under Dir.
            var handler = new CsChromiumWebBrowser.DownLoadHandler(Dir);
            // The "../" name checks that the folder part of a suggested name is dropped. The empty
            // name checks that no download goes ahead.
            foreach (var name in new[] { "../t19 결과.pdf", "" })
                handler.OnBeforeDownload(null, null, new CefSharp.DownloadItem { SuggestedFileName = name }, new Callback(continued));
            // Only the first name reached Continue, as Dir joined with its bare file name.
            Assert.Equal(new[] { Path.Combine(Dir, "t19 결과.pdf") }, continued);
        }

        /// <summary>
        /// Records each path passed to Continue, so the test can see where a download would be
        /// saved and whether it was allowed at all.
        /// </summary>
        sealed class Callback : CefSharp.IBeforeDownloadCallback
        {
            readonly List<string> _paths;
            public Callback(List<string> paths) { _paths = paths; }
            public bool IsDisposed { get; private set; }
            public void Continue(string downloadPath, bool showDialog) => _paths.Add(downloadPath);
            public void Dispose() => IsDisposed = true;
        }

        [Fact]
        public void MissingVisualCppPackagesAreInstalledAndRecorded()
        {
            const string uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // One key is only an identifier with no values; the other carries a DisplayName for
            // the 2022 x64 package. With these two present, two of the four installers run, as the
            // expected lines show.
            string[] keys = { uninstall + @"\{6031457b-1e35-46a2-9ae4-516ac306286b}", uninstall + @"\t19_vc2022x64" };
            string folder = Path.Combine(Application.StartupPath, "InstallProgram"), rec = Path.Combine(Dir, "vc.txt");
            string[] installers = { "vcredist_x86.exe", "vcredist_x64.exe", "vc_redist.x86.exe", "vc_redist.x64.exe" };
            Directory.CreateDirectory(Dir);
            File.Delete(rec);
            try
            {
                Registry.LocalMachine.CreateSubKey(keys[0]).Close();
                using (var k = Registry.LocalMachine.CreateSubKey(keys[1])) k.SetValue("DisplayName", "Microsoft Visual C++ 2022 Redistributable (x64) - 14.38.33130");
                // Each installer script appends its own file name and arguments, so the record
                // shows which packages ran and how.
                foreach (var f in installers) Script(Path.Combine(folder, f), $"printf '%s\\n' \"{f} $*\" >> '{rec}'");
                // Clears this machine's cef설치유무 record so the first check cannot skip itself as
                // already done.
                clsBaseList.Delete("cef설치유무", Environment.MachineName);
                var manager = new VCRedistManager();
                // Task.Wait with a timeout returns false if the installs take longer than 20 s.
                Assert.True(manager.CheckAndInstallAllAsync().Wait(20000));
                Assert.Equal(new[] { "vc_redist.x86.exe /install /quiet /norestart", "vcredist_x64.exe /install /quiet /norestart" }, File.ReadAllLines(rec).OrderBy(l => l, StringComparer.Ordinal));
                // After the installs, the same check returns true and this machine is recorded.
                Assert.True(manager.CheckAndInstallAllAsync().Result);
                Assert.True(clsBaseList.Exists("cef설치유무", Environment.MachineName));
                File.Delete(rec);
                Assert.True(manager.CheckAndInstallAllAsync(true).Result); // recorded: nothing is run
                Assert.False(File.Exists(rec));
                // A failing x86 installer (exit code 5) makes the check return false and removes
                // the machine's record again.
                Script(Path.Combine(folder, "vc_redist.x86.exe"), "exit 5");
                Assert.False(manager.CheckAndInstallAllAsync().Result);
                Assert.False(clsBaseList.Exists("cef설치유무", Environment.MachineName));
            }
            finally
            {
                // DeleteSubKeyTree with false does not throw when a key is already gone.
                foreach (var k in keys) Registry.LocalMachine.DeleteSubKeyTree(k, false);
                foreach (var f in installers) File.Delete(Path.Combine(folder, f));
                clsBaseList.Delete("cef설치유무", Environment.MachineName);
            }
        }

        [Fact]
        public void DurPatientCheckReachesTheEngineWithTheDurObjects()
        {
            var saved = modCommon.WSREC;
            const string hira = @"HKEY_LOCAL_MACHINE\Software\Hira\IHIRADUR";
            // The check is on Software\Hira, so the finally block removes only a tree this test
            // created.
            bool had = Registry.LocalMachine.OpenSubKey(@"Software\Hira") != null;
            try
            {
                // Registered at this install's dur folder: the objects are made, nothing is re-registered.
                Registry.SetValue(hira, "path", Application.StartupPath + @"\dur\IHIRADUR");
                // An empty Setup64 leaves DUR on for the first call; Setup179 is cleared as well.
                modCommon.WSREC.Setup64 = "";
                modCommon.WSREC.Setup179 = "";
                using (var dur = new CsDUR())
                {
                    // Start creates the DUR objects; Client has to exist before any patient check.
                    dur.Start("01");
                    Assert.NotNull(dur.Client);
                    // Exactly one text is opened during the check. It must name the engine method
                    // and carry the jumin and saup that were passed in.
                    string shown = Assert.Single(Opened(() => Assert.True(dur.HIRADURPaitentInfo(User, "01", "20240105", "홍길동", "8001051234567"))));
                    Assert.Contains("pelnodexHiraDUREngine: clsHiraDUREngine.HIRADURPaitentInfo", shown);
                    Assert.Contains("jumin = \"8001051234567\"", shown);
                    Assert.Contains("saup = \"01\"", shown);
                    modCommon.WSREC.Setup64 = "Y"; // DUR off
                    // The same call now returns false and opens nothing.
                    Assert.Empty(Opened(() => Assert.False(dur.HIRADURPaitentInfo(User, "01", "20240105", "홍길동", "8001051234567"))));
                }
            }
            finally
            {
                modCommon.WSREC = saved;
                if (!had) Registry.LocalMachine.DeleteSubKeyTree(@"Software\Hira", false);
            }
        }

        [Fact]
        public void MediHomeSocketReachesTheConfiguredPeer()
        {
            var claim = modCommon.BaseListR.실손보험청구;
            // The client is cached in this private static field. The test resets the field through
            // reflection so the property builds a new client from the current settings.
            var field = typeof(modCommon).GetField("_MediHomeSocketClient", BindingFlags.Static | BindingFlags.NonPublic);
            // Port 0 lets the system pick free ports. The first output line is skipped, and the
            // line port is read after the colon of the second line.
            var p = Process.Start(new ProcessStartInfo("mono", "HttpStandIn.exe --port 0 --line-port 0")
                { WorkingDirectory = Application.StartupPath, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            try
            {
                p.StandardOutput.ReadLine();
                int port = int.Parse(p.StandardOutput.ReadLine().Split(':')[1]);
                field.SetValue(null, null);
                modCommon.BaseListR.실손보험청구.CIip = "t19";
                Assert.Null(modCommon.MediHomeSocketClient); // no host: no client
                modCommon.BaseListR.실손보험청구.CIport = "";
                // With CIport empty, a host written after the slash gives a client on the default
                // port 20101.
                modCommon.BaseListR.실손보험청구.CIip = "1/127.0.0.1";
                Assert.Equal(20101, modCommon.MediHomeSocketClient.Port);
                field.SetValue(null, null);
                // The port is taken from the last part of this slash-separated value.
                modCommon.BaseListR.실손보험청구.CIport = "1/1/" + port;
                var client = modCommon.MediHomeSocketClient;
                // Later reads of the property return the same cached client.
                Assert.Same(client, modCommon.MediHomeSocketClient);
                string reply = null;
                client.MessageReceived += (s, line) => reply = line;
                client.Send("{\"chart\":\"19000001\"}");
                Assert.True(WaitFor(() => reply != null));
                // The program sends the line back, so a reply equal to the sent JSON shows a full
                // round trip.
                Assert.Equal("{\"chart\":\"19000001\"}", reply);
            }
            finally
            {
                (field.GetValue(null) as IDisposable)?.Dispose();
                // Clearing the field after disposal makes later tests build their own client.
                field.SetValue(null, null);
                modCommon.BaseListR.실손보험청구 = claim;
                // Kills the process only if it is still running, then releases it.
                if (!p.HasExited) p.Kill();
                p.Dispose();
            }
        }

        [Fact]
        public void TabletCallOpensTheChartAndTheViewerShowsTheVisitImages()
        {
            bool use = SettingsBool.진료실_UseTabletCallChart;
            string viewerSetting = modCommon.clientSetupRead("0002", "101");
            string me = Environment.MachineName;
            // Removes this machine's calls and the test chart's tablet patients and images. Images
            // are deleted first because they are found through tablet_patient.
            Action clean = () =>
            {
                Sql($"DELETE FROM tablet_call WHERE tc_computer = '{me}'", "emr");
                Sql("DELETE FROM tablet_image WHERE ti_tpauto IN (SELECT tp_auto FROM tablet_patient WHERE tp_chart = '19000001')", "emr");
                Sql("DELETE FROM tablet_patient WHERE tp_chart = '19000001'", "emr");
            };
            clean();
            var tablet = new CsTablet();
            try
            {
                SettingsBool.진료실_UseTabletCallChart = true;
                TabletCallModel call = null;
                // Registers the callback that receives a tablet call addressed to this computer.
                tablet.LoadChartFromTabletCalled(c => call = c);
                // A call row carrying this computer's name is what the watcher picks up.
                Sql($"INSERT INTO tablet_call SET tc_computer = '{me}', tc_chart = '19000001', tc_ymd = '20240105', tc_jinchal = 't19', tc_to = '1'", "emr");
                Assert.True(WaitFor(() => call != null));
                // Disposing stops the watching before the asserts, so no second call can be
                // handled.
                tablet.Dispose();
                Assert.Equal(("19000001", "20240105", "t19"), (call.Chart, call.Ymd, call.Jinchal));
                // Handling the call also removes its row.
                Assert.Empty(Rows($"SELECT 1 FROM tablet_call WHERE tc_computer = '{me}'", "emr").Rows);

                Sql("INSERT INTO tablet_patient (tp_chart, tp_ymd) VALUES ('19000001', '20240105')", "emr");
                var png = new MemoryStream();
                new Bitmap(19, 19).Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // Stores two images for the visit in one statement: the compressed PNG and a NULL
                // image.
                using (var cmd = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO emr.tablet_image (ti_tpauto, ti_image) SELECT tp_auto, @i FROM emr.tablet_patient WHERE tp_chart = '19000001' UNION ALL SELECT tp_auto, NULL FROM emr.tablet_patient WHERE tp_chart = '19000001'", modCommon.myCon))
                {
                    cmd.Parameters.AddWithValue("@i", modCommon.CompressByte(png.ToArray()));
                    cmd.ExecuteNonQuery();
                }
                using (var owner = new Form())
                {
                    owner.Show();
                    // With key 101 set to "N" the viewer is off, and nothing opens.
                    modCommon.clientSetupSave("0002", "101", "N");
                    Assert.Empty(Opened(() => tablet.ShowViewer(owner, "19000001", "20240105")));
                    modCommon.clientSetupSave("0002", "101", "Y,1");
                    // With "Y,1" one viewer opens and counts one image, so the NULL image is left
                    // out.
                    Assert.Contains("image 1 of 1", Assert.Single(Opened(() => tablet.ShowViewer(owner, "19000001", "20240105"))));
                    // A day with no tablet patient row opens nothing.
                    Assert.Empty(Opened(() => tablet.ShowViewer(owner, "19000001", "20240106")));
                }
            }
            finally
            {
                // Dispose runs again here in case the test failed before disposing the tablet
                // above.
                tablet.Dispose();
                SettingsBool.진료실_UseTabletCallChart = use;
                modCommon.clientSetupSave("0002", "101", viewerSetting ?? "");
                clean();
            }
        }
    }
}
