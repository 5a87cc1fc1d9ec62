/*
 * Runs the jobs that touch the INI file, label output, HTTP, a line socket, ODBC, MariaDB and
 * shell shortcuts against local processes and files, then checks what was written or returned.
 * StandIn starts HttpStandIn.exe under mono on the port that the process reports, reads the
 * address it prints, and kills the process on Dispose. The HTTP and socket facts make their calls
 * inside a StandIn. Shared settings that a fact changes, such as WSREC, the default web proxy, a
 * private static base URL and an environment variable, are restored in finally blocks.
 */
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using lanviNix;
using Xunit;

namespace lanviNix.Tests
{
    /// <summary>
    /// The jobs that reach Windows, devices and outside servers, each run against its stand-in (stubs/WinApi,
    /// stubs/HttpStandIn, unixODBC with MariaDB's driver).
    /// </summary>
    [Collection("Program")]
    public class StandInJobsTests
    {
        /// <summary>Starts HttpStandIn.exe (loopback only) and gives its HTTP base address; stopped by Dispose.</summary>
        internal sealed class StandIn : IDisposable
        {
            private readonly Process _p;
            public readonly string Url;

            public StandIn(params string[] extraArgs)
            {
                // --port 0 leaves the port choice to HttpStandIn, so the address has to be read
                // from its output. Standard output is redirected for that reason.
                _p = Process.Start(new ProcessStartInfo("mono", "HttpStandIn.exe --port 0 " + string.Join(" ", extraArgs))
                {
                    WorkingDirectory = Application.StartupPath, UseShellExecute = false,
                    RedirectStandardOutput = true, RedirectStandardInput = true,
                });
                var first = _p.StandardOutput.ReadLineAsync();
                // Waits up to 20 seconds for the first output line before failing.
                Assert.True(first.Wait(20000), "HttpStandIn did not start");
                Url = "http://" + first.Result.Substring("http ".Length);
                // One more line is read for each --line-port argument, so the constructor returns
                // only after that listener has announced itself too.
                foreach (var _ in System.Linq.Enumerable.Where(extraArgs, a => a == "--line-port")) _p.StandardOutput.ReadLine(); // the line peers listen
            }

            public void Dispose()
            {
                // Kills the process only if it is still running, then waits up to 5 seconds before
                // releasing the Process object.
                if (!_p.HasExited) _p.Kill();
                _p.WaitForExit(5000);
                _p.Dispose();
            }
        }

        [Fact]
        public void ClientSetupValueIsWrittenAndReadBackThroughTheIniFile()
        {
            modCommon.clientSetupSave("10ws", "01", "first");
            // Saving key 01 a second time must replace the value, not add a line. The single
            // "^01=" match in the file checks that.
            modCommon.clientSetupSave("10ws", "01", "서버 10");
            modCommon.clientSetupSave("10ws", "02", "other");
            Assert.Equal("서버 10", modCommon.clientSetupRead("10ws", "01"));
            // The section name is matched without regard to case.
            Assert.Equal("other", modCommon.clientSetupRead("10WS", "02"));
            string ini = File.ReadAllText(Path.Combine(modCommon.BasePath, "SuClient.ini"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(ini, "^01=", System.Text.RegularExpressions.RegexOptions.Multiline));
        }

        [Fact]
        public void IniReadTakesWindowsPathsCutsLongValuesAndGivesBlankForAMissingKey()
        {
            string dir = Path.Combine(Path.GetTempPath(), "10ws_ini");
            Directory.CreateDirectory(dir);
            // Writes the key with spaces around it, a value with trailing space, and a quoted
            // value. Reads must trim the first and drop the quotes of the second.
            File.WriteAllText(Path.Combine(dir, "SuClient.ini"), "[0002]\r\n111 = pacs id \r\n112=\"pw\"\r\n");
            // A backslash path with a lower-case file name must reach SuClient.ini in dir.
            string winPath = dir + @"\suclient.ini"; // clsPacs's spelling of the name
            Assert.Equal("pacs id", modCommon.IniFile_Read(winPath, "0002", "111"));
            Assert.Equal("pw", modCommon.IniFile_Read(winPath, "0002", "112"));
            Assert.Equal("", modCommon.IniFile_Read(winPath, "0002", "113"));
            // A missing file gives a blank value, the same as a missing key.
            Assert.Equal("", modCommon.IniFile_Read(dir + @"\none.ini", "0002", "111"));
            modCommon.IniFile_Write(winPath, "긴값", "최종시간", new string('x', 300));
            // Reading caps the value at 254 characters: 300 x's are written and 254 come back.
            Assert.Equal(new string('x', 254), modCommon.IniFile_Read(winPath, "긴값", "최종시간"));
            Assert.Contains("[긴값]\r\n최종시간=xxx", File.ReadAllText(Path.Combine(dir, "SuClient.ini"))); // into the file there
        }

        [Fact]
        public void TscLabelIsWrittenToTheLabelFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "10ws_tsc_labels.txt");
            File.Delete(file);
            // Sends the printer output to this file; it is cleared in finally so later facts print
            // normally.
            Environment.SetEnvironmentVariable("TSC_LABEL_FILE", file);
            try
            {
                var label = new TscPrint("TSC TTP-244", new Size(50, 30));
                label.AddText(10, 20, "홍길동 10", 30, FontStyle.Bold);
                Assert.True(label.Print());
                // A blank printer name makes Print return false. The single "openport" in the file
                // shows that only the first label opened a port.
                Assert.False(new TscPrint(" ", new Size(50, 30)).Print());
                string text = File.ReadAllText(file);
                // The 50×30 size becomes the SIZE line, and the AddText position, height and text
                // reappear in the WINDOWSFONT line.
                Assert.Contains("SIZE 50 mm, 30 mm\r\nSPEED 3\r\nDENSITY 13\r\nGAP 3 mm, -2 mm\r\nCLS\r\n" +
                                "WINDOWSFONT 10,20,30,0,2,0,\"돋움\",\"홍길동 10\"\r\nPRINT 1,1\r\n", text);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "openport"));
            }
            finally { Environment.SetEnvironmentVariable("TSC_LABEL_FILE", null); }
        }

        [Fact]
        public void HttpJobsMakeTheirRoundTripWithTheStandIn()
        {
            using (var server = new StandIn())
            {
                string posted = new CsHttp().Post(server.Url + "/user-keys", "{\"username\":\"10ws\"}");
                // HttpStandIn echoes the method, the path and the parameters back as JSON. The key
                // value between them is not fixed, so only the start and the end of the echo are
                // checked.
                Assert.StartsWith("{\"method\":\"POST\",\"path\":\"/user-keys\",\"key\":\"", posted);
                Assert.EndsWith("\"username\":\"10ws\"}", posted);
                Assert.Equal("{\"method\":\"GET\",\"path\":\"/q\",\"a\":\"1\",\"b\":\"환자\"}",
                    new CsHttp().Get(server.Url + "/q", "a=1", "b=" + Uri.EscapeDataString("환자")));
                Assert.Equal("/open/api", CsOpenAPI.GetValue(server.Url + "/open/api"));

                string response = null;
                var baseUrl = typeof(clsComwelAPIModule).GetField("apiBaseUrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                object saved = baseUrl.GetValue(null);
                baseUrl.SetValue(null, server.Url); // the fixed https address can't be stood in for
                // The trailing "?" on the path argument does not appear in the path the server
                // receives.
                try { Assert.True(clsComwelAPIModule.comwelAPISend("/api/opmc/gaejF?", "k", "p", "10000001", "81", "{\"n\":1}", ref response)); }
                finally { baseUrl.SetValue(null, saved); }
                Assert.StartsWith("{\"method\":\"POST\",\"path\":\"/api/opmc/gaejF\",\"key\":\"", response);
                Assert.EndsWith(",\"n\":1}", response);

                // A fixed http:// address reaches the stand-in through the process's proxy.
                IWebProxy proxy = WebRequest.DefaultWebProxy;
                // Every WebRequest without its own proxy now goes to the server, until the saved
                // proxy is put back in finally.
                WebRequest.DefaultWebProxy = new WebProxy(server.Url);
                string file = Path.Combine(Path.GetTempPath(), "10ws_download.txt");
                File.Delete(file);
                try { Assert.True(modCommon.HttpDownload(modCommon.ftpInstallPath + "/10ws.exe", file)); }
                finally { WebRequest.DefaultWebProxy = proxy; }
                // The downloaded file holds the path the server received, showing that the request
                // went to ftpInstallPath's path through the proxy.
                Assert.Equal("/EMR/InstallProgram/10ws.exe", File.ReadAllText(file));
            }
        }

        [Fact]
        public void CallManagerMessageMakesASocketRoundTrip()
        {
            // The extra argument makes the process also listen on the call manager's socket port.
            using (new StandIn("--line-port", modCommon.CALLMANAGER_SOCKET_PORT.ToString()))
            {
                var got = new ManualResetEventSlim();
                CallManagerMessage reply = null;
                // Parses the first line received and releases the wait.
                EventHandler<string> onLine = (s, line) => { reply = CallManagerMessage.Parse(line); got.Set(); };
                modCommon.CallManagerSocketClient.MessageReceived += onLine;
                try
                {
                    modCommon.CallManagerSocketClient.Send(new CallManagerMessage { UserId = "10ws", Type = CallManagerMessageType.Login }.ToJson());
                    // Waits up to 10 seconds for the echoed line. The handler is removed in
                    // finally so later facts don't receive it.
                    Assert.True(got.Wait(10000));
                }
                finally { modCommon.CallManagerSocketClient.MessageReceived -= onLine; }
                Assert.Equal("10ws", reply.UserId);
                Assert.Equal(CallManagerMessageType.Login, reply.Type);
            }
        }

        [Fact]
        public void OdbcConnectsToMariaDbAndRunsStatements()
        {
            var saved = modCommon.WSREC;
            OdbcConnection con = null;
            try
            {
                modCommon.WSREC.Setup66 = "";
                // With Setup66 empty, ServerConnect returns this message instead of "Y".
                Assert.Equal("환경설정(Server Setup 83번)을 확인하세요.!!", modCommon.ServerConnect(ref con, "3306", "cs2002"));
                modCommon.WSREC.Setup66 = "localhost";
                modCommon.WSREC.Setup68 = "LANVINIX"; // the user name goes lowercased
                modCommon.WSREC.Setup69 = "lanvinix";
                Assert.Equal("Y", modCommon.ServerConnect(ref con, "3306", "cs2002"));
                // The row is deleted before and after, so a rerun inserts into a clean key.
                modCommon.ODBC_EXECUTE(con, "DELETE FROM icd WHERE icd_code = '10WS01'");
                modCommon.ODBC_EXECUTE(con, "INSERT INTO icd (icd_code, icd_myung) VALUES ('10WS01', '상병 10')");
                var dt = modCommon.ODBC_SELECT(con, "SELECT icd_myung FROM icd WHERE icd_code = '10WS01'");
                Assert.Equal("상병 10", dt.Rows[0]["icd_myung"]);
                modCommon.ODBC_EXECUTE(con, "DELETE FROM icd WHERE icd_code = '10WS01'");
            }
            finally
            {
                modCommon.WSREC = saved;
                con?.Close();
            }
        }

        [Fact]
        public void CertificationDatabaseCheckReachesTheConfiguredServer()
        {
            MySql.Data.MySqlClient.MySqlConnection con = null;
            // ServerConnectMariaDB takes no server arguments, and the connection it opens must be
            // on the certification database.
            Assert.Equal("Y", modCommon.ServerConnectMariaDB(ref con));
            Assert.Equal("certification", con.Database);
            con.Close();
        }

        [Fact]
        public void ShortcutIsSavedAndReadBackThroughWScriptShell()
        {
            string lnk = Path.Combine(Path.GetTempPath(), "10ws.lnk");
            File.Delete(lnk);
            var sc = new ShortcutController(lnk) { TargetPath = "/opt/lanvinix/chsMain.exe", Description = "차트 10" };
            sc.Save();
            // A new controller on the same path must read back the description that Save wrote.
            Assert.Equal("차트 10", new ShortcutController(lnk).Description);
        }
    }
}
