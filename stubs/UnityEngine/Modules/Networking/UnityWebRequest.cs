// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient (file:// URLs read from disk), run in the background; its operation turns done when the response is in, and no game code runs off the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient s_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly object m_lock = new object();
        private readonly List<KeyValuePair<string, string>> m_headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        private byte[] m_body;
        private UnityWebRequestAsyncOperation m_operation;
        private bool m_done, m_aborted;
        private Result m_result = Result.InProgress;
        private long m_responseCode;
        private string m_error;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT") { m_body = bodyData, downloadHandler = new DownloadHandlerBuffer() }; }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get { lock (m_lock) return m_done; } }
        public Result result { get { lock (m_lock) return m_result; } }
        public long responseCode { get { lock (m_lock) return m_responseCode; } }
        public string error { get { lock (m_lock) return m_error; } }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public void SetRequestHeader(string name, string value)
        {
            // Unity's SetRequestHeader also throws once the request has been sent, and throws an
            // ArgumentException for headers the system sets itself, such as Host or Connection;
            // this stub accepts any non-empty name at any time.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            m_headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            m_headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_operation != null)
                throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            m_operation = new UnityWebRequestAsyncOperation();
            if (timeout > 0)
                m_cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            Task.Run(Run);
            return m_operation;
        }

        public void Abort()
        {
            lock (m_lock)
                m_aborted = true;
            m_cancel.Cancel();
        }

        /// <summary>
        /// In Unity, Dispose also disposes the attached download handler by default, but here it
        /// only aborts a request that is still running, and the handler keeps its data.
        /// </summary>
        public void Dispose()
        {
            if (!isDone)
                Abort();
        }

        // background: fetch, then store the answer and mark the request and its operation done (plain fields only)
        private async Task Run()
        {
            Result result = Result.Success;
            long code = 0;
            string error = null;
            byte[] data = null;
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = await File.ReadAllBytesAsync(uri.LocalPath, m_cancel.Token);
                    code = 200;
                }
                else
                {
                    using (var request = new HttpRequestMessage(new HttpMethod(method), uri))
                    {
                        if (m_body != null)
                            request.Content = new ByteArrayContent(m_body);
                        foreach (var h in m_headers)
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                                request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        using (var response = await s_client.SendAsync(request, m_cancel.Token))
                        {
                            code = (long)response.StatusCode;
                            data = await response.Content.ReadAsByteArrayAsync(m_cancel.Token);
                            if (code >= 400)
                            {
                                result = Result.ProtocolError;
                                error = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                lock (m_lock)
                    error = m_aborted ? "Request aborted" : "Request timeout";
            }
            catch (UriFormatException)
            {
                result = Result.ConnectionError;
                error = "Malformed URL";
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UnauthorizedAccessException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            lock (m_lock)
            {
                m_result = result;
                m_responseCode = code;
                m_error = error;
                if (downloadHandler != null && data != null)
                    downloadHandler.m_data = data;
                m_done = true;
            }
            m_operation.progress = 1f;
            m_operation.isDone = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { }
    }

    public class DownloadHandler : IDisposable
    {
        internal volatile byte[] m_data;

        public byte[] data => m_data;
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
