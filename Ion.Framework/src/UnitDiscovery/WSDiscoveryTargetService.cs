/*
 * Runs the device side of WS-Discovery on one network interface, plus a probing session that looks
 * for other devices. Start records the interface address, service port, device id and interface
 * id, then, if the discovery feature is enabled, opens a listening multicast socket whose receive
 * thread answers Probe and Resolve requests with unicast replies, and multicasts a Hello; Dispose
 * closes that socket and multicasts a Bye. A probing session opens a second socket on a random
 * port, multicasts Probe messages, and raises the static DeviceDiscovered event for each usable
 * ProbeMatch it receives, re-probing after five quiet minutes. Outgoing bodies are XML-serialized
 * with cached serializers and set into a shared envelope template whose {0} takes the SOAP header
 * and {1} the body. s_LockObject guards the start state and the multicast sockets, and
 * m_LockProbing guards the probing socket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Ion.Common;
using Ion.Framework.Core;
using Ion.Framework.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery.Serializers;
using Ion.Soap.Common;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Framework.UnitDiscovery
{
    // The framework has copies of these SOAP enums; SoapException takes the Ion.Soap.Common ones.
    using SoapErrorCode = Ion.Soap.Common.SoapErrorCode;
    using SoapDiscoveryErrorSubCode = Ion.Soap.Common.SoapDiscoveryErrorSubCode;

    /// <summary>
    /// Each instance serves one interface. The envelope template, serializer cache, s_LockObject
    /// and the DeviceDiscovered event are static, so they are shared by every instance.
    /// </summary>
    internal class WSDiscoveryTargetService : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Builds the shared envelope template only when no earlier instance has built it; later
        /// instances reuse the same StringBuilder.
        /// </summary>
        public WSDiscoveryTargetService()
        {
            if (s_SoapEnvelope == null)
            {
                s_SoapEnvelope = new StringBuilder();
                s_SoapEnvelope.AppendLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
                // The prefixes declared on the Envelope are in scope for both the header text and
                // the body text inserted below.
                s_SoapEnvelope.AppendLine(@"<soapenv:Envelope xmlns:soapenv=""http://www.w3.org/2003/05/soap-envelope""");
                s_SoapEnvelope.AppendLine(@"xmlns:a=""http://schemas.xmlsoap.org/ws/2004/08/addressing""");
                s_SoapEnvelope.AppendLine(@"xmlns:d=""http://schemas.xmlsoap.org/ws/2005/04/discovery""");
                s_SoapEnvelope.AppendLine(@"xmlns:dn=""http://www.onvif.org/ver10/network/wsdl""");
                s_SoapEnvelope.AppendLine(@"xmlns:tds=""http://www.onvif.org/ver10/device/wsdl""");
                s_SoapEnvelope.AppendLine(@"xmlns:tt=""http://www.onvif.org/ver10/schema"">");
                // Header slot. The template has no Header element of its own, so this slot holds
                // whatever SoapHeader.ToString() produces.
                s_SoapEnvelope.AppendLine(@"{0}");
                s_SoapEnvelope.AppendLine(@"<soapenv:Body>");
                // Body slot. Serialize writes without an XML declaration, so its output can sit
                // directly inside the Body element.
                s_SoapEnvelope.AppendLine(@"{1}");
                s_SoapEnvelope.AppendLine(@"</soapenv:Body>");
                s_SoapEnvelope.AppendLine(@"</soapenv:Envelope>");
            }
        }
        #endregion

        #region Public Methods

        // Starts the unit discovery service
        public void Start(System.Net.IPAddress netIf, int port, int interfaceId, string deviceId)
        {
            // s_LockObject is static, so Start and Dispose of every instance are serialized with
            // each other and with the multicast socket helpers, which take the same lock again. C#
            // locks are re-entrant, so those nested calls do not block on this thread.
            lock (s_LockObject)
            {
                //Is already started
                if (m_IsStarted)
                {
                    // A second Start is ignored: the binding address, port and ids keep the values
                    // from the first call until Dispose clears m_IsStarted.
                    return;
                }

                //This is a binding address (IP) of an available network interface
                m_BindingAddress = netIf;

                m_EndpointPort = port;
                m_DeviceId = deviceId;
                // The interface id is used only by StartProbingSession, to look up this
                // interface's connected property.
                m_InterfaceId = interfaceId;


                // When the feature is off, no socket is opened and no Hello is sent. m_IsStarted
                // still becomes true, so Dispose will still run its close-and-Bye path.
                if (ProductManager.GetInstance().IsFeatureSupported("onvif.discovery") == true)
                {
                    //Create the socket
                    InitializeMulticastSocket();
                    //Send the Hello message
                    SayHello();
                }
                m_IsStarted = true;
            }
        }

        /// <summary>
        /// Multicasts a Hello on demand. Neither m_IsStarted nor the feature flag is checked here.
        /// </summary>
        public void SendHelloMessage()
        {
            SayHello();
        }

        /// <summary>
        /// Multicasts a Bye on demand, with the same lack of state checks as SendHelloMessage.
        /// </summary>
        public void SendByeMessage()
        {
            SayBye();
        }

        /// <summary>
        /// Start receiving discovery probe matches
        /// </summary>
        public void StartProbingSession()
        {
            // m_LockProbing serializes starting, stopping and disposing of the probing socket. The
            // private helpers called below take it again, which the re-entrant lock allows.
            lock(m_LockProbing)
            {
                // The property name embeds the interface id; for example, interface 1 gives
                // system.networkinterface_1.connected. A missing property counts as connected, and
                // only an explicit false value stops the session.
                PropertyDescription connected = ServiceManager.GetInstance().GetPropertyDescription(string.Format("system.networkinterface_{0}.connected", m_InterfaceId));
                if (connected != null && !Convert.ToBoolean(connected.Value))
                {
                    Console.WriteLine(string.Format("StartProbingSession - not connected {0}", m_BindingAddress));
                    return;
                }

                // The socket and its receive thread are created once per session. Later calls
                // reuse them and only send a new round of probes.
                if (m_UdpSocketProbing == null)
                {
                    OpenProbingSocket();
                    StartReceivingProbingData();
                }

                // One probe round. SendProbe rebuilds the socket and tries once more if the send
                // throws.
                SendProbe();
            }
        }

        /// <summary>
        /// Closes the probing socket and stops its receive thread. When no session is open, it does
        /// nothing.
        /// </summary>
        public void StopProbingSession()
        {
            lock (m_LockProbing)
            {
                if (m_UdpSocketProbing != null)
                {
                    CloseProbingSocket();
                }
            }
        }

        /// <summary>
        /// Raised on a probing receive thread once for each ProbeMatch that yields a usable
        /// address. Because the event is static, handlers receive matches from the probing sessions
        /// of every instance. ProcessReceivedData skips parsing entirely when no handler is
        /// attached.
        /// </summary>
        public static event DeviceDiscoveredHandler DeviceDiscovered;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Shuts down in reverse order to Start. The receive thread and listening socket are
        /// stopped first, then the Bye goes out over a temporary socket that SendMulticastMessage
        /// creates. The probing session is then closed under its own lock.
        /// </summary>
        public void Dispose()
        {
            lock (s_LockObject)
            {
                if (m_IsStarted)
                {
                    CloseMulticastSocket();

                    //Send a Bye
                    SayBye();

                    // Clearing the flag lets a later Start bind again and send a new Hello.
                    m_IsStarted = false;
                }
            }

            lock (m_LockProbing)
            {
                if (m_UdpSocketProbing != null)
                {
                    CloseProbingSocket();
                }
            }
        }

        #endregion

        #region Multicast Socket

        /// <summary>
        /// Returns true when the socket was created and its receive thread started. On any failure
        /// it logs, closes the partial socket and returns false, and no exception escapes. This
        /// matters because ReInitializeMulticastSocket runs this method on a bare thread. Start
        /// ignores the result.
        /// </summary>
        private bool InitializeMulticastSocket()
        {
            bool retval = false;

            // Do cleanup
            IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Debug, "WS-Discovery initialization. Create the multicast socket");
            // An existing socket is closed first. A failure to close is only logged, so opening a
            // new socket is still attempted.
            if(m_UdpSocket != null)
            {
              try
              {
                // Close the old socket instance
                CloseMulticastSocket();
              }
              catch
              {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Warn, "WS-Discovery Error. Cannot close the multicast socket.");
              }
            }

            // Open new socket
            try
            {
                // CreateSocket rethrows on failure; the catch below then logs the error and closes
                // whatever was created.
                OpenMulticastSocket();
      
                //Start listening
                StartReceivingData();

                retval = true;
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "WS-Discovery initialization succeedded.");
            }
            catch
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Warn, "WS-Discovery Error. Cannot open the multicast socket.");
                CloseMulticastSocket();
            }

            return retval;
        }
  
        /// <summary>
        /// OpenMulticastSocket replaces any current listening socket with a new one from
        /// CreateSocket.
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
        /// The receive thread is stopped before the socket is closed, so its loop exits through
        /// m_ReceiveDataStopped. The field is set to null even when closing throws, so the next
        /// open always starts from a new socket.
        /// </summary>
        private void CloseMulticastSocket()
        {
            lock (s_LockObject)
            {
                if (m_UdpSocket != null)
                {
                    try
                    {
                        StopReceivingData();
                        m_UdpSocket.Close();
                    }
                    catch (System.Exception ex)
                    {
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "Could not close socket or thread : " + ex.Message);
                    }
                }

                m_UdpSocket = null;
            }
        }

        /// <summary>
        /// Wraps InitializeMulticastSocket in a void method so it fits the ThreadStart delegate
        /// used by OnMulticastSocketError.
        /// </summary>
        private void ReInitializeMulticastSocket()
        {
            InitializeMulticastSocket();
        }

        /// <summary>
        /// Called on the receive thread when its loop ends with an exception. Reopening is handed
        /// to a new thread so the failing thread can return. That new thread closes the old socket,
        /// which stops the recorded receive thread id, then creates a new socket and receive
        /// thread.
        /// </summary>
        private void OnMulticastSocketError(System.Exception e)
        {
            IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "WS-Discovery exception: " + e.ToString());
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(ReInitializeMulticastSocket));
            t.Start();
        }

        #endregion

        #region Receive Data on Multicast Socket

        /// <summary>
        /// The stop-handler delegate is created once and reused. A thread is created only when no
        /// id is recorded (-1), so a call while the thread exists does nothing.
        /// </summary>
        private void StartReceivingData()
        {
            if (m_ReceiveDataThreadStopHandler == null)
                m_ReceiveDataThreadStopHandler = new ThreadManagerStopHandler(ReceivingDataThreadStop);
      
            if (-1 == m_ReceiveDataThreadId)
            {
                m_ReceiveDataStopped = false;
                m_ReceiveDataThreadId = ThreadManager.GetInstance().CreateThread("WS-Discovery", new System.Threading.ThreadStart(ReceiveData), true, m_ReceiveDataThreadStopHandler);
            }
        }

        private void StopReceivingData()
        {
            if (m_ReceiveDataThreadId != -1)
            {
                m_ReceiveDataStopped = true;
                // The flag is set first, then the method waits. The loop polls in one-second
                // steps, so it normally sees the flag well within the 10000 ms given to
                // StopThread.
                ThreadManager.GetInstance().StopThread(m_ReceiveDataThreadId, 10000);
                // Resetting the id to -1 lets StartReceivingData create a new thread later.
                m_ReceiveDataThreadId = -1;
            }
        }

        /// <summary>
        /// Stop callback registered with ThreadManager. It returns true only after
        /// StopReceivingData has set m_ReceiveDataStopped, and false otherwise. The thread id and
        /// exception arguments are not examined.
        /// </summary>
        private bool ReceivingDataThreadStop(int threadId, Exception e)
        {
            if (m_ReceiveDataStopped)
                return true;
            return false;
        }

        /// <summary>
        /// Receive loop of the listening socket. Each datagram is decoded, parsed as a SOAP
        /// envelope and, if the first Body child is Probe or Resolve, answered by unicast to the
        /// sender's endpoint. Errors in a single datagram are logged and the loop continues. Only a
        /// SocketException while running, or an exception outside the per-pass try, leaves the
        /// loop, and that triggers a reopen.
        /// </summary>
        private void ReceiveData()
        {
            try
            {
                int count;
                // One buffer is reused for every datagram, and only the first count bytes are
                // decoded.
                byte[] buffer = new byte[8192];
                EndPoint emitter = new IPEndPoint(IPAddress.Any, 0);
                // Flood guards: the first error in a run is logged at Error and repeats at Debug.
                // A pass that completes without an exception resets the guard.
                bool exceptionFloodGuard = false;
                bool innerExceptionFloodGuard = false;

                while (!m_ReceiveDataStopped)
                {
                    try
                    {
                        // Poll waits at most one second (1000000 microseconds), so the stop flag
                        // is checked again at least once a second even when no traffic arrives.
                        if (m_UdpSocket.Poll(1000000, SelectMode.SelectRead))
                        {
                            count = m_UdpSocket.ReceiveFrom(buffer, ref emitter);

                            if (count > 0)
                            {
                                // ASCII decoding turns every non-ASCII byte into '?' before the
                                // text is parsed as XML.
                                string encoded = System.Text.Encoding.ASCII.GetString(buffer, 0, count);

                                XmlDocument doc = new XmlDocument();
                                // With no resolver, external entities and DTD references in
                                // received XML are not fetched.
                                doc.XmlResolver = null;
                                doc.LoadXml(encoded);

                                XmlNamespaceManager nsman = new XmlNamespaceManager(doc.NameTable);

                                nsman.AddNamespace("soap", "http://www.w3.org/2003/05/soap-envelope");
                                nsman.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                                nsman.AddNamespace("dn", "http://www.onvif.org/ver10/network/wsdl");

                                // The message kind is decided only by the local name of Body's
                                // first child, so any namespace prefix on it is accepted.
                                XmlNode body = doc.SelectSingleNode("//soap:Envelope/soap:Body", nsman);

                                if ((body != null) && (body.ChildNodes != null) && (body.ChildNodes.Count > 0))
                                {
                                    // PROBE received
                                    if (body.ChildNodes[0].LocalName == "Probe")
                                    {
                                        bool matchProbe = false;
                                        // Deserialize returns null when parsing fails. A null
                                        // probe then throws inside the try below, the exception is
                                        // logged, and matchProbe stays false, so no reply is sent.
                                        ProbeType probe = (ProbeType)Deserialize("<?xml version='1.0'?>" + body.InnerXml, typeof(ProbeType));

                                        try
                                        {
                                            if (!string.IsNullOrEmpty(probe.Types))
                                            {
                                                // Types are split on both colons and spaces, so
                                                // prefixes and local names are checked separately.
                                                // For example, "dn:NetworkVideoTransmitter
                                                // tds:Device" checks dn, NetworkVideoTransmitter,
                                                // tds and Device, and any registered piece counts as
                                                // a match.
                                                matchProbe = probe.Types?.Trim().Split(new[] {':', ' '}, StringSplitOptions.RemoveEmptyEntries).Any(t => DiscoveryHelper.GetInstance().IsTypeRegistered(t)) ?? false;
                                            }
                                            
                                            // When Types did not match, a MatchBy rule other than
                                            // the accepted URI (compared case-insensitively)
                                            // throws a SoapException. The catch below only logs
                                            // it, so nothing is sent back and the probe gets no
                                            // reply.
                                            if (!matchProbe && probe.Scopes != null && !string.IsNullOrEmpty(probe.Scopes.MatchBy) && string.Compare("onvif://www.onvif.org", probe.Scopes.MatchBy, true) != 0)
                                            {
                                                throw new SoapException(SoapErrorCode.Sender, SoapDiscoveryErrorSubCode.MatchingRuleNotSupported, SoapFaultReason.SupportedMatchingRules, SoapDiscoveryFaultDetail.SupportedMatchingRules);
                                            }

                                            // Scopes are consulted only when Types produced no
                                            // match.
                                            if (!matchProbe && probe.Scopes?.Text != null && probe.Scopes.Text.Length != 0)
                                            {
                                                foreach (string scopes in probe.Scopes.Text)
                                                {
                                                    // Scope values are trimmed and looked up as given, then
                                                    // lowercased, so a registered scope matches in its own
                                                    // case, and one stored in lower case in any case.
                                                    matchProbe = scopes.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Any(scope => DiscoveryHelper.GetInstance().IsScopeRegistered(scope.Trim()) || DiscoveryHelper.GetInstance().IsScopeRegistered(scope.Trim().ToLower()));
                                                }
                                            }

                                            // A probe that names neither types nor scopes (Types
                                            // empty, and Scopes either absent or without Text
                                            // entries) matches every device.
                                            if (!matchProbe && string.IsNullOrEmpty(probe.Types) && (probe.Scopes != null && (probe.Scopes.Text == null || probe.Scopes.Text.Length == 0) || probe.Scopes == null) )
                                            {
                                                matchProbe = true;
                                            }

                                            // Reached only when the checks above finished without
                                            // an exception; it re-enables Error-level logging for
                                            // the next failure.
                                            innerExceptionFloodGuard = false;
                                        }
                                        catch (SoapException se)
                                        {
                                            // A rejected matching rule is expected input and is
                                            // logged at Debug only.
                                            m_Logger.Log(TraceModule.System, TraceLevel.Debug, $"DiscoveryHelper::ReceiveData: Soap exception: {se}");
                                        }
                                        catch (Exception ie) when (!innerExceptionFloodGuard)
                                        {
                                            m_Logger.Log(TraceModule.System, TraceLevel.Error, $"DiscoveryHelper::ReceiveData: Error the WS-Discovery probing: {ie}");
                                            innerExceptionFloodGuard = true;
                                        }
                                        catch (Exception ie) when (innerExceptionFloodGuard)
                                        {
                                            m_Logger.Log(TraceModule.System, TraceLevel.Debug, $"DiscoveryHelper::ReceiveData: Error the WS-Discovery probing: {ie}");
                                        }

                                        if (matchProbe)
                                        {
                                            // Respond to the probe
                                            XmlNode probeId = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:MessageID", nsman);

                                            // A single ProbeMatch describing this device, with the
                                            // same endpoint address, types, scopes and XAddrs as
                                            // Hello. MetadataVersion is fixed at 1.
                                            ProbeMatchesType pmt = new ProbeMatchesType();
                                            pmt.ProbeMatch = new ProbeMatchType[]
                                            {
                                                new ProbeMatchType()
                                                {
                                                    EndpointReference = new EndpointReferenceType()
                                                    {
                                                        Address = new AttributedURIType()
                                                        {
                                                            Value = "urn:uuid:" + m_DeviceId
                                                        }
                                                    },
                                                    Types = DiscoveryHelper.GetInstance().ProbeTypes(),
                                                    Scopes = DiscoveryHelper.GetInstance().Scopes,
                                                    XAddrs = string.Format("http://{0}:{1}/onvif/device_service", m_BindingAddress, m_EndpointPort),
                                                    MetadataVersion = 1
                                                }
                                            };

                                            SoapHeader header = new SoapHeader()
                                            {
                                                Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches",
                                                RelatesTo = probeId.InnerText
                                            };


                                            // To, a new MessageID, InstanceId and the next
                                            // MessageNumber are set only when the probe carried a
                                            // ReplyTo address; otherwise the header holds only
                                            // Action and RelatesTo. In both cases the reply is
                                            // sent to the emitter endpoint, not to the ReplyTo
                                            // address.
                                            XmlNode probeReplyTo = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:ReplyTo/a:Address", nsman);
                                            if (probeReplyTo != null)
                                            {
                                                header.To = probeReplyTo.InnerText;
                                                header.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
                                                // The process id serves as InstanceId, the same
                                                // value Hello and Bye carry.
                                                header.InstanceId = Process.GetCurrentProcess().Id;
                                                // m_MessageNumber is shared by Hello, Bye and both
                                                // reply kinds, so numbers rise across all messages
                                                // of this instance.
                                                ++m_MessageNumber;
                                                header.MessageNumber = m_MessageNumber;
                                            }

                                            string envelope = string.Format(s_SoapEnvelope.ToString(), header.ToString(), Serialize(pmt));

                                            // SendUnicastMessage sleeps between its two sends, so
                                            // this receive loop is blocked for about 150 to 750 ms
                                            // per reply.
                                            SendUnicastMessage(Encoding.UTF8.GetBytes(envelope), (IPEndPoint)emitter);
                                        }
                                    }

                                    // RESOLVE received
                                    else if (body.ChildNodes[0].LocalName == "Resolve")
                                    {
                                        // A Resolve is answered only when its endpoint address
                                        // contains this device id as a substring. A null result or
                                        // a missing address throws here and is logged by the
                                        // per-pass catch.
                                        ResolveType resolve = (ResolveType)Deserialize("<?xml version='1.0'?>" + body.InnerXml, typeof(ResolveType));

                                        if (resolve.EndpointReference.Address.Value.Contains(m_DeviceId))
                                        {
                                            // Respond to the resolve
                                            XmlNode resolveId = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:MessageID", nsman);
                                            // ResolveMatches holds one match object rather than an
                                            // array, filled with the same fields as a ProbeMatch.
                                            ResolveMatchesType rmt = new ResolveMatchesType()
                                            {
                                                ResolveMatch = new ResolveMatchType()
                                                {
                                                    EndpointReference = new EndpointReferenceType()
                                                    {
                                                        Address = new AttributedURIType()
                                                        {
                                                            Value = "urn:uuid:" + m_DeviceId
                                                        }
                                                    },
                                                    Types = DiscoveryHelper.GetInstance().ProbeTypes(),
                                                    Scopes = DiscoveryHelper.GetInstance().Scopes,
                                                    XAddrs = string.Format("http://{0}:{1}/onvif/device_service", m_BindingAddress, m_EndpointPort),
                                                    MetadataVersion = 1
                                                }
                                            };


                                            SoapHeader header = new SoapHeader()
                                            {
                                                Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/ResolveMatches",
                                                RelatesTo = resolveId.InnerText
                                            };

                                            // The same ReplyTo rule applies here as for probe
                                            // replies: header fields are set only when ReplyTo is
                                            // present, and the reply still goes to the emitter.
                                            XmlNode probeReplyTo = doc.SelectSingleNode("//soap:Envelope/soap:Header/a:ReplyTo/a:Address", nsman);
                                            if (probeReplyTo != null)
                                            {
                                                header.To = probeReplyTo.InnerText;
                                                header.MessageID = "uuid:" + Guid.NewGuid().ToString("D");
                                                header.InstanceId = Process.GetCurrentProcess().Id;
                                                ++m_MessageNumber;
                                                header.MessageNumber = m_MessageNumber;
                                            }

                                            string envelope = string.Format(s_SoapEnvelope.ToString(), header.ToString(), Serialize(rmt));

                                            SendUnicastMessage(Encoding.UTF8.GetBytes(envelope), (IPEndPoint)emitter);
                                        }
                                    }
                                }
                            }
                        }

                        // Reached only after a pass without an exception; it re-enables
                        // Error-level logging for the loop.
                        exceptionFloodGuard = false;
                    }
                    catch (SocketException) when (!m_ReceiveDataStopped)
                    {
                        // A failing receive socket leaves the loop, so the outer catch reopens it.
                        throw;
                    }
                    catch (XmlException xmle)
                    {
                        // Malformed XML is logged at Debug only, and the next datagram is read.
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Debug, $"DiscoveryHelper::ReceiveData: XML exception: {xmle}");
                    }
                    catch (Exception e) when (!exceptionFloodGuard)
                    {
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, $"DiscoveryHelper::ReceiveData: exception: {e}");
                        exceptionFloodGuard = true;
                    }
                    catch (Exception e) when (exceptionFloodGuard)
                    {
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Debug, $"DiscoveryHelper::ReceiveData: exception: {e}");
                    }
                }
            }
            catch (Exception e)
            {
                // Runs on the receive thread as it exits. OnMulticastSocketError performs the
                // reopen on a separate thread.
                OnMulticastSocketError(e);
            }
        }

        #endregion

        #region Unicast socket
        /// <summary>
        /// Any earlier probing socket and its thread are closed before a new socket is created, so
        /// at most one probing socket is held.
        /// </summary>
        private void OpenProbingSocket()
        {
            lock (m_LockProbing)
            {
                if (m_UdpSocketProbing != null)
                {
                    CloseProbingSocket();
                }

                CreateProbingSocket();
            }
        }

        /// <summary>
        /// Stops the probing receive thread, then closes the socket. The field is cleared whether
        /// or not closing succeeds. The flood guard allows only one Error-level log for repeated
        /// close failures until a close succeeds.
        /// </summary>
        private void CloseProbingSocket()
        {
            lock (m_LockProbing)
            {
                if (m_UdpSocketProbing != null)
                {
                    try
                    {
                        StopReceivingProbingData();
                        m_UdpSocketProbing.Close();
                        m_UdpSocketProbingExceptionFloodGuard = false;
                    }
                    catch (SocketException se)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Debug, $"DiscoveryHelper::CloseProbingSocket: Could not close probing socket: {se}.");
                    }
                    catch (Exception e) when (!m_UdpSocketProbingExceptionFloodGuard)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, $"DiscoveryHelper::CloseProbingSocket: Could not close probing socket: {e}.");
                        m_UdpSocketProbingExceptionFloodGuard = true;
                    }
                    catch (Exception e)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Debug, $"DiscoveryHelper::CloseProbingSocket: Could not close probing socket: {e}.");
                    }
                }

                m_UdpSocketProbing = null;
            }
        }

        /// <summary>
        /// Starts the probing receive thread only when no id is recorded. Unlike the multicast
        /// thread, it is created without a stop handler.
        /// </summary>
        private void StartReceivingProbingData()
        {
            if (-1 == m_ReceiveProbingDataThreadId)
            {
                m_ReceiveProbingDataStopped = false;
                m_ReceiveProbingDataThreadId = ThreadManager.GetInstance().CreateThread("WS-Discovery Probing", new System.Threading.ThreadStart(ReceiveProbingData), true);
            }
        }

        private void StopReceivingProbingData()
        {
            if (m_ReceiveProbingDataThreadId != -1)
            {
                // The stop flag is checked by ReceiveProbingData on each pass. StopThread is given
                // up to 10000 ms, and the id is then reset to -1 so a new thread can start.
                m_ReceiveProbingDataStopped = true;
                ThreadManager.GetInstance().StopThread(m_ReceiveProbingDataThreadId, 10000);
                m_ReceiveProbingDataThreadId = -1;
            }
        }

        /// <summary>
        /// Receive loop of the probing session. Datagrams go to ProcessReceivedData. When a
        /// one-second poll brings nothing and more than five minutes have passed, probes are sent
        /// again and the timer restarts. One SocketException warning is logged per round. A
        /// disposed socket or an unbound socket ends the loop, and other errors are logged at Info.
        /// </summary>
        private void ReceiveProbingData()
        {
            byte[] buffer = new byte[8192];
            EndPoint emitter = new IPEndPoint(IPAddress.Any, 0);

            Stopwatch sw = Stopwatch.StartNew();
            // Allows one SocketException warning per five-minute round; the flag is reset after
            // each re-probe.
            bool tryToReconnectSocket = true;

            while (!m_ReceiveProbingDataStopped)
            {
                int recvBytes = 0;

                try
                {
                    if (m_UdpSocketProbing.Poll(1000000, SelectMode.SelectRead))
                    {
                        recvBytes = m_UdpSocketProbing.ReceiveFrom(buffer, ref emitter);
                    }

                    // recvBytes stays 0 when the poll times out, so a quiet interval falls through
                    // to the five-minute timer check.
                    if (recvBytes > 0)
                    {
                        ProcessReceivedData(buffer, recvBytes);
                    }
                    else if (sw.Elapsed.TotalMinutes > 5)
                    {
                        // The re-probe uses this same socket, so its answers come back into this
                        // loop.
                        SendDiscoveryMessages();

                        sw.Restart();
                        tryToReconnectSocket = true;
                    }
                }
                catch (SocketException se)
                {
                    if (tryToReconnectSocket)
                    {
                        tryToReconnectSocket = false;
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, string.Format("Failed to send discovery message to {0}:{1} : {2}", m_TargetIP, m_TargetPort, se.Message));
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Closing the socket through CloseProbingSocket can surface here as
                    // ObjectDisposedException, which ends the thread.
                    break;
                }
                catch (Exception e)
                {
                    // An unbound socket ends the loop; otherwise the error is logged and receiving
                    // continues.
                    if (!m_UdpSocketProbing.IsBound)
                    {
                        break;
                    }

                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Info, e.ToString());
                }
                finally
                {
                    // The buffer is zeroed after every pass, so no bytes from an earlier datagram
                    // remain in it.
                    Array.Clear(buffer, 0, buffer.Length);
                }
            }
        }

        /// <summary>
        /// Parses one reply received on the probing socket and raises DeviceDiscovered for each
        /// ProbeMatch with a usable address. Bodies other than ProbeMatches are ignored, and so is
        /// everything when no handler is attached. A failing match is logged and skipped without
        /// affecting the others. Any wider failure is logged at Info and the datagram is dropped.
        /// </summary>
        private void ProcessReceivedData(byte[] data, int count)
        {
            try
            {
                string encoded = System.Text.Encoding.ASCII.GetString(data, 0, count);

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(encoded);

                XmlNamespaceManager nsman = new XmlNamespaceManager(doc.NameTable);

                nsman.AddNamespace("soap", "http://www.w3.org/2003/05/soap-envelope");
                nsman.AddNamespace("a", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                nsman.AddNamespace("dn", "http://www.onvif.org/ver10/network/wsdl");

                XmlNode body = doc.SelectSingleNode("//soap:Envelope/soap:Body", nsman);
                if (DeviceDiscovered != null && body != null && body.ChildNodes.Count > 0 && body.ChildNodes[0].LocalName == "ProbeMatches")
                {
                    // A null result from Deserialize is skipped. Only non-null entries of
                    // ProbeMatch are processed.
                    ProbeMatchesType pmts = (ProbeMatchesType)Deserialize("<?xml version='1.0'?>" + body.InnerXml, typeof(ProbeMatchesType));
                    if (pmts != null)
                    {
                        foreach (var pmt in pmts.ProbeMatch.Where(pmt => pmt != null))
                        {
                            try
                            {
                                // The endpoint address is lowercased and then stripped of
                                // urn:uuid:, so the prefix is removed in any letter case. For
                                // example, URN:UUID:ABC-1 becomes abc-1.
                                string uniqueId = pmt.EndpointReference.Address.Value.ToString().ToLower().Replace("urn:uuid:", "");
                                // Matches whose XAddrs yield no usable URI are skipped without
                                // logging.
                                var uri = GetUriFromXAddrs(pmt.XAddrs);
                                if (uri == null) continue;

                                // Scope values are found by path segment. For example, a scope
                                // ending in /hardware/ModelX yields FromUri of ModelX. A missing
                                // scope gives an empty string, and a null Scopes throws into the
                                // per-match catch.
                                string model = GetValueFromScopes(pmt.Scopes.Text, "hardware");
                                string name = GetValueFromScopes(pmt.Scopes.Text, "name");
                                string company = GetValueFromScopes(pmt.Scopes.Text, "manufacturer");

                                // IPAddress.Parse needs the XAddrs host to be a literal IP
                                // address; a host name throws and the match is skipped. An http
                                // URI without an explicit port reports port 80, which
                                // Convert.ToUInt16 stores as the API port.
                                var details = new OnVifUnitDiscoveryEntry()
                                {
                                    DiscoveryProtocols = UnitDiscoveryProtocol.OnVif,
                                    DeviceProtocols = DeviceProtocol.OnVif,
                                    UniqueId = uniqueId,
                                    IpAddress = IPAddress.Parse(uri.Host),
                                    ApiPort = Convert.ToUInt16(uri.Port),
                                    Model = model,
                                    Name = name,
                                    Company = company,
                                    DiscoveryState = UnitDiscoveryState.Unknown
                                };

                                // Handlers run synchronously on the probing receive thread, so a
                                // slow handler delays reading the next datagram.
                                DeviceDiscovered(details);
                            }
                            catch (Exception ex)
                            {
                                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Info, $"Error processing device: {ex}");
                                continue; // Ignore invalid probe matches
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Info, $"Error in ProcessReceivedData: {ex}");
            }
        }

        private static Uri GetUriFromXAddrs(string xAddrs)
        {
            Uri badLink = null;

            var entities = xAddrs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var xAddr in entities)
            {
                // A malformed entry makes the Uri constructor throw; ProcessReceivedData catches
                // this and skips the match.
                var validatedUri = new Uri(xAddr);

                if (validatedUri.Port != 443)
                {
                    if (!validatedUri.AbsoluteUri.StartsWith("http://169.254", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return validatedUri; // Good link found, return it.
                    }

                    if (badLink == null)
                    {
                        badLink = validatedUri; // bad link found, don't return, keep it to fall back on.
                    }
                }
            }

            return badLink;
        }


        private static string GetValueFromScopes(IEnumerable<string> scopes, string prefix)
        {
            return scopes
                .SelectMany(s => s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(
                    t =>
                    {
                        Uri uri;
                        if (Uri.TryCreate(t, UriKind.RelativeOrAbsolute, out uri)
                            && uri.AbsolutePath.Contains("/" + prefix + "/"))
                        {
                            return StringUtility.FromUri(uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1));
                        }
                        return null;
                    })
                .FirstOrDefault(v => v != null) ?? String.Empty;
        }

        /// <summary>
        /// Builds a Hello with this device's endpoint, types, scopes and XAddrs, wraps it in the
        /// envelope with the Hello action and the discovery To URN, and multicasts it. A
        /// SocketException, as when the interface is down, is logged as a warning and not rethrown.
        /// Other exceptions reach the caller.
        /// </summary>
        private void SayHello()
        {

            HelloType hello = new HelloType()
            {
                EndpointReference = new EndpointReferenceType()
                {
                    Address = new AttributedURIType()
                    {
                        Value = "urn:uuid:" + m_DeviceId
                    }
                },
                Types = DiscoveryHelper.GetInstance().ProbeTypes(),
                Scopes = DiscoveryHelper.GetInstance().Scopes,
                XAddrs = string.Format("http://{0}:{1}/onvif/device_service", m_BindingAddress, m_EndpointPort),
                MetadataVersion = 1
            };

            SoapHeader header = new SoapHeader()
            {
                Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/Hello",
                To = "urn:schemas-xmlsoap-org:ws:2005:04:discovery",
                MessageID = "uuid:" + Guid.NewGuid().ToString("D"),
                InstanceId = Process.GetCurrentProcess().Id
            };
            // Each Hello takes the next shared message number.
            ++m_MessageNumber;
            header.MessageNumber = m_MessageNumber;

            string envelope = string.Format(s_SoapEnvelope.ToString(), header.ToString(), Serialize(hello));

            byte[] buffer = Encoding.UTF8.GetBytes(envelope);

            try
            {
                SendMulticastMessage(buffer, false);
            }
            catch (SocketException se)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, string.Format("Failed to send Discovery Hello message from {0} (interface may be down) : {1}", m_BindingAddress, se.Message));
            }
        }

        /// <summary>
        /// Mirrors SayHello with the Bye action. Dispose calls it after the listening socket is
        /// closed; SendMulticastMessage sends over its own temporary socket.
        /// </summary>
        private void SayBye()
        {
            ByeType bye = new ByeType()
            {
                EndpointReference = new EndpointReferenceType()
                {
                    Address = new AttributedURIType()
                    {
                        Value = "urn:uuid:" + m_DeviceId
                    }
                },
                Types = DiscoveryHelper.GetInstance().ProbeTypes(),
                Scopes = DiscoveryHelper.GetInstance().Scopes,
                XAddrs = string.Format("http://{0}:{1}/onvif/device_service", m_BindingAddress, m_EndpointPort),
                MetadataVersion = 1
            };

            SoapHeader header = new SoapHeader()
            {
                Action = "http://schemas.xmlsoap.org/ws/2005/04/discovery/Bye",
                To = "urn:schemas-xmlsoap-org:ws:2005:04:discovery",
                MessageID = "uuid:" + Guid.NewGuid().ToString("D"),
                InstanceId = Process.GetCurrentProcess().Id
            };
            // Bye shares the same counter, so its number follows any earlier Hello or reply.
            ++m_MessageNumber;
            header.MessageNumber = m_MessageNumber;

            string envelope = string.Format(s_SoapEnvelope.ToString(), header.ToString(), Serialize(bye));

            byte[] buffer = Encoding.UTF8.GetBytes(envelope);

            try
            {
                SendMulticastMessage(buffer, false);
            }
            catch (SocketException se)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, string.Format("Failed to send Discovery Bye message from {0} (interface may be down) : {1}", m_BindingAddress, se.Message));
            }
        }

        /// <summary>
        /// Sends one probe round. If the round throws, the session is closed, a new socket and
        /// receive thread are created, and one more round is tried; a second failure is only
        /// logged. recreateSocket is false exactly when that rebuild is needed. StartProbingSession
        /// calls this while holding m_LockProbing, which StopProbingSession takes again
        /// re-entrantly.
        /// </summary>
        private void SendProbe()
        {
            bool recreateSocket = true;

            try
            {
                SendDiscoveryMessages();
            }
            catch
            {
                recreateSocket = false;
            }

            if (!recreateSocket)
            {
                StopProbingSession();
                OpenProbingSocket();
                StartReceivingProbingData();

                try
                {
                    SendDiscoveryMessages();
                }
                catch (Exception e)
                {
                    IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warn, string.Format("Failed to send discovery message to {0}:{1} : {2}", m_TargetIP, m_TargetPort, e.Message));
                }
            }
        }

        private void SendDiscoveryMessages()
        {
            if (m_TargetIP != null)
            {
                IPEndPoint endPoint = new IPEndPoint(m_TargetIP, m_TargetPort);
                SendDiscoveryMessage(endPoint, Resources.DiscoveryDevice, "tds:Device");
                SendDiscoveryMessage(endPoint, Resources.DiscoveryNetworkVideoTransmitter, "dn:NetworkVideoTransmitter");
                SendDiscoveryMessage(endPoint, Resources.DiscoveryNetworkVideoTransmitter, "dn:video_encoder");
            }
        }

        private void SendDiscoveryMessage(IPEndPoint endPoint, string resource, string type)
        {
            // The template receives a new message GUID as {0} and the type name as {1}.
            string message = string.Format(resource, Guid.NewGuid().ToString("D"), type);

            byte[] data = Encoding.UTF8.GetBytes(message);

            // Sent from the probing socket so that replies return to its random port, where
            // ReceiveProbingData reads them.
            m_UdpSocketProbing.SendTo(data, endPoint);
        }

        /// <summary>
        /// Sends the reply twice from a temporary UdpClient, sleeping before each send. The first
        /// delay is random in 50..249 ms, because Random.Next excludes the upper bound, and it
        /// doubles after each send with a cap of 500. For example, a draw of 200 sends after 200 ms
        /// and again after 400 ms more.
        /// </summary>
        private static void SendUnicastMessage(byte[] buffer, IPEndPoint remote)
        {
            //Unicast response 
            using (UdpClient udp = new UdpClient())
            {
                Random rand = new Random();
                int delay = rand.Next(UDP_UNICAST_MIN_DELAY, UDP_UNICAST_MAX_DELAY);

                for (int i = UDP_UNICAST_REPEAT; i > 0; --i)
                {
                    System.Threading.Thread.Sleep(delay);
                    udp.Send(buffer, buffer.Length, remote);

                    delay *= 2;
                    if (delay > 500) //UDP_UNICAST_UPPER_DELAY
                        delay = 500;
                }

                udp.Close();
            }
        }

        /// <summary>
        /// Creates a temporary socket, joins the group on the binding address, binds to that
        /// address on port 3702, and sends the buffer four times with growing delays. For example,
        /// a draw of 100 sleeps 100, 200, 400 and 500 ms, 1200 ms in all. The callers here pass
        /// oneTime false. The call holds static s_LockObject throughout, blocking other instances'
        /// multicast work.
        /// </summary>
        private void SendMulticastMessage(byte[] buffer, bool oneTime)
        {
            lock (s_LockObject)
            {
                IPAddress ip = m_BindingAddress;
                using (Socket udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    Random rand = new Random();
                    int delay = rand.Next(UDP_MULTICAST_MIN_DELAY, UDP_MULTICAST_MAX_DELAY);

                    udp.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(m_TargetIP, ip));
                    udp.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                    udp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    udp.MulticastLoopback = true;
                    // ReuseAddress is set before Bind, as the option requires, so this bind can
                    // share port 3702 with the listening socket, which also sets ReuseAddress.
                    udp.Bind(new IPEndPoint(ip, m_TargetPort));

                    IPEndPoint multicast = new IPEndPoint(m_TargetIP, m_TargetPort);

                    if (!oneTime)
                    {
                        for (int i = UDP_MULTICAST_REPEAT; i > 0; --i)
                        {
                            System.Threading.Thread.Sleep(delay);
                            udp.SendTo(buffer, multicast);

                            delay *= 2;
                            if (delay > 500) //UDP_MULTICAST_UPPER_DELAY
                                delay = 500;
                        }
                    }

                    udp.Close();
                }
            }
        }

        /// <summary>
        /// Creates the listening socket: it binds to any address on port 3702 with address reuse,
        /// then joins the multicast group on the binding interface, so it receives multicast Probe
        /// and Resolve messages sent to that group. Failures are logged and rethrown to
        /// InitializeMulticastSocket.
        /// </summary>
        private void CreateSocket()
        {
            lock (s_LockObject)
            {
                try
                {
                    m_UdpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                    IPEndPoint ep = new IPEndPoint(IPAddress.Any, m_TargetPort);

                    // Address reuse must be set before Bind to take effect.
                    m_UdpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                    m_UdpSocket.Bind(ep);

                    m_UdpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                    m_UdpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(m_TargetIP, m_BindingAddress));
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "WS-Discovery socket created");
                }
                catch
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, "WS-Discovery multicast socket creation failed");
                    throw;
                }
            }
        }

        /// <summary>
        /// Tries up to ten random ports in 4096..65533 on the binding address until one binds. Each
        /// attempt creates a new socket joined to the multicast group with loopback on. A failed
        /// attempt is logged and the next port is tried. After ten failures the method only logs
        /// and returns.
        /// </summary>
        private void CreateProbingSocket()
        {
            bool isUdpSocketProbingCreated = false;
            ushort port = 0;

            lock (s_LockObject)
            {
                for (int i = 0; i < 10; ++i)
                {
                    try
                    {
                        port = Convert.ToUInt16(new Random().Next(4096, 65534));

                        m_UdpSocketProbing = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                        m_UdpSocketProbing.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(m_TargetIP, m_BindingAddress));
                        m_UdpSocketProbing.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                        m_UdpSocketProbing.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        m_UdpSocketProbing.MulticastLoopback = true;
                        m_UdpSocketProbing.Bind(new IPEndPoint(m_BindingAddress, port));
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "WS-Discovery probing socket created");

                        isUdpSocketProbingCreated = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, string.Format("WS-Discovery multicast probing socket creation failed on port: {0}", port));
                        Console.WriteLine(ex);
                    }
                }

                if (!isUdpSocketProbingCreated)
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "WS-Discovery multicast probing socket creation failed. Stop tryiong to create the socket");
                }
            }
        }
        #endregion

        #region Serialization procedures

        /// <summary>
        /// Serializers are keyed by the type's simple Name, shared by every instance and guarded by
        /// s_SerializerCacheLockObject, so each type's serializer is built once per process.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> s_SerializerCache = new Dictionary<string, XmlSerializer>();
        private static readonly object s_SerializerCacheLockObject = new object();

        /// <summary>
        /// Looks up or creates the serializer, writes obj without an XML declaration, and returns
        /// the text read back from the stream. On any failure it logs and returns null, which
        /// string.Format inserts as an empty body. A type that GetSerializer does not map gets a
        /// null serializer, which is cached as null and fails into that path.
        /// </summary>
        private static string Serialize(object obj)
        {
            XmlSerializer ser;

            string name = obj.GetType().Name;

            lock (s_SerializerCacheLockObject)
            {
                if (!s_SerializerCache.ContainsKey(name))
                {
                    ser = GetSerializer(obj.GetType());
                    s_SerializerCache[name] = ser;
                }
                else
                {
                    ser = s_SerializerCache[name];
                }
            }

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    var settings = new XmlWriterSettings() { OmitXmlDeclaration = true };
                    using (XmlWriter writer = XmlWriter.Create(ms, settings))
                    {
                        ser.Serialize(writer, obj, new XmlSerializerNamespaces());
                    }
                    // The writer was disposed just above, so all its output is in the stream
                    // before the stream is rewound and read.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Error, string.Format("WS-Discovery serialization failed {0}", ex));
                return null;
            }
        }

        /// <summary>
        /// Reads xml into an instance of type using the cached serializer and a
        /// WSDiscoveryXmlReader. Any failure, including an unmapped type, is printed to the console
        /// and null is returned, so callers must handle null. Callers prefix the Body's InnerXml
        /// with an XML declaration before calling this.
        /// </summary>
        private static object Deserialize(string xml, Type type)
        {
            XmlSerializer ser;

            string name = type.Name;

            lock (s_SerializerCacheLockObject)
            {
                if (!s_SerializerCache.ContainsKey(name))
                {
                    ser = GetSerializer(type);
                    s_SerializerCache[name] = ser;
                }
                else
                {
                    ser = s_SerializerCache[name];
                }
            }

            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    // We have to be forgiving with input as some devices don't do XML perfectly.
                    using (var reader = new WSDiscoveryXmlReader(sr))
                    {
                        return ser.Deserialize(reader);
                    }
                }
            }
            catch (Exception e) 
            {
                Console.WriteLine(e.ToString());
                return null;
            }
        }

        /// <summary>Returns the serializer associated to a type.</summary>
        /// <param name="t">The type whose attribute serializer must be returned</param>
        /// <returns>Returns the serializer associated to a type.</returns>
        public static System.Xml.Serialization.XmlSerializer GetSerializer(Type t)
        {
            // Types are compared by exact equality, so a subclass of a listed type falls through
            // to null. Each call builds a new serializer instance, and Serialize and Deserialize
            // cache the result.
            if (t == null)
            {
                return null;
            }
            else if (t == typeof(Ion.Framework.Data.ResolveMatchType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ResolveMatchType.ResolveMatchTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.EndpointReferenceType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.EndpointReferenceType.EndpointReferenceTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.AttributedURIType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedURIType.AttributedURITypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ReferenceParametersType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType.ReferenceParametersTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.MetadataType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.MetadataType.MetadataTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ScopesType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ScopesType.ScopesTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ResolveMatchesType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ResolveMatchesType.ResolveMatchesTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ResolveType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ResolveType.ResolveTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ProbeMatchType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ProbeMatchType.ProbeMatchTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ProbeMatchesType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ProbeMatchesType.ProbeMatchesTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ProbeType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ProbeType.ProbeTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.ByeType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.ByeType.ByeTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.HelloType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.HelloType.HelloTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.AttributedAnyType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedAnyType.AttributedAnyTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.RelatesToType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.RelatesToType.RelatesToTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.AttributedUnsignedLongType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedUnsignedLongType.AttributedUnsignedLongTypeSerializer();
            }
            else if (t == typeof(Ion.Framework.Data.AttributedQNameType))
            {
                return new Ion.Framework.UnitDiscovery.Serializers.AttributedQNameType.AttributedQNameTypeSerializer();
            }
            return null;
        }
        #endregion

        #region Data

        /// <summary>
        /// Static, so Start, Dispose, socket creation and multicast sends of all instances never
        /// run at the same time.
        /// </summary>
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// Built by the first constructor and read by every message that is sent.
        /// </summary>
        private static StringBuilder s_SoapEnvelope = null;

        /// <summary>
        /// -1 means no receive thread exists. StartReceivingData sets it and StopReceivingData
        /// resets it.
        /// </summary>
        private int m_ReceiveDataThreadId = -1;
        /// <summary>
        /// Starts true and is cleared just before the thread is created. ReceiveData and
        /// ReceivingDataThreadStop both read it.
        /// </summary>
        private bool m_ReceiveDataStopped = true;
        private ThreadManagerStopHandler m_ReceiveDataThreadStopHandler;
        private Socket m_UdpSocket = null;
        private bool m_IsStarted = false;

        /// <summary>
        /// Null whenever no probing session is open. StartProbingSession tests it to decide whether
        /// to create the socket and thread.
        /// </summary>
        private Socket m_UdpSocketProbing = null;
        private readonly object m_LockProbing = new object();
        private int m_ReceiveProbingDataThreadId = -1;
        /// <summary>
        /// Checked by ReceiveProbingData on each pass; StopReceivingProbingData sets it.
        /// </summary>
        private bool m_ReceiveProbingDataStopped = true;
        private bool m_UdpSocketProbingExceptionFloodGuard = false;

        /// <summary>
        /// The WS-Discovery multicast group and port, used by the listening socket, by Hello and
        /// Bye, and by outgoing probes.
        /// </summary>
        private readonly System.Net.IPAddress m_TargetIP = System.Net.IPAddress.Parse("239.255.255.250");
        private readonly int m_TargetPort = 3702;
        private string m_DeviceId = string.Empty;
        private IPAddress m_BindingAddress;
        /// <summary>
        /// Stays 80 until Start sets it, and it appears in every XAddrs URL.
        /// </summary>
        private int m_EndpointPort = 80;
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Used only to build the connected-property name in StartProbingSession.
        /// </summary>
        private int m_InterfaceId = 1;

        /// <summary>
        /// Incremented before each Hello, each Bye, and each reply that carries a ReplyTo; Dispose
        /// does not reset it.
        /// </summary>
        private int m_MessageNumber = 0;

        // Minimum and maximum random delay, in ms
        private const int UDP_UNICAST_REPEAT = 2;
        /// <summary>
        /// Unicast replies are sent UDP_UNICAST_REPEAT, that is two, times; the first delay is
        /// drawn from this range with the maximum excluded.
        /// </summary>
        private const int UDP_UNICAST_MIN_DELAY = 50;
        private const int UDP_UNICAST_MAX_DELAY = 250;
        private const int UDP_UNICAST_UPPER_DELAY = 500;

        /// <summary>
        /// Hello and Bye are each multicast four times; the first delay is drawn from the range
        /// below with the maximum excluded.
        /// </summary>
        private const int UDP_MULTICAST_REPEAT = 4;
        private const int UDP_MULTICAST_MIN_DELAY = 50;
        private const int UDP_MULTICAST_MAX_DELAY = 250;
        private const int UDP_MULTICAST_UPPER_DELAY = 500;
        #endregion
    }

}
