// ConvenientLib: the maker's general helper library. A line-based TCP message client.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ConvenientLib.MessageSocket
{
    /// <summary>
    /// Talks to a message server at host:port: each message is one UTF-8 line. The connection is opened on the
    /// first Send; every line the server sends back raises MessageReceived on a background thread.
    /// </summary>
    public class SocketClient : IDisposable
    {
        private readonly object _sync = new object();
        private TcpClient _client;
        private StreamWriter _writer;

        public string Host { get; }
        public int Port { get; }

        public event EventHandler<string> MessageReceived;

        public SocketClient(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public void Send(string message)
        {
            lock (_sync)
            {
                if (_client == null || !_client.Connected) Connect();
                _writer.WriteLine(message);
            }
        }

        private void Connect()
        {
            Close();
            _client = new TcpClient(Host, Port);
            NetworkStream stream = _client.GetStream();
            _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            var reader = new StreamReader(stream, Encoding.UTF8);
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) MessageReceived?.Invoke(this, line);
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true, Name = "SocketClient " + Host + ":" + Port }.Start();
        }

        private void Close()
        {
            _writer = null;
            _client?.Close();
            _client = null;
        }

        public void Dispose()
        {
            lock (_sync) Close();
        }
    }
}
