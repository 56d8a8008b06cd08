// Stand-in plumbing for Unity's web requests (engine is absent): real HTTP through HttpClient on a background task,
// made visible to the game only on its own thread (when the frame loop or a getter looks). The setting GAME_SERVER
// (e.g. http://127.0.0.1:5080) sends the requests for the game's server hosts to that server, keeping path and query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>What came back: a status and body, or a transport error (status 0).</summary>
    internal sealed class HttpOutcome
    {
        public long status;
        public byte[] body = new byte[0];
        public string networkError;   // null when a response arrived
        public string reason = "";
    }

    /// <summary>One request in flight. Its outcome is taken over on the game's thread by Poll.</summary>
    internal sealed class HttpJob
    {
        private readonly Task<HttpOutcome> m_Task;
        private readonly Action<HttpOutcome> m_OnDone;
        private bool m_Done;

        internal HttpJob(Task<HttpOutcome> task, Action<HttpOutcome> onDone) { m_Task = task; m_OnDone = onDone; }
        internal Task Task => m_Task;

        /// <summary>True once the outcome has been handed to the owner (on the calling, i.e. game, thread).</summary>
        internal bool Poll()
        {
            if (m_Done) return true;
            if (!m_Task.IsCompleted) return false;
            m_Done = true;
            HttpOutcome o = m_Task.IsCompletedSuccessfully ? m_Task.Result : new HttpOutcome { networkError = "Unknown Error" };
            m_OnDone(o);
            return true;
        }
    }

    internal static class Http
    {
        /// <summary>The hosts the game's code names for its own servers (WebRequestQueue.BaseUrl, ZALDATOData.zaldatoURL,
        /// NetworkSync's timestamp service, the ad layer's timestamp function).</summary>
        internal static readonly string[] ServerHosts = { "sdk.example", "sdk.adserver.example", "timestamp-service.example", "functions.example" };

        private static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
        {
            AllowAutoRedirect = true,
            ConnectTimeout = TimeSpan.FromSeconds(10),
            UseCookies = false,
        }) { Timeout = Timeout.InfiniteTimeSpan };

        private static readonly List<HttpJob> s_Pending = new List<HttpJob>();
        private static bool s_Hooked;

        /// <summary>Where a request really goes: a server host goes to GAME_SERVER when that is set.</summary>
        internal static string Route(string url, out string originalHost)
        {
            originalHost = null;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            Uri u, s;
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
            if (!ServerHosts.Contains(u.Host, StringComparer.OrdinalIgnoreCase)) return url;
            if (!Uri.TryCreate(server.Trim(), UriKind.Absolute, out s)) return url;
            originalHost = u.Host;
            return s.GetLeftPart(UriPartial.Authority) + u.PathAndQuery;
        }

        /// <summary>Starts the request at once on a background task; onDone runs later on the game's thread.</summary>
        internal static HttpJob Start(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds, Action<HttpOutcome> onDone)
        {
            var job = new HttpJob(Task.Run(() => Send(method, url, body, headers, timeoutSeconds)), onDone);
            s_Pending.Add(job);
            Hook();
            return job;
        }

        /// <summary>Each frame, after Update, finished requests are handed over so their events fire without anyone polling.</summary>
        private static void Hook()
        {
            if (s_Hooked) return;
            s_Hooked = true;
            StandIn.Engine.AfterUpdate += PollAll;
            StandIn.Engine.ResetState += Reset;
        }

        private static void Reset()
        {
            s_Pending.Clear();
            s_Hooked = false;
            StandIn.Engine.AfterUpdate -= PollAll;
            StandIn.Engine.ResetState -= Reset;
        }

        private static void PollAll()
        {
            // While requests are in flight a frame lasts at least its real time (1/60 s), as on a device, so the game's
            // time-outs counted in frames do not run out before the network could answer.
            Task[] open = s_Pending.Select(j => j.Task).Where(t => !t.IsCompleted).ToArray();
            if (open.Length > 0) Task.WaitAll(open, 17);
            foreach (HttpJob j in s_Pending.ToArray()) if (j.Poll()) s_Pending.Remove(j);
        }

        private static async Task<HttpOutcome> Send(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            var o = new HttpOutcome();
            string originalHost;
            string target = Route(url, out originalHost);
            try
            {
                Uri uri;
                if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                {
                    o.networkError = "Malformed URL";
                    return o;
                }
                using (var req = new HttpRequestMessage(new HttpMethod(method), uri))
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                {
                    string contentType = null;
                    if (headers != null)
                        foreach (var kv in headers)
                        {
                            if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = kv.Value; continue; }
                            req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);   // names HTTP does not allow are left out
                        }
                    if (originalHost != null) req.Headers.TryAddWithoutValidation("X-Original-Host", originalHost);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        MediaTypeHeaderValue mt;
                        req.Content.Headers.ContentType = contentType != null && MediaTypeHeaderValue.TryParse(contentType, out mt) ? mt
                            : new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage resp = await s_Client.SendAsync(req, cts.Token).ConfigureAwait(false))
                    {
                        o.status = (long)resp.StatusCode;
                        o.reason = resp.ReasonPhrase ?? "";
                        o.body = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                    }
                }
            }
            catch (OperationCanceledException) { o.networkError = "Request timeout"; }
            catch (HttpRequestException e) { o.networkError = e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound ? "Cannot resolve destination host" : "Cannot connect to destination host"; }
            catch (Exception e) { o.networkError = e is FormatException ? "Unknown method" : "Unknown Error"; }
            if (o.networkError != null) { o.status = 0; o.body = new byte[0]; }
            Console.WriteLine("[web] " + method + " " + target + " -> " + (o.networkError ?? o.status.ToString()));
            return o;
        }
    }
}
