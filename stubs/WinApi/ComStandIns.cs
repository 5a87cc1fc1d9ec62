// The COM objects lanviNix makes by ProgId (Interaction.CreateObject) and drives by late binding.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace WinApiStandIns
{
    /// <summary>
    /// WinHttp.WinHttpRequest.5.1 (clsComwelAPIModule): open / setRequestHeader / send, then status and
    /// responseText, done as a real request through .NET (HttpWebRequest, so the process's proxy applies).
    /// </summary>
    [ProgId("WinHttp.WinHttpRequest.5.1")]
    public class WinHttpRequest
    {
        private HttpWebRequest _request;
        private readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        private byte[] _body = new byte[0];

        public int Status { get; private set; }
        public string StatusText { get; private set; } = "";
        public string ResponseText => Encoding.UTF8.GetString(ResponseBody);
        public byte[] ResponseBody { get; private set; } = new byte[0];

        public void Open(string method, string url, object async = null)
        {
            _request = (HttpWebRequest)WebRequest.Create(url);
            _request.Method = method;
            _headers.Clear();
        }

        public void SetRequestHeader(string header, string value) => _headers.Add(new KeyValuePair<string, string>(header, value));

        public void SetTimeouts(int resolve, int connect, int send, int receive)
        {
            if (_request != null && receive > 0) _request.Timeout = _request.ReadWriteTimeout = receive;
        }

        public string GetResponseHeader(string header) => _response?.Headers[header];

        private HttpWebResponse _response;

        public void Send(object body = null)
        {
            if (_request == null) throw new InvalidOperationException("open was not called");
            foreach (var h in _headers)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) _request.ContentType = h.Value;
                else _request.Headers[h.Key] = h.Value;
            }
            if (body is byte[] bytes) _body = bytes;
            else _body = body == null ? new byte[0] : Encoding.UTF8.GetBytes(Convert.ToString(body));
            if (_body.Length > 0 || _request.Method == "POST" || _request.Method == "PUT")
            {
                _request.ContentLength = _body.Length;
                using (var s = _request.GetRequestStream()) s.Write(_body, 0, _body.Length);
            }
            try
            {
                _response = (HttpWebResponse)_request.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse r)
            {
                _response = r; // WinHttp gives an error status as a status, not as an error
            }
            Status = (int)_response.StatusCode;
            StatusText = _response.StatusDescription;
            using (var s = _response.GetResponseStream())
            using (var m = new MemoryStream())
            {
                s.CopyTo(m);
                ResponseBody = m.ToArray();
            }
        }
    }

    /// <summary>WScript.Shell (ShortcutController): CreateShortcut gives a shortcut object that Save writes.</summary>
    [ProgId("WScript.Shell")]
    public class WshShell
    {
        public WshShortcut CreateShortcut(string pathLink) => WshShortcut.Load(pathLink);
    }

    /// <summary>
    /// A shortcut: no .lnk format here, so Save writes its fields as "Name=value" lines to the file, and
    /// CreateShortcut on an existing file reads them back, as WScript does for an existing shortcut.
    /// </summary>
    public class WshShortcut
    {
        public string FullName { get; private set; }
        public string TargetPath { get; set; } = "";
        public string Arguments { get; set; } = "";
        public string Description { get; set; } = "";
        public string Hotkey { get; set; } = "";
        public string IconLocation { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";
        public int WindowStyle { get; set; } = 1;

        internal static WshShortcut Load(string path)
        {
            var s = new WshShortcut { FullName = path };
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    var p = eq > 0 ? typeof(WshShortcut).GetProperty(line.Substring(0, eq)) : null;
                    if (p != null && p.CanWrite)
                        p.SetValue(s, Convert.ChangeType(line.Substring(eq + 1), p.PropertyType));
                }
            return s;
        }

        public void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in typeof(WshShortcut).GetProperties())
                if (p.CanWrite && p.GetSetMethod() != null) sb.Append(p.Name).Append('=').Append(p.GetValue(this)).Append("\r\n");
            File.WriteAllText(FullName, sb.ToString());
        }
    }

    // HIRA's DUR client objects (CsDUR): made and handed to the DUR engine (pelnodexHiraDUREngine), which
    // the stand-in engine does not drive; they carry nothing of their own.
    [ProgId("HiraDur.Client")]
    public class HiraDurClient { }

    [ProgId("HiraDur.Prescription")]
    public class HiraDurPrescription { }

    [ProgId("HiraDur.ResultSet")]
    public class HiraDurResultSet { }
}
