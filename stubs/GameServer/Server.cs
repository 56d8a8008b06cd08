// Stand-in for the game's servers (ad server sdk.adserver.example, level server sdk.example, timestamp-service.example): a small HTTP server on 127.0.0.1 answering the routes the game's code calls, in the shapes it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Routes (any method; the game sends some requests with odd verbs):
    ///   /api/v2/apps/{gameID}/configs                      -> Data/appconfig.json ("{server}" = this server's address)
    ///   /api/v2/apps/{gameID}/configs/update-level?ids=a,b -> {"a":{"level":n,"data":"&lt;stage json&gt;"},...} from Data/levels/&lt;id&gt;.json
    ///   /api/v2/apps/{gameID}/ads?itemCount=&amp;type=         -> {"message":"success","result":[cross-promotion items of that type]}
    ///   /api/v2/apps/{gameID}/ads/impression, /ads/click, /installs, and the bare /api/v2/apps[/{gameID}] posts
    ///                                                      -> stored and counted, {"message":"success","result":{"count":n}}
    ///   /timestamp                                         -> {"timestamp": &lt;unix ms&gt;}
    ///   /images/&lt;name&gt;.png                                 -> a blank 64x64 PNG
    /// Anything else is 404. Every request is logged one line to standard output.
    /// </summary>
    public class Server
    {
        HttpListener listener;
        CancellationTokenSource cts;
        readonly string dataDir;
        readonly object gate = new object();
        readonly Dictionary<string, List<string>> posts = new Dictionary<string, List<string>>();
        int requests;
        static readonly byte[] blankPng = MakePng(64, 64);
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public Server(string dataDirectory = null)
        {
            dataDir = dataDirectory ?? Path.Combine(AppContext.BaseDirectory, "Data");
        }

        public int Port { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + Port;
        public int Requests { get { lock (gate) return requests; } }
        public int Impressions => Count("impression");
        public int Clicks => Count("click");
        public int Installs => Count("installs");
        /// <summary>Every request line as logged ("GET /path -> 200").</summary>
        public List<string> Log { get; } = new List<string>();

        public int Count(string kind) { lock (gate) return posts.TryGetValue(kind, out var l) ? l.Count : 0; }
        /// <summary>The bodies posted to a route kind: "impression", "click", "installs", "report".</summary>
        public List<string> Bodies(string kind) { lock (gate) return posts.TryGetValue(kind, out var l) ? new List<string>(l) : new List<string>(); }

        /// <summary>Starts listening on 127.0.0.1:port (0 picks a free port); returns the port.</summary>
        public int Start(int port = 5080)
        {
            if (port == 0)
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            cts = new CancellationTokenSource();
            Task.Run(() => Loop(cts.Token));
            return port;
        }

        public void Stop()
        {
            cts?.Cancel();
            try { listener?.Stop(); listener?.Close(); } catch (ObjectDisposedException) { }
            listener = null;
        }

        async Task Loop(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { if (token.IsCancellationRequested || listener == null || !listener.IsListening) return; continue; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            int status = 200;
            string contentType = "application/json";
            byte[] body;
            try
            {
                string text = null;
                if (req.HasEntityBody)
                    using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                body = Route(req, path, text, ref status, ref contentType);
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes("{\"message\":\"error\",\"error\":" + JsonSerializer.Serialize(e.Message) + "}");
            }
            string line = req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + status;
            lock (gate) { requests++; Log.Add(line); }
            Console.WriteLine("[GameServer] " + line);
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = contentType;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        byte[] Route(HttpListenerRequest req, string path, string text, ref int status, ref string contentType)
        {
            string p = path.TrimEnd('/');
            if (p == "/timestamp")
            {
                long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                return Utf8("{\"timestamp\":" + ms + "}");
            }
            if (p.StartsWith("/images/"))
            {
                contentType = "image/png";
                return blankPng;
            }
            string[] parts = p.Split('/', StringSplitOptions.RemoveEmptyEntries);
            // parts: api v2 apps {gameID} ...
            if (parts.Length >= 3 && parts[0] == "api" && parts[1] == "v2" && parts[2] == "apps")
            {
                string rest = string.Join("/", parts.Skip(4));
                if (parts.Length >= 4 && rest == "configs") return Utf8(File.ReadAllText(Path.Combine(dataDir, "appconfig.json")).Replace("{server}", ServerAddress(req)));
                if (parts.Length >= 4 && rest == "configs/update-level") return Utf8(UpdateLevel(req.QueryString["ids"]));
                if (parts.Length >= 4 && rest == "ads") return Utf8(AdsList(req));
                if (parts.Length >= 4 && rest == "ads/impression") return Utf8(Store("impression", text));
                if (parts.Length >= 4 && rest == "ads/click") return Utf8(Store("click", text));
                if (parts.Length >= 4 && rest == "installs") return Utf8(Store("installs", text));
                // Install reports posted to the bare base path or to /api/v2/apps/{gameID}; a gameID has a digit, so
                // ".../apps/impression" (a post that lost its gameID and "/ads/") is not taken for one.
                if (req.HttpMethod != "GET" && (parts.Length == 3 || (parts.Length == 4 && parts[3].Any(char.IsDigit)))) return Utf8(Store("report", text));
            }
            status = 404;
            return Utf8("{\"message\":\"not found\"}");
        }

        static string ServerAddress(HttpListenerRequest req) { return "http://" + (req.UserHostName ?? req.Url.Authority); }

        static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s); }

        string Store(string kind, string body)
        {
            int n;
            lock (gate)
            {
                if (!posts.TryGetValue(kind, out var l)) posts[kind] = l = new List<string>();
                l.Add(body ?? string.Empty);
                n = l.Count;
            }
            return "{\"message\":\"success\",\"result\":{\"count\":" + n + "}}";
        }

        string UpdateLevel(string ids)
        {
            var reply = new JsonObject();
            foreach (string id in (ids ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (!id.All(char.IsDigit)) continue;
                string file = Path.Combine(dataDir, "levels", id + ".json");
                if (!File.Exists(file)) continue;
                var node = JsonNode.Parse(File.ReadAllText(file));
                reply[id] = new JsonObject
                {
                    ["level"] = node["level"]?.GetValue<int>() ?? 0,
                    ["data"] = node["stage"]?.ToJsonString(plain) ?? "{}",
                };
            }
            return reply.ToJsonString(plain);
        }

        string AdsList(HttpListenerRequest req)
        {
            var config = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "appconfig.json")).Replace("{server}", ServerAddress(req)));
            var items = config["result"]?["ads"] as JsonArray ?? new JsonArray();
            int type = int.TryParse(req.QueryString["type"], out int t) ? t : 0;
            int count = int.TryParse(req.QueryString["itemCount"], out int c) ? c : int.MaxValue;
            var result = new JsonArray();
            foreach (var item in items)
            {
                if (result.Count >= count) break;
                if (type != 0 && item["adsType"]?.GetValue<int>() != type) continue;
                result.Add(item.DeepClone());
            }
            return new JsonObject { ["message"] = "success", ["result"] = result }.ToJsonString(plain);
        }

        /// <summary>A blank (light grey, opaque) RGB PNG of the given size.</summary>
        static byte[] MakePng(int w, int h)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < h; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w * 3; x++) raw.WriteByte(0xEE);
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            BE(ihdr, 0, w); BE(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 2; // 8-bit RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; BE(len, 0, data.Length);
            s.Write(len);
            byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(td);
            var crc = new byte[4]; BE(crc, 0, (int)Crc32(td));
            s.Write(crc);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }
}
