using System;
using Ion.Framework.Helpers;
using Ion.Framework.Core;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// A P2P Active Client that can connect to a source and request data from a mux source
    /// </summary>
    public abstract class P2PActiveClient : IP2PActiveClient, IDisposable
    {
        /// <summary>
        /// Matched case-sensitively, so an upper-case scheme is not recognised by this prefix.
        /// </summary>
        protected const string HTTP_PREFIX = "http://";

        /// <summary>
        /// Guards the one-time creation of the shared thread pool and board strings across all
        /// clients.
        /// </summary>
        static private object ms_Lock = new object();
        /// <summary>
        /// -1 means not yet created; once set it is never reset, so the pool and board data are
        /// read only once per process.
        /// </summary>
        static protected int ms_ThreadpoolId = -1;
        static protected ThreadManager ms_ThreadMgrInst = ThreadManager.GetInstance();

        protected string m_ServerAddress = String.Empty;
        protected P2PActiveProtocol m_Protocol;
        protected string m_ProtocolPrefix;
        protected string m_Username = String.Empty;
        protected string m_Password = String.Empty;
        protected ushort m_Port;
        protected string m_Uri = String.Empty;
        protected uint m_StreamId;
        protected string m_ClientIp = "localhost";
        protected P2PActiveClientStatus m_Status = P2PActiveClientStatus.NotConnected;
        protected bool m_Active = false;

        /// <summary>
        /// Static and filled on first client creation; stays null until then.
        /// </summary>
        static protected string m_OemName;
        static protected string m_ProductName;
        static protected string m_Version;

        /// <summary>
        /// Default port for this P2P Active Client protocol
        /// </summary>
        public abstract ushort DefaultPort { get; }

        public P2PActiveClient(uint StreamId)
        {
            this.m_StreamId = StreamId;
        }

        /// <summary>
        /// Shuts down only while active, then always reports NotConnected so listeners see the
        /// final state.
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
        /// Returns null when the thread pool id is -1, the stream id is 0, or the protocol has no
        /// matching client type.
        /// </summary>
        public static P2PActiveClient CreateP2PActiveClient(string FullUri, uint StreamId, string ClientIp)
        {
            P2PActiveClient activeClient = null;
            P2PActiveClient shellClient = null;
            P2PActiveProtocol protocol;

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
                }
            }

            // Stream id 0 is refused, the same value the native calls use for no connection.
            if (-1 != ms_ThreadpoolId && (0 != StreamId))
            {
                protocol = GetProtocolFromUri(FullUri);

                switch (protocol)
                {
                    case P2PActiveProtocol.Http:
                        shellClient = new P2PActiveHttpClient(StreamId);
                        break;
                }
            }

            if (shellClient != null)
            {
                shellClient.m_ClientIp = ClientIp;
                activeClient = shellClient;
                // Fires no event if the new client's status already equals NotConnected, since
                // UpdateStatus only reports changes.
                shellClient.UpdateStatus(P2PActiveClientStatus.NotConnected);
            }

            return activeClient;
        }

        /// <summary>
        /// Every URI maps to Http, whether or not it starts with the prefix, so any URI currently
        /// gets an HTTP client. A null URI throws.
        /// </summary>
        public static P2PActiveProtocol GetProtocolFromUri(string FullUri)
        {
            P2PActiveProtocol retVal = P2PActiveProtocol.Http;

            if (FullUri.StartsWith(HTTP_PREFIX))
            {
                retVal = P2PActiveProtocol.Http;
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
        /// Lower-cased enum name, e.g. NotConnected gives "notconnected".
        /// </summary>
        public string Status
        {
            get
            {
                return m_Status.ToString().ToLower();
            }
        }

        /// <summary>
        /// Fires the state-change event only when the status actually changes, so repeated calls
        /// with the same value are silent.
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

                e["source"] = eventName;
                e["stream"] = m_StreamId;
                e["state"] = Status.ToString();

                EventManager.GetInstance().Fire(eventName, "VideoOutput/ActiveConnStateChanged", e);
            }
        }

        protected bool ParseUri(string FullUri)
        {
            bool RetVal = true;
            string IpAddressAndPort = String.Empty;
            string Uri = null;
            string ServerAddress = null;
            ushort Port = 0;
            string Username = null;
            string Password = null;
            // A path is required; without a slash after the authority the whole parse fails.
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
                int PortSep = IpAddressAndPort.IndexOf(':');
                int UserSep = IpAddressAndPort.IndexOf('@');
                // With credentials and a port there are two colons; the first ends the user name
                // and the last starts the port.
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
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1);
                }
                else if ((-1 != PortSep) && (-1 != UserSep) && (PortSep == PwSep) && (PortSep < UserSep))
                {
                    // Just password
                    Username = IpAddressAndPort.Substring(0, PortSep);
                    Password = IpAddressAndPort.Substring(PortSep + 1, UserSep - (PortSep + 1));
                    ServerAddress = IpAddressAndPort.Substring(UserSep + 1);
                }
                else if ((-1 != PortSep) && (-1 != UserSep) && (PortSep == PwSep) && (PortSep > UserSep))
                {
                    // Username and port
                    ushort PortTemp = 0;
                    Username = IpAddressAndPort.Substring(0, UserSep);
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

            // On any failure all fields are reset together, so no mix of old and new values is
            // left.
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
            // A port of 0, absent or unparsable, falls back to the protocol's default port.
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
