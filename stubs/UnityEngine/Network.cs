// Stand-in for the Unity engine's WWW, WWWForm and UnityWebRequest: real HTTP to loopback addresses and file:/// reads; any other address fails at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        sealed class Part
        {
            internal string name;
            internal byte[] data;
            internal string fileName;
            internal string mimeType;
        }

        readonly List<Part> parts = new List<Part>();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            parts.Add(new Part { name = fieldName, data = contents, fileName = fileName, mimeType = mimeType });
        }

        // multipart/form-data with a file part for each, as Unity sends binary data.
        internal HttpContent ToContent()
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (Part p in parts)
            {
                ByteArrayContent part = new ByteArrayContent(p.data ?? new byte[0]);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(p.mimeType ?? "application/octet-stream");
                content.Add(part, p.name, Path.GetFileName(p.fileName));
            }
            return content;
        }
    }

    // One request on a background task; EngineHost waits for it before the next frame, so it ends by then.
    internal sealed class WebCall
    {
        /// <summary>
        /// Each request gives up after 30 seconds and reports "Request timeout". In Unity, WWW has
        /// no timeout, and UnityWebRequest's default timeout of 0 means it waits with no limit.
        /// </summary>
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool finished;
        readonly int startFrame = Engine.frame;
        internal string error;
        internal byte[] bytes = new byte[0];
        internal long status;
        internal bool networkError;

        internal WebCall(string url, HttpMethod method, HttpContent content)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(url);
                return;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Fail("Malformed URL");
                return;
            }
            if ((uri.Scheme != "http" && uri.Scheme != "https") || !IsLoopback(uri))
            {
                Fail("Cannot resolve destination host");
                return;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Fail("Cannot connect to destination host");
                return;
            }
            Engine.requests.Add(Task.Run(() => Send(uri, method, content)));
        }

        static bool IsLoopback(Uri uri)
        {
            IPAddress address;
            string host = uri.Host.Trim('[', ']');
            return host == "localhost" || (IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address));
        }

        async Task Send(Uri uri, HttpMethod method, HttpContent content)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(method, uri))
                {
                    request.Content = content;
                    using (HttpResponseMessage response = await Client.SendAsync(request))
                    {
                        bytes = await response.Content.ReadAsByteArrayAsync();
                        status = (long)response.StatusCode;
                        if (!response.IsSuccessStatusCode)
                        {
                            error = status + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                networkError = true;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            finished = true;
        }

        // A request ends no sooner than the next frame, as in Unity, however soon its answer, file or failure comes.
        internal bool done
        {
            get { return finished && Engine.frame > startFrame; }
        }

        void ReadFile(string url)
        {
            string path = url.Substring("file://".Length);
            string trimmed = path.TrimStart('/');
            if (trimmed.Length > 1 && trimmed[1] == ':')
            {
                path = trimmed;
            }
            if (!File.Exists(path))
            {
                path = Uri.UnescapeDataString(path);
            }
            try
            {
                bytes = File.ReadAllBytes(path);
                status = 200;
            }
            catch (Exception)
            {
                Fail("Couldn't open file " + path);
                return;
            }
            finished = true;
        }

        void Fail(string message)
        {
            networkError = true;
            error = message;
            finished = true;
        }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebCall call;

        public WWW(string url)
        {
            call = new WebCall(url, HttpMethod.Get, null);
        }

        public WWW(string url, WWWForm form)
        {
            call = new WebCall(url, HttpMethod.Post, form.ToContent());
        }

        public override bool keepWaiting
        {
            get { return !call.done; }
        }

        public bool isDone
        {
            get { return call.done; }
        }

        public string error
        {
            get { return call.done ? call.error : null; }
        }

        public byte[] bytes
        {
            get { return call.done ? call.bytes : new byte[0]; }
        }

        public string text
        {
            get { return call.done ? Encoding.UTF8.GetString(call.bytes) : ""; }
        }

        /// <summary>
        /// This does nothing here, and a call that is still running keeps going. In Unity, Dispose
        /// aborts an unfinished download and frees its data.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Networking
{
    using System.Net.Http;

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly string method;
        WebCall call;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Delete(string uri)
        {
            return new UnityWebRequest(uri, "DELETE");
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            call = new WebCall(url, new HttpMethod(method), null);
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone
        {
            get { return call != null && call.done; }
        }

        public bool isNetworkError
        {
            get { return isDone && call.networkError; }
        }

        public bool isHttpError
        {
            get { return isDone && !call.networkError && call.status >= 400; }
        }

        public string error
        {
            get { return isDone ? call.error : null; }
        }

        /// <summary>
        /// This does nothing here. In Unity, Dispose aborts a request still in progress and
        /// releases its native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            this.request = request;
        }

        internal override bool IsDone()
        {
            return request.isDone;
        }
    }
}
