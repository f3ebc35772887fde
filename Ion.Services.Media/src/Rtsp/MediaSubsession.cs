/*
 * Manages RTP delivery for one RTSP media track. Each client gets either a UDP port pair or
 * interleaved channels on its RTSP TCP connection, wrapped in a native RTP sink through LibWrap,
 * and the class tracks which clients are playing each destination. The first playing destination
 * asks the owner for the media source through a RequestStreamDelegate, and the last one to stop
 * releases it; a shared static thread lets releases be postponed a few seconds. For TCP
 * destinations a dedicated pull thread drains packet batches from the native sink and writes them
 * to the RTSP connection, under a lock shared by every subsession of the same RTSP session. Per
 * client the calls run OpenStream or OpenTcpStream, then StartStream, StopStream and CloseStream;
 * m_State guards destinations and m_StreamDest guards source reference counts.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using ListenerModuleProvider = Ion.Framework.ListenerModuleProvider;
using Ion.Framework;  //IMetadataService
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using IServiceManager = Ion.Framework.Core.IServiceManager;
using LibWrap = Ion.Services.Media.Rtsp.LibWrap;
using MemoryStream = System.IO.MemoryStream;
using Math = System.Math;
using Buffer = System.Buffer;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Callback into the owner that acquires (play true) or releases (play false) the media source
    /// for a subsession. Its return value decides success only when acquiring; release calls ignore
    /// it.
    /// </summary>
    public delegate bool RequestStreamDelegate(MediaSubsession subsession, bool play);

    /// <summary>
    /// Base RTSP subsession. Its virtual members give defaults that source-specific subsessions can
    /// replace: no multicast address, port -1, TTL 1, no SDP lines, always allowing a start and
    /// accepting any stream parameters.
    /// </summary>
    public class MediaSubsession : IDisposable
    {
        protected static ILogger s_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Prefix that SetTrackId combines with the track number, giving identifiers such as
        /// trackID=2 for track 2.
        /// </summary>
        internal static readonly string TRACK_ID = "trackID=";
        /// <summary>
        /// Static state for the single delayed-stop thread shared by every subsession. This lock
        /// also guards ms_DelayedStreamStopList, and an id of -1 means no thread is registered with
        /// the thread manager.
        /// </summary>
        private static object ms_DelayedStreamStopThreadLock = new object();
        private static int ms_DelayedStreamStopThreadId = -1;
        /// <summary>
        /// Cleared either by StopDelayedStreamStopThread or by the worker itself when nothing is
        /// pending. ReleaseMediaStream reads it to decide whether a new thread must be started.
        /// </summary>
        private static bool ms_DelayedStreamStopThreadRunning = false;
        /// <summary>
        /// Setting this event ends the worker's one-second polling loop. It is reset before each
        /// new thread starts so the fresh loop does not exit at once.
        /// </summary>
        private static ManualResetEvent m_DelayedStreamResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Pending delayed releases in the order they were queued, each paired with its UTC enqueue
        /// time. The same subsession can appear more than once if it is released with delay
        /// repeatedly.
        /// </summary>
        private static List<KeyValuePair<MediaSubsession, DateTime>> ms_DelayedStreamStopList = new List<KeyValuePair<MediaSubsession, DateTime>>();

        /// <summary>
        /// ms_TcpSendLocks maps an RTSP client session id to the object that every writer for that
        /// session locks. ms_TcpSendLocksSync guards the map and is also the lock used for an empty
        /// session id.
        /// </summary>
        private static readonly object ms_TcpSendLocksSync = new object();
        private static readonly Dictionary<string, object> ms_TcpSendLocks = new Dictionary<string, object>();
        /// <summary>
        /// Process-wide sender counters, updated with Interlocked operations by
        /// LogFlagSenderPacketCount. Totals are in bytes and milliseconds; the two maxima hold the
        /// largest single send time and lock wait seen.
        /// </summary>
        private static long ms_FlagSenderPacketCount = 0L;
        private static long ms_FlagSenderBytesTotal = 0L;
        private static long ms_FlagSenderSendTimeMsTotal = 0L;
        private static int ms_FlagSenderSendTimeMsMax = 0;
        private static long ms_FlagSenderLockWaitMsTotal = 0L;
        private static int ms_FlagSenderLockWaitMsMax = 0;

        /// <summary>
        /// Per-TCP-destination record of the background thread that drains its native sink. Running
        /// is volatile because StopTcpPullWorker and CleanupTcpPullWorkers clear it from other
        /// threads while RunTcpPullLoop polls it.
        /// </summary>
        private sealed class TcpPullWorker
        {
            public Destination Destination;
            public Thread Thread;
            public volatile bool Running;
            /// <summary>
            /// Grows by the number of packets contained in each forwarded batch, not by the number
            /// of batches.
            /// </summary>
            public int ProcessedPacketCount;
            public long StartTickMs;
            public bool FirstPacketLogged;
            /// <summary>
            /// Largest batch length forwarded so far, in bytes.
            /// </summary>
            public uint MaxPacketLength;
        }

        protected MediaSession m_ParentSession;
        /// <summary>
        /// Registry of destinations and their native sinks. It is also the lock object for every
        /// destination lookup, addition and removal in this class.
        /// </summary>
        protected MediaSubsessionState m_State = new MediaSubsessionState();
        private RequestStreamDelegate m_RequestStream;
        private string m_TrackId = string.Empty;
        private uint m_TrackNumber;
        private double m_Duration;
        /// <summary>
        /// Destinations that currently have at least one playing client; its count decides when the
        /// source is requested and released. The list is also the lock for
        /// m_StatelessStreamRequested and m_StatelessRefCount.
        /// </summary>
        private List<Destination> m_StreamDest = new List<Destination>();
        /// <summary>
        /// Reference count for RequestMediaStream and ReleaseMediaStream, kept separately from the
        /// per-destination counting done through m_StreamDest.
        /// </summary>
        private bool m_StatelessStreamRequested;
        private uint m_StatelessRefCount;
        /// <summary>
        /// Pull workers keyed by native sink pointer, so each TCP sink has at most one worker. The
        /// dictionary serves as its own lock.
        /// </summary>
        private Dictionary<nint, TcpPullWorker> m_RtpTcpPullWorkers = new Dictionary<nint, TcpPullWorker>();
        /// <summary>
        /// Passed to RtpSinkStart: 1 for live sources and 0 for playback. It is set again each time
        /// a sink is initialized.
        /// </summary>
        private uint m_WaitForIFrame = 1;
        /// <summary>
        /// Time of the most recent first-client start, read by GetStreamingBytesSentBySec. It is
        /// DateTime.MinValue while nothing is streaming.
        /// </summary>
        protected DateTime m_Started = DateTime.MinValue;

        /// <summary>
        /// Restart point of the UDP port scan in OpenStream once the port number wraps past 65535.
        /// </summary>
        private ushort m_InitialPortNumber = 6970;
        protected IVideoSource m_VideoSource;
        protected IAudioSource m_AudioSource;
        protected IVideoPlaybackSource m_PlaybackSource;
        protected IMetadataService m_MetadataService;
        protected IAudioOutput m_AudioOutput;

        /// <summary>
        /// Stream id that StreamId returns, unless the subsession is dynamic and has a playback
        /// source.
        /// </summary>
        protected uint m_streamId;

        /// <summary>
        /// Keeps the owning session, whose Mtu and AddSpsPpsMarker settings shape every native
        /// sink, and the callback used to acquire and release the source.
        /// </summary>
        public MediaSubsession(MediaSession parentSession, RequestStreamDelegate requestStream)
        {
            m_ParentSession = parentSession;
            m_RequestStream = requestStream;
        }

        /// <summary>
        /// Starts background thread to check for some time passed and then stop streaming
        /// </summary>
        private static void StartDelayedStreamStopThread()
        {
            // Only one thread exists at a time: the id check under the lock turns repeat calls
            // into no-ops. The event is reset before the thread starts so its wait loop runs
            // instead of ending at once. Monitor locks are reentrant, so ReleaseMediaStream may
            // call this while already holding the same lock.
            lock (ms_DelayedStreamStopThreadLock)
            {
                if (-1 == ms_DelayedStreamStopThreadId)
                {
                    IThreadManager threadMgr = ThreadManager.GetInstance();

                    m_DelayedStreamResetEvent.Reset();
                    ms_DelayedStreamStopThreadRunning = true;
                    ms_DelayedStreamStopThreadId = threadMgr.GetPoolThread(threadMgr.SystemThreadPoolId, "DelayedStreamStop", DelayedStreamStop, true, DelayedStreamStopThreadStopHandler);
                }
            }
        }

        /// <summary>
        /// Stops background thread to check for some time passed and then stop streaming
        /// </summary>
        private static void StopDelayedStreamStopThread()
        {
            // Clears the running flag and sets the event so the worker's wait returns true and its
            // loop ends. It then asks the thread manager to stop the thread within 2000 ms and
            // marks the slot free.
            lock (ms_DelayedStreamStopThreadLock)
            {
                if (-1 != ms_DelayedStreamStopThreadId)
                {
                    ms_DelayedStreamStopThreadRunning = false;
                    m_DelayedStreamResetEvent.Set();
                    IThreadManager threadMgr = ThreadManager.GetInstance();
                    threadMgr.StopThread(ms_DelayedStreamStopThreadId, 2000);
                    ms_DelayedStreamStopThreadId = -1;
                }
            }
        }

        /// <summary>
        /// Returns true exactly when the running flag has been cleared; the thread id and the
        /// exception are not examined.
        /// </summary>
        static bool DelayedStreamStopThreadStopHandler(int threadId, Exception e)
        {
            if (!ms_DelayedStreamStopThreadRunning)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Wakes once a second until the event is set. On each pass it takes the static lock and
        /// either shuts itself down when nothing is pending, or releases queued subsessions from
        /// the front of the list.
        /// </summary>
        private static void DelayedStreamStop()
        {
            while (!m_DelayedStreamResetEvent.WaitOne(1000, true))
            {
                lock (ms_DelayedStreamStopThreadLock)
                {
                    // An empty list ends the thread. A later delayed release then starts a new
                    // one, because the running flag is now false.
                    if (0 == ms_DelayedStreamStopList.Count)
                    {
                        ms_DelayedStreamStopThreadRunning = false;
                        m_DelayedStreamResetEvent.Set();
                    }
                    else
                    {
                        int nIndex;
                        bool bDone = false;
                        // Entries were appended in time order, so the scan always examines the
                        // head and stops at the first entry that is still too recent.
                        for (nIndex = 0; nIndex < ms_DelayedStreamStopList.Count && !bDone; nIndex++)
                        {
                            // Compares the Seconds component of the elapsed span with
                            // STOP_DELAY_TIME (4). An entry queued 5 seconds ago is released on
                            // this pass; one queued 2 seconds ago stops the scan.
                            TimeSpan ts = DateTime.UtcNow - ms_DelayedStreamStopList[0].Value;
                            if (Math.Abs(ts.Seconds) >= STOP_DELAY_TIME)
                            {
                                MediaSubsession subsession = ms_DelayedStreamStopList[0].Key;
                                ms_DelayedStreamStopList.RemoveAt(0);
                                // Performs the real, undelayed release while the static lock is
                                // held, so the subsession's m_StreamDest lock is taken nested
                                // inside ms_DelayedStreamStopThreadLock.
                                subsession.ReleaseMediaStream(false);
                            }
                            else
                            {
                                bDone = true;
                            }
                        }
                    }
                }
            }
            // Marks the slot free once the loop ends, so StartDelayedStreamStopThread can register
            // a new thread.
            ms_DelayedStreamStopThreadId = -1;
        }

        /// <summary>
        /// Stops and joins every TCP pull worker first, so no worker is still forwarding when the
        /// references are dropped. Destinations and native sinks are not closed here.
        /// </summary>
        public virtual void Dispose()
        {
            CleanupTcpPullWorkers("dispose");
            m_ParentSession = null;
            m_RequestStream = null;
        }


        public uint StreamId
        {
            get
            {
                // Dynamic subsessions with a playback source report the playback source's stream
                // id; all others report m_streamId.
                return m_IsDynamic && ( m_PlaybackSource != null ) ? m_PlaybackSource.VideoStreamManagerStreamId : m_streamId;
            }
        }

        /// <summary>
        /// Base values for unicast: no multicast address, port -1 and TTL 1.
        /// </summary>
        public virtual string MulticastIPAddress
        {
            get { return string.Empty; }
        }

        public virtual string MulticastIPv6Address
        {
            get { return string.Empty; }
        }

        public virtual int MulticastPort
        {
            get { return -1; }
        }

        public virtual int MulticastTTL
        {
            get { return 1; }
        }

        /// <summary>
        /// Base UDP send buffer of SEND_BUFFER_SIZE_DEFAULT (512 KiB). OpenTcpStream multiplies
        /// this value by three for TCP sockets.
        /// </summary>
        public virtual int SendBufferSize
        {
            get { return SEND_BUFFER_SIZE_DEFAULT; }
        }

        public IVideoSource VideoSource
        {
            get { return m_VideoSource; }
        }

        public IAudioSource AudioSource
        {
            get { return m_AudioSource; }
        }

        public IVideoPlaybackSource PlaybackSource
        {
            get { return m_PlaybackSource; }
        }

        public IMetadataService MetatdataSource
        {
            get { return m_MetadataService; }
        }

        public IAudioOutput AudioOutput
        {
            get { return m_AudioOutput; }
        }

        public double Duration
        {
            get { return m_Duration; }
        }

        public uint TrackNumber
        {
            get { return m_TrackNumber; }
        }

        public string TrackId
        {
            get { return m_TrackId; }
        }

        public MediaSession ParentSession
        {
            get { return m_ParentSession; }
        }

        public ushort InitialPortNumber
        {
            get { return m_InitialPortNumber; }
        }

        /// <summary>
        /// Asks the native sink for the bytes sent under srcId. A null destination, or one without
        /// a sink, yields 0.
        /// </summary>
        public virtual uint GetStreamingBytesSent( uint srcId, Destination destInfo )
        {
            var result = 0U;
            if( destInfo != null && destInfo.SinkInstance != IntPtr.Zero )
                result = LibWrap.RtpSinkBytesSent( destInfo.SinkInstance, srcId );
            return result;
        }

        /// <summary>
        /// Average rate since m_Started: 10,000,000 bytes after 5 seconds gives 2,000,000 bytes per
        /// second. While m_Started is DateTime.MinValue the elapsed time is enormous, so the rate
        /// comes out near zero instead of failing.
        /// </summary>
        public virtual double GetStreamingBytesSentBySec( uint srcId, Destination destInfo )
        {
            var result = 0d;
            var elapsedSeconds = DateTime.Now.Subtract( m_Started ).TotalSeconds;
            if( elapsedSeconds > 0 && destInfo != null && destInfo.SinkInstance != IntPtr.Zero )
                result = GetStreamingBytesSent( srcId, destInfo ) / elapsedSeconds;
            return result;
        }
 
        /// <summary>
        /// Sets up a UDP destination under the m_State lock. It either reuses an existing
        /// registration, or scans for a free consecutive port pair, binds and connects the RTP and
        /// RTCP sockets and wraps them in a native sink. On success the server ports come back
        /// through the ref parameters and the destination through oDestInfo. Any exception is
        /// rethrown, wrapped with the client and destination addresses.
        /// </summary>
        public virtual bool OpenStream(IPAddress clientIpAddr, IPAddress destIpAddr, ushort destRtpPort, ushort destRtcpPort, byte destinationTtl,
                                       bool isMulticast, IPAddress serverIpAddr, ref ushort rServerRtpPort, ref ushort rServerRtcpPort,
                                       out Destination oDestInfo)
        {
            // The scan starts at a random port from 4096 to 65533 inclusive, because Random.Next
            // excludes its upper bound. RTCP always uses the port directly above RTP.
            ushort serverPort = 0;
            ushort serverRtcpPort = 0;
            Socket rtpSocket = null;
            Socket rtcpSocket = null;
            EndPoint Ep = null;

            // Randomize between 4096 - 65533
            serverPort = Convert.ToUInt16(new Random().Next(4096, 65534));

            // bIsFirstTime keeps the end check from firing before the first attempt. bWrapped
            // records that the scan has passed 65535 and restarted at InitialPortNumber.
            bool bIsFirstTime = true;
            ushort startPort = serverPort;
            bool bWrapped = false;

            IPEndPoint epDest = new IPEndPoint(destIpAddr, destRtpPort);
            IPEndPoint epDestRtcp = new IPEndPoint(destIpAddr, destRtcpPort);

            // Check if the destination is already listed
            Destination destInfo = null;
            oDestInfo = null;
            bool reply = false;
            // The server address family decides whether a multicast TTL is set as an IPv6 hop
            // limit or as an IPv4 TTL.
            bool ipv6 = serverIpAddr.AddressFamily == AddressFamily.InterNetworkV6;

            lock (m_State)
            {
                // Destinations are matched by their RTP endpoint, so a second setup to the same
                // client address and port finds the earlier one.
                destInfo = m_State.FindDestination(epDest);

                if (null == destInfo)
                {

                    try
                    {
                        // Each pass tries one port pair. The loop ends on success with Ep still
                        // set, or with Ep null once the wrapped scan climbs back to the starting
                        // port.
                        while (true)
                        {
                            // The scan stops once it has wrapped around to InitialPortNumber
                            // (6970) and climbed back up to the random starting port.
                            if (bWrapped && (serverPort >= startPort) && !bIsFirstTime)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Notice, "No more ports available");
                                break;
                            }
                            bIsFirstTime = false;

                            // Computed as a ushort, so an RTP port of 65535 gives an RTCP port of
                            // 0.
                            serverRtcpPort = (ushort)(serverPort + 1);

                            // Bind rtp transport
                            Ep = new IPEndPoint(serverIpAddr, serverPort);
                            try
                            {
                                // The RTP socket is bound, made non-blocking and given the
                                // subsession's send buffer size; playback sources switch it back
                                // to blocking. Connecting fixes the remote endpoint so later sends
                                // need no address. Any socket error in this block marks the pair
                                // unusable by clearing Ep.
                                rtpSocket = new Socket(serverIpAddr.AddressFamily, SocketType.Dgram, ProtocolType.IP);
                                rtpSocket.Bind(Ep);
                                rtpSocket.Blocking = false;

                                rtpSocket.SendBufferSize = this.SendBufferSize;

                                if (m_PlaybackSource != null)
                                    rtpSocket.Blocking = true; //seems to help streaming avoid dropping data when using mediaplayer, try by frame and by time

                                // A TTL is applied only to multicast destinations; unicast sockets
                                // keep the system default.
                                if (isMulticast)
                                {
                                    if (ipv6)
                                    {
                                        // the 'hops' of IPv6 is the TTL
                                        rtpSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.HopLimit, destinationTtl);
                                    }
                                    else
                                    {
                                        rtpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, destinationTtl);
                                    }
                                }

                                rtpSocket.Connect(epDest);
                            }
                            catch (SocketException)
                            {
                                Ep = null;
                            }

                            if (null != Ep)
                            {
                                // Bind the rtcp transport
                                Ep = new IPEndPoint(serverIpAddr, serverRtcpPort);
                                // The RTCP socket is tried only after RTP bound successfully. It
                                // gets the same TTL handling and is connected to the client's RTCP
                                // port.
                                try
                                {
                                    rtcpSocket = new Socket(serverIpAddr.AddressFamily, SocketType.Dgram, ProtocolType.IP);
                                    rtcpSocket.Bind(Ep);

                                    if (isMulticast)
                                    {
                                        if (ipv6)
                                        {
                                            // the 'hops' of IPv6 is the TTL
                                            rtcpSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.HopLimit, destinationTtl);
                                        }
                                        else
                                        {
                                            rtcpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, destinationTtl);
                                        }
                                    }

                                    rtcpSocket.Connect(epDestRtcp);
                                }
                                catch (SocketException)
                                {
                                    Ep = null;
                                }

                                // Both sockets bound: the loop exits with Ep pointing at the RTCP
                                // endpoint, which signals success below.
                                if (null != Ep)
                                {
                                    break;
                                }
                                else
                                {
                                    if (null != rtcpSocket)
                                    {
                                        // Failed sockets are closed and replaced with fresh ones,
                                        // so the finally block always has an object to close if
                                        // the scan ends without success.
                                        rtcpSocket.Close();
                                        //recreate socket so we can retry binding in the loop
                                        rtcpSocket = new Socket(serverIpAddr.AddressFamily, SocketType.Dgram, ProtocolType.IP);
                                    }

                                    if (null != rtpSocket)
                                    {
                                        rtpSocket.Close();
                                        //recreate socket so we can retry binding in the loop
                                        rtpSocket = new Socket(serverIpAddr.AddressFamily, SocketType.Dgram, ProtocolType.IP);
                                    }
                                }
                            }

                            // Next test pair
                            serverPort += 2;
                            // Adding 2 to a ushort wraps: 65534 becomes 0 and 65535 becomes 1, and
                            // either case restarts at InitialPortNumber. Starting at 65531, the
                            // scan tries 65533, then 6970, 6972 and so on until it climbs back to
                            // 65531.
                            if ((serverPort == 0) || (serverPort == 1))
                            {
                                serverPort = InitialPortNumber;
                                bWrapped = true;
                            }
                        }

                        // Initialize an RtpSink for the destination
                        var rtpPayloadType = 96u + TrackNumber - 1;
                        // The payload type is 96 + TrackNumber - 1, so track 1 uses 96 and track 2
                        // uses 97. A null Ep means the scan found no pair, and no sink is created.
                        if (null != Ep)
                            destInfo = InitializeRtpSink(rtpSocket, rtcpSocket, rtpPayloadType, serverIpAddr, destIpAddr, epDest, isMulticast);
                        if (destInfo != null)
                        {
                            // Ports are read back from the bound sockets, because the loop
                            // variables have already moved past the successful pair.
                            serverPort = (ushort)((IPEndPoint)destInfo.RtpSocket.LocalEndPoint).Port;
                            serverRtcpPort = (ushort)((IPEndPoint)destInfo.RtcpSocket.LocalEndPoint).Port;

                            rServerRtpPort = serverPort;
                            rServerRtcpPort = serverRtcpPort;
                            oDestInfo = destInfo;
                            reply = true;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception(string.Format("Client IP: {0}; Dest IP: {1}; Dest RtpPort: {2}; Dest RtcpPort: {3}; IsMulticast? {4}",
                                                            clientIpAddr.ToString(),
                                                            destIpAddr.ToString(),
                                                            destRtpPort,
                                                            destRtcpPort,
                                                            isMulticast),
                                                            e);
                    }
                    finally
                    {
                        // Runs on every exit path, including a thrown exception. If no destination
                        // was handed out, the registration and native sink are removed and both
                        // sockets closed.
                        if (!reply)
                        {
                            if (destInfo != null)
                            {
                                m_State.RemoveDestination(epDest);
                                if (destInfo.SinkInstance != IntPtr.Zero)
                                {
                                    LibWrap.RtpSinkShutdown(destInfo.SinkInstance);
                                    LibWrap.RtpSinkDeleteInstance(destInfo.SinkInstance);
                                }
                            }
                            if ( rtcpSocket != null )
                            {
                                rtcpSocket.Close();
                            }
                            if ( rtpSocket != null )
                            {
                                rtpSocket.Close();
                            }
                        }
                    }
                }
                else
                {
                    // is multicast, start another client if required
                    if (isMulticast)
                    {
                        // A multicast destination is shared: a later client receives the already
                        // bound server ports and the same Destination.
                        try
                        {
                            serverPort = (ushort)((IPEndPoint)destInfo.RtpSocket.LocalEndPoint).Port;
                            serverRtcpPort = (ushort)((IPEndPoint)destInfo.RtcpSocket.LocalEndPoint).Port;

                            rServerRtpPort = serverPort;
                            rServerRtcpPort = serverRtcpPort;
                            oDestInfo = destInfo;
                            reply = true;
                        }
                        catch (Exception e)
                        {
                            throw new Exception(string.Format("Client IP: {0}; Dest IP: {1}; Dest RtpPort: {2}; Dest RtcpPort: {3}; IsMulticast? {4}",
                                                            clientIpAddr.ToString(),
                                                            destIpAddr.ToString(),
                                                            destRtpPort,
                                                            destRtcpPort,
                                                            isMulticast),
                                                            e);
                        }
                    }
                    else
                    {
                        // Reusing a registered unicast endpoint is refused. The call counts the
                        // attempt, logs it, sleeps 1000 ms while still holding the m_State lock,
                        // and then reports failure.
                        RtspServerService.DestinationAlreadyRegistered++;
                        s_Logger.Log(TraceModule.Rtsp, TraceLevel.Info,
                                     "Source: {1}. Destination endpoint {0} already registered.", epDest.ToString(), 
                                     ( m_VideoSource != null ) ? m_VideoSource.ToString() : 
                                     ( m_AudioSource != null ) ? m_AudioSource.ToString() : 
                                     ( m_PlaybackSource != null ) ? m_PlaybackSource.ToString() : "Unknown" );

                        var timeToWait = 1000;
                        Thread.Sleep( timeToWait );
                        s_Logger.Log( TraceModule.Rtsp, TraceLevel.Info, "Slept {0} ms to avoid multiple reconnections.", timeToWait );

                        reply = false;
                    }
                }
            }
            return reply;
        }

        /// <summary>
        /// Creates and initializes the native UDP sink with the session's MTU and SPS/PPS marker
        /// setting, then registers it in m_State. An exception, or a sink that fails to create or
        /// initialize, leaves the result null, which the caller treats as failure.
        /// </summary>
        public virtual Destination InitializeRtpSink(Socket rtpSocket, Socket rtcpSocket, uint rtpPayloadType, 
                                                            IPAddress serverIpAddr, IPAddress destIpAddr, IPEndPoint destRtpEP, bool isMulticast)
        {
            Destination destInfo = null;
            IntPtr rtpSink = IntPtr.Zero;
            // Live sources make the sink wait for an I-frame when it starts (flag 1); playback
            // sources start at once (flag 0).
            m_WaitForIFrame = 1;
            if ( PlaybackSource != null )
                m_WaitForIFrame = 0;

            try
            {
                rtpSink = LibWrap.RtpSinkCreateInstance(rtpPayloadType, 1u, m_ParentSession.Mtu, 
                                                        m_ParentSession.AddSpsPpsMarker ? 1U : 0U );

                if (rtpSink != IntPtr.Zero && LibWrap.RtpSinkInit(rtpSink, rtpSocket.Handle, rtcpSocket.Handle))
                {
                    // The system service is looked up on first use and cached in m_SystemService
                    // for later calls.
                    if (m_SystemService == null)
                        m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;

                    // The periodic multicast group join is used only for IPv4 multicast
                    // destinations, and only when the system service enables it.
                    if (m_SystemService != null && m_SystemService.StreamingJoinMulticastEnable &&
                        isMulticast && destIpAddr.AddressFamily == AddressFamily.InterNetwork)
                    {
                        UseWeirdMulticast(true, serverIpAddr, destIpAddr);
                    }

                    destInfo = m_State.AddDestination(destRtpEP, rtpSink, rtpSocket, rtcpSocket, isMulticast, false);
                }
            }
            catch
            {
            }

            return destInfo;
        }

        /// <summary>
        /// Open TCP RTP sink
        /// </summary>
        public virtual bool OpenTcpStream( byte rtpChannel, byte rtcpChannel, string clientSessionId, Socket tcpSocket, RtspMode rtspMode, Stream tcpOutputStream, out Destination oDestInfo)
        {
            // Registers an interleaved TCP destination on the RTSP connection's socket, optionally
            // sending through a tunnel stream instead of the socket, and wraps failures with the
            // channel ids and session id.
            Destination destInfo = null;
            oDestInfo = null;
            bool reply = false;

            lock (m_State)
            {

                try
                {
                    // The send buffer is raised to three times SendBufferSize (1,572,864 bytes
                    // with the default) and the send timeout to at least TCP_SEND_TIMEOUT. Larger
                    // existing values are kept.
                    int idealBufferSize = 3 * SendBufferSize;
                    if (tcpSocket.SendBufferSize < idealBufferSize)
                    {
                        tcpSocket.SendBufferSize = idealBufferSize;
                    }
                    if (tcpSocket.SendTimeout < TCP_SEND_TIMEOUT)
                    {
                        tcpSocket.SendTimeout = TCP_SEND_TIMEOUT;
                    }

                    //Initialize an RtpSink for the destination
                    var rtpPayloadType = 96u + TrackNumber - 1;
                    // The payload type follows the same 96 + TrackNumber - 1 rule as UDP. The TCP
                    // sink is keyed by session id and RTP channel instead of an endpoint.
                    destInfo = InitializeTcpRtpSink(rtpChannel, rtcpChannel, clientSessionId, tcpSocket, rtpPayloadType, tcpOutputStream);

                    if (destInfo != null)
                    {
                        oDestInfo = destInfo;
                        reply = true;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("RTP Channel ID: {0}; RTCP Channel ID: {1}; clientSessionId {2}",
                                                        rtpChannel,
                                                        rtcpChannel,
                                                        clientSessionId),
                                                        e);
                }
                finally
                {
                    // On failure the pull worker is stopped and joined before the native sink is
                    // shut down and deleted, so no worker thread is left pulling from a deleted
                    // sink.
                    if (!reply && destInfo != null)
                    {
                        m_State.RemoveDestination(clientSessionId, rtpChannel);
                        if (destInfo.SinkInstance != IntPtr.Zero)
                        {
                            StopTcpPullWorker(destInfo, "open-tcp-failed");
                            LibWrap.RtpSinkShutdown(destInfo.SinkInstance);
                            LibWrap.RtpSinkDeleteInstance(destInfo.SinkInstance);
                        }
                    }
                }
            }

            return reply;
        }

        /// <summary>
        /// Unlike the UDP variant, this method does not catch exceptions; they reach OpenTcpStream,
        /// which wraps them. The same socket handle is passed for RTP and RTCP because both travel
        /// interleaved on one connection.
        /// </summary>
        public virtual Destination InitializeTcpRtpSink(byte rtpChannel, byte rtcpChannel, string clientSessionId, Socket tcpSocket,
                                                                uint rtpPayloadType, Stream tcpOutputStream = null)
        {
            Destination destInfo = null;
            IntPtr rtpSink = IntPtr.Zero;
            m_WaitForIFrame = 1;
            if ( PlaybackSource != null )
                m_WaitForIFrame = 0;

            rtpSink = LibWrap.RtpTcpSinkCreateInstance(rtpPayloadType,
                                                        1u,
                                                        clientSessionId,
                                                        rtpChannel,
                                                        rtcpChannel);
            if (rtpSink != IntPtr.Zero && LibWrap.RtpSinkInit(rtpSink, tcpSocket.Handle, tcpSocket.Handle))
            {
                destInfo = m_State.AddDestination(rtpSink, clientSessionId, rtpChannel, rtcpChannel, tcpSocket);
                // When a tunnel output stream is supplied, ForwardTcpInterleavedPacket writes to
                // that stream instead of the socket.
                if (tcpOutputStream != null)
                {
                    destInfo.TunnelOutputStream = tcpOutputStream;
                    destInfo.UseStreamForTcpSend = true;
                }
                // The pull worker starts as soon as the sink is registered, and forwards whatever
                // the sink yields.
                StartTcpPullWorker(destInfo);
            }

            return destInfo;
        }

        /// <summary>
        /// Counts stateless users of the source. The first call asks the owner for the source and
        /// returns false without changing state if the owner refuses or throws. Later calls only
        /// increment m_StatelessRefCount.
        /// </summary>
        public virtual bool RequestMediaStream()
        {
            bool reply = true;

            lock (m_StreamDest)
            {
                if (!m_StatelessStreamRequested)
                {
                    if (null != m_RequestStream)
                    {
                        try
                        {
                            reply = m_RequestStream(this, true);
                        }
                        catch (Exception e)
                        {
                            reply = false;
                        }
                    }

                    if (!reply)
                    {
                        return false;
                    }

                    m_StatelessStreamRequested = true;
                    m_StatelessRefCount = 1;
                }
                else
                {
                    m_StatelessRefCount++;
                }
            }

            return reply;
        }

        /// <summary>
        /// Reverses RequestMediaStream. With IsDelayed set, the subsession is only queued on the
        /// shared delayed-stop list and the count is left unchanged; the background thread later
        /// calls this again with false.
        /// </summary>
        public virtual void ReleaseMediaStream(bool IsDelayed)
        {
            // When dealing with HTTP tunneling, it's common to
            // see RTSP commands coming in short bursts, sometimes
            // there are UI conditions where there's an eagerness
            // for back-to-back requests to open, play, and teardown
            // a very short stream... when we have a media source
            // which will end unless its streamed-to right away then
            // the conditions above can cause a race where we get
            // a connection open, and play, immediately followed by
            // a hangup... we really want to pretend this didn't 
            // happen at all, waiting a few seconds before actually
            // killing the stream source if we haven't re-engaged it
            // can have an defacto opportunistic behavior that solved
            // this problem. Set IsDelayed to true to delay stream stop.
            if (IsDelayed)
            {
                // Starting the thread inside this lock is allowed, because
                // StartDelayedStreamStopThread takes the same reentrant lock.
                lock (ms_DelayedStreamStopThreadLock)
                {
                    if (!ms_DelayedStreamStopThreadRunning)
                    {
                        StartDelayedStreamStopThread();
                    }
                    ms_DelayedStreamStopList.Add(new KeyValuePair<MediaSubsession, DateTime>(this, DateTime.UtcNow));
                }
                return;
            }

            lock (m_StreamDest)
            {
                if (m_StatelessStreamRequested)
                {
                    // Only a count that reaches zero releases the source. Calls made while nothing
                    // was requested change nothing.
                    m_StatelessRefCount--;

                    // If there are no references left, then we move to indicate we are
                    // no longer stream dependant
                    if (0 >= m_StatelessRefCount)
                    {
                        m_StatelessStreamRequested = false;

                        if (null != m_RequestStream)
                        {
                            try
                            {
                                // When releasing, the owner's return value is ignored and
                                // exceptions from it are swallowed.
                                m_RequestStream(this, false);
                                return;
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the source ends. It tells the owner to release the source, clears both
        /// reference-counting mechanisms and the playing-destination list, then stops every TCP
        /// pull worker outside the lock.
        /// </summary>
        public virtual void OnEndOfStream()
        {
            lock (m_StreamDest)
            {
                if (m_StatelessStreamRequested && (null != m_RequestStream))
                {
                    m_RequestStream( this, false );
                }
                // Remove from server list
                if ( m_StreamDest.Count != 0 && (null != m_RequestStream) )
                {
                    m_RequestStream( this, false );
                }

                m_StatelessStreamRequested = false;
                m_StatelessRefCount = 0;

                m_StreamDest.Clear();
            }

            CleanupTcpPullWorkers("eos");
        }

        /// <summary>
        /// Receives the number of destinations already playing before a new one is added; the base
        /// always permits the start.
        /// </summary>
        protected virtual bool CanStartStream( int streamCount )
        {
            return true;
        }

        /// <summary>
        /// Starts streaming to the given destination for a client
        /// </summary>
        /// <param name="srcId">Source id to be used specially by RTCP BYE packets</param>
        public virtual bool StartStream( uint srcId, IPEndPoint clientEP, Destination destInfo, ref ushort rNextSeqNo)
        {
            // Adds a client to a destination set up by OpenStream or OpenTcpStream. The first
            // client starts the native sink and, if no other destination is playing, requests the
            // source; later clients only join the ClientList. On success rNextSeqNo receives the
            // sink's next RTP sequence number.
            bool reply = false;

            Destination found = null;
            lock (m_State)
            {
                string desc = string.Empty;
                // TCP destinations are looked up by RTSP session id and RTP channel, shown in logs
                // as session:channel in hex, such as abc:02. UDP destinations are looked up by
                // destination endpoint.
                if (destInfo.IsTcp)
                {
                    found = m_State.FindDestination(destInfo.ClientSessionId, destInfo.RtpChannelId);
                    desc = string.Format("{0}:{1:X02}", destInfo.ClientSessionId, destInfo.RtpChannelId);
                }
                else
                {
                    found = m_State.FindDestination(destInfo.DestEP);
                    desc = destInfo.DestEP.ToString();
                }

                if (found == null)
                {
                    IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Warning, "Client {0} was not setup for destination {1}.", clientEP.ToString(), desc);
                    return false;
                }

                if (found.ClientList.Count > 0)
                {
                    IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Debug, "We are already streaming to {0}.", found.DestEP.ToString());
                    reply = true;
                }
                else
                {
                    // m_Started is set before the sink starts, so the byte rate counts from this
                    // moment.
                    m_Started = DateTime.Now;
                    if (found.SinkInstance != IntPtr.Zero)
                    {
                        // srcId is the SSRC the sink uses; m_WaitForIFrame decides whether output
                        // waits for a keyframe.
                        reply = LibWrap.RtpSinkStart(found.SinkInstance, srcId, m_WaitForIFrame);
                    }

                    if (reply)
                    {
                        lock (m_StreamDest)
                        {
                            // Since this is a stateless stream, maintain the reference
                            reply = this.CanStartStream(m_StreamDest.Count);

                            // Only the first playing destination requests the source. m_StreamDest
                            // then keeps the source referenced until StopStream removes the last
                            // destination.
                            if (reply && m_StreamDest.Count == 0)
                            {
                                reply = m_RequestStream(this, true);
                            }
                            else
                            {
                                IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Info, "Cannot start stream because of count {0}.", m_StreamDest.Count);
                            }

                            if (reply)
                            {
                                m_StreamDest.Add(found);
                            }
                        }
                    }
                }

                if (reply)
                {
                    if (found.SinkInstance != IntPtr.Zero)
                        rNextSeqNo = LibWrap.RtpSinkGetNextSeqNumber(found.SinkInstance);

                    // OnStreamStarted fires only when the first client joins this destination.
                    // Clients are stored by endpoint string, and StopStream must match that string
                    // exactly to remove them.
                    if (found.ClientList.Count == 0)
                    {
                        OnStreamStarted();
                    }
                    found.ClientList.Add(clientEP.ToString());
                    IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Info, "Source: {4}. Added client {0} to stream x{1:X08}, destination {2} (Total clients = {3})",
                        clientEP.ToString(), srcId, desc, found.ClientList.Count,
                        ( m_VideoSource != null ) ? m_VideoSource.ToString() :
                        ( m_AudioSource != null ) ? m_AudioSource.ToString() :
                        ( m_PlaybackSource != null ) ? m_PlaybackSource.ToString() : "Unknown" );

                }
            }

            return reply;
        }

        /// <summary>
        /// Activates the sink of a registered destination and, for video subsessions, asks the
        /// video source for an I-frame.
        /// </summary>
        public virtual void ActivateStream(Destination destInfo)
        {
            Destination found = null;
            lock (m_State)
            {
                string desc = string.Empty;
                if (destInfo.IsTcp)
                {
                    found = m_State.FindDestination(destInfo.ClientSessionId, destInfo.RtpChannelId);
                    desc = string.Format("{0}:{1:X02}", destInfo.ClientSessionId, destInfo.RtpChannelId);
                }
                else
                {
                    found = m_State.FindDestination(destInfo.DestEP);
                    desc = destInfo.DestEP.ToString();
                }

                if (found.SinkInstance != IntPtr.Zero)
                {
                    LibWrap.RtpSinkActivate(found.SinkInstance);
                }

                if( IsVideo() )
                    VideoSource.RequestIFrame();
            }
        }

        /// <summary>
        /// The base implementation accepts any range, scale and speed and leaves startTime
        /// unchanged.
        /// </summary>
        public virtual bool SetStreamParameters( TimeSpan rangeStart, TimeSpan rangeEnd, double scale, double speed, bool rateControl, bool keyframesOnly, double keyframesInterval, ref DateTime startTime )
        {
            return true;
        }

        /// <summary>
        /// Pausing in the base class releases the client exactly as a stop does.
        /// </summary>
        public virtual void PauseStream( uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            // Non specifc behavior
            StopStream(srcId, clientEP, destInfo);
        }

        /// <summary>
        /// Removes one client from a destination. When the last client leaves, OnStreamStopped runs
        /// and the destination drops out of m_StreamDest; if no destination is still playing, the
        /// owner is told to release the source. The native sink is then stopped and m_Started
        /// reset, but the sink and sockets stay open for a later StartStream or CloseStream.
        /// </summary>
        public virtual void StopStream( uint srcId, IPEndPoint clientEP, Destination destInfo)
        {
            Destination found = null;
            if (null != destInfo)
            {
                lock (m_State)
                {
                    string desc = string.Empty;
                    if (destInfo.IsTcp)
                    {
                        found = m_State.FindDestination(destInfo.ClientSessionId, destInfo.RtpChannelId);
                        desc = string.Format("{0}:{1:X02}", destInfo.ClientSessionId, destInfo.RtpChannelId);
                    }
                    else
                    {
                        found = m_State.FindDestination(destInfo.DestEP);
                        desc = destInfo.DestEP.ToString();
                    }

                    if (null != found)
                    {
                        // Matches the same endpoint string that StartStream added; an unknown
                        // client only produces a debug log.
                        bool wasInList = found.ClientList.Remove(clientEP.ToString());

                        if (wasInList)
                        {
                            IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Info, "Source: {4}. Removed client {0} from stream x{1:X08} destination {2} (Total clients = {3})", clientEP, srcId, desc, found.ClientList.Count,
                                ( m_VideoSource != null ) ? m_VideoSource.ToString() :
                                ( m_AudioSource != null ) ? m_AudioSource.ToString() :
                                ( m_PlaybackSource != null ) ? m_PlaybackSource.ToString() : "Unknown" );

                            if (found.ClientList.Count == 0)
                            {
                                OnStreamStopped();

                                // Source should no longer be needed
                                lock (m_StreamDest)
                                {
                                    if (m_StreamDest.Contains(found))
                                    {
                                        m_StreamDest.Remove(found);

                                        if (m_StreamDest.Count == 0)
                                        {
                                            if ( null != m_RequestStream )
                                            {
                                                m_RequestStream(this, false);
                                            }
                                        }
                                    }
                                }
                                if (found.SinkInstance != IntPtr.Zero)
                                {
                                    LibWrap.RtpSinkStop(found.SinkInstance);
                                }

                                m_Started = DateTime.MinValue;
                            }
                        }
                        else
                        {
                            IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Debug, "Failed to removed client {0} from stream x{1:X08} destination {2} (Total clients = {3})", clientEP, srcId, desc, found.ClientList.Count);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tears a destination down only when no clients remain; otherwise it does nothing. The
        /// registration is removed first, so no lookup can find the destination while it is being
        /// shut down.
        /// </summary>
        public virtual void CloseStream(Destination destInfo)
        {
            Destination found = null;
            if (null != destInfo)
            {
                lock (m_State)
                {
                    string desc = string.Empty;
                    if (destInfo.IsTcp)
                    {
                        found = m_State.FindDestination(destInfo.ClientSessionId, destInfo.RtpChannelId);
                        desc = string.Format("{0}:{1:X02}", destInfo.ClientSessionId, destInfo.RtpChannelId);
                    }
                    else
                    {
                        found = m_State.FindDestination(destInfo.DestEP);
                        desc = destInfo.DestEP.ToString();
                    }

                    if (null != found && found.ClientList.Count == 0)
                    {
                        if (destInfo.IsTcp)
                        {
                            m_State.RemoveDestination(found.ClientSessionId, found.RtpChannelId);
                        }
                        else
                        {
                            m_State.RemoveDestination(found.DestEP);
                        }

                        // The multicast refresh timer is disabled and the pull worker stopped and
                        // joined before RtpSinkShutdown, so no thread is still pulling from the
                        // sink during shutdown.
                        if (found.SinkInstance != IntPtr.Zero)
                        {
                            UseWeirdMulticast(false, IPAddress.None, IPAddress.None);
                            StopTcpPullWorker(found, "close-stream");
                            LibWrap.RtpSinkShutdown(found.SinkInstance);
                        }

                        // Only UDP destinations have their sockets closed here; a TCP
                        // destination's socket is left open.
                        if (!found.IsTcp)
                        {
                            if (null != found.RtcpSocket)
                            {
                                found.RtcpSocket.Close();
                            }

                            if (null != found.RtpSocket)
                            {
                                found.RtpSocket.Close();
                            }
                        }

                        // The native instance is deleted last, after its sockets are closed.
                        if (found.SinkInstance != IntPtr.Zero)
                        {
                            // Delete Rtp Sink object
                            LibWrap.RtpSinkDeleteInstance(found.SinkInstance);
                        }
                    }
                }
            }
        }

        protected virtual void OnStreamStarted()
        {
        }

        protected virtual void OnStreamStopped()
        {
        }

        public virtual void GenerateSdpLines(StringBuilder sdp, ListenerModuleProvider provider, AddressFamily addrFamily)
        {
        }

        public virtual void GenerateAuxSdpLine(StringBuilder sdp, ListenerModuleProvider provider)
        {
        }

        // Sets a media subsesssion unique identidier
        internal void SetTrackId(uint trackNumber)
        {
            // Track number 3, for example, gives the identifier trackID=3.
            this.m_TrackNumber = trackNumber;
            m_TrackId = string.Format("{0}{1}", TRACK_ID, m_TrackNumber);
        }

        public bool IsVideo()
        {
            return m_VideoSource != null;
        }

        public bool IsAudio()
        {
            return m_AudioSource != null;
        }

        public virtual bool IsPlayback()
        {
            return ( m_PlaybackSource != null );
        }

        /// <summary>
        /// RTP timestamp of a playback position, in the stream's clock; only playback
        /// subsessions, which override it, are asked (RTP-Info of PLAY).
        /// </summary>
        public virtual uint ProcessPlaybackTimestamp(TimeSpan ts)
        {
            // Non-playback subsessions report 0.
            return 0;
        }

        public virtual bool IsMetadata()
        {
            return ( m_MetadataService != null );
        }

        public virtual bool IsAudioOutput()
        {
            return ( m_AudioOutput != null );
        }

        /// <summary>
        /// First RTP payload type of the dynamic range (RFC 3551); track n uses this + n - 1.
        /// </summary>
        protected const uint FIRST_RTP_DYNAMIC_PAYLOAD_TYPE = 96;

        /// <summary>
        /// Seconds a delayed release waits, compared with the Seconds component of the elapsed time
        /// in DelayedStreamStop.
        /// </summary>
        private const int STOP_DELAY_TIME = 4;

        /// <summary>
        /// When true and a playback source exists, StreamId reports the playback source's id.
        /// </summary>
        bool m_IsDynamic;
        public bool IsDynamic
        {
            get
            {
                return m_IsDynamic;
            }
            set
            {
                m_IsDynamic = value;
            }
        }

        /// <summary>
        /// Cached by InitializeRtpSink on first use.
        /// </summary>
        protected ISystemService m_SystemService;

        /// <summary>
        /// Send buffer sizes in bytes: 512 KiB default, 256 KiB audio, 768 KiB metadata and 1 MiB
        /// for 4K video.
        /// </summary>
        protected const int SEND_BUFFER_SIZE_DEFAULT = 524288;
        protected const int SEND_BUFFER_SIZE_AUDIO = 262144;
        protected const int SEND_BUFFER_SIZE_META = 786432;
        protected const int SEND_BUFFER_SIZE_VIDEO4K = 1048576;

        protected const int TCP_SEND_TIMEOUT = 1500; // needs to be more than the default kernel timeout of 1000ms, when in poll, to prevent needless removal of sockets
        /// <summary>
        /// The TCP pull buffer starts at 2 MiB and can grow, at the native sink's request, up to 16
        /// MiB.
        /// </summary>
        protected const int TCP_PULL_BUFFER_SIZE = 2097152;
        protected const int TCP_PULL_MAX_BUFFER_SIZE = 16777216;
        /// <summary>
        /// Period in milliseconds (60 seconds) between refreshes of the multicast group join.
        /// </summary>
        private const int WEIRD_MULTICAST_INTERVAL = 60000;
        /// <summary>
        /// Group and local interface read by RefreshWeirdMulticast; every UseWeirdMulticast call
        /// overwrites them.
        /// </summary>
        private IPAddress m_WeirdMulticastGroup = null;
        private IPAddress m_WeirdMulticastSource = null;
        private IPAddress m_WeirdMulticastLocalAddress = null;
        private Timer m_WeirdMulticastTimer = null;

        /// <summary>
        /// Enabling creates the timer once, then schedules RefreshWeirdMulticast immediately and
        /// every 60 seconds after; calling it again only reschedules. Disabling disposes the timer.
        /// The addresses are overwritten on every call, including a disable, where CloseStream
        /// passes IPAddress.None.
        /// </summary>
        public void UseWeirdMulticast(bool enable, IPAddress sourceIp, IPAddress multicastGroup)
        {
            m_WeirdMulticastGroup = multicastGroup;
            m_WeirdMulticastSource = sourceIp;
            m_WeirdMulticastLocalAddress = sourceIp;

            if (enable)
            {
                m_WeirdMulticastTimer = m_WeirdMulticastTimer ?? new Timer(RefreshWeirdMulticast);
                m_WeirdMulticastTimer.Change(0, WEIRD_MULTICAST_INTERVAL);
            }
            else
            {
                if (null != m_WeirdMulticastTimer)
                {
                    m_WeirdMulticastTimer.Dispose();
                    m_WeirdMulticastTimer = null;
                }
            }
        }

        /// <summary>
        /// Opens a dummy multicast udp stream in ssm mode to force routers to connect to multicast group with no data
        /// </summary>
        /// <param name="unused"></param>
        public void RefreshWeirdMulticast(object unused)
        {
            // Runs on a timer thread. It joins the group on the stored local interface, holds the
            // membership for one second, then leaves and closes the socket. TTL 255 and address
            // reuse let this socket coexist with others on the host.
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            s.MulticastLoopback = true;
            MulticastOption mo = new MulticastOption(m_WeirdMulticastGroup, m_WeirdMulticastLocalAddress);
            s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, mo);

            s.Bind(new IPEndPoint(IPAddress.Any, 0));
            Thread.Sleep(1000);

            s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, mo);

            s.Close();
        }

        /// <summary>
        /// Returns the shared lock object for all tunnel sessions owned by the given RTSP session id.
        /// A per-tunnel lock would allow video and audio workers to cross-write on the same control tunnel.
        /// </summary>
        internal static object GetTcpSendLock(string sessionId)
        {
            // Without a session id, every caller shares the map's own sync object. Otherwise one
            // lock object per session id is created on first request and returned to all later
            // callers, so video and audio workers of the same session serialize on it.
            if (string.IsNullOrEmpty(sessionId))
            {
                return ms_TcpSendLocksSync;
            }

            lock (ms_TcpSendLocksSync)
            {
                object tcpSendLock;
                if (!ms_TcpSendLocks.TryGetValue(sessionId, out tcpSendLock))
                {
                    tcpSendLock = new object();
                    ms_TcpSendLocks[sessionId] = tcpSendLock;
                }

                return tcpSendLock;
            }
        }

        /// <summary>
        /// Releases the shared RTSP tunnel lock after the owning session is torn down.
        /// </summary>
        internal static void ReleaseTcpSendLock(string sessionId)
        {
            // After removal, the next GetTcpSendLock for that id creates a fresh object; callers
            // already holding the old one keep using it.
            if (string.IsNullOrEmpty(sessionId))
            {
                return;
            }

            lock (ms_TcpSendLocksSync)
            {
                ms_TcpSendLocks.Remove(sessionId);
            }
        }

        /// <summary>
        /// Adds one send to the process-wide totals and raises the maxima with compare-and-swap
        /// loops, which retry only while the new value is larger and another thread changed the
        /// field meanwhile. Every 100th packet it logs averages: 150,000 bytes over 100 packets
        /// gives avgPacketBytes 1500.
        /// </summary>
        private static void LogFlagSenderPacketCount(int packetLength, long lockWaitMs, long sendDurationMs, bool useStream)
        {
            // Interleaved sender latency/throughput instrumentation.
            long packetCount = Interlocked.Increment(ref ms_FlagSenderPacketCount);
            Interlocked.Add(ref ms_FlagSenderBytesTotal, packetLength);
            Interlocked.Add(ref ms_FlagSenderLockWaitMsTotal, lockWaitMs);
            Interlocked.Add(ref ms_FlagSenderSendTimeMsTotal, sendDurationMs);

            int observedMaxSendTime;
            do
            {
                observedMaxSendTime = ms_FlagSenderSendTimeMsMax;
            }
            while (sendDurationMs > observedMaxSendTime &&
                   Interlocked.CompareExchange(ref ms_FlagSenderSendTimeMsMax, (int)sendDurationMs, observedMaxSendTime) != observedMaxSendTime);

            int observedMaxLockWait;
            do
            {
                observedMaxLockWait = ms_FlagSenderLockWaitMsMax;
            }
            while (lockWaitMs > observedMaxLockWait &&
                   Interlocked.CompareExchange(ref ms_FlagSenderLockWaitMsMax, (int)lockWaitMs, observedMaxLockWait) != observedMaxLockWait);

            if (packetCount % 100 == 0)
            {
                long totalBytes = Interlocked.Read(ref ms_FlagSenderBytesTotal);
                long totalLockWaitMs = Interlocked.Read(ref ms_FlagSenderLockWaitMsTotal);
                long totalSendMs = Interlocked.Read(ref ms_FlagSenderSendTimeMsTotal);
                // Averages use integer division, so 250 ms spread over 100 packets reports 2.
                long averageLockWaitMs = packetCount > 0 ? totalLockWaitMs / packetCount : 0L;
                long averageSendMs = packetCount > 0 ? totalSendMs / packetCount : 0L;
                long averagePacketBytes = packetCount > 0 ? totalBytes / packetCount : 0L;
                s_Logger.Log(TraceModule.Rtsp,
                             TraceLevel.Notice,
                             "***FLAG*** sender stats count={0} avgLockWaitMs={1} maxLockWaitMs={2} avgSendMs={3} maxSendMs={4} avgPacketBytes={5} mode={6}",
                             packetCount,
                             averageLockWaitMs,
                             ms_FlagSenderLockWaitMsMax,
                             averageSendMs,
                             ms_FlagSenderSendTimeMsMax,
                             averagePacketBytes,
                             useStream ? "stream" : "socket");
            }
        }

        private static void LogTcpTunnelStreamError(Destination destInfo, int batchLength, Exception ex)
        {
            // RTSP/RTP TCP tunnel diagnostic: pull-worker send failure should be labeled as
            // tunnel lifetime evidence, not media source disconnect evidence.
            string sessionId = string.IsNullOrEmpty(destInfo.ClientSessionId) ? "<unknown>" : destInfo.ClientSessionId;
            s_Logger.Log(TraceModule.Rtsp,
                         TraceLevel.Warning,
                         "RTSP TCP tunnel stream write failed session={0} batchLength={1} exception={2}: {3}",
                         sessionId,
                         batchLength,
                         ex.GetType().Name,
                         ex.Message);
        }

        /// <summary>
        /// Sends an interleaved RTP/RTCP packet over the RTSP control socket.
        /// </summary>
        protected void ForwardTcpInterleavedPacket(Destination destInfo, byte[] data, int length)
        {
            // A null destination, null data or a non-positive length is ignored without error.
            if (destInfo == null || data == null || length <= 0)
            {
                return;
            }

            // Tunnel path: the whole packet is written and flushed while holding the session lock,
            // so packets from different tracks of the same session never mix. Lock wait time and
            // write time are measured separately for the statistics.
            if (destInfo.UseStreamForTcpSend && destInfo.TunnelOutputStream != null)
            {
                object tcpSendLock = GetTcpSendLock(destInfo.ClientSessionId);
                Stopwatch lockWaitTimer = Stopwatch.StartNew();
                Monitor.Enter(tcpSendLock);
                lockWaitTimer.Stop();

                try
                {
                    Stopwatch sendTimer = Stopwatch.StartNew();
                    destInfo.TunnelOutputStream.Write(data, 0, length);
                    destInfo.TunnelOutputStream.Flush();
                    sendTimer.Stop();
                    // FLAG: stream Write+Flush blocking time observable from sender thread logs.
                    LogFlagSenderPacketCount(length, lockWaitTimer.ElapsedMilliseconds, sendTimer.ElapsedMilliseconds, true);
                }
                finally
                {
                    // Released in finally so a failed write never leaves the session lock held;
                    // the exception itself propagates to RunTcpPullLoop.
                    Monitor.Exit(tcpSendLock);
                }
                return;
            }

            // The socket path sends on the RTP socket registered for the TCP destination and
            // returns quietly if there is none.
            var tcpSocket = destInfo.RtpSocket;
            if (tcpSocket == null)
            {
                return;
            }

            object socketSendLock = GetTcpSendLock(destInfo.ClientSessionId);
            Stopwatch socketLockWaitTimer = Stopwatch.StartNew();
            Monitor.Enter(socketSendLock);
            socketLockWaitTimer.Stop();

            try
            {
                Stopwatch socketSendTimer = Stopwatch.StartNew();
                var totalSent = 0;
                // Send may accept fewer bytes than requested, so the loop resumes from totalSent
                // until the whole packet is out. A return of 0 or less is thrown as a reset
                // connection.
                while (totalSent < length)
                {
                    var sent = tcpSocket.Send(data, totalSent, length - totalSent, SocketFlags.None);
                    if (sent <= 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    totalSent += sent;
                }
                socketSendTimer.Stop();
                LogFlagSenderPacketCount(length, socketLockWaitTimer.ElapsedMilliseconds, socketSendTimer.ElapsedMilliseconds, false);
            }
            finally
            {
                Monitor.Exit(socketSendLock);
            }
        }

        /// <summary>
        /// Starts one background thread at above-normal priority per TCP sink. Non-TCP
        /// destinations, missing sinks and a sink that already has a worker are ignored. The worker
        /// is registered before its thread starts, all under the dictionary lock.
        /// </summary>
        private void StartTcpPullWorker(Destination destInfo)
        {
            if (destInfo == null || !destInfo.IsTcp || destInfo.SinkInstance == IntPtr.Zero)
            {
                return;
            }

            lock (m_RtpTcpPullWorkers)
            {
                if (m_RtpTcpPullWorkers.ContainsKey(destInfo.SinkInstance))
                {
                    return;
                }

                var worker = new TcpPullWorker();
                worker.Destination = destInfo;
                worker.Running = true;
                worker.StartTickMs = (uint)Environment.TickCount;
                worker.FirstPacketLogged = false;
                worker.Thread = new Thread(() =>
                {
                    RunTcpPullLoop(worker);
                });
                worker.Thread.IsBackground = true;
                worker.Thread.Priority = ThreadPriority.AboveNormal;
                // Named TcpPullWorker-<session>-<channel in hex>, such as TcpPullWorker-abc-00 for
                // channel 0.
                worker.Thread.Name = string.Format("TcpPullWorker-{0}-{1:X02}", destInfo.ClientSessionId, destInfo.RtpChannelId);
                m_RtpTcpPullWorkers.Add(destInfo.SinkInstance, worker);
                worker.Thread.Start();
            }
        }

        /// <summary>
        /// Takes the worker out of the dictionary under its lock. Outside the lock it clears
        /// Running, asks the native sink to stop pulling, and joins the thread without a timeout.
        /// Errors from the native call and from the join are swallowed.
        /// </summary>
        private void StopTcpPullWorker(Destination destInfo, string reason)
        {
            if (destInfo == null || !destInfo.IsTcp || destInfo.SinkInstance == IntPtr.Zero)
            {
                return;
            }

            TcpPullWorker worker = null;
            lock (m_RtpTcpPullWorkers)
            {
                if (m_RtpTcpPullWorkers.TryGetValue(destInfo.SinkInstance, out worker))
                {
                    m_RtpTcpPullWorkers.Remove(destInfo.SinkInstance);
                }
            }

            try
            {
                if (worker != null)
                {
                    worker.Running = false;
                }

                LibWrap.RtpTcpSinkStopPull(destInfo.SinkInstance);
            }
            catch
            {
            }

            if (worker != null)
            {
                try
                {
                    if (worker.Thread != null && worker.Thread.IsAlive)
                    {
                        worker.Thread.Join();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Snapshots and empties the dictionary under its lock, then stops and joins each worker
        /// outside it, so the lock is not held during joins. An empty dictionary returns at once.
        /// </summary>
        private void CleanupTcpPullWorkers(string reason)
        {
            List<TcpPullWorker> workers = null;
            lock (m_RtpTcpPullWorkers)
            {
                if (m_RtpTcpPullWorkers.Count == 0)
                {
                    return;
                }

                workers = new List<TcpPullWorker>(m_RtpTcpPullWorkers.Values);
                m_RtpTcpPullWorkers.Clear();
            }

            foreach (var worker in workers)
            {
                try
                {
                    worker.Running = false;
                    if (worker.Destination != null && worker.Destination.SinkInstance != IntPtr.Zero)
                    {
                        LibWrap.RtpTcpSinkStopPull(worker.Destination.SinkInstance);
                    }

                    if (worker.Thread != null && worker.Thread.IsAlive)
                    {
                        worker.Thread.Join();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Thread body. It repeatedly pulls one batch from the native sink into buffer and forwards
        /// it to the client. It stops when Running is cleared, the sink reports a stop or is
        /// unavailable, a forward fails, or an unknown result arrives.
        /// </summary>
        private void RunTcpPullLoop(TcpPullWorker worker)
        {
            if (worker == null || worker.Destination == null || worker.Destination.SinkInstance == IntPtr.Zero)
            {
                return;
            }

            var destInfo = worker.Destination;
            // Starts at TCP_PULL_BUFFER_SIZE (2 MiB); only result 4 replaces it with a larger
            // buffer.
            var buffer = new byte[TCP_PULL_BUFFER_SIZE];

            try
            {
                while (worker.Running)
                {
                    uint packetLength, packetsInBatch;
                    int pullResult;
                    // A fault inside the native call ends the worker; the finally block still
                    // stops the pull and clears Running.
                    try
                    {
                        // Pull one aggregated packet per native call to avoid repeated
                        // P/Invoke overhead and lock contention in the RtpTcpSink.
                        pullResult = LibWrap.RtpTcpSinkPullNextPacketBatch(
                            destInfo.SinkInstance,
                            buffer,
                            (uint)buffer.Length,
                            out packetLength,
                            out packetsInBatch,
                            0);
                    }
                    catch (Exception)
                    {
                        // Native pull fault, end worker cleanly.
                        return;
                    }

                    // Result codes: 0 means a batch was delivered, 1 nothing yet so loop again, 2
                    // the pull was stopped, 3 the sink is unavailable, and 4 the buffer is too
                    // small, with the required length in packetLength. Any other value ends the
                    // worker. A batch is forwarded only when its length is non-zero and fits the
                    // buffer.
                    if (pullResult == 0)
                    {
                        // Pull returned a populated batch.
                        if (packetLength > 0 && packetLength <= buffer.Length)
                        {
                            if (packetLength > worker.MaxPacketLength)
                            {
                                worker.MaxPacketLength = packetLength;
                            }

                            // Set on the first forwarded batch and never cleared.
                            worker.FirstPacketLogged = true;
                            // Any failure writing to the client is logged and ends this worker;
                            // the batch is not retried.
                            try
                            {
                                ForwardTcpInterleavedPacket(destInfo, buffer, (int)packetLength);
                            }
                            catch (SocketException ex)
                            {
                                LogTcpTunnelStreamError(destInfo, (int)packetLength, ex);
                                break;
                            }
                            catch (ObjectDisposedException ex)
                            {
                                LogTcpTunnelStreamError(destInfo, (int)packetLength, ex);
                                break;
                            }
                            catch (Exception ex)
                            {
                                LogTcpTunnelStreamError(destInfo, (int)packetLength, ex);
                                break;
                            }
                            // Track stats for received packets.
                            worker.ProcessedPacketCount += (int)packetsInBatch;
                        }
                    }
                    else if (pullResult == 2)
                    {
                        // Native pull was stopped explicitly.
                        break;
                    }
                    else if (pullResult == 3)
                    {
                        // Sink unavailable, end worker.
                        break;
                    }
                    else if (pullResult == 1)
                    {
                        // Timeout is normal – keep looping.
                        continue;
                    }
                    else if (pullResult == 4)
                    {
                        // Native/managed packet size mismatch, expand buffer bounded and retry.
                        // Guard against unbounded buffer growth from torn pkt_len reads.
                        if (packetLength <= (uint)buffer.Length || packetLength > TCP_PULL_MAX_BUFFER_SIZE)
                        {
                            // Requested packet length is invalid, end worker cleanly.
                            break;
                        }
                        // Only sizes larger than the current buffer and no more than 16 MiB are
                        // accepted. A request for 3,000,000 bytes replaces the 2,097,152-byte
                        // buffer and the pull is retried; 20,000,000 bytes ends the worker.
                        buffer = new byte[(int)packetLength];
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            finally
            {
                // Runs on every exit, so the native sink stops pulling even when the loop ended by
                // itself, and Running is cleared to mark the worker finished.
                try
                {
                    LibWrap.RtpTcpSinkStopPull(destInfo.SinkInstance);
                }
                catch
                {
                }

                worker.Running = false;
            }
        }
    }
}
