// Plain stand-in of the BranoZo organization cloud that Ion.BranoZo.Client's BranoZoClient and
// HttpHandler reach (a server of another maker that commands devices; it cannot be had here). It
// holds one organization and its devices, read at start from a JSON data file (BranoZoCloud.json
// beside the program), and answers from them and from what is sent to it, over HTTPS on one port
// for each host name Ion.BranoZo.Client builds from an app key's BaseUrl:
//   keycloak.<BaseUrl>          POST /realms/<tenant>/protocol/openid-connect/token (client credentials)
//   organization.api.<BaseUrl>  GET  /api/v1/organizations/mine
//   device.api.<BaseUrl>        GET  /api/v1/devices[/<id>][?withproperties=true], GET and PUT
//                               /api/v1/devices/<id>/properties/<name>, POST /api/v1/devices/<id>/commands,
//                               POST /api/v1/webpubsubs/negotiate and the event socket it names
//   media.api.<BaseUrl>         POST /api/v2/media/livestream/device/<id>/videoinput/<source>/profile/<profile>
//                               and /api/v2/media/playback/device/<id>/videoinput/<source>
// A property set or a playback command changes the device it names and raises
// io.branozo.device.updated.v1 on the event socket. No media flows: a stream is described, not served.
// Usage: mono BranoZoCloud.exe -certificate <server.pfx> [-port 443] [-data <file>]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace BranoZoCloud
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string certificate = null;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BranoZoCloud.json");
            int port = 443;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "-certificate": certificate = args[i + 1]; break;
                    case "-port": port = int.Parse(args[i + 1]); break;
                    case "-data": data = args[i + 1]; break;
                }
            }
            if (certificate == null)
            {
                Console.Error.WriteLine("usage: BranoZoCloud.exe -certificate <server.pfx> [-port 443] [-data <file>]");
                return 2;
            }

            // Every host name comes to this one port; the first label of the Host header names the service.
            var server = new HttpServer(port, true);
            server.SslConfiguration.ServerCertificate = new X509Certificate2(certificate, string.Empty);
            server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
            var cloud = new Cloud(JObject.Parse(File.ReadAllText(data)), json => server.WebSocketServices[Cloud.EventPath].Sessions.Broadcast(json));
            server.AddWebSocketService<EventSocket>(Cloud.EventPath, socket => socket.Cloud = cloud);
            server.OnGet += (sender, e) => cloud.Serve(e);
            server.OnPost += (sender, e) => cloud.Serve(e);
            server.OnPut += (sender, e) => cloud.Serve(e);
            server.Start();
            Console.WriteLine("BranoZo cloud stand-in on port {0}: {1}", port, cloud);

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }

    /// <summary>
    /// The event socket a negotiation names; its access token must be one the token endpoint gave.
    /// </summary>
    internal sealed class EventSocket : WebSocketBehavior
    {
        internal Cloud Cloud { get; set; }

        protected override void OnOpen()
        {
            if (!Cloud.IsAuthorized(Context.QueryString["access_token"]))
            {
                Context.WebSocket.Close(CloseStatusCode.PolicyViolation, "unauthorized");
            }
        }
    }

    /// <summary>
    /// The organization, its devices and what was sent to them; every call is answered under one lock.
    /// </summary>
    internal sealed class Cloud
    {
        internal const string EventPath = "/api/v1/webpubsubs/client";
        private const string VideoSources = "system.media.video.sources.v1";
        private const int TokenLifetime = 300;

        private readonly object m_Lock = new object();
        private readonly string m_Tenant;
        private readonly string m_ClientId;
        private readonly string m_ClientSecret;
        private readonly JObject m_Organization;
        private readonly List<JObject> m_Devices;
        private readonly Action<string> m_Broadcast;
        private readonly Dictionary<string, DateTime> m_Tokens = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, JObject> m_PlaybackSessions = new Dictionary<string, JObject>();
        private int m_EventVersion;

        internal Cloud(JObject data, Action<string> broadcast)
        {
            m_Tenant = (string)data["tenantId"];
            m_ClientId = (string)data["clientId"];
            m_ClientSecret = (string)data["clientSecret"];
            m_Organization = (JObject)data["organization"];
            m_Devices = data["devices"].Cast<JObject>().ToList();
            m_Broadcast = broadcast;
        }

        public override string ToString()
        {
            return $"organization {m_Organization["id"]} of tenant {m_Tenant}, {m_Devices.Count} devices";
        }

        internal bool IsAuthorized(string token)
        {
            lock (m_Lock)
            {
                return token != null && m_Tokens.TryGetValue(token, out DateTime expiry) && DateTime.UtcNow < expiry;
            }
        }

        internal void Serve(HttpRequestEventArgs e)
        {
            string body;
            using (var reader = new StreamReader(e.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string host = e.Request.Headers["Host"] ?? string.Empty;
            (int status, JToken reply) answer;
            lock (m_Lock)
            {
                try
                {
                    answer = Answer(host, e.Request.HttpMethod + " " + host.Split('.')[0] + " " + e.Request.Url.AbsolutePath,
                                    e.Request.QueryString, e.Request.Headers["Authorization"], body);
                }
                catch (Exception ex) when (ex is JsonException || ex is FormatException || ex is InvalidCastException)
                {
                    answer = (400, Error(ex.Message));
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.reply.ToString(Formatting.None));
            // Ion.BranoZo.Client leaves each of its clients' connections open; each is closed here
            // once answered.
            e.Response.KeepAlive = false;
            e.Response.StatusCode = answer.status;
            e.Response.ContentType = "application/json";
            e.Response.ContentLength64 = bytes.Length;
            e.Response.OutputStream.Write(bytes, 0, bytes.Length);
            e.Response.Close();
        }

        /// <summary>
        /// Answers one call, named "METHOD service path".
        /// </summary>
        private (int, JToken) Answer(string host, string call, NameValueCollection query, string authorization, string body)
        {
            if (call.StartsWith("POST keycloak "))
            {
                return Token(call.Substring("POST keycloak ".Length), body);
            }
            if (authorization == null || !authorization.StartsWith("Bearer ") || !IsAuthorized(authorization.Substring(7)))
            {
                return (401, Error("unauthorized"));
            }
            if (call == "GET organization /api/v1/organizations/mine")
            {
                return Data(m_Organization);
            }
            if (call == "POST device /api/v1/webpubsubs/negotiate")
            {
                return Data(new JObject { ["sasUri"] = "wss://" + host + EventPath + "?access_token=" + IssueToken() });
            }

            bool withProperties = string.Equals(query["withproperties"], "true", StringComparison.OrdinalIgnoreCase);
            if (call == "GET device /api/v1/devices")
            {
                return Data(new JArray(m_Devices.Select(x => Describe(x, withProperties))));
            }
            var calls = new (string Call, Func<JObject, GroupCollection, (int, JToken)> Answer)[]
            {
                ("GET device /api/v1/devices/(?<id>[^/]+)", (device, g) => Data(Describe(device, withProperties))),
                ("GET device /api/v1/devices/(?<id>[^/]+)/properties/(?<name>[^/]+)", (device, g) => Property(device, g["name"].Value, null)),
                ("PUT device /api/v1/devices/(?<id>[^/]+)/properties/(?<name>[^/]+)", (device, g) => Property(device, g["name"].Value, body)),
                ("POST device /api/v1/devices/(?<id>[^/]+)/commands", (device, g) => Command(device, JObject.Parse(body))),
                ("POST media /api/v2/media/livestream/device/(?<id>[^/]+)/videoinput/(?<source>[^/]+)/profile/(?<profile>[^/]+)",
                    (device, g) => Stream(device, g["source"].Value, g["profile"].Value, null)),
                ("POST media /api/v2/media/playback/device/(?<id>[^/]+)/videoinput/(?<source>[^/]+)", (device, g) => Stream(device, g["source"].Value, null, body)),
            };
            foreach (var known in calls)
            {
                Match m = Regex.Match(call, "^" + known.Call + "$");
                if (m.Success)
                {
                    JObject device = m_Devices.FirstOrDefault(x => (string)x["id"] == m.Groups["id"].Value);
                    return device == null ? NotFound() : known.Answer(device, m.Groups);
                }
            }
            return NotFound();
        }

        /// <summary>
        /// Reads a property of a device, or sets it to the value sent when the device lists it as supported.
        /// </summary>
        private (int, JToken) Property(JObject device, string name, string value)
        {
            if (value != null)
            {
                if (!Lists(device, "supportedProperties", name))
                {
                    return (400, Error("unsupported property " + name));
                }
                device["properties"][name] = JToken.Parse(value);
                RaiseDeviceUpdated(device);
            }
            JToken property = device["properties"]?[name];
            return property == null ? NotFound() : Data(property);
        }

        /// <summary>
        /// Client credentials are read only from the form body, and the access token issued is a
        /// random hex string, with only expires_in and token_type beside it. Keycloak, whose token
        /// path this imitates, also accepts the client id and secret in an HTTP Basic Authorization
        /// header, and it issues a signed JWT as the access token.
        /// </summary>
        private (int, JToken) Token(string path, string body)
        {
            var form = new Dictionary<string, string>();
            foreach (string[] pair in body.Split('&').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2))
            {
                form[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
            }
            if (path != "/realms/" + m_Tenant + "/protocol/openid-connect/token")
            {
                return (404, Error("realm not found"));
            }
            if (!form.TryGetValue("grant_type", out string grant) || grant != "client_credentials")
            {
                return (400, Error("unsupported_grant_type"));
            }
            if (!form.TryGetValue("client_id", out string id) || id != m_ClientId ||
                !form.TryGetValue("client_secret", out string secret) || secret != m_ClientSecret)
            {
                return (401, Error("invalid_client"));
            }
            return (200, new JObject { ["access_token"] = IssueToken(), ["expires_in"] = TokenLifetime, ["token_type"] = "Bearer" });
        }

        private string IssueToken()
        {
            string token = Guid.NewGuid().ToString("N");
            m_Tokens[token] = DateTime.UtcNow.AddSeconds(TokenLifetime);
            return token;
        }

        /// <summary>
        /// The commands Ion.BranoZo.Client sends to a device, each of which the device must list as
        /// supported.
        /// </summary>
        private (int, JToken) Command(JObject device, JObject command)
        {
            string name = (string)command["commandName"];
            JObject payload = command["payload"] as JObject ?? new JObject();
            if (!Lists(device, "supportedCommands", name))
            {
                return (400, Error("unsupported command " + name));
            }
            switch (name)
            {
                case "system.configuration.getConfiguration.v1":
                    JToken configuration = device["configurations"]?[(string)payload["categoryId"] ?? string.Empty];
                    return configuration == null ? NotFound() : Payload(new JObject { ["config"] = configuration });
                case "system.media.video.streaming.playback.getRecordedTimeline.v1":
                    DateTime start = (DateTime)payload["startTimeUtc"];
                    DateTime end = (DateTime)payload["endTimeUtc"];
                    List<JToken> clips = (device["recordings"]?[SourceId((string)payload["videoSourceId"])] ?? new JArray()).ToList();
                    return Payload(new JObject
                    {
                        ["hasMoreResults"] = false,
                        ["archiveSummary"] = new JObject { ["oldestClipStartTimeUtc"] = clips.FirstOrDefault()?["startTimeUtc"], ["newestClipEndTimeUtc"] = clips.LastOrDefault()?["endTimeUtc"] },
                        ["timeRanges"] = new JArray(clips.Where(x => (DateTime)x["startTimeUtc"] <= end && (DateTime)x["endTimeUtc"] >= start))
                    });
                case "system.media.video.streaming.playback.play.v1":
                case "system.media.video.streaming.playback.pause.v1":
                case "system.media.video.streaming.playback.seek.v1":
                    if (!m_PlaybackSessions.TryGetValue((string)payload["sessionId"] ?? string.Empty, out JObject session) || (string)session["deviceId"] != (string)device["id"])
                    {
                        return NotFound();
                    }
                    if (name.EndsWith(".seek.v1"))
                    {
                        session["positionUtc"] = payload["seekTimeUtc"];
                    }
                    else
                    {
                        session["state"] = name.EndsWith(".play.v1") ? "playing" : "paused";
                        session["speed"] = name.EndsWith(".play.v1") ? payload["speed"] : 0;
                    }
                    RaiseDeviceUpdated(device);
                    return Payload(session);
                default:
                    return (400, Error("unsupported command " + name));
            }
        }

        /// <summary>
        /// A live stream of a source's profile, or a playback session of a source from a start time:
        /// the stream is described by a token naming it, as the media service hands it to a subscriber.
        /// </summary>
        private (int, JToken) Stream(JObject device, string source, string profile, string body)
        {
            JToken videoSource = device["properties"]?[VideoSources]?["videoSources"]?.FirstOrDefault(x => (string)x["videoSourceId"] == SourceId(source));
            if (videoSource == null || (profile != null && !videoSource["videoProfiles"].Any(x => (string)x["profileId"] == profile)))
            {
                return NotFound();
            }
            string name = device["id"] + "-" + videoSource["videoSourceId"];
            if (profile != null)
            {
                return Data(new JObject { ["data"] = Describe(name + "-" + profile) });
            }
            string sessionId = Guid.NewGuid().ToString("N");
            m_PlaybackSessions[sessionId] = new JObject
            {
                ["sessionId"] = sessionId,
                ["deviceId"] = device["id"],
                ["videoSourceId"] = videoSource["videoSourceId"],
                ["positionUtc"] = JObject.Parse(body)["startTimeUtc"],
                ["state"] = "paused",
                ["speed"] = 0
            };
            return Data(new JObject { ["data"] = new JObject { ["sessionId"] = sessionId, ["subscribeStream"] = Describe(name + "-" + sessionId) } });
        }

        private static JObject Describe(string streamName)
        {
            string header = Base64Url(new JObject { ["alg"] = "none", ["typ"] = "JWT" });
            string claims = Base64Url(new JObject { ["millicast"] = new JObject { ["streamName"] = streamName } });
            return new JObject { ["jwt"] = header + "." + claims + ".", ["urls"] = new JArray(), ["subscribeRequiresAuth"] = true };
        }

        /// <summary>
        /// A device as the device service lists it; with its properties, each under the camel-cased
        /// form of its name (system.media.video.sources.v1 as systemMediaVideoSourcesV1).
        /// </summary>
        private static JObject Describe(JObject device, bool withProperties)
        {
            var description = new JObject(device.Properties().Where(x => x.Name != "properties" && x.Name != "configurations" && x.Name != "recordings"));
            if (withProperties)
            {
                description["properties"] = new JObject(((JObject)device["properties"]).Properties().Select(x =>
                    new JProperty(string.Concat(x.Name.Split('.').Select((part, i) => i == 0 ? part : char.ToUpperInvariant(part[0]) + part.Substring(1))), x.Value)));
            }
            return description;
        }

        private void RaiseDeviceUpdated(JObject device)
        {
            m_Broadcast(new JObject
            {
                ["specversion"] = "1.0",
                ["id"] = Guid.NewGuid().ToString(),
                ["type"] = "io.branozo.device.updated.v1",
                ["source"] = $"tenants/{m_Tenant}/organizations/{m_Organization["id"]}/devices/{device["id"]}",
                ["subject"] = device["id"],
                ["time"] = DateTime.UtcNow,
                ["ioversion"] = ++m_EventVersion
            }.ToString(Formatting.None));
        }

        private static bool Lists(JObject device, string list, string name)
        {
            return device[list]?.Any(x => (string)x == name) == true;
        }

        /// <summary>
        /// A source id as Ion.BranoZo.Client names it ("1", or "videoinput_1:0" for the first input
        /// of a single source).
        /// </summary>
        private static string SourceId(string source)
        {
            return source?.Substring(source.LastIndexOf(':') + 1);
        }

        private static string Base64Url(JObject value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value.ToString(Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static (int, JToken) Data(JToken data)
        {
            return (200, new JObject { ["data"] = data });
        }

        private static (int, JToken) Payload(JToken payload)
        {
            return (200, new JObject { ["data"] = new JObject { ["payload"] = payload } });
        }

        private static (int, JToken) NotFound()
        {
            return (404, Error("not found"));
        }

        private static JObject Error(string message)
        {
            return new JObject { ["error"] = message };
        }
    }
}
