// Stand-in for the Unity engine's UnityWebRequest (a real HTTP GET on a background task).
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request in this stub is cut off after 30 seconds by the shared client. Unity's
        /// UnityWebRequest has a timeout property that defaults to 0, which means no limit, and
        /// this stub has no such property.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public string url { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        // isDone turns true once the response (or the failure) is in; the coroutine polls it each frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await _client.GetAsync(url))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        responseCode = (long)response.StatusCode;
                        if (responseCode >= 400)
                        {
                            error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.InnerException?.Message ?? e.Message;
                }
                Thread.MemoryBarrier();
                op.isDone = true;
            });
            return op;
        }

        // Nothing native is held here to release.
        public void Dispose()
        {
        }
    }
}
