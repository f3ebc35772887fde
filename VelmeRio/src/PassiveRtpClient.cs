/*
 * Receives RTP over UDP on a bound port and rebuilds the packets into frames on a dedicated
 * thread. For multicast it joins a group, or a group limited to one source, on up to two
 * configured interfaces. Start creates the socket and launches RxThread. Stop sets the shared stop
 * event, closes the socket to unblock Receive, and joins the thread. RxThread checks out one
 * pooled RtpFrame, appends each parsed packet's payloads to it, and hands it to NewData when the
 * timestamp changes or a marker packet arrives, then reuses it. It also tracks sequence gaps,
 * drains the socket when it backs up after a loss, reports liveness, and writes stored parameter
 * sets into a frame once a complete set has been seen.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using static Ion.Framework.Logging.TraceModule;

namespace VelmeRio
{
    /// <summary>
    /// Every event below fires on the receive thread, and RxThread also sets the Sps, Pps and Vps
    /// properties there, so a slow handler delays reading the socket.
    /// </summary>
    public class PassiveRtpClient
    {
        /// <summary>
        /// Four-byte prefix that AddElementToFrame writes before each parameter set it places into
        /// a frame.
        /// </summary>
        private static readonly byte[] ElemStreamsHeader = new byte[] {0, 0, 0, 1};

        /// <summary>
        /// Requested socket receive buffer of 1,048,576 bytes. The two thresholds below are about
        /// 90% (943,718) and exactly 50% (524,288) of it, and RxThread compares them with
        /// Socket.Available.
        /// </summary>
        private const int RxQueueSize = 1048576; //1MB max
        private const int RxQueueFullThreshold = 943718; //0.9MB
        private const int RxQueueNormalThreshold = 524288; //0.5MB
        /// <summary>
        /// Receive timeout in milliseconds. A blocking Receive that waits this long throws a
        /// SocketException with TimedOut, which RxThread counts as not live without logging it.
        /// </summary>
        private const int RxTimeout = 2000;
        /// <summary>
        /// Milliseconds since the last delivered frame after which an undersized or unparsable
        /// packet also reports the stream as not live.
        /// </summary>
        private const int StreamTimeout = 10000;

        /// <summary>
        /// Datagrams shorter than this are discarded before parsing.
        /// </summary>
        private const int MinPacketSize =
            14; //uint16 length + 12byte rtp header(minimum packet size based on RFC for an rtp over udp packet)

        /// <summary>
        /// Size of the single RtpPacket buffer that every Receive reads into.
        /// </summary>
        private const int MaxPacketSize = 1500;
        /// <summary>
        /// Milliseconds Stop waits for the receive thread before it restarts the shell instead.
        /// </summary>
        private const int StopTimeout = 5000;

        /// <summary>
        /// Shared with RxThread: Stop sets it, the loop polls it on each pass, and Start resets it
        /// before launching a new thread.
        /// </summary>
        private readonly ManualResetEvent m_StopRequested = new ManualResetEvent(false);

        private int m_Port;
        private bool m_Started;
        /// <summary>
        /// Last state reported through LivenessChanged. It starts false, so the first good packet
        /// raises a true event.
        /// </summary>
        private bool m_Liveness;

        private readonly ILogger m_Logger = ShellContext.GetInstance().Logger;
        private string m_Name = string.Empty;

        private string m_StreamMode = "unicast";
        private IPAddress m_MulticastGroup = IPAddress.Any;
        private IPAddress m_MulticastSource = IPAddress.Any;

        private RtpMediaType m_DefaultMediaType = RtpMediaType.Unknown;

        private Thread m_RxThread;
        private Socket m_Socket;

        public delegate void OnLivenessChangedHandler(PassiveRtpClient sender, bool live);

        public delegate void OnNewDataHandler(PassiveRtpClient sender, RtpFrame frame);

        public delegate void OnPacketLostHandler(PassiveRtpClient sender, uint packetsLost);

        public delegate void OnSetParametersChangeHandler(PassiveRtpClient sender);

        public PassiveRtpClient()
        {
            //Default constructor
        }

        public string Name
        {
            get => m_Name;
            set => m_Name = value;
        }

        /// <summary>
        /// Start compares this case-sensitively with "multicast" and "ssm". Any other value binds
        /// the port without joining a group.
        /// </summary>
        public string StreamMode
        {
            get => m_StreamMode;
            set => m_StreamMode = value ?? "unicast";
        }

        public IPAddress MulticastGroup
        {
            get => m_MulticastGroup;
            // IPAddress.Any replaces null. Start copies only four bytes from this address, and
            // from MulticastSource, into the source-membership option, so IPv4 addresses are
            // assumed.
            set => m_MulticastGroup = value ?? IPAddress.Any;
        }

        public IPAddress MulticastSource
        {
            get => m_MulticastSource;
            set => m_MulticastSource = value ?? IPAddress.Any;
        }

        public int Port
        {
            get => m_Port;
            set => m_Port = value;
        }

        public RtpMediaType DefaultMediaType
        {
            get => m_DefaultMediaType;
            set => m_DefaultMediaType = value;
        }

        /// <summary>
        /// RxThread compares each incoming parameter set byte for byte with these values. A value
        /// set from outside therefore decides whether the next matching set counts as a change. Vps
        /// stays null for streams that never carry one, which lets SPS plus PPS count as a complete
        /// set.
        /// </summary>
        public byte[] Sps { get; set; }
        public byte[] Pps { get; set; }
        public byte[] Vps { get; set; }

        /// <summary>
        /// Raised on the receive thread with the newly stored array whenever a differing set
        /// arrives. PpsChanged and VpsChanged behave the same way.
        /// </summary>
        public event Action<byte[]> SpsChanged;

        public event Action<byte[]> PpsChanged;
        public event Action<byte[]> VpsChanged;

        /// <summary>
        /// Returns true when the client is running, including when it was already started. A
        /// SocketException during setup closes and clears the socket and returns false. Other
        /// exception types, such as a FormatException from IPAddress.Parse on a malformed
        /// configured address, propagate to the caller.
        /// </summary>
        public bool Start()
        {
            if (!m_Started)
            {
                // Blocking mode with a ReceiveTimeout makes each Receive in RxThread return or
                // throw within RxTimeout. The loop can then see the stop event and report lost
                // liveness even when no traffic arrives.
                try
                {
                    //create socket and bind to parameter port
                    m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
                    {
                        Blocking = true,
                        ReceiveBufferSize = RxQueueSize,
                        ReceiveTimeout = RxTimeout
                    };

                    if (StreamMode == "multicast" || StreamMode == "ssm")
                    {
                        // Set before Bind, because address reuse only takes effect if it is
                        // configured before binding. This lets several group receivers share the
                        // port.
                        m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                    }

                    // Bound to every local IPv4 address. The group membership below only decides
                    // which multicast traffic reaches the socket.
                    EndPoint localEP =
                        new IPEndPoint(IPAddress.Any, m_Port);
                    m_Socket.Bind(localEP);

                    if (StreamMode == "multicast")
                    {
                        var currentIon1Ipv4Address =
                            ShellContext.GetInstance().ShellConfiguration["system.networkinterface_1.ipaddressv4"];

                        var currentIon2Ipv4Address =
                            ShellContext.GetInstance().ShellConfiguration["system.networkinterface_2.ipaddressv4"];

                        try
                        {
                            if (!string.IsNullOrEmpty(currentIon1Ipv4Address) && currentIon1Ipv4Address != "0.0.0.0")
                            {
                                var multicastOptionIon1 = new MulticastOption(m_MulticastGroup,
                                    IPAddress.Parse(currentIon1Ipv4Address));
                                m_Socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                                    multicastOptionIon1);
                            }
                        }
                        catch (SocketException e)
                        {
                            //ignore 10049 as this indicates an interface address not assigned
                            if (e.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }

                        // Each interface has its own try block, so an unassigned first address
                        // does not stop the join on the second.
                        try
                        {
                            if (!string.IsNullOrEmpty(currentIon2Ipv4Address) && currentIon2Ipv4Address != "0.0.0.0")
                            {
                                var multicastOptionIon2 = new MulticastOption(m_MulticastGroup,
                                    IPAddress.Parse(currentIon2Ipv4Address));
                                m_Socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                                    multicastOptionIon2);
                            }
                        }
                        catch (SocketException e)
                        {
                            //ignore 10049 as this indicates an interface address not assigned
                            if (e.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }
                    }
                    else if (StreamMode == "ssm")
                    {
                        var currentIon1Ipv4Address =
                            ShellContext.GetInstance().ShellConfiguration["system.networkinterface_1.ipaddressv4"];

                        var currentIon2Ipv4Address =
                            ShellContext.GetInstance().ShellConfiguration["system.networkinterface_2.ipaddressv4"];

                        // Twelve-byte option laid out as group, source and local interface
                        // address, four bytes each, in the network order returned by
                        // GetAddressBytes. The second interface rewrites all twelve bytes of the
                        // same buffer.
                        byte[] multicastOption = new byte[12];

                        try
                        {
                            if (!string.IsNullOrEmpty(currentIon1Ipv4Address) && currentIon1Ipv4Address != "0.0.0.0")
                            {
                                IPAddress ipAddress = IPAddress.Parse(currentIon1Ipv4Address);
                                //first 4 octets are m_MulticastGroup
                                Buffer.BlockCopy(m_MulticastGroup.GetAddressBytes(), 0, multicastOption, 0, 4);
                                //last 8 octets are m_MulticastSource and ipAddress(binding interface)
                                Buffer.BlockCopy(m_MulticastSource.GetAddressBytes(), 0, multicastOption, 4, 4);
                                Buffer.BlockCopy(ipAddress.GetAddressBytes(), 0, multicastOption, 8, 4);
                                // Joins only traffic that m_MulticastSource sends to
                                // m_MulticastGroup on this interface.
                                m_Socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership,
                                    multicastOption);
                            }
                        }
                        catch (SocketException e)
                        {
                            //ignore 10049 as this indicates an interface address not assigned
                            if (e.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(currentIon2Ipv4Address) && currentIon2Ipv4Address != "0.0.0.0")
                            {
                                IPAddress ipAddress = IPAddress.Parse(currentIon2Ipv4Address);
                                //first 4 octets are m_MulticastGroup
                                Buffer.BlockCopy(m_MulticastGroup.GetAddressBytes(), 0, multicastOption, 0, 4);
                                //last 8 octets are m_MulticastSource and ipAddress(binding interface)
                                Buffer.BlockCopy(m_MulticastSource.GetAddressBytes(), 0, multicastOption, 4, 4);
                                Buffer.BlockCopy(ipAddress.GetAddressBytes(), 0, multicastOption, 8, 4);
                                m_Socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddSourceMembership,
                                    multicastOption);
                            }
                        }
                        catch (SocketException e)
                        {
                            //ignore 10049 as this indicates an interface address not assigned
                            if (e.SocketErrorCode != SocketError.AddressNotAvailable)
                            {
                                throw;
                            }
                        }
                    }

                    //setup signal to stop the thread
                    m_StopRequested.Reset();

                    //start rx thread
                    m_RxThread = new Thread(RxThread) {Name = "PassiveRtpClient.RxThread"};
                    // A new Thread is a foreground thread by default, so it keeps running until
                    // Stop sets the event.
                    m_RxThread.Start();

                    //flag as started
                    m_Started = true;
                }
                catch (SocketException)
                {
                    // A bind or membership failure ends up here. The socket is closed and cleared
                    // so a later Start builds a new one, and no thread exists yet because
                    // Thread.Start comes after all socket setup.
                    if (m_Socket != null)
                    {
                        m_Socket.Close();
                        m_Socket = null;
                    }

                    m_Started = false;
                }
            }

            return m_Started;
        }

        /// <summary>
        /// Does nothing unless the client was started. The stop event is set before the socket is
        /// closed. When the blocked Receive then fails with ObjectDisposedException or
        /// SocketException, the loop condition already sees the request and exits.
        /// </summary>
        public void Stop()
        {
            if (m_Started)
            {
                //signal stop request
                m_StopRequested.Set();

                //close the binded socket so that it outputs a socke exception
                m_Socket?.Close();

                //wait for rx thread to stop
                if (m_RxThread != null)
                {
                    // Join waits up to StopTimeout. If the thread is still running after that, the
                    // reference is dropped and the whole shell is restarted.
                    if (!m_RxThread.Join(StopTimeout))
                    {
                        m_Logger.Log(WebRtcRelayService, TraceLevel.Warning, " PassiveRtpClient(" + Name + ") FAILED TO STOP.");
                        ShellContext.GetInstance().RestartShell();
                    }

                    //delete thread
                    m_RxThread = null;
                }

                //signal as stopped
                m_Started = false;
            }
        }

        /// <summary>
        /// Liveness state change event
        /// </summary>
        public virtual event OnLivenessChangedHandler LivenessChanged;

        /// <summary>
        /// Packet loss event
        /// </summary>
        public virtual event OnPacketLostHandler PacketLost;

        /// <summary>
        /// New RTP frame event
        /// </summary>
        public virtual event OnNewDataHandler NewData;
        /// <summary>
        /// Invoked when the video parameter set changes
        /// </summary>
        public virtual event OnSetParametersChangeHandler NewSetParameters;

        /// <summary>
        /// Runs until the stop event is set, reusing one pooled frame and one packet buffer for the
        /// whole session. For each datagram it checks size and parse result, checks the sequence
        /// number, flushes the frame on a timestamp change, tracks parameter sets, appends
        /// payloads, and flushes again on a marker. A frame passed to NewData is reset as soon as
        /// the handlers return, so handlers must copy any bytes they keep.
        /// </summary>
        private void RxThread()
        {
            //allocate frame object
            var frame = RtpFramePool.GetInstance().Checkout();
            var packet = new RtpPacket(MaxPacketSize);

            // Previous sequence number. A value of 0 also means no packet yet, so the gap check is
            // skipped after any packet numbered 0.
            ushort oldSeq = 0;
            // True once a gap is seen in the current frame. While set, payloads are not appended
            // and the socket may be drained; the next frame boundary clears it.
            bool packetLost = false;

            // Start of the window in which drain passes are counted before being logged.
            var dropWindowStart = DateTime.UtcNow;
            long dropCounter = 0;

            // Time the last frame was delivered. It is compared with StreamTimeout to decide when
            // bad packets mean the stream is down.
            var socketTimeout = DateTime.UtcNow;

            
            // Last logged socket error, so a run of the same error is logged once. Any iteration
            // that completes without a socket exception resets it to Success.
            SocketError oldErrorCode = SocketError.Success;

            // Each flag is set when its parameter set type is seen, and all are cleared together
            // once a complete set is recognised. CheckForCodecConfig is true only from that packet
            // until the next parameter set arrives.
            bool SpsFound = false;
            bool PpsFound = false;
            bool VpsFound = false;
            bool CheckForCodecConfig = false;

            // hasDecoderConfigBeenSent records that a complete set has been written into a frame
            // at least once, so the first write does not raise NewSetParameters.
            // hasUpdatedDecoderConfiguration records that a stored set changed since the last
            // write.
            var hasDecoderConfigBeenSent = false;
            var hasUpdatedDecoderConfiguration = false;

            // WaitOne(0) polls without blocking, so the loop depends on Receive returning or
            // throwing to get back here.
            while (!m_StopRequested.WaitOne(0))
            {
                try
                {
                    //check if we need to drop some packets
                    if (packetLost && m_Socket.Available > RxQueueFullThreshold)
                    {
                        // Draining happens only after a loss, when the socket holds more than
                        // 943,718 bytes. It then discards datagrams until 524,288 bytes or fewer
                        // remain. The counter rises by one per drain pass, not per discarded
                        // datagram.
                        dropCounter++;

                        //drop packets
                        while (m_Socket.Available > RxQueueNormalThreshold)
                        {
                            // Discarded datagrams are not parsed and do not update oldSeq, so the
                            // next parsed packet normally shows a gap again.
                            m_Socket.Receive(packet.Buffer);
                        }
                    }

                    if (DateTime.UtcNow.Subtract(dropWindowStart).TotalSeconds > 5 * 60 * 60) //Every 5 hours
                    {
                        // The count is logged only when it is non-zero. The window then restarts
                        // either way.
                        if (dropCounter > 0)
                        {
                            ShellContext.GetInstance().Logger.Log(WebRtcRelayService, TraceLevel.Info, "Loosing {0} packets with a full Rx queue during the last 30 minutes.", dropCounter);
                        }
                        dropWindowStart = DateTime.UtcNow;
                        dropCounter = 0;
                    }

                    //receive and parse packet
                    packet.DataSize = m_Socket.Receive(packet.Buffer, 0, packet.BufferSize, SocketFlags.None);

                    if (packet.DataSize > 0)
                    { //Consider a packet only when data has been received, to avoid overhead of packet parsing

                        //check packet size
                        if (packet.DataSize < MinPacketSize)
                        {
                            //packet too small - packet free
                            packet.Reset();

                            // A bad datagram on its own does not mark the stream down. It does so
                            // only when no frame has been delivered for more than StreamTimeout,
                            // for example 10,001 ms after the last flush.
                            if (DateTime.UtcNow.Subtract(socketTimeout).TotalMilliseconds > StreamTimeout)
                            {
                                UpdateLiveness(false);
                            }

                            continue;
                        }

                        //parse new packet
                        packet.Parse(m_DefaultMediaType);

                        // Parse failures are dropped like undersized datagrams. oldSeq is not
                        // updated, so the next good packet sees the gap.
                        if (packet.Error)
                        {
                            //bad packet error - packet free
                            packet.Reset();

                            if (DateTime.UtcNow.Subtract(socketTimeout).TotalMilliseconds > StreamTimeout)
                            {
                                UpdateLiveness(false);
                            }

                            continue;
                        }

                        //flag new packet received
                        UpdateLiveness(true);
                        
                        //check for packet loss
                        if (oldSeq != 0 && (ushort) (packet.SequenceNumber - oldSeq) != 1)
                        {
                            //dump frame being assembled due to packet loss in network
                            packetLost = true;
                            // Worked example: previous 10 and current 13 give (ushort)3, which is
                            // a loss, and PacketLost receives 3. Previous 65535 and current 0 give
                            // (ushort)1, so wrap-around is not a loss. A repeated number gives 0
                            // and counts as a loss.
                            frame.Error = true;

                            //give client packets lost on this frame
                            PacketLost?.Invoke(this, (ushort)(packet.SequenceNumber - oldSeq));
                        }

                        //save old seq
                        oldSeq = packet.SequenceNumber;

                        //check for new frame
                        if (packet.Timestamp != frame.Timestamp && frame.Timestamp != 0)
                        {
                            //notify client of new frame
                            NewData?.Invoke(this, frame);

                            //frame free
                            frame.Reset();

                            // The gap check runs before this boundary check. So a gap that
                            // coincides with a new timestamp flushes the previous frame marked as
                            // errored, then clears packetLost so the new packet starts a clean
                            // frame. A Timestamp of 0 marks an empty frame, so the first packet
                            // after a reset never flushes.
                            packetLost = false;

                            //update socket timeout
                            socketTimeout = DateTime.UtcNow;
                        }

                        //check for Sps
                        if (packet.SPSPayload != null)
                        {
                            // Any parameter set clears CheckForCodecConfig. A partial set in a
                            // later packet therefore stops the stored sets from being written
                            // until the set is complete again.
                            CheckForCodecConfig = false;
                            SpsFound = true;

                            //check for a change in the Sps
                            if (!(Sps?.SequenceEqual(packet.SPSPayload) ?? false))
                            {
                                // A null stored value also counts as a change, so the first SPS
                                // always sets this flag and raises SpsChanged.
                                hasUpdatedDecoderConfiguration = true;

                                //store new Sps
                                Sps = packet.SPSPayload;

                                //notify decoder of sps change
                                SpsChanged?.Invoke(Sps);
                            }
                        }

                        //check for Pps
                        if (packet.PPSPayload != null)
                        {
                            CheckForCodecConfig = false;
                            PpsFound = true;

                            if (!(Pps?.SequenceEqual(packet.PPSPayload) ?? false))
                            {
                                hasUpdatedDecoderConfiguration = true;

                                //store new Pps
                                Pps = packet.PPSPayload;

                                //notify decoder of pps change
                                PpsChanged?.Invoke(Pps);
                            }
                        }

                        //check for Vps
                        if (packet.VPSPayload != null)
                        {
                            CheckForCodecConfig = false;
                            VpsFound = true;

                            //check for a change in the Vps
                            if (!(Vps?.SequenceEqual(packet.VPSPayload) ?? false))
                            {
                                hasUpdatedDecoderConfiguration = true;

                                //store new Vps
                                Vps = packet.VPSPayload;

                                //notify decoder of vps change
                                VpsChanged?.Invoke(Vps);
                            }
                        }

                        // For a stream without VPS, Vps stays null and SPS plus PPS completes the
                        // set; once any VPS has been stored, all three must be seen. Vps is read
                        // after the updates above, so a VPS in this same packet already counts.
                        // Example: SPS in one packet and PPS in the next completes the set on the
                        // second.
                        if (SpsFound && PpsFound && (Vps == null || VpsFound))
                        { //Clear flags only after Vps is set or if it is not needed. Otherwise SPS will be wiped too soon before Vps is set
                            SpsFound = false;
                            PpsFound = false;
                            VpsFound = false;
                            //This packet contains Sps,Pps and (Vps-only for hevc), so mark complete parameter set is available
                            CheckForCodecConfig = true;
                        }


                        //if packet is not tagged as lost, add payload to frame
                        if (!packetLost)
                        {
                            if (!packet.Error)
                            {
                                try
                                {
                                    if (CheckForCodecConfig)
                                    {

                                        //for frames which can have codec configuration, complete (the 3 set)
                                        //parameter set is needed before sending it to decoder and publishing data since need to
                                        //to extract width and height from the parameter set to pin data stream provider outputs 
                                        //otherwise the decoder crashes
                                        if (hasUpdatedDecoderConfiguration || !hasDecoderConfigBeenSent)
                                        {
                                            m_Logger.Log(WebRtcRelayService, TraceLevel.Debug, " PassiveRtpClient(" + Name +
                                                        "): Change in video parameter set detected, restarting decoder.");

                                            // Example: the first complete set only marks the
                                            // configuration as sent. A later differing SPS, once
                                            // the set is complete again, raises NewSetParameters
                                            // before the new sets are written.
                                            if (hasDecoderConfigBeenSent)
                                            {
                                                NewSetParameters?.Invoke(this);
                                            }
                                            else
                                            {
                                                hasDecoderConfigBeenSent = true;
                                            }

                                            // Clearing this means later packets append only their
                                            // payloads while CheckForCodecConfig stays true.
                                            hasUpdatedDecoderConfiguration = false;

                                            //add stream header
                                            AddElementToFrame(ref frame, Sps);
                                            // The frame receives SPS, then PPS, then VPS when
                                            // present, each after the four-byte prefix and ahead
                                            // of this packet's payloads.
                                            AddElementToFrame(ref frame, Pps);

                                            if (Vps != null)
                                            {
                                                AddElementToFrame(ref frame, Vps);
                                            }
                                        }
                                    }

                                    // Payloads are appended in order at frame.DataSize. If one
                                    // would run past the end of the frame buffer, Array.Copy
                                    // throws ArgumentException and nothing from that payload is
                                    // appended.
                                    foreach (var payload in packet.Payloads)
                                    {
                                        //append to frame
                                        Array.Copy(payload.Data, payload.Offset, frame.Buffer, frame.DataSize,
                                            payload.Length);

                                        frame.DataSize += payload.Length;
                                    }
                                } catch (ArgumentException) //not enough space so drop
                                {
                                    // An overflowing frame is marked as errored. The rest of its
                                    // packets are skipped until the next timestamp change or
                                    // marker delivers it.
                                    frame.Error = true;
                                    packetLost = true;
                                }
                            }

                            // Runs even after an overflow caught above, but not once a gap has
                            // been seen, so an errored frame keeps the timestamp of its last
                            // accepted packet.
                            frame.MediaType = packet.MediaType;
                            frame.Timestamp = packet.Timestamp;
                            frame.Error |= packet.Error;
                        }

                        //check marker
                        if (packet.Marker)
                        {
                            //notify client of new frame
                            NewData?.Invoke(this, frame);

                            //frame free
                            frame.Reset();

                            // The marker closes the frame. The next packet's timestamp check then
                            // finds Timestamp 0 and does not flush again.
                            packetLost = false;

                            //update socket timeout
                            socketTimeout = DateTime.UtcNow;
                        }

                        //packet free
                        packet.Reset();
                        
                    }
                    else if (packet.DataSize == 0)
                    {
                        //connection broken
                        UpdateLiveness(false);
                    }
                    else
                    {
                        //error receiving on the socket
                        UpdateLiveness(false);
                    }

                    //reset old error
                    oldErrorCode = SocketError.Success;
                }
                catch (SocketException e)
                {
                    // Timeouts, shutdown, interruption and aborted connections are not logged.
                    // Other codes are logged once per run of the same code.
                    if (e.SocketErrorCode != SocketError.TimedOut && e.SocketErrorCode != SocketError.Shutdown &&
                        e.SocketErrorCode != SocketError.Interrupted && e.SocketErrorCode != SocketError.ConnectionAborted && e.SocketErrorCode != oldErrorCode)
                    {
                        oldErrorCode = e.SocketErrorCode;
                        m_Logger.Log(WebRtcRelayService, TraceLevel.Warning,
                            $"PassiveRTPClient({Name}): RxThread - Socket exception ({e.SocketErrorCode}):");
                        m_Logger.Log(WebRtcRelayService, e);
                    }
                    //connection timeout or broken
                    UpdateLiveness(false);
                }
                catch (ObjectDisposedException)
                {
                    //connection broken
                    UpdateLiveness(false);
                }
                catch (AccessViolationException)
                {
                    // Rethrown after logging. The thread then leaves without the liveness update
                    // and frame check-in that follow the loop.
                    m_Logger.Log(WebRtcRelayService, TraceLevel.Warning,
                        " PassiveRTPClient(" + Name + "): Access violation error while processing RTP data.");
                    throw;
                }
                catch (Exception e)
                {
                    // Any other failure, including one thrown by an event handler invoked above,
                    // is logged and treated as lost liveness. The loop continues with the frame as
                    // it stands.
                    m_Logger.Log(WebRtcRelayService, TraceLevel.Warning,
                        " PassiveRTPClient(" + Name + "): Error while processing RTP data.");
                    m_Logger.Log(WebRtcRelayService, e);
                    UpdateLiveness(false);
                }
            }

            //update liveness
            UpdateLiveness(false);

            //release frame
            RtpFramePool.GetInstance().Checkin(frame);
        }

        /// <summary>
        /// Raises LivenessChanged on every false call, even when already false, but on true only
        /// for a false-to-true change. Example: calls false, true, true, false raise false, true,
        /// false, and a quiet stream raises false about every RxTimeout.
        /// </summary>
        private void UpdateLiveness(bool liveness)
        {
            //process liveness change
            if (!liveness || !m_Liveness)
            {
                m_Liveness = liveness;
                LivenessChanged?.Invoke(this, liveness);
            }
        }

        /// <summary>
        /// Appends the prefix and then the parameter bytes at frame.DataSize, advancing DataSize
        /// after each. If either write would pass the buffer end, Array.Copy throws
        /// ArgumentException, which RxThread catches.
        /// </summary>
        private void AddElementToFrame(ref RtpFrame frame, byte[] param)
        {
            //add header
            Array.Copy(ElemStreamsHeader, 0, frame.Buffer, frame.DataSize, ElemStreamsHeader.Length);
            frame.DataSize += ElemStreamsHeader.Length;

            //add parameter set
            Array.Copy(param, 0, frame.Buffer, frame.DataSize, param.Length);
            frame.DataSize += param.Length;
        }
    }
}
