/*
 * Base for clients that pull a stream from a remote source over HTTP or RTSP. The static factory
 * does some setup once, under a lock: it creates a shared thread pool and caches board identity
 * strings. It then picks the subclass from the URI scheme and hands the new client the caller's
 * IP. Subclasses implement Activate and Shutdown, and can call ParseUri to split a URI into
 * credentials, server, port and path, and ProcessServerName to turn the server into an address.
 * Status changes made through UpdateStatus raise a state-changed event carrying the stream id.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;
using Ion.Framework.Core;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// A P2P Active Client that can connect to a source and request data from a mux source
    /// </summary>
    public abstract class P2PActiveClient : IP2PActiveClient, IDisposable
    {
        protected const string HTTP_PREFIX = "http://";
        protected const string RTSP_PREFIX = "rtsp://";

        /// <summary>
        /// Guards the one-time thread-pool creation and board string caching in
        /// CreateP2PActiveClient.
        /// </summary>
        static private object ms_Lock = new object();
        /// <summary>
        /// -1 means the pool does not exist yet. While it stays -1 the factory returns null and
        /// tries to create the pool again on its next call.
        /// </summary>
        static protected int ms_ThreadpoolId = -1;
        static protected ThreadManager ms_ThreadMgrInst = ThreadManager.GetInstance();

        protected string m_ServerAddress = String.Empty;
        protected P2PActiveProtocol m_Protocol;
        protected string m_ProtocolPrefix;
        protected string m_Username = String.Empty;
        protected string m_Password = String.Empty;
        protected ushort m_Port;
        /// <summary>
        /// Path part of the URI as set by ParseUri, starting at the first '/' after the prefix.
        /// </summary>
        protected string m_Uri = String.Empty;
        protected uint m_StreamId;
        /// <summary>
        /// The factory overwrites this with the caller's client IP after construction, so subclass
        /// constructors still see "localhost".
        /// </summary>
        protected string m_ClientIp = "localhost";
        protected P2PActiveClientStatus m_Status = P2PActiveClientStatus.NotConnected;
        /// <summary>
        /// The status the connection ended with, kept after it went back to NotConnected.
        /// </summary>
        protected P2PActiveClientStatus m_LastKnownStatus = P2PActiveClientStatus.NotConnected;
        /// <summary>
        /// When true, Dispose calls Shutdown first. This class only reads the flag; it never sets
        /// it.
        /// </summary>
        protected bool m_Active = false;

        /// <summary>
        /// Board identity strings shared by all clients. They are filled in the same locked block
        /// that creates the thread pool.
        /// </summary>
        static protected string m_OemName;
        static protected string m_ProductName;
        static protected string m_Version;
        static protected string m_Build;

        /// <summary>
        /// Codecs the consumer of the stream accepts; empty means any.
        /// </summary>
        protected readonly List<P2PActiveClientSupportedCodec> m_SupportedCodecList = new List<P2PActiveClientSupportedCodec>();

        /// <summary>
        /// Default port for this P2P Active Client protocol
        /// </summary>
        public abstract ushort DefaultPort { get; }

        public P2PActiveClient(uint StreamId)
        {
            this.m_StreamId = StreamId;
        }

        /// <summary>
        /// A null list leaves the codec list empty, which IsCodecSupported treats as accepting any
        /// codec. The entries go into this client's own list, so later changes to the caller's list
        /// do not reach the client.
        /// </summary>
        public P2PActiveClient(uint StreamId, List<P2PActiveClientSupportedCodec> SupportedCodecList)
            : this(StreamId)
        {
            if (SupportedCodecList != null)
            {
                m_SupportedCodecList.AddRange(SupportedCodecList);
            }
        }

        /// <summary>
        /// Shuts down only an active client, then forces the status to NotConnected. That raises a
        /// state-changed event unless the status already was NotConnected.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_Active)
            {
                Shutdown();
            }
            UpdateStatus(P2PActiveClientStatus.NotConnected);
        }

        /// <summary>
        /// Uses no codec restriction, a stream stop timeout count of 0 and the stream manager. Only
        /// an RTSP client receives these values.
        /// </summary>
        public static P2PActiveClient CreateP2PActiveClient(string FullUri, uint StreamId, string ClientIp)
        {
            return CreateP2PActiveClient(FullUri, StreamId, ClientIp, null, 0, true);
        }

        /// <summary>
        /// As above; an RTSP client gets the codecs the consumer accepts, the number of stream
        /// stop timeouts after which it reconnects and whether it feeds the stream manager.
        /// </summary>
        public static P2PActiveClient CreateP2PActiveClient(string FullUri, uint StreamId, string ClientIp,
            List<P2PActiveClientSupportedCodec> SupportedCodecList, uint StreamStopTimeoutCount, bool UseStreamManager)
        {
            P2PActiveClient activeClient = null;
            P2PActiveClient shellClient = null;
            P2PActiveProtocol protocol;

            // The lock lets only one caller run the check-and-create of the pool when several
            // threads call the factory at once. The board strings are read in the same pass, so
            // they are read again each time a failed pool creation is retried.
            lock (ms_Lock)
            {
                if (-1 == ms_ThreadpoolId)
                {
                    ms_ThreadpoolId = ms_ThreadMgrInst.CreateThreadPool("ActiveP2P", 5, false, 0);

                    BoardInfoString BoardString = new BoardInfoString();
                    BoardInfoWrapper.GetOemName(ref BoardString);
                    m_OemName = BoardString.ToString();
                    BoardInfoWrapper.GetProductName(ref BoardString);
                    m_ProductName = BoardString.ToString();
                    m_Version = BoardInfoWrapper.GetFirmwareVersion().ToString();
                    m_Build = BoardInfoWrapper.GetFirmwareBuild().ToString();
                }
            }

            // No client is built for stream id 0, or when the pool could not be created. In both
            // cases the method returns null.
            if (-1 != ms_ThreadpoolId && (0 != StreamId))
            {
                protocol = GetProtocolFromUri(FullUri);

                // GetProtocolFromUri returns only Http or Rtsp, so one of the two cases always
                // matches.
                switch (protocol)
                {
                    case P2PActiveProtocol.Http:
                        shellClient = new P2PActiveHttpClient(StreamId);
                        break;
                    case P2PActiveProtocol.Rtsp:
                        // Only the RTSP client receives the codec list, the stop-timeout count and
                        // the stream-manager flag; the HTTP client gets just the stream id.
                        shellClient = new P2PActiveRtspClient(StreamId, SupportedCodecList, StreamStopTimeoutCount, UseStreamManager);
                        break;
                }
            }

            if (shellClient != null)
            {
                shellClient.m_ClientIp = ClientIp;
                activeClient = shellClient;
                // The status is already NotConnected from its initializer, so this raises an event
                // only if the subclass constructor changed it.
                shellClient.UpdateStatus(P2PActiveClientStatus.NotConnected);
            }

            return activeClient;
        }

        /// <summary>
        /// An rtsp:// URI maps to Rtsp; every other URI maps to Http, whether or not it starts
        /// with the prefix. A null URI throws.
        /// </summary>
        public static P2PActiveProtocol GetProtocolFromUri(string FullUri)
        {
            P2PActiveProtocol retVal = P2PActiveProtocol.Http;

            if (FullUri.StartsWith(HTTP_PREFIX))
            {
                retVal = P2PActiveProtocol.Http;
            }
            else if (FullUri.StartsWith(RTSP_PREFIX))
            {
                retVal = P2PActiveProtocol.Rtsp;
            }
            return retVal;
        }

        public P2PActiveProtocol Protocol
        {
            get
            {
                return m_Protocol;
            }
            set
            {
                m_Protocol = value;
            }
        }

        public string Server
        {
            get
            {
                return m_ServerAddress;
            }
            set
            {
                m_ServerAddress = value;
            }
        }

        public ushort Port
        {
            get
            {
                return m_Port;
            }
            set
            {
                m_Port = value;
            }
        }

        public string Username
        {
            get
            {
                return m_Username;
            }
            set
            {
                m_Username = value;
            }
        }

        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
            }
        }

        public string Uri
        {
            get
            {
                return m_Uri;
            }
            set
            {
                m_Uri = value;
            }
        }

        public uint StreamId
        {
            get
            {
                return m_StreamId;
            }
        }

        public abstract bool Activate(string FullUri);

        public abstract void Shutdown();

        /// <summary>
        /// Codec parameters (sprop-parameter-sets) of the stream; empty when the protocol has none.
        /// </summary>
        public virtual string Sprop
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Whether media is flowing.
        /// </summary>
        public virtual bool Streaming
        {
            get { return m_Status == P2PActiveClientStatus.Connected; }
        }

        public P2PActiveClientStatus LastKnownStatus
        {
            get { return m_LastKnownStatus; }
        }

        /// <summary>
        /// Asks the source for a key frame; nothing to do for a protocol without that request.
        /// </summary>
        public virtual void RequestIFrame()
        {
        }

        /// <summary>
        /// Asks for unicast transport; false when the protocol has no transport choice.
        /// </summary>
        public virtual bool ForceUnicast()
        {
            return false;
        }

        /// <summary>
        /// Asks for multicast transport to the given group; false when the protocol has no
        /// transport choice.
        /// </summary>
        public virtual bool ForceMulticast(string IpAddr, UInt16 Port, bool useSSM, string srcAddr)
        {
            return false;
        }

        public virtual void SetFramerateBitrateAndProfileId(double frameRate, int bitRate, string profileId)
        {
        }

        public virtual double ShortAverageFrameRate
        {
            get { return 0; }
        }

        public virtual double LongAverageBitRate
        {
            get { return 0; }
        }

        /// <summary>
        /// Whether the consumer accepts the codec; any codec when the list is empty.
        /// </summary>
        protected bool IsCodecSupported(P2PActiveClientSupportedCodec codec)
        {
            return m_SupportedCodecList.Count == 0 || m_SupportedCodecList.Contains(codec);
        }

        /// <summary>
        /// The lower-cased enum name, for example NotConnected becomes "notconnected".
        /// </summary>
        public string Status
        {
            get
            {
                return m_Status.ToString().ToLower();
            }
        }

        /// <summary>
        /// Fires only when the status actually changes, so repeated calls with the same value raise
        /// no event. m_Status is assigned before Fire is called.
        /// </summary>
        protected void UpdateStatus(P2PActiveClientStatus Status)
        {
            if (Status != m_Status)
            {
                string eventName;
                EventManagerArgs e;

                m_Status = Status;

                eventName = "P2PActiveClient";
                e = new EventManagerArgs(eventName);

                // The payload carries the source name, the stream id and the new state. The state
                // keeps the enum's casing, unlike the lower-cased Status property.
                e["source"] = eventName;
                e["stream"] = m_StreamId;
                e["state"] = Status.ToString();

                EventManager.GetInstance().Fire(eventName, "VideoOutput/ActiveConnStateChanged", e);
            }
        }

        /// <summary>
        /// The server's address: an IP address as given, or a host name resolved to its first
        /// IPv4 address; IPAddress.None when it cannot be resolved.
        /// </summary>
        protected static System.Net.IPAddress ProcessServerName(string server)
        {
            System.Net.IPAddress address;
            // Literal addresses, IPv6 ones included, are returned without a DNS lookup.
            if (System.Net.IPAddress.TryParse(server, out address))
            {
                return address;
            }
            try
            {
                // Only the first IPv4 entry is returned, so a name that resolves only to IPv6
                // addresses falls through to IPAddress.None.
                foreach (System.Net.IPAddress resolved in System.Net.Dns.GetHostAddresses(server))
                {
                    if (resolved.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        return resolved;
                    }
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            catch (ArgumentException)
            {
            }
            // Reached when the name cannot be resolved, when it is null or invalid
            // (ArgumentNullException derives from ArgumentException), and when no IPv4 address was
            // found.
            return System.Net.IPAddress.None;
        }

        /// <summary>
        /// Skips m_ProtocolPrefix.Length characters without comparing them to the prefix, then
        /// splits the rest into credentials, server, port and path. This class never assigns
        /// m_ProtocolPrefix, so a subclass must set it before calling. On failure every field is
        /// reset: path, server and credentials become empty and the port becomes DefaultPort.
        /// </summary>
        protected bool ParseUri(string FullUri)
        {
            bool RetVal = true;
            string IpAddressAndPort = String.Empty;
            string Uri = null;
            string ServerAddress = null;
            ushort Port = 0;
            string Username = null;
            string Password = null;
            // The authority ends at the first '/' after the prefix. FullUri must be at least as
            // long as the prefix, or IndexOf throws.
            int startOfPath = FullUri.IndexOf("/", m_ProtocolPrefix.Length);
            if (-1 != startOfPath)
            {
                IpAddressAndPort = FullUri.Substring(m_ProtocolPrefix.Length, startOfPath - m_ProtocolPrefix.Length);
                Uri = FullUri.Substring(startOfPath);
            }
            else
            {
                RetVal = false;
            }

            if (RetVal)
            {
                // PortSep is the first ':' and PwSep the last, so they differ only when both a
                // password and a port are present. Each branch below is chosen by which separators
                // exist and in what order they appear.
                int PortSep = IpAddressAndPort.IndexOf(':');
                int UserSep = IpAddressAndPort.IndexOf('@');
                int PwSep = IpAddressAndPort.LastIndexOf(':');

                if ((-1 == PortSep) && (-1 == UserSep))
                {
                    // No port no username
                    ServerAddress = IpAddressAndPort;
                }
                else if ((-1 != PortSep) && (-1 == UserSep))
                {
                    // No username
                    ushort PortTemp = 0;
                    ServerAddress = IpAddressAndPort.Substring(0, PortSep);
                    if (ushort.TryParse(IpAddressAndPort.Substring(PortSep + 1), out PortTemp))
                    {
                        Port = PortTemp;
                    }
                    else
                    {
                        RetVal = false;
                    }
                }
                else if ((-1 == PortSep) && (-1 != UserSep))
                {
                    // No port
                    Username = IpAddressAndPort.Substring(0, UserSep);
                    // For "user@host" the password stays null and is stored as empty below.
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1);
                }
                else if ((-1 != PortSep) && (-1 != UserSep) && (PortSep == PwSep) && (PortSep < UserSep))
                {
                    // Just password
                    Username = IpAddressAndPort.Substring(0, PortSep);
                    // For "u:p@host", PortSep is 1 and UserSep is 3, so the password is the single
                    // character between them, "p".
                    Password = IpAddressAndPort.Substring(PortSep + 1, UserSep - (PortSep + 1));
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1);
                }
                else if ((-1 != PortSep) && (-1 != UserSep) && (PortSep == PwSep) && (PortSep > UserSep))
                {
                    // Username and port
                    ushort PortTemp = 0;
                    Username = IpAddressAndPort.Substring(0, UserSep);
                    // For "user@host:554", the server is the text between '@' and the colon.
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1, PortSep - (UserSep + 1));
                    if (ushort.TryParse(IpAddressAndPort.Substring(PwSep + 1), out PortTemp))
                    {
                        Port = PortTemp;
                    }
                    else
                    {
                        RetVal = false;
                    }
                }
                else if ((-1 != PortSep) && (-1 != UserSep) && (PortSep != PwSep))
                {
                    ushort PortTemp = 0;
                    Username = IpAddressAndPort.Substring(0, PortSep);
                    Password = IpAddressAndPort.Substring(PortSep + 1, UserSep - (PortSep + 1));
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1, PwSep - (UserSep + 1));
                    if (ushort.TryParse(IpAddressAndPort.Substring(PwSep + 1), out PortTemp))
                    {
                        Port = PortTemp;
                    }
                    else
                    {
                        RetVal = false;
                    }
                }
            }

            // Each field takes its parsed value only on success, so a failed parse never leaves
            // values from an earlier call in place.
            if (RetVal && (null != Uri))
            {
                m_Uri = Uri;
            }
            else
            {
                m_Uri = String.Empty;
            }
            if (RetVal && (null != ServerAddress))
            {
                m_ServerAddress = ServerAddress;
            }
            else
            {
                m_ServerAddress = String.Empty;
            }
            // A missing port or port 0 falls back to DefaultPort, so "host:0" uses the subclass
            // default.
            if (RetVal && (0 != Port))
            {
                m_Port = Port;
            }
            else
            {
                m_Port = DefaultPort;
            }
            if (RetVal && (null != Username))
            {
                m_Username = Username;
            }
            else
            {
                m_Username = String.Empty;
            }
            if (RetVal && (null != Password))
            {
                m_Password = Password;
            }
            else
            {
                m_Password = String.Empty;
            }

            return RetVal;
        }
    }


}
