// Stand-in for UnityEngine.Networking.UnityWebRequest over HttpClient: new UnityWebRequest(url,
// method), downloadHandler, SendWebRequest (yieldable), isNetworkError, isHttpError, error,
// responseCode, Dispose. SendWebRequest starts the request; the yielded operation is done once the reply is
// in. So that scripted runs repeat exactly, a coroutine yielding it resumes on the next frame
// with the reply in hand: that frame waits for it (at most 30 s, then "Request timeout").
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string url;
        readonly string method;

        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        // Frees Unity's native buffers; the reply here lives in managed memory only.
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(this, Fetch());
        }

        async Task<(long code, string reason, byte[] body, string fail)> Fetch()
        {
            try
            {
                using (HttpResponseMessage r = await Client.SendAsync(new HttpRequestMessage(new HttpMethod(method), url)))
                {
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    return ((long)r.StatusCode, r.ReasonPhrase, body, null);
                }
            }
            catch (Exception e)
            {
                return (0, null, null, e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message);
            }
        }

        // Applies the reply on the main thread, feeding the body to the download handler.
        internal void Finish((long code, string reason, byte[] body, string fail) reply)
        {
            if (reply.fail != null)
            {
                isNetworkError = true;
                error = reply.fail;
                return;
            }
            responseCode = reply.code;
            if (reply.code >= 400) error = "HTTP/1.1 " + reply.code + " " + reply.reason;
            if (downloadHandler != null)
            {
                if (reply.body.Length > 0) downloadHandler.Receive(reply.body);
                downloadHandler.Complete();
            }
        }
    }

    // What SendWebRequest returns: yield it in a coroutine; isDone once the reply is applied.
    public class UnityWebRequestAsyncOperation : IEnumerator
    {
        readonly UnityWebRequest request;
        readonly Task<(long code, string reason, byte[] body, string fail)> task;

        bool polled;

        public bool isDone { get; private set; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request, Task<(long, string, byte[], string)> task)
        {
            this.request = request;
            this.task = task;
        }

        // The first step waits one frame, as a request takes at least one; the next one waits for
        // the reply and applies it.
        public bool MoveNext()
        {
            if (!polled) return polled = true;
            if (!isDone)
            {
                isDone = true;
                request.Finish(task.GetAwaiter().GetResult());
            }
            return false;
        }

        public object Current { get { return null; } }

        public void Reset() { }
    }
}
