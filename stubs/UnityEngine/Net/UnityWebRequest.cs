// Stand-in for Unity's UnityWebRequest and its handlers (engine is absent): real HTTP (see Http.cs), the result seen
// on the game's thread; an offline or failed request reports isNetworkError/isError and error, never an exception.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public bool isDone { get; internal set; }
        public byte[] data { get { return m_Data; } }
        /// <summary>The body as UTF-8 text (a byte-order mark dropped); null until something arrived.</summary>
        public string text
        {
            get
            {
                if (m_Data == null) return null;
                string s = Encoding.UTF8.GetString(m_Data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    /// <summary>What Send/SendWebRequest return: done when the request is done, so a coroutine can yield on it.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.isDone ? 1f : 0f; } }
        internal void Finish() { Complete(); }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";

        private HttpJob m_Job;
        private UnityWebRequestAsyncOperation m_Op;
        private bool m_Done;
        private string m_NetworkError;
        private string m_Reason;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url) { this.url = url; method = kHttpVerbGET; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

        /// <summary>The fields as an URL-encoded form body (key=value joined by '&amp;').</summary>
        public static byte[] SerializeSimpleForm(Dictionary<string, string> formFields)
        {
            var parts = new List<string>();
            foreach (var field in formFields) parts.Add(Uri.EscapeDataString(field.Key) + "=" + Uri.EscapeDataString(field.Value));
            return Encoding.UTF8.GetBytes(string.Join("&", parts));
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>Seconds; 0 means the stand-in's default of 60.</summary>
        public int timeout { get; set; }

        /// <summary>Starts the request (once) and returns the operation to wait on.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) return m_Op;
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (body != null && uploadHandler.contentType != null) headers["Content-Type"] = uploadHandler.contentType;
            m_Job = Http.Start(method ?? kHttpVerbGET, url, body, headers, timeout, Take);
            return m_Op;
        }
        /// <summary>The old name of SendWebRequest.</summary>
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        private void Take(HttpOutcome o)
        {
            m_Done = true;
            m_NetworkError = o.networkError;
            m_Reason = o.reason;
            responseCode = o.status;
            if (downloadHandler != null) { downloadHandler.m_Data = o.body; downloadHandler.isDone = true; }
            m_Op.Finish();
        }

        private bool Poll() { return m_Done || (m_Job != null && m_Job.Poll()); }

        public bool isDone { get { return Poll(); } }
        public long responseCode { get; private set; }
        /// <summary>A transport failure (no connection, bad address, timeout); HTTP statuses are not errors here.</summary>
        public bool isNetworkError { get { return Poll() && m_NetworkError != null; } }
        /// <summary>The old name of isNetworkError.</summary>
        public bool isError { get { return isNetworkError; } }
        public string error
        {
            get
            {
                if (!Poll()) return null;
                if (m_NetworkError != null) return m_NetworkError;
                return responseCode >= 400 ? "HTTP/1.1 " + responseCode + " " + m_Reason : null;
            }
        }

        public void Dispose() { }
    }
}
