/*
 * Receives one RTSP session's media over RTP and its control reports over RTCP, either from two
 * UDP sockets (unicast, multicast or source-specific multicast) or, for "tcp", from packets the
 * caller passes in with a channel number. CreateConnections binds the socket pair, taking ports
 * from a static counter when none are set. Start then checks out a pooled RtpFrame and starts one
 * receive thread per socket, and Stop closes the sockets, joins both threads and returns the
 * frame. RTP packets are parsed and assembled into frames that end on a marker bit or a timestamp
 * change, get a drift-corrected timestamp and go out through NewData. VPS/SPS/PPS parameter sets
 * are tracked and flushed as a frame of their own when they change, while RTCP sender reports
 * drive the clock drift estimate and the receiver reports sent back.
 */
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace VelmeRio
{
    /// <summary>
    /// An instance is used from the caller's thread and from the RTP and RTCP receive threads;
    /// liveness, drift and parameter set fields are read and written from more than one of them.
    /// </summary>
    public class RtspClientSession
    {
        #region DLL functions

        /// <summary>
        /// Windows IP Helper call that returns the index of the interface the routing table would
        /// use to reach destAddr, which is passed as the raw four address bytes read as a uint;
        /// callers here ignore the returned status code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetBestInterface(uint destAddr, out uint bestIfIndex);
        #endregion

        #region Private data

        /// <summary>
        /// Used as the RTP socket's ReceiveBufferSize; the two thresholds below are fixed fractions
        /// of it and bound the congestion drain in RtpThread.
        /// </summary>
        private const int c_RtpRxQueueSize = 0x00200000;            // recommend to be >= 1MB per single GigE camera at max bandwidth (~100MBps) (NOTE: on Linux, kernel will allocate 2x this amount of memory!)
        /// <summary>
        /// Multiplying before dividing keeps integer precision: 0x00200000 * 9 / 10 = 1,887,436
        /// bytes queued triggers a drain when a frame is already being dropped.
        /// </summary>
        private const int c_RtpRxQueueFullThreshold = c_RtpRxQueueSize * 9 / 10;
        /// <summary>
        /// The congestion drain discards datagrams until Available falls to this half of the queue,
        /// 1,048,576 bytes.
        /// </summary>
        private const int c_RtpRxQueueNormalThreshold = c_RtpRxQueueSize / 2;
        private const int c_RtcpRxQueueSize = 0x00010000;           // recommend setting this to max packet size 64K to avoid RTCP queue overflows
        /// <summary>
        /// Set as ReceiveTimeout on both sockets so a blocked Receive throws TimedOut every 2
        /// seconds, which lets the thread loops recheck their stop events even when no data
        /// arrives.
        /// </summary>
        private const int c_RxTimeout = 2000;                       // Timeout in milliseconds for receiving RTP and RTCP data
        /// <summary>
        /// Checked only when a packet is rejected in RtpThread: if no frame boundary has been seen
        /// for this long, liveness is reported false.
        /// </summary>
        private const int c_StreamTimeout = 10000;                  // Timeout in milliseconds for receiving RTP data for an established stream
        /// <summary>
        /// RtpThread drops datagrams shorter than this, while ProcessDataFromChannel requires data
        /// strictly longer than it.
        /// </summary>
        private const int c_MinPacketSize = 14;                     // minimum valid RTP downstream packet size
        /// <summary>
        /// Size of the reusable RtpPacket buffer that RtpThread receives every datagram into.
        /// </summary>
        private const int c_MaxPacketSize = 1500;                   // maximum packet size (size of network MTU)
        /// <summary>
        /// Only the initial value of the SessionTimeout property; nothing in this class reads it
        /// afterwards.
        /// </summary>
        private const int c_SessionTimeout = 60000;                 // timeout in milliseconds for the session alive state
        /// <summary>
        /// Longest gap allowed between receiver reports before RtcpThread sends one built from the
        /// cached sender report values.
        /// </summary>
        private const int c_RtcpTimeout = 5000;                     // timeout in milliseconds for issuing RTCP reports
        /// <summary>
        /// Initial m_StreamClockDriftRate and the value restored whenever CalcStreamClockDrift
        /// rejects an estimate.
        /// </summary>
        private const double c_DefaultClockDrift = 0.9999768518518518;  // default stream drift rate rate (AXIS cams)
        /// <summary>
        /// CalcStreamClockDrift accepts rates only within this lower bound and c_MaxClockDrift; a
        /// value outside resets the drift reference.
        /// </summary>
        private const double c_MinClockDrift = 0.99;                // minimum stream clock drift correction rate (~5% maximum time adjustment per frame).
        private const double c_MaxClockDrift = 1.01;                // maximum stream clock drift correction rate

        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;

        private string m_Name;
        /// <summary>
        /// Static, so it switches reporting for every session at once; when false RtcpThread still
        /// drains its socket but parses nothing and sends no receiver reports.
        /// ProcessDataFromChannel does not check it.
        /// </summary>
        public static bool RtcpReportingEnabled { get; set; }
        private string m_TransportMode;
        private string m_CodecFormat;
        /// <summary>
        /// Never null: the setter maps null to IPAddressEx.Any.
        /// </summary>
        private IPAddressEx m_MulticastGroup;
        private IPAddressEx m_ServerAddress;
        private Socket m_RtpSocket;
        private Socket m_RtcpSocket;
        /// <summary>
        /// Shared by all sessions; Interlocked.Add returns the incremented value, so the first
        /// allocation yields RTP port 4098 and RTCP port 4099, and later ones step by two.
        /// </summary>
        private static int s_NextPort = 4096;   // 4096 for preventing conflicts with things like DLNA ports (1900 and others like upnp 5000, apple bonjour 5353, windows update 5357, etc)
        /// <summary>
        /// Frame taken from RtpFramePool in Start and returned in Stop; RtpThread captures it once
        /// at its start, and ProcessDataFromChannel assembles into it directly.
        /// </summary>
        private RtpFrame m_RtpFrame;
        private Thread m_RtpThread;
        private Thread m_RtcpThread;
        /// <summary>
        /// Set by Stop and reset by Start; the loops only poll them with WaitOne(0) between
        /// receives, so a thread blocked in Receive sees the request after its socket is closed or
        /// the receive times out.
        /// </summary>
        private readonly ManualResetEvent m_RtpStopRequested = new ManualResetEvent(false);
        private readonly ManualResetEvent m_RtcpStopRequested = new ManualResetEvent(false);
        private bool m_Started;
        /// <summary>
        /// Last liveness value passed to UpdateLiveness, used to suppress repeated true
        /// notifications.
        /// </summary>
        private bool m_Liveness;

        /// <summary>
        /// Running sum of RTP timestamp differences between frames passed to
        /// ApplyStreamClockDriftCorrection, so its unit is the stream's timestamp ticks.
        /// </summary>
        private ulong m_StreamDuration; // in milliseconds
        /// <summary>
        /// Uncorrected timestamp of the last corrected frame; zero means no baseline, and the next
        /// frame becomes the baseline instead of being adjusted.
        /// </summary>
        private uint m_StreamCurrentTimestamp;
        /// <summary>
        /// Reference pair from the first accepted sender report; DateTime.MinValue in the local
        /// time means no reference is set yet.
        /// </summary>
        private DateTime m_StreamStartNtpTime = DateTime.MinValue;
        private DateTime m_StreamStartLocalTime = DateTime.MinValue;
        private double m_StreamClockDriftRate = c_DefaultClockDrift;
        /// <summary>
        /// Target is the total correction the drift rate calls for; current is what has been
        /// applied so far, moved toward the target by at most 16 ticks per frame.
        /// </summary>
        private double m_StreamTargetTimestampCorrection;
        private double m_StreamCurrentTimestampCorrection;

        /// <summary>
        /// True when the constructor received any parameter set; the first RTP thread start or
        /// first channel packet flushes those sets once and clears it.
        /// </summary>
        private bool m_InitialParameterSet;
        /// <summary>
        /// Each Received flag is set when that set is seen in the stream (or given to the
        /// constructor) and cleared after every flush, so a new flush waits until the needed sets
        /// have all arrived again.
        /// </summary>
        private bool m_VpsReceived;
        private bool m_SpsReceived;
        private bool m_PpsReceived;
        /// <summary>
        /// Accumulates change results across packets so a change seen while a companion set is
        /// still missing stays pending.
        /// </summary>
        private bool m_ParamSetsNeedUpdate;
        #endregion

        #region ctor

        /// <summary>
        /// Any of the three byte arrays may be null; non-null ones become the current parameter
        /// sets and are queued for an initial flush before media is delivered.
        /// </summary>
        public RtspClientSession(byte[] sps, byte[] pps, byte[] vps)
        {
            Name = string.Empty;
            Ssrc = 0;
            SessionId = null;
            SessionTimeout = c_SessionTimeout;

            TransportMode = "unicast";
            CodecFormat = "Unknown";
            MulticastGroup = IPAddressEx.Any;
            RtpPort = 0;
            RtcpPort = 0;
            ClientRtpPort = 0;
            ClientRtcpPort = 0;
            ServerRtpPort = 0;
            ServerRtcpPort = 0;
            ServerAddress = IPAddressEx.Any;

            RtpChannel = 0;
            RtcpChannel = 0;


            // Any non-null set marks the initial flush as pending, even if the others are null.
            if (vps != null)
            {

                m_InitialParameterSet = true;
                m_VpsReceived = true;
            }
            // Assigned even when null, which leaves Vps unset just as the null checks do for Sps
            // and Pps below.
            Vps = vps;

            if (sps != null)
            {

                Sps = sps;
                m_InitialParameterSet = true;
                m_SpsReceived = true;
            }

            if (pps != null)
            {

                Pps = pps;
                m_InitialParameterSet = true;
                m_PpsReceived = true;
            }

        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public uint Ssrc { get; set; }

        public string SessionId { get; set; }

        public int SessionTimeout { get; set; }

        /// <summary>
        /// Null becomes "unicast"; CreateConnections and Start compare against the exact lowercase
        /// strings "multicast", "ssm", "unicast" and "tcp", and any other value makes both do
        /// nothing.
        /// </summary>
        public string TransportMode
        {
            get { return m_TransportMode; }
            set { m_TransportMode = value ?? "unicast"; }
        }

        /// <summary>
        /// Null becomes "Unknown"; CodecToMediaType matches the value case-sensitively.
        /// </summary>
        public string CodecFormat
        {
            get { return m_CodecFormat; }
            set { m_CodecFormat = value ?? "Unknown"; }
        }

        public byte[] Vps { get; set; }

        public byte[] Sps { get; set; }

        public byte[] Pps { get; set; }

        /// <summary>
        /// The three change events are raised on the receiving thread from
        /// CheckParameterSetChanges, with the new bytes, whenever a set differs from the stored
        /// one.
        /// </summary>
        public event Action<byte[]> VpsChanged;

        public event Action<byte[]> SpsChanged;

        public event Action<byte[]> PpsChanged;

        /// <summary>
        /// Group joined for "multicast" and "ssm"; it also serves as the RTCP reply address in
        /// multicast mode.
        /// </summary>
        public IPAddressEx MulticastGroup
        {
            get { return m_MulticastGroup; }
            set { m_MulticastGroup = value ?? IPAddressEx.Any; }
        }

        /// <summary>
        /// Local ports for the multicast and ssm modes; zero makes CreateConnections pick a pair,
        /// and RtcpPort is also the RTCP reply port in multicast mode.
        /// </summary>
        public int RtpPort { get; set; }

        public int RtcpPort { get; set; }

        /// <summary>
        /// Local ports for unicast mode; zero makes CreateConnections pick a pair the caller can
        /// read back afterwards.
        /// </summary>
        public int ClientRtpPort { get; set; }

        public int ClientRtcpPort { get; set; }

        /// <summary>
        /// Besides selecting the outbound interface, a value other than Any makes RtpThread ignore
        /// datagrams from any other sender, and it is the RTCP reply address outside multicast
        /// mode.
        /// </summary>
        public IPAddressEx ServerAddress
        {
            get { return m_ServerAddress; }
            set { m_ServerAddress = value ?? IPAddressEx.Any; }
        }

        public int ServerRtpPort { get; set; }

        /// <summary>
        /// Destination port for receiver reports outside multicast mode.
        /// </summary>
        public int ServerRtcpPort { get; set; }

        /// <summary>
        /// Interleaved channel numbers compared in ProcessDataFromChannel; for "tcp" both at zero
        /// become 0 and 1.
        /// </summary>
        public int RtpChannel { get; set; }

        public int RtcpChannel { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true once both UDP sockets are bound and configured, or immediately for "tcp",
        /// which needs no sockets; returns false for an unknown mode or any failure, leaving both
        /// sockets null. When ports are not set, the loops retry with new pairs until binding
        /// succeeds.
        /// </summary>
        public bool CreateConnections()
        {
            var result = false;
            // Built from the multicast group only to test which kind of multicast address it is.
            var ipv4Address = new IPAddressEx(m_MulticastGroup);
            switch (TransportMode)
            {
                case "multicast":
                case "ssm":
                    // Caller-chosen ports get a single attempt; a bind failure leaves both sockets
                    // null and the method returns false.
                    if ((RtpPort > 0) && (RtcpPort > 0))
                    {
                        try
                        {
                            m_RtpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            m_RtcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                            // IPv4  Multicast
                            if (ipv4Address.IsIPv4Multicast)
                            {
                                m_RtpSocket.SetSocketOption(
                                    SocketOptionLevel.Socket,
                                    SocketOptionName.ReuseAddress,
                                    1);
                                m_RtcpSocket.SetSocketOption(
                                    SocketOptionLevel.Socket,
                                    SocketOptionName.ReuseAddress,
                                    1);
                            }

                            // IPv4  Multicast:  Outbound Interface
                            if (m_ServerAddress != IPAddressEx.Any)
                            {
                                // When a server is known, the interface that routes to it is used
                                // both for outgoing multicast and as the local bind address.
                                uint ifindex = 0;
                                // BitConverter reads the address bytes in their stored network
                                // order, which is the form GetBestInterface expects;
                                // MulticastInterface likewise takes the index converted to network
                                // order.
                                GetBestInterface(BitConverter.ToUInt32(
                                    m_ServerAddress.GetAddressBytes(), 0), out ifindex);
                                m_RtpSocket.SetSocketOption(
                                    SocketOptionLevel.IP,
                                    SocketOptionName.MulticastInterface,
                                    IPAddress.HostToNetworkOrder((int)ifindex));
                                m_RtcpSocket.SetSocketOption(
                                    SocketOptionLevel.IP,
                                    SocketOptionName.MulticastInterface,
                                    IPAddress.HostToNetworkOrder((int)ifindex));

                                // Binds both sockets to the first IPv4 unicast address of the
                                // interface whose index matches; if no interface or address
                                // matches, no bind happens here.
                                foreach (NetworkInterface intface in NetworkInterface.GetAllNetworkInterfaces())
                                {
                                    IPInterfaceProperties properties = intface.GetIPProperties();
                                    if (properties.GetIPv4Properties().Index == ifindex)
                                    {
                                        foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                                        {
                                            // Filter only IPv4 addresses
                                            if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                                            {
                                                m_RtpSocket.Bind(new IPEndPoint(address.Address, RtpPort));
                                                m_RtcpSocket.Bind(new IPEndPoint(address.Address, RtcpPort));
                                                break;
                                            }
                                        }
                                        // Stops searching after the matching interface even when
                                        // it had no IPv4 address.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // IPv4  Multicast: Any Inbound Interface
                                m_RtpSocket.Bind(new IPEndPoint(IPAddress.Any, RtpPort));
                                m_RtcpSocket.Bind(new IPEndPoint(IPAddress.Any, RtcpPort));
                            }
                        }
                        catch (Exception)
                        {
                            m_RtpSocket.Close();
                            m_RtcpSocket.Close();
                            m_RtpSocket = null;
                            m_RtcpSocket = null;
                        }
                    }
                    else
                    {
                        // Each pass takes the next pair from the shared counter, e.g. a counter at
                        // 4100 gives RtpPort 4102 and RtcpPort 4103.
                        do
                        {
                            RtpPort = Interlocked.Add(ref s_NextPort, 2);
                            RtcpPort = RtpPort + 1;
                            // Once the counter passes 65535 it is set back to 4096 so later
                            // sessions reuse the low range.
                            if (s_NextPort > 65535)
                            {
                                s_NextPort = 4096; // to avoid conflicts during port reuse.
                            }
                            try
                            {
                                m_RtpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                                m_RtcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                                // IPv4 Multicast
                                if (ipv4Address.IsIPv4Multicast)
                                {
                                    m_RtpSocket.SetSocketOption(
                                        SocketOptionLevel.Socket,
                                        SocketOptionName.ReuseAddress,
                                        1);
                                    m_RtcpSocket.SetSocketOption(
                                        SocketOptionLevel.Socket,
                                        SocketOptionName.ReuseAddress,
                                        1);
                                }

                                // IPv4  Multicast:  Outbound Interface
                                if (m_ServerAddress != IPAddressEx.Any)
                                {
                                    uint ifindex = 0;
                                    GetBestInterface(BitConverter.ToUInt32(
                                        m_ServerAddress.GetAddressBytes(), 0), out ifindex);
                                    m_RtpSocket.SetSocketOption(
                                        SocketOptionLevel.IP,
                                        SocketOptionName.MulticastInterface,
                                        IPAddress.HostToNetworkOrder((int)ifindex));
                                    m_RtcpSocket.SetSocketOption(
                                        SocketOptionLevel.IP,
                                        SocketOptionName.MulticastInterface,
                                        IPAddress.HostToNetworkOrder((int)ifindex));

                                    foreach (NetworkInterface intface in NetworkInterface.GetAllNetworkInterfaces())
                                    {
                                        IPInterfaceProperties properties = intface.GetIPProperties();
                                        if (properties.GetIPv4Properties().Index == ifindex)
                                        {
                                            foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                                            {
                                                // Filter only IPv4 addresses
                                                if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                                                {
                                                    m_RtpSocket.Bind(new IPEndPoint(address.Address, RtpPort));
                                                    m_RtcpSocket.Bind(new IPEndPoint(address.Address, RtcpPort));
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // IPv4  Multicast: Any Inbound Interface
                                    m_RtpSocket.Bind(new IPEndPoint(IPAddress.Any, RtpPort));
                                    m_RtcpSocket.Bind(new IPEndPoint(IPAddress.Any, RtcpPort));
                                }
                            }
                            catch (Exception)
                            {
                                // attempt with different port number.
                                m_RtpSocket.Close();
                                m_RtcpSocket.Close();
                                m_RtpSocket = null;
                                m_RtcpSocket = null;
                                RtpPort = 0;
                                RtcpPort = 0;
                            }
                        }
                        while ((m_RtpSocket == null) || (m_RtcpSocket == null));
                    }
                    break;

                case "unicast":
                    // Unicast binds on all local addresses; there is no interface selection or
                    // group join in this mode.
                    if ((ClientRtpPort > 0) && (ClientRtcpPort > 0))
                    {
                        try
                        {
                            m_RtpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            m_RtcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            m_RtpSocket.Bind(new IPEndPoint(IPAddress.Any, ClientRtpPort));
                            m_RtcpSocket.Bind(new IPEndPoint(IPAddress.Any, ClientRtcpPort));
                        }
                        catch (Exception)
                        {
                            m_RtpSocket.Close();
                            m_RtcpSocket.Close();
                            m_RtpSocket = null;
                            m_RtcpSocket = null;
                        }
                    }
                    else
                    {
                        // Same allocation loop as for multicast, but the chosen pair is stored in
                        // ClientRtpPort and ClientRtcpPort for the caller to announce.
                        do
                        {
                            ClientRtpPort = Interlocked.Add(ref s_NextPort, 2);
                            ClientRtcpPort = ClientRtpPort + 1;
                            if (s_NextPort > 65535)
                            {
                                s_NextPort = 4096; // to avoid conflicts during port reuse.
                            }
                            try
                            {
                                m_RtpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                                m_RtcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                                m_RtpSocket.Bind(new IPEndPoint(IPAddress.Any, ClientRtpPort));
                                m_RtcpSocket.Bind(new IPEndPoint(IPAddress.Any, ClientRtcpPort));
                            }
                            catch (Exception)
                            {
                                // attempt with different port number.
                                m_RtpSocket.Close();
                                m_RtcpSocket.Close();
                                m_RtpSocket = null;
                                m_RtcpSocket = null;
                                ClientRtpPort = 0;
                                ClientRtcpPort = 0;
                            }
                        }
                        while ((m_RtpSocket == null) || (m_RtcpSocket == null));
                    }
                    break;

                case "tcp":
                    // Only when both channels are zero are they set to 0 and 1; a single preset
                    // channel is left as given.
                    if ((RtpChannel == 0) && (RtcpChannel == 0))
                    {
                        RtpChannel = 0;
                        RtcpChannel = 1;
                    }
                    return true;

                default:
                    return result;
            }

            // Reached only for the UDP modes; the socket settings below apply to all three.
            if ((m_RtpSocket != null) && (m_RtcpSocket != null))
            {
                m_RtpSocket.Blocking = true;                 // vs idle background thread
                m_RtpSocket.ReceiveBufferSize = c_RtpRxQueueSize;  // slow network protection
                m_RtpSocket.ReceiveTimeout = c_RxTimeout;    // vs waiting on dead session that doesn't close

                m_RtcpSocket.Blocking = true;                // vs idle background thread
                m_RtcpSocket.ReceiveBufferSize = c_RtcpRxQueueSize;// critical: must be >= sizeof(buffer) to avoid socket error
                m_RtcpSocket.ReceiveTimeout = c_RxTimeout;   // vs waiting on dead session that doesn't close

                // IPv4  Multicast
                if (TransportMode == "multicast" && ipv4Address.IsIPv4Multicast)
                {
                    try
                    {
                        // Addresses come from the shell configuration, not from the interface
                        // found through GetBestInterface above.
                        var ipAddress1 = ShellContext.GetInstance().ShellConfiguration["system.networkinterface_1.ipaddressv4"];
                        var ipAddress2 = ShellContext.GetInstance().ShellConfiguration["system.networkinterface_2.ipaddressv4"];
                        try
                        {
                            if (!string.IsNullOrEmpty(ipAddress1) && ipAddress1 != "0.0.0.0")
                            {
                                var multicastOption1 = new MulticastOption(m_MulticastGroup, IPAddress.Parse(ipAddress1));
                                m_RtpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multicastOption1);
                                m_RtcpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multicastOption1);
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Ignore AddressNotAvailable so if interface 2 fails but 1 still active, no problem
                            if (ex.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(ipAddress2) && ipAddress2 != "0.0.0.0")
                            {
                                var multicastOption2 = new MulticastOption(m_MulticastGroup, IPAddress.Parse(ipAddress2));
                                m_RtpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multicastOption2);
                                m_RtcpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multicastOption2);
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Ignore AddressNotAvailable, if interface 2 fails but 1 exists then no problem
                            if (ex.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }
                    }
                    catch (SocketException ex)
                    {
                        m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error,
                            "  RtspClientSession(" + Name + "): CreateConnections - Socket exception: " + ex.Message); // E.g.: No such device or address
                        m_RtpSocket.Close();
                        m_RtcpSocket.Close();
                        m_RtpSocket = null;
                        m_RtcpSocket = null;
                    }
                }
                // IPv4 Source-Specific Multicast (SSM)
                else if (TransportMode == "ssm" && ipv4Address.IsIPv4SourceSpecificMulticast)
                {
                    try
                    {
                        var ipAddress1 = ShellContext.GetInstance().ShellConfiguration["system.networkinterface_1.ipaddressv4"];
                        var ipAddress2 = ShellContext.GetInstance().ShellConfiguration["system.networkinterface_2.ipaddressv4"];
                        // Twelve-byte membership request laid out as group, source and local
                        // interface address, four bytes each in network order; it is overwritten
                        // completely for the second interface.
                        var mreq = new byte[12];
                        try
                        {
                            if (!string.IsNullOrEmpty(ipAddress1) && ipAddress1 != "0.0.0.0")
                            {
                                var lowerIpAddress1 = IPAddress.Parse(ipAddress1);
                                Buffer.BlockCopy(m_MulticastGroup.GetAddressBytes(), 0, mreq, 0, 4);
                                Buffer.BlockCopy(ServerAddress.GetAddressBytes(), 0, mreq, 4, 4);
                                Buffer.BlockCopy(lowerIpAddress1.GetAddressBytes(), 0, mreq, 8, 4);
                                m_RtpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership, mreq);
                                m_RtcpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership, mreq);
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Ignore AddressNotAvailable so if interface 2 fails but 1 still active, no problem
                            if (ex.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(ipAddress2) && ipAddress2 != "0.0.0.0")
                            {
                                var lowerIpAddress2 = IPAddress.Parse(ipAddress2);
                                Buffer.BlockCopy(m_MulticastGroup.GetAddressBytes(), 0, mreq, 0, 4);
                                Buffer.BlockCopy(ServerAddress.GetAddressBytes(), 0, mreq, 4, 4);
                                Buffer.BlockCopy(lowerIpAddress2.GetAddressBytes(), 0, mreq, 8, 4);
                                m_RtpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership, mreq);
                                m_RtcpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership, mreq);
                            }
                        }
                        catch (SocketException ex)
                        {
                            // Ignore AddressNotAvailable, if interface 2 fails but 1 exists then no problem
                            if (ex.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }
                    }
                    catch (SocketException ex)
                    {
                        m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error,
                            "  RtspClientSession(" + Name + "): CreateConnections - Socket exception: " + ex.Message); // E.g.: No such device or address
                        m_RtpSocket.Close();
                        m_RtcpSocket.Close();
                        m_RtpSocket = null;
                        m_RtcpSocket = null;
                    }
                }

                if ((m_RtpSocket != null) && (m_RtcpSocket != null))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Closes and clears each socket in its own try so a failure on one does not keep the other
        /// open; it does not stop the receive threads, which Stop handles.
        /// </summary>
        public void CloseConnections()
        {
            try
            {
                if (m_RtpSocket != null)
                {
                    m_RtpSocket.Close();
                    m_RtpSocket = null;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (m_RtcpSocket != null)
                {
                    m_RtcpSocket.Close();
                    m_RtcpSocket = null;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Calling it again while started does nothing; it returns false only for a TransportMode
        /// it does not know. The UDP modes expect CreateConnections to have created the sockets
        /// first.
        /// </summary>
        public bool Start()
        {
            if (!m_Started)
            {
                // The frame is checked out before the threads start because RtpThread reads
                // m_RtpFrame once at its beginning.
                if (m_RtpFrame == null)
                {
                    m_RtpFrame = RtpFramePool.GetInstance().Checkout();
                }

                switch (TransportMode)
                {
                    case "multicast":
                    case "unicast":
                    case "ssm":
                        // Each stop event is reset before its thread starts so a signal left from
                        // an earlier Stop does not end the new thread at once.
                        m_RtpStopRequested.Reset();
                        m_RtpThread = new Thread(RtpThread);
                        m_RtpThread.Name = "RtspClientSession.RtpThread";
                        m_RtpThread.Start();

                        m_RtcpStopRequested.Reset();
                        m_RtcpThread = new Thread(RtcpThread);
                        m_RtcpThread.Name = "RtspClientSession.RtcpThread";
                        m_RtcpThread.Start();

                        m_Started = true;
                        break;

                    // For "tcp" no threads run; data arrives through ProcessDataFromChannel, which
                    // assembles into the frame checked out above.
                    case "tcp":
                        m_Started = true;
                        break;
                }
            }

            return m_Started;
        }

        /// <summary>
        /// Order matters: the stop events are set first, then closing the sockets makes any blocked
        /// Receive throw so the loops reach their stop check, then both threads are joined, and
        /// only then is the frame returned to the pool since RtpThread uses it until it exits.
        /// </summary>
        public void Stop()
        {
            if (m_Started)
            {
                m_RtpStopRequested.Set();
                m_RtcpStopRequested.Set();

                // The sockets stay referenced but closed, so starting again needs new sockets from
                // CreateConnections.
                if (m_RtpSocket != null)
                {
                    try
                    {
                        m_RtpSocket.Close();
                    }
                    catch
                    {
                    }
                }

                if (m_RtcpSocket != null)
                {
                    try
                    {
                        m_RtcpSocket.Close();
                    }
                    catch
                    {
                    }
                }

                if (m_RtpThread != null)
                {
                    m_RtpThread.Join();
                    m_RtpThread = null;
                }

                if (m_RtcpThread != null)
                {
                    m_RtcpThread.Join();
                    m_RtcpThread = null;
                }

                if (m_RtpFrame != null)
                {
                    RtpFramePool.GetInstance().Checkin(m_RtpFrame);
                    m_RtpFrame = null;
                }
                m_Started = false;
            }
        }

        /// <summary>
        /// Feeds interleaved data from the caller's thread; RTP follows the same assembly path as
        /// RtpThread but without sequence checks, congestion handling or timestamp-based frame
        /// boundaries, so only a marker packet ends a frame. Data of 14 bytes or less is ignored.
        /// </summary>
        public void ProcessDataFromChannel(int channel, byte[] data)
        {
            if (data != null)
            {
                if (data.Length > c_MinPacketSize)
                {
                    if (channel == RtpChannel)
                    {
                        // Flushes the constructor's parameter sets once, before the first RTP
                        // packet on this path.
                        if (m_InitialParameterSet == true)
                        {

                            ApplyParameterSetChanges(ref m_RtpFrame, false);
                            m_InitialParameterSet = false;
                        }
                        RtpMediaType mediaType = CodecToMediaType(CodecFormat);
                        var packet = new RtpPacket(data);
                        packet.Parse(mediaType);
                        if (!packet.Error)
                        {
                            UpdateLiveness(true);

                            // The OR keeps an earlier pending change alive until it can be
                            // flushed.
                            m_ParamSetsNeedUpdate |= CheckParameterSetChanges(packet);

                            if (m_ParamSetsNeedUpdate) // There was a change in VPS, SPS or PPS
                            {
                                // A VPS is required only when the session already holds one; with
                                // Vps null only SPS and PPS must arrive. For example, a new SPS in
                                // one packet and the PPS in the next flushes on the second packet,
                                // since the Received flags were cleared by the previous flush.
                                if (m_VpsReceived || Vps == null)
                                {
                                    if (m_SpsReceived && m_PpsReceived)
                                    {
                                        // Flush the frame with the parameter sets.
                                        ApplyParameterSetChanges(ref m_RtpFrame, true);
                                    }
                                    else
                                    {
                                        // need to wait for next packet
                                    }
                                }
                                else
                                {
                                    // need to wait for next packet
                                }
                            }

                            var frameOverflow = false;
                            foreach (RtpPayload payload in packet.Payloads)
                            {
                                // Each payload must fit in the space left: with a 100-byte buffer
                                // holding 90 bytes, a 20-byte payload sets the overflow flag and
                                // the whole frame is dropped.
                                if (payload.Length < 0 || payload.Length > m_RtpFrame.Buffer.Length - m_RtpFrame.DataSize)
                                {
                                    frameOverflow = true;
                                    break;
                                }
                                Array.Copy(payload.Data, payload.Offset, m_RtpFrame.Buffer, m_RtpFrame.DataSize, payload.Length);
                                m_RtpFrame.DataSize += payload.Length;
                            }

                            if (frameOverflow)
                            {
                                // Frame does not fit into the frame buffer: drop it and start over with the next packet.
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning,
                                    " RtspClientSession(" + Name + "): Frame exceeds the frame buffer size, dropping frame.");
                                m_RtpFrame.Reset();
                                return;
                            }

                            // Media type and timestamp are overwritten by every packet, so the
                            // frame carries those of its last packet.
                            m_RtpFrame.MediaType = packet.MediaType;
                            m_RtpFrame.Timestamp = packet.Timestamp;
                            m_RtpFrame.Error |= packet.Error;

                            // The same frame object is reset and reused right after the handlers
                            // return.
                            if (packet.Marker == true)
                            {
                                // Deliver the newly assmebled frame buffer
                                ApplyStreamClockDriftCorrection(m_RtpFrame);
                                NewData?.Invoke(this, m_RtpFrame);
                                m_RtpFrame.Reset();
                            }
                        }

                    }
                    else if (channel == RtcpChannel)
                    {
                        // Only sender reports are used on this path, to signal RTCP activity and
                        // update the drift estimate; no receiver report is sent back from here.
                        var packet = new RtcpPacket(data);
                        packet.Parse();
                        if (!packet.Error)
                        {
                            if (packet.PacketType == RtcpPacketType.SenderReport)
                            {
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Debug,
                                    " RtspClientSession(" + Name + ")" + string.Format(": Received a Sender's Report (SSRC: {0}, NTP Timestamp: {1} UTC, RTP Timestamp: {2})", packet.SyncSrc, packet.NtpTime, packet.RtpTimestamp));
                                RtcpActive?.Invoke(this, true);
                                CalcStreamClockDrift(packet);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Properties - events

        public delegate void OnLivenessChangedHandler(RtspClientSession sender, bool live);

        /// <summary>
        /// Raised with false on every failure, possibly many times in a row, but with true only
        /// when the previous state was false.
        /// </summary>
        public virtual event OnLivenessChangedHandler LivenessChanged;

        /// <summary>
        /// The packet count passed comes from the sequence gap, limited as described in RtpThread.
        /// </summary>
        public delegate void OnPacketLostHandler(RtspClientSession sender, uint packetsLost);

        public delegate void OnNewDataHandler(RtspClientSession sender, RtpFrame frame);

        public delegate void OnSetParametersChangeHandler(RtspClientSession sender);

        public virtual event OnPacketLostHandler PacketLost;

        public virtual event OnNewDataHandler NewData;

        public virtual event OnSetParametersChangeHandler NewSetParameters;

        // Tri-state "Yellow" Liveness: RTCP Sender report has been received recently, no idea if actual data is arriving, delay or lost.
        public delegate void OnRtcpActiveHandler(RtspClientSession sender, bool active);

        /// <summary>
        /// Only ever raised with true in this class, on each received sender report.
        /// </summary>
        public virtual event OnRtcpActiveHandler RtcpActive;
        #endregion

        /// <summary>
        /// Runs until Stop: receives datagrams, filters them by sender, size and parse result,
        /// tracks sequence gaps, splits frames on timestamp changes and marker bits, and delivers
        /// them through NewData after drift correction. Every exception except
        /// AccessViolationException is handled inside the loop, so the thread keeps running.
        /// </summary>
        private void RtpThread()
        {
            EndPoint remoteEp = new IPEndPoint(IPAddress.Any, 0);
            // A local alias of the pooled frame; ApplyParameterSetChanges receives it by ref.
            RtpFrame frame = m_RtpFrame;
            // One packet buffer reused for every receive; each path resets it before the next
            // datagram.
            var packet = new RtpPacket(c_MaxPacketSize);
            // Zero means no packet seen yet; a real sequence number of zero also skips the gap
            // check for the packet after it.
            ushort lastSeqNumber = 0;
            var dropFrame = false;
            var lostPacketReportingTime = DateTime.UtcNow;
            long qFullCongestionCount = 0;            // count of packet drops to perform a histogram of rx congestion
            // MinValue makes the first unexpected sender logged at once.
            var unexpectedPacketReportingTime = DateTime.MinValue;
            long unexpectedPacketCount = 0;         // count of unexpected packets between consecutive reportings
            var lastFrameReceiveTime = DateTime.UtcNow;    // this is to help if no data received at all and we need to check socket Error status

            // Holds the last logged socket error so the same code is not logged again until a
            // receive succeeds.
            var socketErrorCode = SocketError.Success;       // stores prior socket error codes to avoid displaying repeated error messages (doesn't apply to timeouted sockets)

            var rtpMediaType = CodecToMediaType(CodecFormat);

            // The initial parameter sets go out before any media, through whichever of this thread
            // or ProcessDataFromChannel runs first.
            if (m_InitialParameterSet == true)
            {

                ApplyParameterSetChanges(ref frame, false); //send initial parameter set before open the stream
                m_InitialParameterSet = false;
            }

            // Receive RTP packets and send them to the depacketizer.
            while (!m_RtpStopRequested.WaitOne(0))
            {
                try
                {
                    // Have to check for Rx Queue congestion for UDP unicast streams, because UDP Rx has no flow control although Tx does.  RTP over TCP is flow controlled so no need to the check would be needed
                    if ((dropFrame == true) && (m_RtpSocket.Available > c_RtpRxQueueFullThreshold))
                    {
                        // Have to drop the rest of the packets in this frame to avoid making exponentially worse congestion that would cause compounding packet drops.  So ignore bogus length to avoid unnecessary exceptions later in the method.
                        qFullCongestionCount++;
                        while (m_RtpSocket.Available > c_RtpRxQueueNormalThreshold)
                        {
                            m_RtpSocket.Receive(packet.Buffer);  // discard packet
                        }
                    }

                    // 1800 seconds is the 30-minute window named in the log message; the counter
                    // restarts whether or not anything was logged.
                    if (DateTime.UtcNow.Subtract(lostPacketReportingTime).TotalSeconds > 1800)
                    {
                        if (qFullCongestionCount > 0)
                        {
                            m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning, string.Format(" RtspClientSession({0}): Lost {1} packets due to a full Rx queue during the last 30 minutes.", Name, qFullCongestionCount));
                        }
                        lostPacketReportingTime = DateTime.UtcNow; // reset congestion reporting time whether we reported or not
                        qFullCongestionCount = 0;
                    }

                    // Blocks up to c_RxTimeout; a timeout throws SocketException TimedOut, which
                    // the catch below turns into liveness false without logging.
                    packet.DataSize = m_RtpSocket.ReceiveFrom(packet.Buffer, ref remoteEp);

                    if (packet.DataSize > 0)
                    {
                        // Filter out packages not from paired IP Address and PORT Number
                        if (!Equals(((remoteEp as IPEndPoint).Address), m_ServerAddress) && !Equals(m_ServerAddress, IPAddressEx.Any))
                        {
                            unexpectedPacketCount++;
                            // Logs at most once every 5 seconds; the count shown is the total
                            // since the thread started, as it is never cleared.
                            if ((DateTime.UtcNow - unexpectedPacketReportingTime).TotalSeconds >= 5)
                            {
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Information, string.Format(" RtspClientSession({0}): Ignoring data from {1}, {2} expected  ({3}).", Name, (remoteEp as IPEndPoint).Address, m_ServerAddress, unexpectedPacketCount));
                                unexpectedPacketReportingTime = DateTime.UtcNow;
                            }
                            packet.Reset();

                            //this is to help if no data received at all and we need to check socket Error status
                            if ((DateTime.UtcNow - lastFrameReceiveTime).TotalMilliseconds > c_StreamTimeout)
                            {
                                UpdateLiveness(false);
                            }
                            continue;
                        }

                        // Minimum sized packet filtering
                        if (packet.DataSize < c_MinPacketSize)
                        {
                            packet.Reset();
                            //this is to help if no data received at all and we need to check socket Error status
                            if ((DateTime.UtcNow - lastFrameReceiveTime).TotalMilliseconds > c_StreamTimeout)
                            {
                                UpdateLiveness(false);
                            }
                            continue;
                        }

                        packet.Parse(rtpMediaType);
                        if (packet.Error)
                        {

                            packet.Reset();
                            //this is to help if no data received at all and we need to check socket Error status
                            if ((DateTime.UtcNow - lastFrameReceiveTime).TotalMilliseconds > c_StreamTimeout)
                            {
                                UpdateLiveness(false);
                            }
                            continue;
                        }
                        {
                            // A parsed packet marks the stream live; UpdateLiveness raises the
                            // event only on a false-to-true change.
                            UpdateLiveness(true);

                            // Raise Packet Loss event
                            if ((lastSeqNumber != 0) && ((ushort)(packet.SequenceNumber - lastSeqNumber) != 1))
                            {
                                // Suppresses delivery of the frame in progress, since a packet of
                                // it may be missing.
                                dropFrame = true;
                                // calculate number of missing packets.
                                int missingPackets = packet.SequenceNumber - lastSeqNumber;
                                if (missingPackets < 0 || missingPackets > 1000)
                                {
                                    missingPackets = 1;  // assume smaller amount of packets were lost if wrap-around or huge numbers of lost packets
                                }
                                PacketLost?.Invoke(this, (ushort)missingPackets);
                            }
                            lastSeqNumber = packet.SequenceNumber;

                            // A timestamp change ends the previous frame even when its marker
                            // packet never arrived, and delivers it unless it is being dropped.
                            // Frame timestamp 0 means the frame is empty, so
                            // nothing is delivered before the first packet.
                            if (packet.Timestamp != frame.Timestamp && frame.Timestamp != 0)
                            {
                                // Deliver the completed frame buffer
                                ApplyStreamClockDriftCorrection(frame);
                                if (!dropFrame)
                                {
                                    NewData?.Invoke(this, frame);
                                }
                                frame.Reset();
                                dropFrame = false;
                                //test socket error status
                                lastFrameReceiveTime = DateTime.UtcNow;
                            }

                            // Parameter sets are tracked even while the frame is being dropped, so
                            // a change is not missed.
                            m_ParamSetsNeedUpdate |= CheckParameterSetChanges(packet);

                            if (!dropFrame)
                            {
                                // Add packet to frame.
                                if (!packet.Error)
                                {
                                    try
                                    {
                                        if (m_ParamSetsNeedUpdate) // There was a change in VPS, SPS or PPS
                                        {
                                            if (m_VpsReceived || Vps == null)
                                            {
                                                if (m_SpsReceived && m_PpsReceived)
                                                {
                                                    // Flush the frame with the parameter sets.
                                                    ApplyParameterSetChanges(ref frame, true);
                                                }
                                                else
                                                {
                                                    // need to wait for next packet
                                                }
                                            }
                                            else
                                            {
                                                // need to wait for next packet
                                            }
                                        }

                                        // No bounds check here: a payload that does not fit makes
                                        // Array.Copy throw ArgumentException, which the catch
                                        // below turns into a dropped frame.
                                        foreach (RtpPayload payload in packet.Payloads)
                                        {
                                            Array.Copy(payload.Data, payload.Offset, frame.Buffer, frame.DataSize, payload.Length);
                                            frame.DataSize += payload.Length;
                                        }
                                    }
                                    catch (ArgumentException)
                                    {
                                        // Drop this frame, but then fix the error handling to allow RTSP streams to continue next time.
                                        frame.Error |= packet.Error;
                                        dropFrame = true;
                                    }
                                }
                                frame.MediaType = packet.MediaType;
                                frame.Timestamp = packet.Timestamp;
                                frame.Error |= packet.Error;
                            }

                            // Push frame only on M-Bit
                            if (packet.Marker)
                            {
                                // Deliver the newly assmebled frame buffer
                                ApplyStreamClockDriftCorrection(frame);
                                if (!dropFrame)
                                {
                                    NewData?.Invoke(this, frame);
                                }
                                frame.Reset();
                                dropFrame = false;
                                lastFrameReceiveTime = DateTime.UtcNow;
                            }
                        }

                        packet.Reset();
                    }
                    else if (packet.DataSize == 0)
                    {
                        // treat as a close down of network connection
                        UpdateLiveness(false);
                    }
                    else
                    {
                        UpdateLiveness(false);
                    }
                    // Reached only when no exception was thrown, which re-enables logging of an
                    // error code seen before.
                    socketErrorCode = SocketError.Success;  // only reset upon successful send/receive UDP packets
                }

                catch (SocketException exception)
                {
                    // Timeouts and the codes seen when Stop closes the socket are not logged, but
                    // every socket exception, including a 2-second timeout, reports liveness
                    // false.
                    if ((exception.SocketErrorCode != SocketError.TimedOut) &&
                        (exception.SocketErrorCode != SocketError.Shutdown) &&
                        (exception.SocketErrorCode != SocketError.Interrupted) &&
                        (exception.SocketErrorCode != SocketError.ConnectionAborted) &&
                        (exception.SocketErrorCode != socketErrorCode)) // Prevent flooding Log with repeated errors or timeouts.
                    {
                        socketErrorCode = exception.SocketErrorCode;
                        m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error, string.Format("RtspClientSession({0}): RtpThread - Socket exception ({1}):", Name, exception.SocketErrorCode));
                        m_Logger.Log(TraceModule.eTmCore, exception);
                    }

                    // treat all socket exceptions as dropped connections.
                    UpdateLiveness(false);
                }
                catch (ObjectDisposedException)
                {
                    UpdateLiveness(false);
                }
                catch (AccessViolationException)
                {
                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error,
                        " RtspClientSession(" + Name + "): Access violation error while processing RTP data.");
                    // Rethrowing leaves the thread with an unhandled exception instead of
                    // continuing the loop.
                    throw;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error,
                        " RtspClientSession(" + Name + "): Error while processing RTP data.");
                    m_Logger.Log(TraceModule.eTmCore, e);
                    UpdateLiveness(false);
                }
            }
        }

        /// <summary>
        /// Stores any VPS, SPS or PPS carried by the packet and raises its change event when the
        /// bytes differ from the stored copy; returns true when a flush to the decoder is needed. A
        /// set present in the packet also marks it received, even when unchanged.
        /// </summary>
        private bool CheckParameterSetChanges(RtpPacket packet)
        {

            bool bParamSetsNeedUpdate = false;
            if (packet.VPSPayload != null)
            {
                m_VpsReceived = true;
                // When no set is stored yet the null-conditional yields false, so the first set
                // seen always counts as a change.
                if (!(Vps?.SequenceEqual(packet.VPSPayload) ?? false))
                {
                    Vps = packet.VPSPayload;
                    VpsChanged?.Invoke(Vps);
                    bParamSetsNeedUpdate = true;
                }
            }
            if (packet.SPSPayload != null)
            {
                m_SpsReceived = true;
                if (!(Sps?.SequenceEqual(packet.SPSPayload) ?? false))
                {
                    bool resetDecoder = false;
                    // Compatibility is checked only when both old and new SPS are non-empty and
                    // the codec is H.264 or H.265; otherwise resetDecoder stays false and the
                    // change requests a flush.
                    if (Sps != null && Sps.Length > 0 && packet.SPSPayload.Length > 0)
                    {
                        switch (packet.MediaType)
                        {
                            case RtpMediaType.H264:
                                resetDecoder = SpsParserH264.IsCompatible(Sps, packet.SPSPayload);
                                break;

                            case RtpMediaType.H265:
                                resetDecoder = SpsParserH265.IsCompatible(Sps, packet.SPSPayload);
                                break;

                            default:
                                break;
                        }
                    }
                    Sps = packet.SPSPayload;
                    SpsChanged?.Invoke(Sps);       // event subscribers do not care about compatibility.
                    // When the codec parser returns true for the pair, the new SPS is stored and
                    // announced but does not by itself request a flush.
                    bParamSetsNeedUpdate |= !resetDecoder;
                }
            }
            if (packet.PPSPayload != null)
            {
                m_PpsReceived = true;
                if (!(Pps?.SequenceEqual(packet.PPSPayload) ?? false))
                {
                    Pps = packet.PPSPayload;
                    PpsChanged?.Invoke(Pps);
                    bParamSetsNeedUpdate = true;
                }
            }
            return bParamSetsNeedUpdate;
        }

        /// <summary>
        /// Appends each stored set, prefixed by a start code, after whatever the frame already
        /// holds, delivers the buffer as a frame of its own, resets it and clears all pending and
        /// received flags. With resetDecoder true, NewSetParameters is raised before the delivery.
        /// </summary>
        private void ApplyParameterSetChanges(ref RtpFrame frame, bool resetDecoder)
        {
            if (resetDecoder == true)
            {
                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Information,
                    " RtspClientSession(" + Name + "): Updated video parameter sets require a reset of the decoder.");
                NewSetParameters?.Invoke(this);
            }
            else
            {
                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Information,
                                    " RtspClientSession(" + Name + "): RTSP-negotiated video parameter sets forwarded to the decoder.");
            }

            if (Vps != null) { AddElementToFrame(ref frame, Vps); }
            if (Sps != null) { AddElementToFrame(ref frame, Sps); }
            if (Pps != null) { AddElementToFrame(ref frame, Pps); }

            // Deliver the newly assembled frame buffer as a flush of parameter sets to the decoder
            NewData?.Invoke(this, frame);
            frame.Reset();

            m_ParamSetsNeedUpdate = false;
            m_VpsReceived = false;
            m_SpsReceived = false;
            m_PpsReceived = false;

        }

        /// <summary>
        /// Runs until Stop: receives RTCP datagrams and, when reporting is enabled, answers each
        /// valid sender report with a receiver report and updates the drift estimate. Timeouts
        /// throw before the periodic report check, so periodic reports are sent only when some
        /// datagram has just arrived.
        /// </summary>
        private void RtcpThread()
        {
            var packet = new RtcpPacket(0x1000);
            EndPoint remoteEp;
            var lastReceiverReport = DateTime.UtcNow;

            // RTCP Report content cache
            SocketError socketErrorCode = SocketError.Success;    // don't spam the errors
            // Cache of the last sender report's version, report blocks and SSRC used for periodic
            // reports; before the first sender report these are zero and an empty list.
            byte RxVersion = 0;
            List<RtcpReportBlock> RxReportBlocks = new List<RtcpReportBlock>();
            uint RxSsrc = 0;

            // Multicast replies go to the group on the local RTCP port; unicast and ssm replies go
            // to the server's RTCP port.
            if (TransportMode == "multicast")
            {
                remoteEp = new IPEndPoint(MulticastGroup, RtcpPort);
            }
            else remoteEp = new IPEndPoint(ServerAddress, ServerRtcpPort);

            // Receive RTCP packets and send them to the reporter.
            while (!m_RtcpStopRequested.WaitOne(0))
            {
                try
                {
                    packet.DataSize = m_RtcpSocket.Receive(packet.Buffer);

                    // When disabled, datagrams are received and discarded, and the logged error
                    // code is not cleared.
                    if (RtcpReportingEnabled == true)
                    {
                        if (packet.DataSize > 0)
                        {
                            packet.Parse();
                            if ((!packet.Error) && (packet.PacketType == RtcpPacketType.SenderReport))
                            {
                                RtcpActive?.Invoke(this, true);
                                CalcStreamClockDrift(packet);
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Debug,
                                    " RtspClientSession(" + Name + ")" + string.Format(": Received a Sender's Report (SSRC: {0}, NTP Timestamp: {1} UTC, RTP Timestamp: {2}), Clock drift rate: {3}", packet.SyncSrc, packet.NtpTime, packet.RtpTimestamp, m_StreamClockDriftRate));

                                // cache peer's previous receiver report based on their SSRC following their last sender report (Optional but a part of RTCP specs).
                                RxVersion = packet.Version;
                                RxReportBlocks = packet.ReportBlocks;
                                RxSsrc = packet.SyncSrc; // save before reusing to transmit our RR receiver report

                                // send receiver's report back to server to keep connection alive.
                                packet.BuildReceiverReport(packet.Version, packet.ReportBlocks, packet.SyncSrc);
                                // A send counts only when every byte of the report was sent; only
                                // then does the periodic timer restart.
                                if (m_RtcpSocket.SendTo(packet.Buffer, packet.DataSize, SocketFlags.None, remoteEp) == packet.DataSize)
                                {
                                    lastReceiverReport = DateTime.UtcNow;
                                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Debug,
                                        string.Format(" RtspClientSession({0}): Sent a Receiver's Report (SSRC: {1})", Name, packet.SyncSrc));
                                }
                                else
                                {
                                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning,
                                        string.Format(" RtspClientSession({0}): Failed to send a Receiver's Report (SSRC: {1})", Name, packet.SyncSrc));
                                }

                            }
                            else if ((!packet.Error) && (packet.PacketType == RtcpPacketType.ReceiverReport))
                            {
                                // don't attempt to respond and allows app to act as a passive listener without a UDP RTCP socket bound to a fixed port (limitation when several instances use same port on one instance).
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning, string.Format(" RtspClientSession({0}): Received invalid or unsupported RTCP data ({1} bytes), ignoring.", Name, packet.DataSize));
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning, string.Format("RTCP packet - Ver:{0}, RptCount:{1}, Type:{2}, Len:{3}, SSRC:{4}", packet.Version, packet.ReportCount, packet.PacketType, packet.Length, packet.SyncSrc));
                            }
                            packet.Reset();
                        }

                        // Comply with RTCP Specs - Send device's RTCP receiver report to RtspSession every 5 seconds (at least)
                        if ((DateTime.UtcNow - lastReceiverReport).TotalMilliseconds > c_RtcpTimeout)
                        {
                            packet.BuildReceiverReport(RxVersion, RxReportBlocks, RxSsrc);
                            if (m_RtcpSocket.SendTo(packet.Buffer, packet.DataSize, SocketFlags.None, remoteEp) == packet.DataSize)
                            {
                                lastReceiverReport = DateTime.UtcNow;
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Debug,
                                    string.Format(" RtspClientSession({0}): Sent a Receiver's Report (SSRC: {1})", Name, packet.SyncSrc));
                            }
                            else
                            {
                                m_Logger.Log(TraceModule.eTmCore, TraceLevel.Warning,
                                    string.Format(" RtspClientSession({0}): Failed to send a Receiver's Report (SSRC: {1})", Name, packet.SyncSrc));
                            }
                            packet.Reset();
                        }
                        socketErrorCode = SocketError.Success;   // Only reset to success upon a successfully receiving UDP packets.
                    }
                }
                catch (SocketException e) // another thread may call close() on these sockets upon RtspSession shutdown, hence exceptions may be thrown because of perfectly acceptable shutdown behavior
                {
                    // Unlike RtpThread, liveness drops here only for errors that get logged, so
                    // RTCP timeouts and repeated codes leave liveness unchanged.
                    if ((e.SocketErrorCode != SocketError.TimedOut) &&
                        (e.SocketErrorCode != SocketError.Shutdown) &&
                        (e.SocketErrorCode != SocketError.Interrupted) &&
                        (e.SocketErrorCode != SocketError.ConnectionAborted) &&
                        (e.SocketErrorCode != socketErrorCode)) // Prevent flooding Log with repeated errors or timeouts.
                    {
                        socketErrorCode = e.SocketErrorCode;
                        m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error, string.Format("RtspClientSession({0}): RtcpThread - Socket exception ({1}):", Name, e.SocketErrorCode));
                        m_Logger.Log(TraceModule.eTmCore, e);
                        // treat all socket exceptions as dropped connections.
                        UpdateLiveness(false);
                    }
                }
                catch (ObjectDisposedException) // treat as session closed, and let the stream die off.
                {
                    UpdateLiveness(false);
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Error,
                        " RtspClientSession(" + Name + "): Error while processing RTCP data.");
                    m_Logger.Log(TraceModule.eTmCore, e);
                    UpdateLiveness(false);
                }
            }
        }

        /// <summary>Calc clock drift rate for camera clock.</summary>
        private void CalcStreamClockDrift(RtcpPacket senderReport)
        {
            // Check for bogus camera RTP timestamp in sender's report (wall camera or AxisScene without a Axis-Media-Info RTSP header)
            var ntpTime = senderReport.NtpTime;
            // Reports whose NTP year is 1900 or earlier are skipped and leave the drift state
            // unchanged.
            if (ntpTime.Year <= 1900)  // fix Canon cameras that send out default sender timestamps of 1970 instead of 1900.
            {
                return; // probably a wall camera or AxisScene that doesn't include the proper info in the RTSP session.  Assume correct behavior.
            }

            // Get message time now using our own clock.
            var msgTime = DateTime.UtcNow;

            if (m_StreamStartLocalTime == DateTime.MinValue)
            {
                m_StreamStartNtpTime = senderReport.NtpTime;
                m_StreamStartLocalTime = msgTime;
            }
            else
            {
                var intvl1 = (senderReport.NtpTime - m_StreamStartNtpTime).TotalMilliseconds;
                var intvl2 = ((msgTime - m_StreamStartLocalTime).TotalMilliseconds);
                m_StreamClockDriftRate = 1 + ((intvl2 - intvl1) / intvl1);

                // reject unreasonable clock drifts.
                if ((m_StreamClockDriftRate < c_MinClockDrift) || (m_StreamClockDriftRate > c_MaxClockDrift))
                {
                    m_Logger.Log(TraceModule.eTmCore, TraceLevel.Verbose,
                                    String.Format("{0}: Invalid Clock Drift Rate: {1}  -> {2}", m_Name, m_StreamClockDriftRate, c_DefaultClockDrift));
                    m_StreamStartNtpTime = senderReport.NtpTime;
                    m_StreamStartLocalTime = msgTime;
                    m_StreamClockDriftRate = c_DefaultClockDrift;
                    m_StreamCurrentTimestamp = 0;
                }
            }
        }

        /// <summary>
        /// Adds a gradual offset to frame timestamps so they follow the estimated drift. Example:
        /// rate 1.0001 and 900,000 accumulated ticks give a target of 90; starting from 0 applied,
        /// each frame moves at most 16 ticks, so the offset reaches 90 over six frames.
        /// </summary>
        private void ApplyStreamClockDriftCorrection(RtpFrame frame)
        {

            if (m_StreamCurrentTimestamp == 0)
            {
                m_StreamDuration = 0;
                m_StreamCurrentTimestamp = frame.Timestamp;
                m_StreamTargetTimestampCorrection = 0;
            }
            else
            {

                var newTimestamp = frame.Timestamp;
                // Unsigned subtraction handles timestamp wrap: from 4,294,967,000 to 296 adds 592
                // ticks.
                m_StreamDuration += (ulong)(newTimestamp - m_StreamCurrentTimestamp);

                m_StreamTargetTimestampCorrection = m_StreamDuration * (m_StreamClockDriftRate - 1.0);
                // The int cast truncates toward zero, so a shortfall below one tick is not applied
                // until it grows.
                var correction = (int)(m_StreamTargetTimestampCorrection - m_StreamCurrentTimestampCorrection);

                correction = Math.Min(correction, 16);  // Limit rate of adjustement as large jumps in PTS can cause video decoder to choke
                correction = Math.Max(correction, -16); // Limit rate of adjustement as large jumps in PTS can cause video decoder to choke

                m_StreamCurrentTimestampCorrection += correction;
                // Only the delivered timestamp is shifted; the uncorrected value becomes the next
                // baseline so differences stay in stream time.
                frame.Timestamp = (uint)(frame.Timestamp + m_StreamCurrentTimestampCorrection);
                m_StreamCurrentTimestamp = newTimestamp;
            }
        }

        /// <summary>
        /// Any false is passed on, even when already false, while true is passed on only after a
        /// false.
        /// </summary>
        private void UpdateLiveness(bool liveness)
        {
            if (liveness == false || m_Liveness == false)
            {
                m_Liveness = liveness;
                LivenessChanged?.Invoke(this, liveness);
            }
        }

        /// <summary>
        /// The four-byte Annex B start code placed before each parameter set in the flushed frame.
        /// </summary>
        private static readonly byte[] ElemStreamsHeader = { 0x00, 0x00, 0x00, 0x01 };
        /// <summary>
        /// Appends the start code and then the set at DataSize; there is no bounds check, so an
        /// oversized set makes Array.Copy throw ArgumentException.
        /// </summary>
        private void AddElementToFrame(ref RtpFrame frame, byte[] param)
        {
            // Add header
            Array.Copy(ElemStreamsHeader, 0, frame.Buffer, frame.DataSize, ElemStreamsHeader.Length);
            frame.DataSize += ElemStreamsHeader.Length;

            // ... and content
            Array.Copy(param, 0, frame.Buffer, frame.DataSize, param.Length);
            frame.DataSize += param.Length;
        }

        /// <summary>
        /// Case-sensitive mapping; any other string, including null, gives RtpMediaType.Unknown.
        /// </summary>
        private RtpMediaType CodecToMediaType(string codec)
        {

            switch (codec)
            {
                case "H264":
                    return RtpMediaType.H264;
                case "H265":
                    return RtpMediaType.H265;
                case "Jpeg":
                    return RtpMediaType.JPEG;
                default:
                    return RtpMediaType.Unknown;
            };
        }

    } // end of RtspClientSession class

} // end of namespace VelmeRio
