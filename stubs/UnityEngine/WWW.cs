// Stand-in for Unity's WWW: file:// URLs are read at once; http(s) is fetched in the background with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool m_done;
        byte[] m_bytes;
        string m_error;
        Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) ReadFile(url);
            else Fetch(url, postData, headers);
        }

        void ReadFile(string u)
        {
            string path = u.Substring(5);
            while (path.StartsWith("//", StringComparison.Ordinal)) path = path.Substring(1);
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);   // /C:/...
            path = Uri.UnescapeDataString(path);
            try
            {
                m_bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_error = "Couldn't open file " + path + ": " + e.Message;
            }
            m_done = true;
        }

        void Fetch(string u, byte[] postData, Dictionary<string, string> headers)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, u);
                    if (postData != null) req.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage resp = await s_http.SendAsync(req).ConfigureAwait(false))
                    {
                        byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        Dictionary<string, string> rh = new Dictionary<string, string>();
                        foreach (var h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        foreach (var h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        m_responseHeaders = rh;
                        m_bytes = body;
                        if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_error = e.Message;
                }
                m_done = true;
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Only 0 or 1 here, with no partial values while a request runs, unlike Unity's progress,
        /// which rises as data arrives.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public float uploadProgress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? (m_bytes ?? new byte[0]) : null; } }
        public int bytesDownloaded { get { return m_done && m_bytes != null ? m_bytes.Length : 0; } }
        public string text { get { return m_done && m_bytes != null ? Encoding.UTF8.GetString(m_bytes) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return m_responseHeaders; } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (m_done && m_bytes != null) t.LoadImage(m_bytes);
                return t;
            }
        }

        /// <summary>
        /// Always null in this stub, while Unity builds an AssetBundle from the downloaded bytes.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }

        public override bool keepWaiting { get { return !m_done; } }

        /// <summary>
        /// Empty, so a running background fetch is not stopped, unlike Unity's Dispose, which
        /// aborts the download.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>
        /// Binary data becomes a Base64 text field in the URL-encoded body, and the file name and
        /// MIME type are ignored, whereas Unity sends such a form as multipart/form-data.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents ?? new byte[0])); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kv in m_fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
