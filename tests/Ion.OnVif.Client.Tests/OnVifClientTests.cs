/*
 * Runs the ONVIF client helper and its SOAP call path against a loopback HTTP listener that plays
 * the device. Each test builds a TestDevice with a table of canned replies keyed by the local name
 * of the request body element, calls the client, then inspects what the device recorded. The
 * device keeps request bodies and headers as parallel lists in arrival order, and counts the
 * UsernameTokens whose digest did or did not match its password. A call with no canned reply gets
 * HTTP 400 and one fixed SOAP fault, which two tests use to make a step fail. Disposing the device
 * closes the listener and so ends its serving thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Ion.Soap.Common;
using Xunit;

namespace Ion.OnVif.Client.Tests
{
    /// <summary>
    /// A device on 127.0.0.1 played by an HttpListener: it answers the calls by the local name of
    /// the body element, records each body and checks each WS-Security UsernameToken it gets.
    /// </summary>
    internal sealed class TestDevice : IDisposable
    {
        /// <summary>
        /// The envelope declares the prefixes the canned replies use (tt, tds, trt, tptz, ter), so
        /// a reply fragment can be dropped into {0} as it is. A reply with any other prefix has to
        /// declare it itself, as the PullMessages reply does.
        /// </summary>
        private const string c_Envelope = "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tt=\"http://www.onvif.org/ver10/schema\" xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\" xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" xmlns:ter=\"http://www.onvif.org/ver10/error\"><s:Body>{0}</s:Body></s:Envelope>";

        private readonly HttpListener m_Listener = new HttpListener();
        /// <summary>
        /// Built once in the constructor from the caller's factory and looked up by the body's
        /// local name, so the URL path a request was sent to plays no part in which reply it gets.
        /// </summary>
        private readonly Dictionary<string, string> m_Replies;
        private readonly string m_Password;

        /// <summary>
        /// Bodies and Headers grow together inside the lock, one entry each per request, so index i
        /// of both belongs to the same request. A request without a Header puts null in Headers.
        /// </summary>
        public readonly List<XmlElement> Bodies = new List<XmlElement>();
        public readonly List<XmlElement> Headers = new List<XmlElement>();
        /// <summary>
        /// Counts only requests that carried a UsernameToken; a request without one changes neither
        /// counter.
        /// </summary>
        public int VerifiedTokens;
        public int FailedTokens;

        public TestDevice(string password, Func<string, Dictionary<string, string>> replies)
        {
            // Binding port 0 makes the OS pick a free loopback port. The probe is stopped at once
            // so that HttpListener can take that port through its prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            m_Password = password;
            // The factory gets the base URL with the chosen port, so replies such as GetServices
            // can hand out service addresses that lead back to this same listener.
            m_Replies = replies(string.Format("http://127.0.0.1:{0}", Port));
            m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
            m_Listener.Start();
            // A background thread does not keep the test process alive if Dispose is never
            // reached.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; }

        /// <summary>
        /// Handles one request at a time: it parses the body as XML, records it, checks the token,
        /// then picks the reply and writes it inside the SOAP 1.2 envelope.
        /// </summary>
        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Dispose closes the listener, which makes GetContext throw. The catch turns
                    // that into the end of this thread instead of an unhandled exception on it.
                    context = m_Listener.GetContext();
                }
                catch
                {
                    return;
                }

                XmlDocument request = new XmlDocument();
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    request.LoadXml(reader.ReadToEnd());
                }

                XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("s", "http://www.w3.org/2003/05/soap-envelope");
                ns.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
                ns.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                // SelectSingleNode gives null when the header or the token is absent, and the
                // digest check below is then skipped.
                XmlElement token = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Header/wsse:Security/wsse:UsernameToken", ns);
                XmlElement body = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", ns);

                string reply;
                // One lock covers both list appends and both counters, so they change together.
                lock (Bodies)
                {
                    Bodies.Add(body);
                    Headers.Add((XmlElement)request.SelectSingleNode("/s:Envelope/s:Header", ns));
                    if (token != null)
                    {
                        // Recomputes the WS-Security password digest, Base64(SHA-1(nonce + Created
                        // + password)), from the decoded nonce bytes followed by the UTF-8 bytes
                        // of Created and the password. Example: a 16-byte nonce, an ASCII Created
                        // value of 20 characters and "secret" give a hash input of 16 + 20 + 6 =
                        // 42 bytes. The expected value is then the 28-character Base64 of the
                        // 20-byte SHA-1 result.
                        byte[] nonce = Convert.FromBase64String(token.SelectSingleNode("wsse:Nonce", ns).InnerText);
                        byte[] rest = Encoding.UTF8.GetBytes(token.SelectSingleNode("wsu:Created", ns).InnerText + m_Password);
                        byte[] input = new byte[nonce.Length + rest.Length];
                        nonce.CopyTo(input, 0);
                        rest.CopyTo(input, nonce.Length);
                        string expected = Convert.ToBase64String(SHA1.Create().ComputeHash(input));
                        // This is an exact string match, so a digest built from any other
                        // password, nonce or Created text counts as failed.
                        if (token.SelectSingleNode("wsse:Password", ns).InnerText == expected)
                        {
                            VerifiedTokens++;
                        }
                        else
                        {
                            FailedTokens++;
                        }
                    }
                }

                // A body name with no canned reply gets status 400 and the fault below. Its Sender
                // code, its InvalidArgVal and NoProfile subcodes and its reason text are exactly
                // what FaultReply_IsParsedIntoSoapException checks.
                if (m_Replies.TryGetValue(body.LocalName, out reply) == false)
                {
                    context.Response.StatusCode = 400;
                    reply = "<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>ter:InvalidArgVal</s:Value><s:Subcode><s:Value>ter:NoProfile</s:Value></s:Subcode></s:Subcode></s:Code><s:Reason><s:Text xml:lang=\"en\">No such profile</s:Text></s:Reason></s:Fault>";
                }

                // The fault goes into the same envelope as normal replies, and its ter prefix
                // resolves only through the envelope's declarations.
                byte[] bytes = Encoding.UTF8.GetBytes(string.Format(c_Envelope, reply));
                context.Response.ContentType = "application/soap+xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends it, so the client sees a 400 status with the fault as
                // the body.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }

    /// <summary>
    /// Each test starts its own TestDevice on its own free port and disposes it when it ends.
    /// </summary>
    public class OnVifClientTests
    {
        [Fact]
        public void Helper_ReadsDeviceAndProfiles_AndMovesPtz_WithVerifiedUsernameTokens()
        {
            // The device reports this moment as its UTC clock, so the time the client reads from
            // it matches the test machine's clock.
            DateTime now = DateTime.UtcNow;
            // The device checks digests against "secret", the same password the helper gets below;
            // the token counters depend on the two being equal.
            using (TestDevice device = new TestDevice("secret", baseUrl => new Dictionary<string, string>
            {
                ["GetNetworkInterfaces"] = "<tds:GetNetworkInterfacesResponse><tds:NetworkInterfaces token=\"eth0\"><tt:Enabled>true</tt:Enabled><tt:Info><tt:HwAddress>00:11:22:33:44:55</tt:HwAddress></tt:Info></tds:NetworkInterfaces></tds:GetNetworkInterfacesResponse>",
                ["GetSystemDateAndTime"] = string.Format("<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>NTP</tt:DateTimeType><tt:DaylightSavings>false</tt:DaylightSavings><tt:UTCDateTime><tt:Time><tt:Hour>{0}</tt:Hour><tt:Minute>{1}</tt:Minute><tt:Second>{2}</tt:Second></tt:Time><tt:Date><tt:Year>{3}</tt:Year><tt:Month>{4}</tt:Month><tt:Day>{5}</tt:Day></tt:Date></tt:UTCDateTime></tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>", now.Hour, now.Minute, now.Second, now.Year, now.Month, now.Day),
                ["GetServices"] = "<tds:GetServicesResponse><tds:Service><tds:Namespace>http://www.onvif.org/ver10/device/wsdl</tds:Namespace><tds:XAddr>" + baseUrl + "/onvif/device_service</tds:XAddr></tds:Service><tds:Service><tds:Namespace>http://www.onvif.org/ver20/ptz/wsdl</tds:Namespace><tds:XAddr>" + baseUrl + "/onvif/ptz</tds:XAddr></tds:Service></tds:GetServicesResponse>",
                ["GetScopes"] = "<tds:GetScopesResponse><tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>onvif://www.onvif.org/Profile/Streaming</tt:ScopeItem></tds:Scopes></tds:GetScopesResponse>",
                ["GetProfiles"] = "<trt:GetProfilesResponse><trt:Profiles token=\"p1\" fixed=\"true\"><tt:Name>Main</tt:Name><tt:VideoEncoderConfiguration token=\"ve1\"><tt:Name>H264</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>H264</tt:Encoding><tt:Resolution><tt:Width>1920</tt:Width><tt:Height>1080</tt:Height></tt:Resolution></tt:VideoEncoderConfiguration><tt:PTZConfiguration token=\"ptz1\"><tt:Name>PTZ</tt:Name><tt:UseCount>1</tt:UseCount><tt:NodeToken>n1</tt:NodeToken><tt:DefaultContinuousPanTiltVelocitySpace>http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace</tt:DefaultContinuousPanTiltVelocitySpace></tt:PTZConfiguration></trt:Profiles></trt:GetProfilesResponse>",
                ["GetDeviceInformation"] = "<tds:GetDeviceInformationResponse><tds:Manufacturer>Acme</tds:Manufacturer><tds:Model>Cam1</tds:Model><tds:FirmwareVersion>1.0</tds:FirmwareVersion><tds:SerialNumber>SN42</tds:SerialNumber><tds:HardwareId>HW7</tds:HardwareId></tds:GetDeviceInformationResponse>",
                ["ContinuousMove"] = "<tptz:ContinuousMoveResponse/>"
            }))
            {
                OnVifClientHelper helper = OnVifClientHelper.GetInstance("127.0.0.1", device.Port);
                helper.Username = "admin";
                helper.Password = "secret";

                Assert.True(helper.IsConnected);
                // These values come straight from the GetDeviceInformation reply in the table
                // above.
                Assert.Equal("Acme", helper.Manufacturer);
                Assert.Equal("Cam1", helper.Model);
                Assert.Equal("SN42", helper.SerialNumber);

                // The canned reply holds one profile, so Assert.Single returns it, with its video
                // encoder Encoding text mapped to VideoEncoding.H264.
                List<Profile> profiles = helper.GetProfiles();
                Assert.Equal("p1", Assert.Single(profiles).token);
                Assert.Equal(VideoEncoding.H264, profiles[0].VideoEncoderConfiguration.Encoding);

                // The assertions below check the request the device recorded. 0.5 and -0.25 must
                // appear as the PanTilt x and y attributes, and 5 as the xs:duration PT5S.
                helper.ContinuousMove("p1", 0.5f, -0.25f, 0.0f, 5);

                // Find returns the first recorded body with that name, or null if the call never
                // reached the device.
                XmlElement move = device.Bodies.Find(b => b.LocalName == "ContinuousMove");
                Assert.NotNull(move);
                Assert.Equal("p1", move["ProfileToken", "http://www.onvif.org/ver20/ptz/wsdl"].InnerText);
                XmlElement panTilt = move["Velocity", "http://www.onvif.org/ver20/ptz/wsdl"]["PanTilt", "http://www.onvif.org/ver10/schema"];
                Assert.Equal("0.5", panTilt.GetAttribute("x"));
                Assert.Equal("-0.25", panTilt.GetAttribute("y"));
                Assert.Equal("PT5S", move["Timeout", "http://www.onvif.org/ver20/ptz/wsdl"].InnerText);

                // At least one request carried a UsernameToken and none carried a wrong digest;
                // requests without a token count either way for neither.
                Assert.True(device.VerifiedTokens > 0);
                Assert.Equal(0, device.FailedTokens);
            }
        }

        [Fact]
        public void GetOrCreateProfile_KeepsAnExistingProfile_WhenAddingAConfigurationFails()
        {
            DateTime now = DateTime.UtcNow;
            // The device already holds a non-fixed profile "user" with no configurations. Because
            // it also has a DeleteProfile reply, a delete would succeed and be recorded if the
            // helper sent one.
            using (TestDevice device = new TestDevice("secret", baseUrl => new Dictionary<string, string>
            {
                ["GetNetworkInterfaces"] = "<tds:GetNetworkInterfacesResponse><tds:NetworkInterfaces token=\"eth0\"><tt:Enabled>true</tt:Enabled><tt:Info><tt:HwAddress>00:11:22:33:44:55</tt:HwAddress></tt:Info></tds:NetworkInterfaces></tds:GetNetworkInterfacesResponse>",
                ["GetSystemDateAndTime"] = string.Format("<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>NTP</tt:DateTimeType><tt:DaylightSavings>false</tt:DaylightSavings><tt:UTCDateTime><tt:Time><tt:Hour>{0}</tt:Hour><tt:Minute>{1}</tt:Minute><tt:Second>{2}</tt:Second></tt:Time><tt:Date><tt:Year>{3}</tt:Year><tt:Month>{4}</tt:Month><tt:Day>{5}</tt:Day></tt:Date></tt:UTCDateTime></tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>", now.Hour, now.Minute, now.Second, now.Year, now.Month, now.Day),
                ["GetServices"] = "<tds:GetServicesResponse><tds:Service><tds:Namespace>http://www.onvif.org/ver10/device/wsdl</tds:Namespace><tds:XAddr>" + baseUrl + "/onvif/device_service</tds:XAddr></tds:Service></tds:GetServicesResponse>",
                ["GetScopes"] = "<tds:GetScopesResponse><tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>onvif://www.onvif.org/Profile/Streaming</tt:ScopeItem></tds:Scopes></tds:GetScopesResponse>",
                ["GetProfiles"] = "<trt:GetProfilesResponse><trt:Profiles token=\"user\" fixed=\"false\"><tt:Name>User</tt:Name></trt:Profiles></trt:GetProfilesResponse>",
                ["GetProfile"] = "<trt:GetProfileResponse><trt:Profile token=\"user\" fixed=\"false\"><tt:Name>User</tt:Name></trt:Profile></trt:GetProfileResponse>",
                ["GetDeviceInformation"] = "<tds:GetDeviceInformationResponse><tds:Manufacturer>Acme</tds:Manufacturer><tds:Model>Cam1</tds:Model><tds:FirmwareVersion>1.0</tds:FirmwareVersion><tds:SerialNumber>SN42</tds:SerialNumber><tds:HardwareId>HW7</tds:HardwareId></tds:GetDeviceInformationResponse>",
                ["DeleteProfile"] = "<trt:DeleteProfileResponse/>"
            }))
            {
                OnVifClientHelper helper = OnVifClientHelper.GetInstance("127.0.0.1", device.Port);
                helper.Username = "admin";
                helper.Password = "secret";
                Assert.True(helper.IsConnected);

                // The device refuses AddVideoSourceConfiguration (no reply is set for it).
                Assert.Null(helper.GetOrCreateProfile("User", "user", "vs1", "ve1"));

                // AddVideoSourceConfiguration reached the device, and because no DeleteProfile
                // followed, the profile that existed before the failed step is left in place.
                Assert.Contains(device.Bodies, b => b.LocalName == "AddVideoSourceConfiguration");
                Assert.DoesNotContain(device.Bodies, b => b.LocalName == "DeleteProfile");
            }
        }

        /// <summary>
        /// The calls on a pull point subscription carry the reference parameter the device gave with
        /// the subscription in their header.
        /// </summary>
        [Fact]
        public void SubscriptionCalls_SendTheReferenceParameterInTheirHeader()
        {
            // Only PullMessages has a canned reply and the other three calls get the 400 fault.
            // The test only inspects the recorded requests, not the outcome of each call.
            using (TestDevice device = new TestDevice("secret", baseUrl => new Dictionary<string, string>
            {
                ["PullMessages"] = "<tev:PullMessagesResponse xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\"/>"
            }))
            {
                OnVifClientHelper helper = OnVifClientHelper.GetInstance("127.0.0.1", device.Port);
                helper.Username = "admin";
                helper.Password = "secret";
                XmlDocument reference = new XmlDocument();
                // The reference parameter is an element in its own namespace, and the loop below
                // finds it in each recorded Header by that namespace and local name.
                reference.LoadXml("<dom0:SubscriptionId xmlns:dom0=\"http://www.example.com/subscription\">7</dom0:SubscriptionId>");
                string endpoint = string.Format("http://127.0.0.1:{0}/onvif/subscription", device.Port);

                // BeginPullMessages completes asynchronously and its callback sets this event. The
                // test waits up to 30 s before making the synchronous calls, so PullMessages has
                // been recorded by then.
                ManualResetEvent pulled = new ManualResetEvent(false);
                helper.BeginPullMessages(endpoint, reference.DocumentElement, 1, 1, result => pulled.Set());
                Assert.True(pulled.WaitOne(30000));
                helper.SetSynchronizationPoint(endpoint, reference.DocumentElement);
                helper.Renew(endpoint, 60, reference.DocumentElement);
                helper.Unsubscribe(endpoint, reference.DocumentElement);

                string[] calls = { "PullMessages", "SetSynchronizationPoint", "Renew", "Unsubscribe" };
                foreach (string call in calls)
                {
                    // FindIndex gives -1 when a call was never recorded, and the Headers indexer
                    // then throws and fails the test. A header without the parameter yields null
                    // through ?. and fails the Equal.
                    XmlElement header = device.Headers[device.Bodies.FindIndex(b => b.LocalName == call)];
                    Assert.Equal("7", header["SubscriptionId", "http://www.example.com/subscription"]?.InnerText);
                }
            }
        }

        [Fact]
        public void FaultReply_IsParsedIntoSoapException()
        {
            // With an empty reply table, the device answers every call with the 400 fault.
            using (TestDevice device = new TestDevice("secret", baseUrl => new Dictionary<string, string>()))
            {
                // The media GetProfile call is built by hand rather than through the helper,
                // setting action, namespaces, service path, request and response types, body
                // object, endpoint and credentials directly.
                SoapCallHelper call = new SoapCallHelper
                {
                    Action = Namespaces.wsdl_Media + "/GetProfile",
                    RequestNamespace = Namespaces.wsdl_Media,
                    ResponseNamespace = Namespaces.wsdl_Media,
                    OnVifService = "/onvif/media_service",
                    RequestType = typeof(Media.GetProfile),
                    ResponseType = typeof(Media.GetProfileResponse),
                    RequestObject = new Media.GetProfile { ProfileToken = "missing" },
                    Host = "127.0.0.1",
                    Port = device.Port,
                    Username = "admin",
                    Password = "secret"
                };

                // The 400 status surfaces as a WebException, and the parsed fault is read
                // afterwards from call.CallContext.
                WebException error = Assert.Throws<WebException>(() => OnVifClient.OnVifHttpRequest(call));

                Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)error.Response).StatusCode);
                SoapException fault = Assert.IsType<SoapException>(call.CallContext.SoapException);
                // Each fault level maps to its own enum: s:Sender to SoapErrorCode, the outer
                // subcode to SoapErrorSubCode and the nested one to SoapErrorSubSubCode. The
                // reason is the s:Text content.
                Assert.Equal(SoapErrorCode.Sender, fault.ErrorCode);
                Assert.Equal(SoapErrorSubCode.InvalidArgVal, fault.Subcode);
                Assert.Equal(SoapErrorSubSubCode.NoProfile, fault.SubSubcode);
                Assert.Equal("No such profile", fault.Reason);

                // Callers rewind the exception's response and parse the fault again.
                Stream body = error.Response.GetResponseStream();
                // Seeking to 0 makes ReadToEnd return the whole fault body, wherever earlier reads
                // left the stream. Seek throws if the stream cannot seek.
                body.Seek(0, SeekOrigin.Begin);
                Assert.NotNull(SoapHelper.ParseException(new StreamReader(body).ReadToEnd()));
            }
        }
    }
}
