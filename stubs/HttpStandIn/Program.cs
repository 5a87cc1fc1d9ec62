// Stand-in for the outside servers lanviNix calls (HIRA/GardeNix/comwel open APIs, download sites) and for its
// line-message socket peers (the call manager on 40281, MediHome). Listens on 127.0.0.1 only:
//   mono HttpStandIn.exe [--port N] [--line-port N]... [--files DIR]    (--port 0 picks a free port; default 18080)
// and prints "http 127.0.0.1:N" and "line 127.0.0.1:N" once listening. It is also an HTTP proxy: a request for an
// absolute URL (from a process whose web proxy is http://127.0.0.1:N) is answered here the same way, so fixed http:// addresses in the code
// reach it. Each answer is made from the request (nothing canned):
//   - a body (POST/PUT): a JSON object comes back with "method", "path" and "key" (the SHA-256 of the body) added
//     in front of its own fields; any other body comes back as sent;
//   - no body, with --files DIR: the file at the request's path under DIR, as bytes (404 when there is none);
//   - no body, with a query: a JSON object of "method", "path" and the query's names and values;
//   - no body, no query: the path itself, as text (a download gets a file that holds its own address).
// A socket peer answers every line it gets with the same line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace HttpStandIn
{
    public static class Program
    {
        private static string filesDir;

        public static int Main(string[] args)
        {
            int httpPort = 18080;
            var linePorts = new List<int>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") httpPort = int.Parse(args[i + 1]);
                else if (args[i] == "--line-port") linePorts.Add(int.Parse(args[i + 1]));
                else if (args[i] == "--files") filesDir = Path.GetFullPath(args[i + 1]);
                else { Console.Error.WriteLine("usage: HttpStandIn.exe [--port N] [--line-port N]... [--files DIR]"); return 2; }
            }
            var http = new TcpListener(IPAddress.Loopback, httpPort);
            http.Start();
            Console.WriteLine("http 127.0.0.1:" + ((IPEndPoint)http.LocalEndpoint).Port);
            StartAccepting(http, ServeHttp);
            foreach (int port in linePorts)
            {
                var line = new TcpListener(IPAddress.Loopback, port);
                line.Start();
                Console.WriteLine("line 127.0.0.1:" + ((IPEndPoint)line.LocalEndpoint).Port);
                StartAccepting(line, ServeLines);
            }
            Console.Out.Flush();
            // Runs until stdin closes or the process is stopped.
            while (Console.In.ReadLine() != null) { }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void StartAccepting(TcpListener listener, Action<TcpClient> serve)
        {
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => { try { using (client) serve(client); } catch (Exception) { } }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private static void ServeLines(TcpClient client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
            string line;
            while ((line = reader.ReadLine()) != null) writer.WriteLine(line);
        }

        private static string ReadLine(Stream s)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
            if (b < 0 && bytes.Count == 0) return null;
            return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        private static byte[] ReadExactly(Stream s, int count)
        {
            var buf = new byte[count];
            int got = 0, n;
            while (got < count && (n = s.Read(buf, got, count - got)) > 0) got += n;
            return buf;
        }

        private static void ServeHttp(TcpClient client)
        {
            var s = client.GetStream();
            string requestLine = ReadLine(s);
            if (string.IsNullOrEmpty(requestLine)) return;
            string[] parts = requestLine.Split(' ');
            string method = parts[0], target = parts.Length > 1 ? parts[1] : "/";
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string h;
            while (!string.IsNullOrEmpty(h = ReadLine(s)))
            {
                int colon = h.IndexOf(':');
                if (colon > 0) headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
            }
            if (method == "CONNECT")
            {
                // A tunnel would need the real host's certificate: an https:// address can't be stood in for here.
                Respond(s, 501, "text/plain", Encoding.UTF8.GetBytes("no https tunnel to " + target));
                return;
            }
            if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                s.Write(cont, 0, cont.Length);
            }
            byte[] body = new byte[0];
            if (headers.TryGetValue("Content-Length", out var len)) body = ReadExactly(s, int.Parse(len));
            else if (headers.TryGetValue("Transfer-Encoding", out var te) && te.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                var all = new MemoryStream();
                int size;
                while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                {
                    all.Write(ReadExactly(s, size), 0, size);
                    ReadLine(s);
                }
                while (!string.IsNullOrEmpty(ReadLine(s))) { }
                body = all.ToArray();
            }

            // An absolute URL (a proxied request) is answered for its path.
            // (Mono takes "/path" for an absolute file: URI, so the origin form is looked at first.)
            Uri uri = !target.StartsWith("/") && Uri.TryCreate(target, UriKind.Absolute, out var abs) ? abs : new Uri("http://127.0.0.1" + (target.StartsWith("/") ? "" : "/") + target);
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            string query = uri.Query.TrimStart('?');

            if (body.Length > 0)
            {
                string text = Encoding.UTF8.GetString(body).Trim();
                if (text.StartsWith("{") && text.EndsWith("}"))
                {
                    string rest = text.Substring(1, text.Length - 2).Trim();
                    string json = "{" + Field("method", method) + "," + Field("path", path) + "," + Field("key", Sha256(body)) + (rest.Length > 0 ? "," + rest : "") + "}";
                    Respond(s, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
                }
                else
                {
                    Respond(s, 200, headers.TryGetValue("Content-Type", out var ct) ? ct : "application/octet-stream", body);
                }
            }
            else if (filesDir != null)
            {
                string file = Path.Combine(filesDir, path.TrimStart('/'));
                if (File.Exists(file)) Respond(s, 200, "application/octet-stream", method == "HEAD" ? new byte[0] : File.ReadAllBytes(file));
                else Respond(s, 404, "text/plain", Encoding.UTF8.GetBytes("no file " + path));
            }
            else if (query.Length > 0)
            {
                var sb = new StringBuilder("{" + Field("method", method) + "," + Field("path", path));
                foreach (string pair in query.Split('&'))
                {
                    if (pair.Length == 0) continue;
                    int eq = pair.IndexOf('=');
                    string name = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                    string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    sb.Append(",").Append(Field(name, value));
                }
                Respond(s, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(sb.Append("}").ToString()));
            }
            else
            {
                Respond(s, 200, "text/plain; charset=utf-8", method == "HEAD" ? new byte[0] : Encoding.UTF8.GetBytes(path));
            }
        }

        private static string Sha256(byte[] data)
        {
            using (var sha = SHA256.Create()) return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        private static string Field(string name, string value) => Quote(name) + ":" + Quote(value);

        private static string Quote(string v)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in v)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        private static void Respond(Stream s, int status, string contentType, byte[] body)
        {
            string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : "Not Implemented") + "\r\n" +
                          "Content-Type: " + contentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            var bytes = Encoding.ASCII.GetBytes(head);
            s.Write(bytes, 0, bytes.Length);
            s.Write(body, 0, body.Length);
            s.Flush();
        }
    }
}
