// Stand-in for the game's save server (Client.uploadURL, saves.php): an HTTP listener on 127.0.0.1 that keeps one save per id.
// ?action=1&id=ID with a POST multipart form stores the posted file field "data"; ?action=2&id=ID answers it (empty if none).
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SaveServer
{
    public sealed class SaveServerHost : IDisposable
    {
        const string PathName = "/game/saves.php";

        readonly HttpListener listener;
        readonly Thread thread;
        readonly ConcurrentDictionary<string, byte[]> saves = new ConcurrentDictionary<string, byte[]>();

        public string Url { get; private set; }

        public SaveServerHost()
        {
            int p = FreePort();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + p + "/game/");
            listener.Start();
            Url = "http://127.0.0.1:" + p + PathName + "?";
            thread = new Thread(Serve) { IsBackground = true, Name = "SaveServer" };
            thread.Start();
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int p = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return p;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string action = request.QueryString["action"];
            string id = request.QueryString["id"] ?? string.Empty;
            int status = 200;
            byte[] body = new byte[0];
            if (request.Url.AbsolutePath != PathName)
            {
                status = 404;
            }
            else if (action == "1")
            {
                byte[] data = request.HttpMethod == "POST" && id.Length > 0 ? ReadDataField(request) : null;
                if (data == null)
                {
                    status = 400;
                }
                else
                {
                    saves[id] = data;
                    body = Encoding.UTF8.GetBytes("OK");
                }
            }
            else if (action == "2")
            {
                byte[] save;
                if (saves.TryGetValue(id, out save))
                {
                    body = save;
                }
            }
            else
            {
                status = 400;
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        // The bytes of the multipart form field "data" (the file part WWWForm.AddBinaryData sends), null if there is none.
        static byte[] ReadDataField(HttpListenerRequest request)
        {
            byte[] raw;
            using (var buffer = new System.IO.MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                raw = buffer.ToArray();
            }
            string type = request.ContentType ?? string.Empty;
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
            {
                return null;
            }
            string boundary = type.Substring(b + 9).Split(';')[0].Trim().Trim('"');
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            int start = IndexOf(raw, delimiter, 0);
            while (start >= 0)
            {
                int headersStart = start + delimiter.Length + 2;
                int headersEnd = IndexOf(raw, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
                int next = headersEnd < 0 ? -1 : IndexOf(raw, delimiter, headersEnd);
                if (next < 0)
                {
                    return null;
                }
                string headers = Encoding.UTF8.GetString(raw, headersStart, headersEnd - headersStart);
                if (HasFieldName(headers, "data"))
                {
                    int from = headersEnd + 4;
                    int to = next - 2;
                    byte[] part = new byte[Math.Max(0, to - from)];
                    Array.Copy(raw, from, part, 0, part.Length);
                    return part;
                }
                start = next;
            }
            return null;
        }

        static bool HasFieldName(string headers, string name)
        {
            foreach (string line in headers.Split("\r\n"))
            {
                if (!line.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                foreach (string item in line.Split(';'))
                {
                    string[] pair = item.Trim().Split('=', 2);
                    if (pair.Length == 2 && pair[0].Trim().Equals("name", StringComparison.OrdinalIgnoreCase) && pair[1].Trim().Trim('"') == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = Math.Max(0, from); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }
    }
}
