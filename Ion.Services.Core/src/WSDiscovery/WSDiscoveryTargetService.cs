using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Data;
using IPAddress = System.Net.IPAddress;
using Ion.Services.Core.Data.Serializers.ProbeType;
using Ion.Services.Core.Data.Serializers.HelloType;
using Ion.Services.Core.Data.Serializers.ProbeMatchesType;

namespace Ion.Services.Core.WSDiscovery
{
    public class WSDiscoveryTargetService : IDisposable
    {
        /// <summary>
        /// Namespace prefixes passed to every Serialize call; Serialize fills them with tds and tt
        /// on first use, while holding the lock.
        /// </summary>
        private static XmlSerializerNamespaces s_Namespaces = new XmlSerializerNamespaces();
        /// <summary>
        /// Serializers are cached by Type.Name rather than by the full type name, and the cache is
        /// shared by Serialize and Deserialize across all instances.
        /// </summary>
        private static Dictionary<string, XmlSerializer> s_SerializerCache = new Dictionary<string, XmlSerializer>();

        private const int APP_MAX_DELAY = 500;
        /// <summary>
        /// Each unicast reply is sent this many times. The first wait is a random value from 50 to
        /// 249 ms, because Random.Next excludes its upper bound, and each later wait doubles up to
        /// the upper delay.
        /// </summary>
        private const int UDP_UNICAST_REPEAT = 2;
        private const int UDP_UNICAST_MIN_DELAY = 50;
        private const int UDP_UNICAST_MAX_DELAY = 250;
        private const int UDP_UNICAST_UPPER_DELAY = 500;
        /// <summary>
        /// Each multicast is sent four times. With a first wait of 120 ms, the waits are 120, 240,
        /// 480, and then 500, because 960 is capped at UDP_MULTICAST_UPPER_DELAY.
        /// </summary>
        private const int UDP_MULTICAST_REPEAT = 4;
        private const int UDP_MULTICAST_MIN_DELAY = 50;
        private const int UDP_MULTICAST_MAX_DELAY = 250;
        private const int UDP_MULTICAST_UPPER_DELAY = 500;

        /// <summary>
        /// Envelope template built by the first constructed instance and reused by all later ones.
        /// {0} takes the SOAP header and {1} the body. It is used as a String.Format pattern, so it
        /// must contain no other braces.
        /// </summary>
        private static StringBuilder s_SoapEnvelope = null;

        /// <summary>
        /// Created once by StartReceivingData and reused for every receive thread started after a
        /// rebuild.
        /// </summary>
        private ThreadManagerStopHandler m_ReceiveDataThreadStopHandler = null;
        private Socket m_UdpSocket = null;
        private MulticastOption m_MulticastOption = null;

        /// <summary>
        /// Set only after the socket opened and Hello went out. Start returns early while it is
        /// true, and Dispose acts only while it is true.
        /// </summary>
        private bool m_IsStarted = false;
        /// <summary>
        /// A value of -1 means no receive thread exists; StartReceivingData creates one only in
        /// that state, and StopReceivingData restores it.
        /// </summary>
        private int m_ReceiveDataThreadId = -1;
        /// <summary>
        /// Read by the receive loop and the stop handler. It is set to true before the socket is
        /// closed, so that exceptions raised by the closed socket count as a requested stop and not
        /// as a failure.
        /// </summary>
        private bool m_ReceiveDataStopped = true;
        /// <summary>
        /// Standard WS-Discovery multicast group; 3702 below is the standard WS-Discovery port.
        /// Both the listener and the multicast sender use them.
        /// </summary>
        private IPAddress m_TargetIP = System.Net.IPAddress.Parse("239.255.255.250");
        private int m_TargetPort = 3702;
        private string m_DeviceId = string.Empty;
        private int m_EndpointPort = 80;
        private IonNetInterface m_NetIf = null;

        private int m_SocketErrorCounter = 0;

        /// <summary>
        /// Per-instance counter advanced once for each outgoing message whose header carries a
        /// MessageNumber, so the first such message is numbered 1.
        /// </summary>
        private int m_MessageNumber = 0;

        /// <summary>
        /// One static lock covers every instance. Monitor locks are reentrant, so nested calls on
        /// the same thread do not deadlock, such as Start calling InitializeMulticastSocket, which
        /// calls CloseMulticastSocket, which locks again.
        /// </summary>
        private static object s_LockObject = new object();
        /// <summary>
        /// Maps each registered URI to its scope. All keys take part in probe matching, but only
        /// non-generic scopes appear in s_ScopesType.
        /// </summary>
        private static Dictionary<string, OnVifScope> s_OnVifScopes = new Dictionary<string, OnVifScope>();
        /// <summary>
        /// Type names compared with the local part of a probe's Types value.
        /// </summary>
        private static HashSet<string> s_OnVifTypes = new HashSet<string>();
        /// <summary>
        /// Advertised scope list, rebuilt as a new object after every scope change.
        /// </summary>
        private static ScopesType s_ScopesType = null;
        /// <summary>
        /// The type advertised in Hello, Bye and match replies. It stays null until Start registers
        /// the defaults.
        /// </summary>
        private static string s_ProbeType = null;
        /// <summary>
        /// Looked up once, by the first Start that finds it null.
        /// </summary>
        private static ISystemService s_SystemService = null;

        private HelloTypeSerializer m_HelloSerializer = new HelloTypeSerializer();
        private ProbeTypeSerializer m_ProbeSerializer = new ProbeTypeSerializer();
        private ProbeMatchesTypeSerializer m_ProbeMatchesSerializer = new ProbeMatchesTypeSerializer();

        public WSDiscoveryTargetService()
        {
            // Only the first instance builds the template; later constructors reuse it.
            if (s_SoapEnvelope == null)
            {
                s_SoapEnvelope = new StringBuilder();
                s_SoapEnvelope.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                s_SoapEnvelope.AppendLine("<soapenv:Envelope xmlns:soapenv=\"http://www.w3.org/2003/05/soap-envelope\"");
                s_SoapEnvelope.AppendLine("xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\"");
                s_SoapEnvelope.AppendLine("xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\"");
                s_SoapEnvelope.AppendLine("xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\">");
                s_SoapEnvelope.AppendLine("{0}");
                s_SoapEnvelope.AppendLine("<soapenv:Body>");
                s_SoapEnvelope.AppendLine("{1}");
                s_SoapEnvelope.AppendLine("</soapenv:Body>");
                s_SoapEnvelope.AppendLine("</soapenv:Envelope>");
            }
        }

        /// <summary>
        /// The whole setup runs under the static lock, so concurrent Start calls and scope edits
        /// wait for it. The arguments are stored before the socket is tried, so they stay set even
        /// if opening fails, and Start may then be called again.
        /// </summary>
        public void Start(IonNetInterface netIf, int port, string deviceId)
        {
            lock (s_LockObject)
            {
                if (m_IsStarted)
                {
                    return;
                }

                m_NetIf = netIf;
                m_EndpointPort = port;
                m_DeviceId = deviceId;

                if (s_SystemService == null)
                {
                    s_SystemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;
                }

                // Only the listed board types get default scopes and types. On any other board,
                // both collections stay empty unless AddScope or AddType fill them, s_ScopesType
                // and s_ProbeType stay null, and Hello carries neither.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.THIS_BOARD);
                switch (boardType)
                {
                    case BoardInfoBoardType.SCB_RAPTOR:
                    case BoardInfoBoardType.AICO:
                    case BoardInfoBoardType.IPN_COPPERHEAD:
                    case BoardInfoBoardType.IPN_MILFOIL:
                    case BoardInfoBoardType.IPN_MILFOIL_ExE:
                        // Defaults are added only while the dictionary is empty. A later Start, or
                        // an AddScope made before the first Start, skips this block, which also
                        // keeps Dictionary.Add from throwing on duplicate keys.
                        if (s_OnVifScopes.Count == 0)
                        {
                            // The product name is read into a BoardInfoString and cast to string
                            // to build the hardware-specific scope.
                            BoardInfoString name = new BoardInfoString();
                            BoardInfoWrapper.GetProductName(ref name);
                            // The three bare category URIs are fixed and generic: they match probe
                            // scopes but are left out of the advertised list.
                            s_OnVifScopes.Add("onvif://www.onvif.org/hardware", new OnVifScope("onvif://www.onvif.org/hardware", true, true));
                            s_OnVifScopes.Add("onvif://www.onvif.org/type", new OnVifScope("onvif://www.onvif.org/type", true, true));
                            s_OnVifScopes.Add("onvif://www.onvif.org/name", new OnVifScope("onvif://www.onvif.org/name", false, true));

                            // These specific scopes are fixed and non-generic, so they are
                            // advertised and AddScope cannot replace them.
                            s_OnVifScopes.Add("onvif://www.onvif.org/hardware/" + (string)name, new OnVifScope("onvif://www.onvif.org/hardware/" + (string)name, true, false));
                            s_OnVifScopes.Add("onvif://www.onvif.org/type/video_encoder", new OnVifScope("onvif://www.onvif.org/type/video_encoder", true, false));
                            s_OnVifScopes.Add("onvif://www.onvif.org/type/audio_encoder", new OnVifScope("onvif://www.onvif.org/type/audio_encoder", true, false));
                            s_OnVifScopes.Add("onvif://www.onvif.org/Profile/Streaming", new OnVifScope("onvif://www.onvif.org/Profile/Streaming", true, false));
                            
                            // The name scope is neither fixed nor generic, so it is advertised and
                            // AddScope may replace it; its own Uri is the key.
                            OnVifScope scope = new OnVifNameScope(false, false);
                            s_OnVifScopes.Add(scope.Uri, scope);
                            // The advertised list is built once, after all default scopes are in
                            // place.
                            s_ScopesType = GenerateScopesType();

                            s_OnVifTypes.Add("NetworkVideoTransmitter");
                            s_OnVifTypes.Add("Device");
                            // Takes "dn:" plus whichever element the set enumerates first. The dn
                            // prefix resolves through the namespace declared in the envelope
                            // template.
                            s_ProbeType = "dn:" + s_OnVifTypes.ElementAt(0);
                        }
                        break;
                }

                // On failure the socket is already closed, m_IsStarted stays false and no Hello
                // goes out.
                if (!InitializeMulticastSocket())
                {
                    return;
                }
                // SayHello runs while the lock is held, so the multicast waits of roughly 0.75 to
                // 1.75 seconds delay other lock users too.
                SayHello();
                m_IsStarted = true;
            }
        }

        /// <summary>
        /// Needs m_NetIf from an earlier Start. It does not check m_IsStarted, so it sends even if
        /// the listening socket failed to open.
        /// </summary>
        public void SendHelloMessage()
        {
            SayHello();
        }

        /// <summary>
        /// Returns the current reference under the lock. Every scope change builds a new
        /// ScopesType, so later edits do not alter an object a caller already holds.
        /// </summary>
        public static ScopesType Scopes
        {
            get
            {
                ScopesType scopes = null;

                lock (s_LockObject)
                {
                    scopes = s_ScopesType;
                }

                return scopes;
            }
        }

        /// <summary>
        /// Exact, case-sensitive key lookup, unlike probe matching, which ignores case.
        /// </summary>
        public static bool IsScopeRegistered(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True only for a registered scope that is not fixed; unknown URIs give false.
        /// </summary>
        public static bool IsScopeConfigurable(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    return s_OnVifScopes[uri].IsFixed ? false : true;
                }

                return false;
            }

        }


        /// <summary>
        /// A new URI is added. An existing non-fixed URI is replaced with the new flags. An
        /// existing fixed URI is left unchanged without any error, so for example re-adding the
        /// video_encoder scope has no effect.
        /// </summary>
        public static void AddScope(string uri, bool isFixed, bool isGeneric)
        {
            lock (s_LockObject)
            {
                if (!s_OnVifScopes.ContainsKey(uri))
                {
                    s_OnVifScopes.Add(uri, new OnVifScope(uri,
                                                          isFixed,
                                                          isGeneric));
                    s_ScopesType = GenerateScopesType();
                }
                else
                {
                    OnVifScope scope = s_OnVifScopes[uri];
                    if (!scope.IsFixed)
                    {
                        // Replacement is done as remove then add under the same key, followed by a
                        // rebuild of the advertised list.
                        s_OnVifScopes.Remove(uri);
                        s_OnVifScopes.Add(uri, new OnVifScope(uri,
                                                              isFixed,
                                                              isGeneric));
                        s_ScopesType = GenerateScopesType();
                    }
                }
            }
        }

        /// <summary>
        /// Removes any registered URI, fixed ones included, and rebuilds the advertised list only
        /// when something was removed.
        /// </summary>
        public static void RemoveScope(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    s_OnVifScopes.Remove(uri);
                    s_ScopesType = GenerateScopesType();
                }
            }
        }

        /// <summary>
        /// Affects only probe type matching. s_ProbeType, which Hello and match replies advertise,
        /// is not recomputed.
        /// </summary>
        public static void AddType(string type)
        {
            lock (s_LockObject)
            {
                if (!s_OnVifTypes.Contains(type))
                {
                    s_OnVifTypes.Add(type);
                }
            }
        }

        /// <summary>
        /// The listening socket is closed first, and then Bye goes out through
        /// SendMulticastMessage's own socket. A second Dispose finds m_IsStarted false and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            lock (s_LockObject)
            {
                if (m_IsStarted)
                {
                    CloseMulticastSocket();
                    SayBye();
                    m_IsStarted = false;
                }
            }
        }

        private static ScopesType GenerateScopesType()
        {
            ScopesType scopes = new ScopesType();
            List<string> scopeValueList = new List<string>();
            foreach (OnVifScope scope in s_OnVifScopes.Values)
            {
                if (!scope.IsGeneric)
                {
                    scopeValueList.Add(String.Format("{0} ", scope.Uri));
                }
            }
            scopes.Text = scopeValueList.ToArray();
            return scopes;
        }

        /// <summary>
        /// Shared by Start and by the rebuild thread. It closes any existing socket, opens a new
        /// one, starts the receive thread, and reports whether both steps succeeded.
        /// </summary>
        private bool InitializeMulticastSocket()
        {
            bool success = false;
            IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Verbose, "WS-Discovery initialization. Create the multicast socket");

            try
            {
                // Errors while closing the old socket are ignored, so that a new open is still
                // attempted.
                if (m_UdpSocket != null)
                {
                    CloseMulticastSocket();
                }
            }
            catch
            {
            }

            try
            {
                OpenMulticastSocket();
                StartReceivingData();
                success = true;
                IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Info, "WS-Discovery initialization succeedded.");
            }
            catch
            {
                IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Warning, "WS-Discovery Error. Cannot open the multicast socket.");
                // Closes a partly created socket and stops a receive thread if one had already
                // started.
                CloseMulticastSocket();
            }

            return success;
        }

        /// <summary>
        /// Replaces any existing socket with a freshly created and bound one; creation errors
        /// propagate to InitializeMulticastSocket.
        /// </summary>
        private void OpenMulticastSocket()
        {
            if (m_UdpSocket != null)
            {
                CloseMulticastSocket();
            }

            CreateSocket();
        }

        /// <summary>
        /// Order matters here. Setting the stop flag first makes the receive loop treat errors from
        /// the closed socket as a stop. Closing before stopping the thread releases any pending
        /// socket call.
        /// </summary>
        private void CloseMulticastSocket()
        {
            lock (s_LockObject)
            {
                if (m_UdpSocket != null)
                {
                    try
                    {
                        m_ReceiveDataStopped = true;
                        m_UdpSocket.Close();
                        // Reached only if Close did not throw; a throw skips the thread stop, but
                        // the field is still cleared below.
                        StopReceivingData();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Cleared even when closing failed, so the next InitializeMulticastSocket creates
                // a new socket.
                m_UdpSocket = null;
            }
        }

        /// <summary>
        /// Runs on its own thread. The lock is taken inside the close and create steps, not across
        /// the whole rebuild.
        /// </summary>
        private void ReInitializeMulticastSocket()
        {
            InitializeMulticastSocket();
        }

        /// <summary>
        /// Called by the failing receive thread as it ends. The rebuild's close step stops that
        /// thread id and resets it to -1, so StartReceivingData then creates a fresh thread.
        /// </summary>
        private void OnMulticastSocketError(Exception e)
        {
            this.m_SocketErrorCounter++;
            IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Error, "WS-Discovery exception: " + e.ToString());
            Thread initThread = new Thread(ReInitializeMulticastSocket);
            initThread.Start();
        }

        /// <summary>
        /// The stop flag is cleared before the thread is created, so the new loop starts running.
        /// If a thread id is already held, no new thread is made.
        /// </summary>
        private void StartReceivingData()
        {
            if (m_ReceiveDataThreadStopHandler == null)
            {
                m_ReceiveDataThreadStopHandler = new ThreadManagerStopHandler(ReceivingDataThreadStop);
            }

            if (-1 == m_ReceiveDataThreadId)
            {
                m_ReceiveDataStopped = false;
                m_ReceiveDataThreadId = ThreadManager.GetInstance().CreateThread("WS-Discovery", ReceiveData, true, m_ReceiveDataThreadStopHandler);
            }
        }

        private void StopReceivingData()
        {
            if (m_ReceiveDataThreadId != -1)
            {
                // The flag is set again, so that a direct call also ends the loop at its next
                // check.
                m_ReceiveDataStopped = true;
                ThreadManager.GetInstance().StopThread(m_ReceiveDataThreadId, 2000);
                m_ReceiveDataThreadId = -1;
            }
        }

        /// <summary>
        /// Reports true when the thread is being aborted or a stop was requested, and false
        /// otherwise.
        /// </summary>
        private bool ReceivingDataThreadStop(int threadId, Exception e)
        {
            if (e is ThreadAbortException)
            {
                return true;
            }

            if (m_ReceiveDataStopped)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the receive loop until m_ReceiveDataStopped is set. Errors from one datagram are
        /// dropped and the loop continues, while socket errors that are not part of a stop end the
        /// loop and start a rebuild.
        /// </summary>
        private void ReceiveData()
        {
            try
            {
                int bytesRead = 0;
                // Each ReceiveFrom reads one datagram, up to 1500 bytes of it.
                byte[] buffer = new byte[1500];
                // Overwritten by each ReceiveFrom with the sender's address and port, which the
                // replies below use as their destination.
                EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);

                // With the one-second poll, a stop request is noticed within about a second, plus
                // the time of any reply still being sent.
                while (!m_ReceiveDataStopped)
                {
                    try
                    {
                        // Wait until there is data to read from the socket
                        /// NOTE: We can't do a blocking call to ReceiveFrom because the ReceivingDataThreadStop()
                        /// thread stop handler will not be called while blocked, and it is responsible for
                        /// breaking out of the loop when we stop the thread.
                        if (m_UdpSocket.Poll(1 * 1000000, SelectMode.SelectRead))
                        {
                            // Poll returns after at most 1,000,000 microseconds (one second), so
                            // the loop can re-check the stop flag.
                            bytesRead = m_UdpSocket.ReceiveFrom(buffer, ref remoteEndPoint);
                            if (bytesRead > 0)
                            {
                                // ASCII decoding turns any non-ASCII byte into '?'.
                                string messageData = Encoding.ASCII.GetString(buffer, 0, bytesRead);

                                // Load the SOAP envelope into an XmlDocument
                                XmlDocument doc = new XmlDocument();
                                // A null resolver keeps LoadXml from fetching external DTDs or
                                // entities.
                                doc.XmlResolver = null;
                                doc.LoadXml(messageData);

                                // Build a namespace manager to search the XML document when we need to
                                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                                // The prefixes here are only for the XPath queries below; the
                                // request may use any prefixes for the same namespaces.
                                nsmgr.AddNamespace("soap", "http://www.w3.org/2003/05/soap-envelope");
                                nsmgr.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                                nsmgr.AddNamespace("dn", "http://www.onvif.org/ver10/network/wsdl");

                                // Get the SOAP body node
                                XmlNode soapBody = doc.SelectSingleNode("//soap:Envelope/soap:Body", nsmgr);

                                // A datagram with no SOAP Envelope and Body is ignored, as is one
                                // whose body starts with anything other than Probe or Resolve,
                                // such as a Hello looped back from this host.
                                if (soapBody != null)
                                {
                                    // Is it a Probe request?
                                    if (soapBody.ChildNodes[0].LocalName == "Probe")
                                    {

                                        // Set by the first rule that matches. Types are checked
                                        // first, then scopes, then the empty-probe case.
                                        bool foundMatch = false;

                                        // Prepending an XML declaration makes the body content a
                                        // standalone document for the serializer. Deserialize
                                        // returns null on any failure.
                                        ProbeType probe = Deserialize("<?xml version='1.0'?>" + soapBody.InnerXml, typeof(ProbeType)) as ProbeType;

                                        /// Issue 834: If Types is empty, don't check the Types, check the scopes (or vice versa)
                                        try
                                        {
                                            // Only one qualified name is examined, and the prefix
                                            // before the first colon is dropped. For example,
                                            // "dn:NetworkVideoTransmitter" gives
                                            // ["dn","NetworkVideoTransmitter"] and matches, and an
                                            // unprefixed "Device" matches through tokens[0].
                                            if (!String.IsNullOrEmpty(probe.Types))
                                            {
                                                string[] tokens = probe.Types.Trim().Split(new char[] { ':' });
                                                string type = String.Empty;
                                                if (tokens.Length > 1)
                                                {
                                                    type = tokens[1];
                                                }
                                                else
                                                {
                                                    type = tokens[0];
                                                }
                                                if (s_OnVifTypes.Contains(type))
                                                {
                                                    foundMatch = true;
                                                    Console.WriteLine("Probe finding a match from types");
                                                }
                                            }
                                            // Scopes are checked only when the type check did not
                                            // match and the probe lists at least one scope.
                                            if (!foundMatch && probe.Scopes != null && probe.Scopes.Text != null && probe.Scopes.Text.Length > 0)
                                            {
                                                foreach (string obj in probe.Scopes.Text)
                                                {
                                                    string[] scopes = obj.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                                    foreach (string scope in scopes)
                                                    {
                                                        // Probe scopes are compared with the registered
                                                        // keys without regard to case.
                                                        string probeScope = scope.Trim();
                                                        if (s_OnVifScopes.Keys.Any(k => String.Equals(k, probeScope, StringComparison.OrdinalIgnoreCase)))
                                                        {
                                                            foundMatch = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // By C# precedence this condition reads (Scopes !=
                                            // null && Text empty) || Scopes == null. A probe with
                                            // no types and no scopes therefore matches, while a
                                            // probe whose listed scopes all fail to match does
                                            // not.
                                            if (!foundMatch && String.IsNullOrEmpty(probe.Types))
                                            {
                                                if (probe.Scopes != null && ((probe.Scopes.Text == null || probe.Scopes.Text.Length == 0)) || probe.Scopes == null)
                                                {
                                                    foundMatch = true;
                                                }
                                            }
                                            if (!foundMatch)
                                            {
                                                Console.WriteLine("Probe not finding a match");
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // Also reached when Deserialize returned null, because
                                            // probe.Types then throws. The error is printed and no
                                            // reply is sent.
                                            Console.WriteLine(e.ToString());
                                        }

                                        if (foundMatch)
                                        {
                                            // RelatesTo below carries the request's MessageID, so
                                            // the client can pair the reply with its probe.
                                            XmlNode messageId = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:MessageID", nsmgr);

                                            // We got a match so build a ProbeMatch message
                                            ProbeMatchesType probeMatches = new ProbeMatchesType();
                                            // The reply always holds a single ProbeMatch
                                            // describing this device.
                                            probeMatches.ProbeMatch = new ProbeMatchType[1];
                                            probeMatches.ProbeMatch[0] = new ProbeMatchType();

                                            probeMatches.ProbeMatch[0].EndpointReference = new EndpointReferenceType();
                                            probeMatches.ProbeMatch[0].EndpointReference.Address = new AttributedURIType();
                                            probeMatches.ProbeMatch[0].EndpointReference.Address.Value = "urn:uuid:" + m_DeviceId;
                                            probeMatches.ProbeMatch[0].Types = s_ProbeType;
                                            // Scopes takes the lock and returns the current
                                            // advertised list, or null on boards without defaults.
                                            probeMatches.ProbeMatch[0].Scopes = Scopes;
                                            // The device service address is built from the
                                            // interface's IPv4 address and the endpoint port given
                                            // to Start.
                                            probeMatches.ProbeMatch[0].XAddrs = String.Format("http://{0}:{1}/onvif/device_service", this.m_NetIf.IPv4Address, this.m_EndpointPort);
                                            probeMatches.ProbeMatch[0].MetadataVersion = 1;

                                            SoapHeader soapHeader = new SoapHeader();
                                            soapHeader.Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches";
                                            soapHeader.RelatesTo = messageId.InnerText;
                                            // The addressing fields are filled only when the
                                            // request has a ReplyTo address. Otherwise the header
                                            // carries just Action and RelatesTo, and
                                            // m_MessageNumber does not advance.
                                            XmlNode reply = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:ReplyTo/a:Address", nsmgr);
                                            if (reply != null)
                                            {
                                                soapHeader.To = reply.InnerText;
                                                soapHeader.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
                                                soapHeader.InstanceId = System.Diagnostics.Process.GetCurrentProcess().Id;
                                                m_MessageNumber++;
                                                soapHeader.MessageNumber = m_MessageNumber;
                                            }

                                            // If Serialize failed and returned null, String.Format
                                            // inserts an empty string, so the body is left empty.
                                            string soapMsg = String.Format(s_SoapEnvelope.ToString(), soapHeader.ToString(), Serialize(probeMatches));
                                            byte[] sendData = Encoding.UTF8.GetBytes(soapMsg);
                                            // The reply is unicast back to the sender's address
                                            // and port, on this same thread, so receiving pauses
                                            // while the sends wait.
                                            SendUnicastMessage(sendData, (IPEndPoint)remoteEndPoint);
                                        }
                                    }
                                    else if (soapBody.ChildNodes[0].LocalName == "Resolve")
                                    {
                                        // Deserialized the same way as a Probe; a null result
                                        // throws here and is dropped by the loop's generic catch.
                                        ResolveType resolve = Deserialize("<?xml version='1.0'?>" + soapBody.InnerXml, typeof(ResolveType)) as ResolveType;

                                        // Contains is a substring test, so any address that embeds
                                        // the device id matches, including "urn:uuid:" followed by
                                        // the id.
                                        if (resolve.EndpointReference.Address.Value.Contains(m_DeviceId))
                                        {
                                            XmlNode messageId = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:MessageID", nsmgr);

                                            // We got a match so build a ResolveMatch message
                                            ResolveMatchesType resolveMatches = new ResolveMatchesType();
                                            // Unlike ProbeMatches, the body holds a single
                                            // ResolveMatch object rather than an array.
                                            resolveMatches.ResolveMatch = new ResolveMatchType();
                                            resolveMatches.ResolveMatch.EndpointReference = new EndpointReferenceType();
                                            resolveMatches.ResolveMatch.EndpointReference.Address = new AttributedURIType();
                                            resolveMatches.ResolveMatch.EndpointReference.Address.Value = "urn:uuid:" + m_DeviceId;
                                            resolveMatches.ResolveMatch.Types = s_ProbeType;
                                            resolveMatches.ResolveMatch.Scopes = Scopes;
                                            resolveMatches.ResolveMatch.XAddrs = String.Format("http://{0}:{1}/onvif/device_service", this.m_NetIf.IPv4Address, this.m_EndpointPort);
                                            resolveMatches.ResolveMatch.MetadataVersion = 1;

                                            // The header is built like the ProbeMatches header,
                                            // except that all addressing fields are set
                                            // unconditionally.
                                            SoapHeader soapHeader = new SoapHeader();
                                            soapHeader.Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/ResolveMatches";
                                            soapHeader.RelatesTo = messageId.InnerText;
                                            XmlNode reply = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:ReplyTo/a:Address", nsmgr);
                                            soapHeader.To = reply.InnerText;
                                            soapHeader.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
                                            soapHeader.InstanceId = System.Diagnostics.Process.GetCurrentProcess().Id;
                                            m_MessageNumber++;
                                            soapHeader.MessageNumber = m_MessageNumber;

                                            string soapMsg = String.Format(s_SoapEnvelope.ToString(), soapHeader.ToString(), Serialize(resolveMatches));
                                            byte[] sendData = Encoding.UTF8.GetBytes(soapMsg);
                                            SendUnicastMessage(sendData, (IPEndPoint)remoteEndPoint);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (SocketException)
                    {
                        // While running, socket errors and disposal are rethrown to the outer
                        // catch, which ends the loop and triggers a rebuild. After a stop request
                        // they come from the closed socket, and the loop exits at its check. Any
                        // other exception, such as malformed XML, is swallowed by the last catch,
                        // and the loop moves on to the next datagram.
                        if (!m_ReceiveDataStopped)
                        {
                            throw;
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        if (!m_ReceiveDataStopped)
                        {
                            throw;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception e)
            {
                // Runs on this thread as it ends; the rebuild itself happens on a separate thread.
                OnMulticastSocketError(e);
            }
        }

        /// <summary>
        /// Builds a Hello carrying the device address, type, scopes and service address, and
        /// multicasts it. Needs m_NetIf from Start.
        /// </summary>
        private void SayHello()
        {
            HelloType hello = new HelloType();
            hello.EndpointReference = new EndpointReferenceType();
            hello.EndpointReference.Address = new AttributedURIType();
            hello.EndpointReference.Address.Value = "urn:uuid:" + m_DeviceId;
            hello.Types = s_ProbeType;
            hello.Scopes = Scopes;
            hello.XAddrs = String.Format("http://{0}:{1}/onvif/device_service", this.m_NetIf.IPv4Address, this.m_EndpointPort);
            hello.MetadataVersion = 1;

            SoapHeader soapHeader = new SoapHeader();
            soapHeader.Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/Hello";
            // To is the fixed URN that WS-Discovery uses for multicast announcements.
            soapHeader.To = "urn:schemas-xmlsoap-org:ws:2005:04:discovery";
            soapHeader.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
            // The process id serves as InstanceId and m_MessageNumber advances once per message,
            // so the pair numbers each announcement from this process.
            soapHeader.InstanceId = System.Diagnostics.Process.GetCurrentProcess().Id;
            m_MessageNumber++;
            soapHeader.MessageNumber = m_MessageNumber;

            // A failed Serialize yields an empty body, because String.Format inserts an empty
            // string for a null argument.
            string soapMsg = String.Format(s_SoapEnvelope.ToString(), soapHeader.ToString(), Serialize(hello));
            byte[] sendData = Encoding.UTF8.GetBytes(soapMsg);
            SendMulticastMessage(sendData);
        }

        /// <summary>
        /// Same content as Hello, with the Bye action. Send failures are swallowed so that Dispose
        /// can still finish.
        /// </summary>
        private void SayBye()
        {
            ByeType bye = new ByeType();
            bye.EndpointReference = new EndpointReferenceType();
            bye.EndpointReference.Address = new AttributedURIType();
            bye.EndpointReference.Address.Value = "urn:uuid:" + m_DeviceId;
            bye.Types = s_ProbeType;
            bye.Scopes = Scopes;
            bye.XAddrs = String.Format("http://{0}:{1}/onvif/device_service", this.m_NetIf.IPv4Address, this.m_EndpointPort);
            bye.MetadataVersion = 1;

            SoapHeader soapHeader = new SoapHeader();
            soapHeader.Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/Bye";
            soapHeader.To = "urn:schemas-xmlsoap-org:ws:2005:04:discovery";
            soapHeader.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
            soapHeader.InstanceId = System.Diagnostics.Process.GetCurrentProcess().Id;
            m_MessageNumber++;
            soapHeader.MessageNumber = m_MessageNumber;

            string soapMsg = String.Format(s_SoapEnvelope.ToString(), soapHeader.ToString(), Serialize(bye));
            byte[] sendData = Encoding.UTF8.GetBytes(soapMsg);

            try
            {
                SendMulticastMessage(sendData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each reply uses a new UdpClient on a system-chosen port. With a first delay of 120 ms,
        /// it waits 120 ms, sends, waits 240 ms and sends, about 360 ms in total.
        /// </summary>
        private void SendUnicastMessage(byte[] buffer, IPEndPoint remote)
        {
            using (UdpClient sendSocket = new UdpClient())
            {
                Random rand = new Random();
                int delay = rand.Next(UDP_UNICAST_MIN_DELAY, UDP_UNICAST_MAX_DELAY);
                for (int count = UDP_UNICAST_REPEAT; count > 0; count--)
                {
                    Thread.Sleep(delay);
                    sendSocket.Send(buffer, buffer.Length, remote);
                    delay = delay * 2;
                    // Caps the doubled delay; with two sends and a first delay below 250 ms, the
                    // second wait stays under 500 ms.
                    if (delay > UDP_UNICAST_UPPER_DELAY)
                    {
                        delay = UDP_UNICAST_UPPER_DELAY;
                    }
                }
                sendSocket.Close();
            }
        }

        /// <summary>
        /// A fresh socket is used for each call, and the lock is held through all four sends and
        /// their waits. Waits range from 50+100+200+400 = 750 ms up to 249+498+500+500 = 1747 ms.
        /// </summary>
        private void SendMulticastMessage(byte[] buffer)
        {
            lock (s_LockObject)
            {
                // The interface address must be a valid IPv4 string; Parse throws otherwise, and
                // only SayBye catches that.
                IPAddress localIp = IPAddress.Parse(m_NetIf.IPv4Address);
                using (Socket sendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    Random rand = new Random();
                    int delay = rand.Next(UDP_MULTICAST_MIN_DELAY, UDP_MULTICAST_MAX_DELAY);

                    // Joins the group on this interface, so the multicast goes out on that
                    // interface.
                    sendSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(m_TargetIP, localIp));
                    sendSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                    // ReuseAddress must be set before Bind, so that this socket can share port
                    // 3702 with the listening socket.
                    sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    // With loopback on, the listener on this host receives its own Hello and Bye;
                    // their body is neither Probe nor Resolve, so they are ignored.
                    sendSocket.MulticastLoopback = true;
                    // Binding to the interface address gives outgoing datagrams that source
                    // address and port 3702.
                    sendSocket.Bind(new IPEndPoint(localIp, m_TargetPort));

                    IPEndPoint remote = new IPEndPoint(m_TargetIP, m_TargetPort);
                    for (int count = UDP_MULTICAST_REPEAT; count > 0; count--)
                    {
                        Thread.Sleep(delay);
                        sendSocket.SendTo(buffer, remote);
                        delay = delay * 2;
                        if (delay > UDP_MULTICAST_UPPER_DELAY)
                        {
                            delay = UDP_MULTICAST_UPPER_DELAY;
                        }
                    }
                    sendSocket.Close();
                }
            }
        }

        /// <summary>
        /// Builds the listening socket and stores it in m_UdpSocket before configuring it, so a
        /// failure may leave a partly set-up socket there; InitializeMulticastSocket then closes
        /// it.
        /// </summary>
        private void CreateSocket()
        {
            lock (s_LockObject)
            {
                try
                {
                    m_UdpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    IPEndPoint socketAddress = null;

                    socketAddress = new IPEndPoint(IPAddress.Any, m_TargetPort);

                    // ReuseAddress is set before Bind, so that the multicast sender can also bind
                    // port 3702.
                    m_UdpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                    // Binding to Any receives on every interface, while group membership below is
                    // joined only on m_NetIf's address.
                    m_UdpSocket.Bind(socketAddress);
                    m_UdpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);

                    m_MulticastOption = new MulticastOption(m_TargetIP, IPAddress.Parse(m_NetIf.IPv4Address));
                    m_UdpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, m_MulticastOption);

                    IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Info, "WS-Discovery socket created");
                }
                catch
                {
                    IonLogger.GetInstance().Log(TraceModules.WS_DISCOVERY_TARGET_SERVICE, TraceLevel.Error, "WS-Discovery multicast socket creation failed");
                    // Rethrown, so that InitializeMulticastSocket catches it, logs, closes and
                    // reports failure.
                    throw;
                }
            }
        }

        /// <summary>
        /// Serializes under the static lock with a cached serializer. It returns the XML fragment
        /// without a declaration, or null if anything fails, including a type GetSerializer does
        /// not map.
        /// </summary>
        public string Serialize(object obj)
        {
            lock (s_LockObject)
            {
                if (s_Namespaces.Count == 0)
                {
                    s_Namespaces.Add("tds", "http://www.onvif.org/ver10/device/wsdl");
                    s_Namespaces.Add("tt", "http://www.onvif.org/ver10/schema");
                }

                StreamReader sr = null;
                MemoryStream memoryStream = null;

                string objTypeName = obj.GetType().Name;

                XmlSerializer s = null;

                try
                {
                    // The cache key is Type.Name, and whatever GetSerializer returns is stored,
                    // null included.
                    if (!s_SerializerCache.ContainsKey(objTypeName))
                    {
                        s = GetSerializer(obj.GetType());
                        s_SerializerCache[objTypeName] = s;
                    }
                    else
                    {
                        s = s_SerializerCache[objTypeName];
                    }

                    memoryStream = new MemoryStream();
                    // The XML declaration is omitted because the fragment is inserted at {1},
                    // after the template's own declaration.
                    using (XmlWriter writer = XmlWriter.Create(memoryStream, new XmlWriterSettings() { OmitXmlDeclaration = true }))
                    {
                        s.Serialize(writer, obj, s_Namespaces);
                        // The stream is rewound so that the reader returns everything written to
                        // it.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        sr = new StreamReader(memoryStream);
                        return sr.ReadToEnd();
                    }
                }
                catch
                {
                    // Null becomes an empty body when String.Format builds the envelope.
                    return null;
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Dispose();
                    }

                    if (memoryStream != null)
                    {
                        memoryStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// This generic method deserializes a target service OnVif class from an XML string.
        /// </summary>
        /// <param name="xml">The string of xml representing the object to be deserialized</param>
        /// <param name="type">The expected deserialized object type.</param>
        /// <returns>The deserialized object</returns>
        private object Deserialize(string xml, Type type)
        {
            // The lock is held while parsing, so the receive thread and any serializing caller
            // take turns with the shared cache. Any failure returns null, and callers must handle
            // that.
            lock (s_LockObject)
            {
                StringReader stringReader = null;
                try
                {

                    stringReader = new StringReader(xml);
                    string objTypeName = type.Name;

                    XmlSerializer s = null;

                    if (!s_SerializerCache.ContainsKey(objTypeName))
                    {
                        s = GetSerializer(type);
                        s_SerializerCache[objTypeName] = s;
                    }
                    else
                    {
                        s = s_SerializerCache[objTypeName];
                    }

                    // Reads through WSDiscoveryXmlReader wrapped around the string, rather than a
                    // plain XmlReader.
                    return s.Deserialize(new WSDiscoveryXmlReader(stringReader));
                }
                catch
                {
                    return null;
                }
                finally
                {
                    if (stringReader != null)
                    {
                        stringReader.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Maps each data type, by exact type, to its dedicated serializer class. A null type, a
        /// derived type or an unlisted type returns null, which makes Serialize and Deserialize
        /// fail and return null.
        /// </summary>
        public XmlSerializer GetSerializer(Type t)
        {
            if (t == null)
            {
                return null;
            }

            if (t == typeof(global::Ion.Services.Core.Data.ResolveMatchType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ResolveMatchType.ResolveMatchTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.EndpointReferenceType))
            {
                return new global::Ion.Services.Core.Data.Serializers.EndpointReferenceType.EndpointReferenceTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.AttributedURIType))
            {
                return new global::Ion.Services.Core.Data.Serializers.AttributedURIType.AttributedURITypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ReferenceParametersType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ReferenceParametersType.ReferenceParametersTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.MetadataType))
            {
                return new global::Ion.Services.Core.Data.Serializers.MetadataType.MetadataTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ScopesType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ScopesType.ScopesTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ResolveMatchesType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ResolveMatchesType.ResolveMatchesTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ResolveType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ResolveType.ResolveTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ProbeMatchType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ProbeMatchType.ProbeMatchTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ProbeMatchesType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ProbeMatchesType.ProbeMatchesTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ProbeType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ProbeType.ProbeTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.ByeType))
            {
                return new global::Ion.Services.Core.Data.Serializers.ByeType.ByeTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.HelloType))
            {
                return new global::Ion.Services.Core.Data.Serializers.HelloType.HelloTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.AttributedAnyType))
            {
                return new global::Ion.Services.Core.Data.Serializers.AttributedAnyType.AttributedAnyTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.RelatesToType))
            {
                return new global::Ion.Services.Core.Data.Serializers.RelatesToType.RelatesToTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.AttributedUnsignedLongType))
            {
                return new global::Ion.Services.Core.Data.Serializers.AttributedUnsignedLongType.AttributedUnsignedLongTypeSerializer();
            }
            else if (t == typeof(global::Ion.Services.Core.Data.AttributedQNameType))
            {
                return new global::Ion.Services.Core.Data.Serializers.AttributedQNameType.AttributedQNameTypeSerializer();
            }
            else
            {
                return null;
            }
        }
    }
}
