// Stands in for the ads webtool server behind GetAdsData's fixed URL. A small HTTP server on
// 127.0.0.1 (free port) that answers GET /trailsystem/api/get?os=...&bundleid=X with the file
// X.json from a folder, or [] when there is none. It accepts proxy-form request targets
// (GET http://host/path HTTP/1.1), so callers point HttpClient.DefaultProxy at Proxy and the
// game's own URL reaches it unchanged. While Failure is set, it answers every request as a failing
// server does: that status and an HTML error page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Webtool
{
    public sealed class AdsWebtool : IDisposable
    {
        private const string ApiPath = "/trailsystem/api/get";

        private readonly string folder;
        private readonly TcpListener listener;
        private readonly Thread thread;
        private readonly List<string> requests = new List<string>();
        private volatile bool stopped;

        public AdsWebtool(string folder)
        {
            this.folder = Path.GetFullPath(folder);
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Proxy = new WebProxy("http://127.0.0.1:" + Port);
            thread = new Thread(AcceptLoop) { IsBackground = true, Name = "AdsWebtool" };
            thread.Start();
        }

        public int Port { get; private set; }

        /// <summary>Proxy that routes any http:// request to this server.</summary>
        public IWebProxy Proxy { get; private set; }

        /// <summary>An error status such as "503 Service Unavailable", or null to serve configs.</summary>
        public string Failure { get; set; }

        /// <summary>The request targets received so far, in order.</summary>
        public string[] Requests { get { lock (requests) return requests.ToArray(); } }

        public void Dispose()
        {
            if (stopped) return;
            stopped = true;
            listener.Stop();
            thread.Join(2000);
        }

        private void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; } // listener stopped
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 5000;
                    client.SendTimeout = 5000;
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    string[] requestLine = head.Split(new[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
                    if (requestLine.Length < 3)
                    {
                        Respond(stream, "400 Bad Request", "text/plain", "bad request");
                        return;
                    }
                    lock (requests) requests.Add(requestLine[1]);
                    if (requestLine[0] != "GET")
                    {
                        Respond(stream, "405 Method Not Allowed", "text/plain", "GET only");
                        return;
                    }
                    string path, query;
                    SplitTarget(requestLine[1], out path, out query);
                    if (path != ApiPath)
                    {
                        Respond(stream, "404 Not Found", "text/plain", "not found");
                        return;
                    }
                    string failure = Failure;
                    if (failure != null)
                        Respond(stream, failure, "text/html", "<html><body><h1>" + failure + "</h1></body></html>");
                    else
                        Respond(stream, "200 OK", "application/json", Lookup(GetParameter(query, "bundleid")));
                }
                catch (Exception) { } // a broken or slow client only loses its own answer
            }
        }

        private string Lookup(string bundleId)
        {
            if (string.IsNullOrEmpty(bundleId) || bundleId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || bundleId.Contains("/") || bundleId.Contains("\\") || bundleId.Contains(".."))
                return "[]";
            string file = Path.Combine(folder, bundleId + ".json");
            return File.Exists(file) ? File.ReadAllText(file) : "[]";
        }

        private static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            while (head.Length < 16384)
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                head.Append((char)b);
                if (head.Length >= 4 && head[head.Length - 1] == '\n' && head.ToString(head.Length - 4, 4) == "\r\n\r\n") break;
            }
            return head.ToString();
        }

        private static void SplitTarget(string target, out string path, out string query)
        {
            Uri absolute;
            if (!target.StartsWith("/") && Uri.TryCreate(target, UriKind.Absolute, out absolute))
                target = absolute.PathAndQuery;
            int mark = target.IndexOf('?');
            path = mark < 0 ? target : target.Substring(0, mark);
            query = mark < 0 ? "" : target.Substring(mark + 1);
        }

        private static string GetParameter(string query, string name)
        {
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                if (key == name) return eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return null;
        }

        private static void Respond(NetworkStream stream, string status, string contentType, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            string header = "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "; charset=utf-8\r\nContent-Length: "
                            + content.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headerBytes = Encoding.ASCII.GetBytes(header);
            stream.Write(headerBytes, 0, headerBytes.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }
    }
}
