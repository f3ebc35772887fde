using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace IonApi
{
    /// <summary>
    /// Client of a device's ION HTTP API: GET or POST /services/&lt;service&gt;.ion?action=&lt;action&gt;
    /// (the web server reads a request's body only for an action), answered by &lt;ionrsp stat='ok|fail'&gt;&lt;service.ion&gt;&lt;action&gt;...&lt;/action&gt;&lt;/service.ion&gt;&lt;/ionrsp&gt;.
    /// Credentials go through <see cref="NetworkCredential"/>, which answers the device's Digest
    /// (or Basic) challenge.
    /// </summary>
    public class IonApiClient
    {
        #region Members

        private readonly object m_EventsLock = new object();
        private Thread m_EventsThread;
        private HttpWebRequest m_EventsRequest;
        private volatile bool m_EventsCancelled;

        /// <summary>
        /// The parameters read by <see cref="ParamList(string, int)"/> and sent by
        /// <see cref="SetParams(string, int)"/>, reached through the indexer.
        /// </summary>
        private readonly IonApiConfiguration m_Configuration = new IonApiConfiguration();

        #endregion

        #region Properties

        /// <summary>
        /// Address of the device; the local agent by default.
        /// </summary>
        public IPAddress DeviceAddress { get; set; } = IPAddress.Loopback;

        public int DevicePort { get; set; } = 80;

        public IonApiProtocol Protocol { get; set; } = IonApiProtocol.Http;

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Timeout of one request, in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 10000;

        /// <summary>
        /// True once an address and a port are known.
        /// </summary>
        public bool IsClientReady
        {
            get { return DeviceAddress != null && DevicePort > 0; }
        }

        /// <summary>
        /// The value of a parameter as the last <see cref="ParamList(string, int)"/> read it, or
        /// as set here for the next <see cref="SetParams(string, int)"/>; null when not held.
        /// </summary>
        public string this[string name]
        {
            get { return m_Configuration[name]; }
            set { m_Configuration[name] = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised on the events thread for every event the device pushes (status Multipart).
        /// </summary>
        public event IonApiEventsReceivedHandler EventsReceived;

        /// <summary>
        /// Raised once when an events connection ends: Cancelled after <see cref="CancelEvents"/>,
        /// otherwise the reason it broke.
        /// </summary>
        public event IonApiEventsCompleteHandler EventsComplete;

        #endregion

        #region Calls

        /// <summary>
        /// GET /services/&lt;service&gt;.ion?action=&lt;action&gt;&amp;&lt;query&gt;. On Completed,
        /// <paramref name="response"/> is the &lt;action&gt; element of the reply.
        /// </summary>
        public IonApiCallStatus Call(string service, string action, string query, out XElement response)
        {
            return Send(service, action, query, null, null, Timeout, out response);
        }

        /// <summary>
        /// POST of <paramref name="body"/> to /services/&lt;service&gt;.ion?action=&lt;action&gt;&amp;&lt;query&gt;.
        /// </summary>
        public IonApiCallStatus Post(string service, string action, string query, byte[] body, string contentType, out XElement response)
        {
            return Send(service, action, query, body ?? new byte[0], contentType, Timeout, out response);
        }

        /// <summary>
        /// Reads the given comma-separated parameters ("*" for all) into
        /// <paramref name="configuration"/>.
        /// </summary>
        public IonApiCallStatus ParamList(string parameters, IonApiConfiguration configuration)
        {
            return ParamList(parameters, configuration, Timeout);
        }

        /// <summary>
        /// Reads the given comma-separated parameters into the client's own values (see the
        /// indexer). <paramref name="timeoutMs"/> of 0 keeps <see cref="Timeout"/>.
        /// </summary>
        public IonApiCallStatus ParamList(string parameters, int timeoutMs)
        {
            return ParamList(parameters, m_Configuration, timeoutMs > 0 ? timeoutMs : Timeout);
        }

        private IonApiCallStatus ParamList(string parameters, IonApiConfiguration configuration, int timeoutMs)
        {
            IonApiCallStatus status = Send("configuration", "paramlist", "format=text&params=" + Uri.EscapeDataString(parameters), null, null, timeoutMs, out XElement response);
            if (status == IonApiCallStatus.Completed)
            {
                configuration.MergeText(response.Value);
            }
            return status;
        }

        /// <summary>
        /// Sets parameters on the device (setparams, text format).
        /// </summary>
        public IonApiCallStatus SetParams(IEnumerable<KeyValuePair<string, string>> values)
        {
            return SetParams(values, Timeout);
        }

        /// <summary>
        /// Sends the client's own values (see the indexer) of the given comma-separated parameters
        /// to the device. <paramref name="timeoutMs"/> of 0 keeps <see cref="Timeout"/>.
        /// </summary>
        public IonApiCallStatus SetParams(string parameters, int timeoutMs)
        {
            return SetParams(m_Configuration.ValuesOf(parameters), timeoutMs > 0 ? timeoutMs : Timeout);
        }

        private IonApiCallStatus SetParams(IEnumerable<KeyValuePair<string, string>> values, int timeoutMs)
        {
            var lines = new StringBuilder();
            foreach (var value in values)
            {
                lines.Append(value.Key).Append('=').Append(value.Value).Append('\n');
            }
            var body = new XElement("configuration.ion", new XElement("setparams", lines.ToString()));
            return Send("configuration", "setparams", "format=text", Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting)), "text/xml", timeoutMs, out XElement response);
        }

        /// <summary>
        /// Makes the device write its current configuration to storage.
        /// </summary>
        public IonApiCallStatus SaveParams()
        {
            return Call("configuration", "saveparams", null, out XElement response);
        }

        /// <summary>
        /// Downloads the system-information package. <paramref name="timeoutMs"/> of 0 keeps
        /// <see cref="Timeout"/>.
        /// </summary>
        public IonApiCallStatus SysInfo(ref string filename, ref byte[] buffer, int timeoutMs)
        {
            try
            {
                HttpWebRequest request = CreateRequest("system", "sysinfo", null, timeoutMs > 0 ? timeoutMs : Timeout);
                using (var httpResponse = (HttpWebResponse)request.GetResponse())
                using (var stream = httpResponse.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    string disposition = httpResponse.Headers["Content-Disposition"];
                    int nameIndex = disposition == null ? -1 : disposition.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
                    if (nameIndex < 0)
                    {
                        // No attachment: the device answered with an <ionrsp> error.
                        return ParseReply(memory.ToArray(), "system", "sysinfo", out XElement ignored) == IonApiCallStatus.Completed
                            ? IonApiCallStatus.Invalid : IonApiCallStatus.Error;
                    }
                    filename = disposition.Substring(nameIndex + "filename=".Length).Trim('"', ' ');
                    buffer = memory.ToArray();
                    return IonApiCallStatus.Completed;
                }
            }
            catch (WebException e)
            {
                return FromWebException(e);
            }
            catch (IOException)
            {
                return IonApiCallStatus.NotReachable;
            }
        }

        #endregion

        #region Open platform (openplatform.ion)

        /// <summary>
        /// The registered organizations, or only the one of <paramref name="organizationId"/>
        /// when given: &lt;organization&gt; elements.
        /// </summary>
        public IonApiResult OrganizationsInfo(string organizationId)
        {
            return Execute("openplatform", "organizationsinfo", Arguments("organizationid", organizationId), null);
        }

        /// <summary>
        /// The devices of an organization, or only <paramref name="deviceId"/> when given:
        /// &lt;device&gt; elements, with their &lt;videosources&gt; when asked for.
        /// </summary>
        public IonApiResult DevicesInfo(string organizationId, string deviceId, bool includeVideoSources)
        {
            return Execute("openplatform", "devicesinfo",
                Arguments("organizationid", organizationId, "deviceid", deviceId, "includevideosources", includeVideoSources ? "true" : "false"), null);
        }

        /// <summary>
        /// Activates a device; the reply holds its &lt;activationinfo&gt;.
        /// </summary>
        public IonApiResult ActivateDevice(string organizationId, string deviceId)
        {
            return Execute("openplatform", "activatedevice", Arguments("organizationid", organizationId, "deviceid", deviceId), null);
        }

        /// <summary>
        /// Deactivates a device; the reply holds its &lt;activationinfo&gt;.
        /// </summary>
        public IonApiResult DeactivateDevice(string organizationId, string deviceId)
        {
            return Execute("openplatform", "deactivatedevice", Arguments("organizationid", organizationId, "deviceid", deviceId), null);
        }

        /// <summary>
        /// The &lt;activationinfo&gt; of a device.
        /// </summary>
        public IonApiResult DeviceActivationInfo(string organizationId, string deviceId)
        {
            return Execute("openplatform", "deviceactivationinfo", Arguments("organizationid", organizationId, "deviceid", deviceId), null);
        }

        /// <summary>
        /// Registers the organization of a security key; the reply holds its
        /// &lt;organizationid&gt;.
        /// </summary>
        public IonApiResult AddSecurityKey(string securityKey)
        {
            return Execute("openplatform", "addsecuritykey", null,
                new XElement("openplatform.ion", new XElement("securitykey", securityKey)));
        }

        /// <summary>
        /// Removes an organization, found by its security key or its id.
        /// </summary>
        public IonApiResult RemoveSecurityKey(string securityKey, string organizationId)
        {
            var body = new XElement("openplatform.ion");
            if (securityKey != null)
            {
                body.Add(new XElement("securitykey", securityKey));
            }
            if (organizationId != null)
            {
                body.Add(new XElement("organizationid", organizationId));
            }
            return Execute("openplatform", "removesecuritykey", null, body);
        }

        /// <summary>
        /// A call whose reply is kept whole: GET, or POST of an XML <paramref name="body"/>.
        /// </summary>
        private IonApiResult Execute(string service, string action, string query, XElement body)
        {
            IonApiCallStatus status = body == null
                ? Call(service, action, query, out XElement response)
                : Post(service, action, query, Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting)), "text/xml", out response);
            return IonApiResult.FromReply(status, response);
        }

        /// <summary>
        /// The query of name/value pairs, leaving out the null values.
        /// </summary>
        private static string Arguments(params string[] namesAndValues)
        {
            var query = new StringBuilder();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                if (namesAndValues[i + 1] != null)
                {
                    query.Append(query.Length > 0 ? "&" : string.Empty)
                         .Append(namesAndValues[i]).Append('=').Append(Uri.EscapeDataString(namesAndValues[i + 1]));
                }
            }
            return query.ToString();
        }

        #endregion

        #region Events connection

        /// <summary>
        /// Opens a persistent events connection (system.ion events) subscribed to the given
        /// topics from every source, and returns at once. Events arrive through
        /// <see cref="EventsReceived"/> until the connection ends.
        /// </summary>
        public void Events(IList<string> topics)
        {
            Events(topics.Select(topic => topic + ":*").ToList(), 30, Timeout);
        }

        /// <summary>
        /// Opens a persistent events connection with one subscription ("event:source", or
        /// "event:source:board") each, a heartbeat every <paramref name="heartbeat"/> seconds and
        /// <paramref name="timeoutMs"/> to open it, and returns at once.
        /// </summary>
        public void Events(IList<string> subscriptions, int heartbeat, int timeoutMs)
        {
            var query = new StringBuilder("heartbeat=" + heartbeat);
            for (int i = 0; i < subscriptions.Count; i++)
            {
                query.AppendFormat("&subs{0}={1}", i + 1, Uri.EscapeDataString(subscriptions[i] + ":on"));
            }

            lock (m_EventsLock)
            {
                m_EventsCancelled = false;
                m_EventsThread = new Thread(() => ReadEvents(query.ToString(), heartbeat, timeoutMs))
                {
                    IsBackground = true,
                    Name = "IonApi events"
                };
                m_EventsThread.Start();
            }
        }

        /// <summary>
        /// Closes the events connection, if any.
        /// </summary>
        public void CancelEvents()
        {
            lock (m_EventsLock)
            {
                m_EventsCancelled = true;
                m_EventsRequest?.Abort();
                m_EventsRequest = null;
            }
        }

        private void ReadEvents(string query, int heartbeat, int timeoutMs)
        {
            IonApiCallStatus status;
            try
            {
                HttpWebRequest request = CreateRequest("system", "events", query, timeoutMs);
                // Two heartbeats without a word mean the connection is gone.
                request.ReadWriteTimeout = heartbeat * 2000;
                lock (m_EventsLock)
                {
                    if (m_EventsCancelled)
                    {
                        EventsComplete?.Invoke(IonApiCallStatus.Cancelled);
                        return;
                    }
                    m_EventsRequest = request;
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    status = ReadEventParts(stream);
                }
            }
            catch (WebException e)
            {
                status = FromWebException(e);
            }
            catch (IOException)
            {
                status = IonApiCallStatus.NotReachable;
            }
            catch (System.Xml.XmlException)
            {
                status = IonApiCallStatus.Invalid;
            }

            EventsComplete?.Invoke(m_EventsCancelled ? IonApiCallStatus.Cancelled : status);
        }

        /// <summary>
        /// Reads the parts of the multipart/x-mixed-replace event stream: header lines, a blank
        /// line, then Content-Length bytes of &lt;ionrsp&gt;&lt;system.ion&gt;&lt;events&gt;.
        /// </summary>
        private IonApiCallStatus ReadEventParts(Stream stream)
        {
            while (!m_EventsCancelled)
            {
                int contentLength = -1;
                string line;
                do
                {
                    line = ReadLine(stream);
                    if (line == null)
                    {
                        return IonApiCallStatus.Completed;
                    }
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        contentLength = int.Parse(line.Substring("Content-Length:".Length).Trim());
                    }
                }
                while (line.Length > 0 || contentLength < 0);

                byte[] part = new byte[contentLength];
                int read = 0;
                while (read < contentLength)
                {
                    int count = stream.Read(part, read, contentLength - read);
                    if (count <= 0)
                    {
                        return IonApiCallStatus.Completed;
                    }
                    read += count;
                }

                if (ParseReply(part, "system", "events", out XElement events) != IonApiCallStatus.Completed)
                {
                    return IonApiCallStatus.Error;
                }
                foreach (XElement element in events.Elements("event"))
                {
                    EventsReceived?.Invoke(IonApiCallStatus.Multipart, IonApiEvent.FromElement(element));
                }
            }
            return IonApiCallStatus.Cancelled;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        #endregion

        #region Helpers

        private IonApiCallStatus Send(string service, string action, string query, byte[] body, string contentType, int timeoutMs, out XElement response)
        {
            response = null;
            try
            {
                HttpWebRequest request = CreateRequest(service, action, query, timeoutMs);
                if (body != null)
                {
                    request.Method = "POST";
                    request.ContentType = contentType;
                    request.ContentLength = body.Length;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(body, 0, body.Length);
                    }
                }

                using (var httpResponse = (HttpWebResponse)request.GetResponse())
                using (var stream = httpResponse.GetResponseStream())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return ParseReply(memory.ToArray(), service, action, out response);
                }
            }
            catch (WebException e)
            {
                return FromWebException(e);
            }
            catch (IOException)
            {
                return IonApiCallStatus.NotReachable;
            }
        }

        private HttpWebRequest CreateRequest(string service, string action, string query, int timeoutMs)
        {
            var uri = new UriBuilder(Protocol == IonApiProtocol.Https ? "https" : "http", DeviceAddress.ToString(), DevicePort,
                                     "/services/" + service + ".ion")
            {
                Query = "action=" + action + (string.IsNullOrEmpty(query) ? string.Empty : "&" + query)
            }.Uri;

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = timeoutMs;
            request.ReadWriteTimeout = timeoutMs;
            request.KeepAlive = false;
            if (!string.IsNullOrEmpty(Username))
            {
                // Answered after the device's challenge: no PreAuthenticate, with which Mono sends
                // Basic first and then leaves the Digest challenge unanswered.
                request.Credentials = new NetworkCredential(Username, Password ?? string.Empty);
            }
            return request;
        }

        /// <summary>
        /// Checks the &lt;ionrsp stat&gt; of a reply and returns its
        /// &lt;service.ion&gt;&lt;action&gt; element. A setparams reply names a parameter the
        /// device refused without a value (text form) or with a stat other than ok (XML form):
        /// the call is then an error.
        /// </summary>
        private static IonApiCallStatus ParseReply(byte[] reply, string service, string action, out XElement response)
        {
            response = null;
            XDocument document;
            try
            {
                using (var reader = new StreamReader(new MemoryStream(reply), Encoding.UTF8))
                {
                    document = XDocument.Load(reader);
                }
            }
            catch (System.Xml.XmlException)
            {
                return IonApiCallStatus.Invalid;
            }

            XElement root = document.Root;
            if (root == null || root.Name.LocalName != "ionrsp")
            {
                return IonApiCallStatus.Invalid;
            }
            if (!string.Equals((string)root.Attribute("stat"), "ok", StringComparison.OrdinalIgnoreCase))
            {
                response = root;
                return IonApiCallStatus.Error;
            }

            response = root.Element(service + ".ion")?.Element(action) ?? root;
            bool refused = action == "setparams" && (response.HasElements
                ? response.Descendants().Any(element => element.Attribute("stat") != null && (string)element.Attribute("stat") != "ok")
                : response.Value.Split('\r', '\n').Any(line => line.Trim().Length > 0 && line.IndexOf('=') < 0));
            return refused ? IonApiCallStatus.Error : IonApiCallStatus.Completed;
        }

        private static IonApiCallStatus FromWebException(WebException e)
        {
            switch (e.Status)
            {
                case WebExceptionStatus.Timeout:
                    return IonApiCallStatus.Timeout;
                case WebExceptionStatus.RequestCanceled:
                    return IonApiCallStatus.Cancelled;
                case WebExceptionStatus.ProtocolError:
                    return ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized
                        ? IonApiCallStatus.Unauthorized : IonApiCallStatus.Error;
                default:
                    return IonApiCallStatus.NotReachable;
            }
        }

        #endregion
    }
}
