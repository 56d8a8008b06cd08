// Stand-in for Unity's WWW and WWWForm (engine is absent): real HTTP (see Http.cs); a coroutine yields on a WWW until
// it is done; failures show in error (the game's own thread sees them), never as exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly HttpJob m_Job;
        private bool m_Done;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;

        /// <summary>GET.</summary>
        public WWW(string url) : this(url, null, null) { }
        /// <summary>POST of the form's data with its content type.</summary>
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        /// <summary>POST of the bytes.</summary>
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        /// <summary>POST when postData is given, else GET; the headers go with either.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Job = Http.Start(postData != null ? "POST" : "GET", url, postData, headers, 0, Take);
        }

        private void Take(HttpOutcome o)
        {
            m_Done = true;
            m_Bytes = o.body ?? new byte[0];
            if (o.networkError != null) m_Error = o.networkError;
            else if (o.status >= 400) m_Error = o.status + " " + o.reason;
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done || m_Job.Poll(); } }
        public override bool keepWaiting { get { return !isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>Null unless the request failed (transport error, or an HTTP status of 400 and above).</summary>
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
        public string text
        {
            get
            {
                if (!isDone) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>A new texture each time: the image's size, or Unity's 8x8 placeholder when the data is no image.</summary>
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                if (isDone) t.LoadImage(m_Bytes);
                return t;
            }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }

        public void Dispose() { }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        private readonly List<(string name, byte[] data, string fileName, string mime)> m_Files = new List<(string, byte[], string, string)>();
        private readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Files.Add((fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        /// <summary>url-encoded when there are only fields, multipart/form-data once a file is added.</summary>
        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", m_Files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + m_Boundary + "\"" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                if (m_Files.Count == 0)
                {
                    var parts = new List<string>();
                    foreach (var f in m_Fields) parts.Add(WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value));
                    return Encoding.UTF8.GetBytes(string.Join("&", parts));
                }
                var ms = new MemoryStream();
                Action<string> put = s => { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (var f in m_Fields)
                    put("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
                foreach (var f in m_Files)
                {
                    put("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length);
                    put("\r\n");
                }
                put("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
