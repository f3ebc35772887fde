/*
 * Serves one RTSP client connection, either over a plain TCP control socket or over an HTTP tunnel
 * whose command side and streaming side are separate streams. Start runs a blocking loop that
 * reads each message, routes '$'-framed interleaved data to the matching TCP stream, and passes
 * text requests to ProcessRtspMessage. That method parses, authenticates and dispatches each
 * request to a HandleCmd method, which appends its reply to m_ResponseBuffer; the reply is sent
 * under a named lock, and only then are the streams started by PLAY activated. Session states sit
 * in a static dictionary shared by all instances and guarded by ms_State, while
 * m_ClientSessionList limits each connection to the ids it created. Per-session liveness timers
 * close sessions that go quiet; Initialize must run before Start, and Shutdown waits for the loop
 * to end before closing sockets and sessions.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.TimerManager;
using Ion.Services.Core;
using Ion.Services.Core.Cellular;
using Ion.Services.Media.Common;
using Ion.Services.Media.Recorder;

#endregion

namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// One instance per client connection. Its static members (ms_State, ms_LivenessTimer, the
    /// backoff counter) are shared by every connection, so any code that touches them takes the
    /// matching static lock rather than lock(this).
    /// </summary>
    public sealed class RtspClientSession
    {
        /// <summary>
        /// Bit flags, so callers of HaveStreamOfType can ask about several kinds at once; for
        /// example AudioIn | Video is 0x05 and matches a session holding either an audio input or a
        /// video subsession.
        /// </summary>
        [Flags]
        public enum StreamType
        {
            None            = 0x00,

            AudioIn         = 0x01,
            AudioOut        = 0x2,
            Video           = 0x4,
            VideoPlayback   = 0x8,
            Metadata        = 0x10,
        }

        /// <summary>
        /// Holds a subsession and its destination so that activation can wait until the PLAY reply
        /// has gone out; ProcessRtspMessage calls Activate only after the send, so the client gets
        /// the reply before any media arrives.
        /// </summary>
        private sealed class ActivateInfo
        {
            private readonly MediaSubsession m_SubSession;
            private readonly Destination m_DestInfo;

            public ActivateInfo(MediaSubsession subSession, Destination destInfo)
            {
                m_SubSession = subSession;
                m_DestInfo = destInfo;
            }

            public void Activate()
            {
                m_SubSession.ActivateStream(m_DestInfo);
            }
        }

        /// <summary>
        /// Pairs a session state with one of its subsessions, plus a countdown and a deletion flag.
        /// The constructor starts Countdown at zero and RequestForDeletion at true.
        /// </summary>
        internal class CloseSessionParameters
        {
            internal MediaSubsession Subsession { get; private set; }
            internal SessionState SessionState { get; private set; }
            internal int Countdown { get; set; }
            internal bool RequestForDeletion { get; set; }
            internal CloseSessionParameters(SessionState sessionState, MediaSubsession subsession)
            {
                Subsession = subsession;
                SessionState = sessionState;
                Countdown = 0;
                RequestForDeletion = true;
            }
        }

        /// <summary>
        /// Liveness timers are named "MarkLiveness_&lt;sessionId&gt;". TimerExpiredCallback splits
        /// that name on '_' and acts only when it gets exactly two tokens with this prefix first.
        /// </summary>
        private static readonly string LivenessTimerName            = "MarkLiveness";

        /// <summary>
        /// Capacity of both reply buffers. Encoding.GetBytes into the fixed m_ResponseBuffer2
        /// throws an ArgumentException if a reply encodes to more than 10000 bytes.
        /// </summary>
        private static readonly int MaxMsgBufferSize                = 10000;
        /// <summary>
        /// Passed to WaitForData on each loop pass in Start. When no data comes within it, the loop
        /// simply goes round again and rechecks the stop and active flags.
        /// </summary>
        private static readonly int DefaultProcessIncomingDataTimeout    = 250000;

        // To kill a Describe Request that is waiting for its liveness time.
        private static readonly int CancellationRefreshPeriod        = 100;  // 100ms
        /// <summary>
        /// Counts refresh periods rather than milliseconds: 1000 / 100 = 10 periods per second,
        /// times 15 gives 150 periods of 100 ms, which is 15 seconds.
        /// </summary>
        private static readonly int CancellationRefreshTimeout       = 15 * (1000 / CancellationRefreshPeriod);  // Equal to 15 seconds

        // To avoid flooding on server resources
        private static int ms_BackoffCounter        = 0;
        /// <summary>
        /// Guards ms_BackoffCounter, the DESCRIBE rejection delay shared by all clients. It grows
        /// by 200 ms per rejected DESCRIBE up to 3000 ms and drops back to zero after a successful
        /// one.
        /// </summary>
        private static readonly object ms_BackoffLock  = new object();

        /// <summary>
        /// ms_State is shared by every client session, and its SessionStateDictionary is only read
        /// or changed under lock(ms_State). ms_LivenessTimer maps session id to timer and is
        /// guarded by ms_TimerLock.
        /// </summary>
        static readonly ILogger s_Logger = IonLogger.GetInstance();
        static readonly RtspClientState ms_State = new RtspClientState();
        static readonly Dictionary<string, IonTimer> ms_LivenessTimer = new Dictionary<string, IonTimer>();
        static readonly object ms_TimerLock = new object();

        /// <summary>
        /// Set by ProcessRtspMessage when ProcessAuthentication succeeds; it stays null until the
        /// first authenticated request.
        /// </summary>
        private IonPrincipal m_CurrentPrincipal;

        private readonly RtspServerService m_OurRtspServer;
        private Socket m_CmdCtrlSocket;

        /// <summary>
        /// Ids of the session states this connection created in SETUP. GetClientSessionStates
        /// filters the shared dictionary by this list, and SETUP and in-session commands reject an
        /// id missing from it, so one connection cannot address another connection's sessions.
        /// </summary>
        private readonly List<string> m_ClientSessionList = new List<string>();

        /// <summary>
        /// Starts true. DisableSession and the error paths set it false, and Start's loop leaves
        /// once it sees false, after the message it is handling.
        /// </summary>
        private bool m_SessionIsActive = true;
        private bool m_ProcessIncomingDataThreadStopped;

        /// <summary>
        /// Taken from the control socket; they stay null after the constructor without a socket
        /// until CmdControlSocket is assigned. Logging, SETUP and PLAY read them.
        /// </summary>
        private IPEndPoint m_LocalEP;
        private IPEndPoint m_RemoteEP;
        private DateTime m_Created = DateTime.Now;

        private readonly StringBuilder m_ResponseBuffer;
        private readonly StringBuilder m_SdpDescription;

        /// <summary>
        /// Filled by the reader on each ReadData call and set back to null by ResetMessageBuffer
        /// after every message. m_RequestMessageLength holds how many bytes of it are valid.
        /// </summary>
        private byte[] m_RequestMessageBuffer;
        /// <summary>
        /// Fixed byte buffer the ASCII-encoded reply is written into before it is sent.
        /// </summary>
        private readonly byte[] m_ResponseBuffer2;
        private int m_RequestMessageLength;
        /// <summary>
        /// Starts at zero with a maximum of one. Start's finally releases it when the loop ends,
        /// and Shutdown waits on it before closing the socket, so sockets are not closed under a
        /// running loop.
        /// </summary>
        private readonly Semaphore m_ThreadEndSem = new Semaphore(0, 1);

        /// <summary>
        /// Native call that receives the socket handle as an int. HandleCmdSetup applies it to the
        /// socket that carries TCP interleaved media.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void SetTcpKeepAlive(int socketHandle);

        /// <summary>
        /// Kept in a field so the handler HandleCmdSetup adds to a timer's ExpirationCallback is
        /// the one CloseSessionStateInternal later removes.
        /// </summary>
        private readonly ExpiredTimerHandler m_LivenessCB;

        /// <summary>
        /// Used as the start of the default Range header in a PLAY reply and as the value of an
        /// empty NPT or SMPTE bound.
        /// </summary>
        private TimeSpan m_CurrentOrPauseTime = TimeSpan.Zero;

        /// <summary>
        /// Handle to the named send lock. Initialize creates it and Shutdown deletes it;
        /// ProcessRtspMessage must lock it before writing a reply.
        /// </summary>
        private IntPtr m_SyncInst = IntPtr.Zero;
        /// <summary>
        /// Random eight-hex-digit name. It names the managed lock and is also the key of the
        /// MediaSubsession TCP send lock, so the RTP writers and the reply writer of one connection
        /// share the same locks.
        /// </summary>
        private readonly string m_SyncInstName = string.Format("{0:X08}",new Random().Next());
        /// <summary>
        /// Set under lock(this) at the top of Start. Shutdown reads it under the same lock to
        /// decide whether it must wait for m_ThreadEndSem.
        /// </summary>
        private volatile bool m_ProcessingLoopStarted = false;

        /// <summary>
        /// Logging verbosity rises at thresholds 50, 75 and 100 of m_LogLevel, and nothing
        /// request-related is traced unless m_LogActive is set.
        /// </summary>
        private bool m_LogActive;
        private int m_LogLevel = 0;

        /// <summary>
        /// Updated by ProcessRtspMessage with the current command label and then "DONE".
        /// SetLogLevel reports it together with the time since m_LastRequestProcessStart, so a
        /// request that has hung can be seen.
        /// </summary>
        private string m_LastReceivedRequest = string.Empty;
        private readonly string m_LastProcessedRequest = string.Empty;
        private long m_LastRequestProcessStart = 0;
        /// <summary>
        /// Board type read once per instance. Klv enables the video-lock check in DESCRIBE; A5V and
        /// MM200 enable the playback pause on close and the licensing query.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Mpieg);

        /// <summary>
        /// In seconds. It is sent in SETUP replies, and MarkLiveness schedules each liveness timer
        /// SessionTimeout + 10 seconds ahead, so the default 30 gives 40 seconds.
        /// </summary>
        public int SessionTimeout { get; set; } = 30;

        /// <summary>
        /// Builds a session without a socket; the endpoints stay null until CmdControlSocket is
        /// set. m_SyncInst stays zero until Initialize.
        /// </summary>
        public RtspClientSession(RtspServerService rtspServer)
        {
            m_OurRtspServer = rtspServer;
            m_ResponseBuffer = new StringBuilder(MaxMsgBufferSize);
            m_ResponseBuffer2 = new byte[MaxMsgBufferSize];
            m_SdpDescription = new StringBuilder(500);
            m_LivenessCB = TimerExpiredCallback;

            m_SyncInst = IntPtr.Zero;
        }

        /// <summary>
        /// Builds a session around an accepted socket and records its endpoints at once, so logging
        /// and SETUP have them from the start.
        /// </summary>
        public RtspClientSession(RtspServerService rtspServer, Socket socket)
        {
            m_OurRtspServer = rtspServer;
            m_CmdCtrlSocket = socket;
            m_LocalEP = socket.LocalEndPoint as IPEndPoint;
            m_RemoteEP = socket.RemoteEndPoint as IPEndPoint;
            m_ResponseBuffer = new StringBuilder(MaxMsgBufferSize);
            m_ResponseBuffer2 = new byte[MaxMsgBufferSize];
            m_SdpDescription = new StringBuilder(500);
            m_LivenessCB = TimerExpiredCallback;

            m_SyncInst = IntPtr.Zero;
        }

        public IPEndPoint LocalEndpoint
        {
            get
            {
                return m_LocalEP;
            }
        }

        public IPEndPoint RemoteEndpoint
        {
            get
            {
                return m_RemoteEP;
            }
        }

        public IonPrincipal CurrentPrincipal
        {
            get
            {
                return m_CurrentPrincipal;
            }
        }

        public DateTime Created
        {
            get
            {
                return m_Created;
            }
        }

        public string SyncInstName
        {
            get
            {
                return m_SyncInstName;
            }
        }

        public bool LogActive
        {
            set
            {
                m_LogActive = value;
            }
        }

        /// <summary>
        /// Above 75 it also logs the last request label and the time since that request began, for
        /// example "ProcessingInfo PLAY" with 00:00:02 if a PLAY has been running for two seconds.
        /// </summary>
        public void SetLogLevel(int level)
        {
            m_LogLevel = level;

            if (m_LogActive && m_LogLevel > 75)
            {
                RtspLog(TraceLevel.Warning, "ProcessingInfo {0} {1} {2}", m_LastReceivedRequest, m_LastProcessedRequest, new TimeSpan(DateTime.UtcNow.Ticks - m_LastRequestProcessStart));
            }
        }

        public RtspMode RtspMode { get; set; }

        public Socket CmdControlSocket
        {
            get
            {
                return m_CmdCtrlSocket;
            }
            // Reading the endpoints from the new socket means assigning null throws a
            // NullReferenceException here.
            set
            {
                m_CmdCtrlSocket = value;
                m_LocalEP = m_CmdCtrlSocket.LocalEndPoint as IPEndPoint;
                m_RemoteEP = m_CmdCtrlSocket.RemoteEndPoint as IPEndPoint;
            }
        }

        public Socket StreamingSocket { get; set; }

        public Stream StreamingChannel { get; set; }

        public Stream CommandControlChannel { get; set; }

        public bool IsSecureConnection { get; set; }

        /// <summary>
        /// Must run before the first message is processed, because ProcessRtspMessage locks
        /// m_SyncInst and a zero handle is never created elsewhere. It also restarts the creation
        /// time and clears the buffers.
        /// </summary>
        public void Initialize()
        {
            m_Created = DateTime.Now;
            m_SyncInst = LibWrap.ManagedLockCreateManagedLock(m_SyncInstName, 1, 0xFFFFFFFF);
            ResetMessageBuffer();
        }

        /// <summary>
        /// Steps run in this order: mark the session inactive so the loop stops, wait for the loop,
        /// close the control socket, close every session state of this client, release the TCP send
        /// lock, then delete the managed lock. lock(this) makes this exclusive with the entry check
        /// in Start, so either Start sees the session inactive and returns, or the loop has started
        /// and is waited for.
        /// </summary>
        public void Shutdown()
        {
            lock (this)
            {
                DisableSession();

                if (m_ProcessingLoopStarted)
                {
                    // Loop is started -> wait for completion
                    m_ThreadEndSem.WaitOne();
                    m_ThreadEndSem.Release();
                }

                if (m_CmdCtrlSocket != null)
                {
                    // Shutdown is only called for TCP sockets. SocketException and
                    // ObjectDisposedException are swallowed because the peer may already have gone
                    // or the socket may already be disposed.
                    if (m_CmdCtrlSocket.ProtocolType == ProtocolType.Tcp)
                    {
                        try
                        {
                            m_CmdCtrlSocket.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                        {
                        }
                    }

                    m_CmdCtrlSocket.Close();
                    m_CmdCtrlSocket = null;
                }

                // The states are copied under the lock and closed afterwards, because
                // CloseSessionState removes entries from the dictionary and from
                // m_ClientSessionList, and the lazy GetClientSessionStates query would fail if
                // enumerated while they change. CloseSessionState takes ms_State again itself.
                var listToClose = new List<SessionState>();

                lock (ms_State)
                {
                    listToClose.AddRange(GetClientSessionStates());
                }

                listToClose.ForEach(x => CloseSessionState(x));

                MediaSubsession.ReleaseTcpSendLock(m_SyncInstName);

                if (IntPtr.Zero != m_SyncInst)
                {
                    LibWrap.ManagedLockDeleteManagedLock(m_SyncInst);
                    m_SyncInst = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Goes through every subsession of this client's sessions and returns true if any matches
        /// any flag in type. For example, Video | Metadata is true for a session holding either a
        /// video or a metadata subsession.
        /// </summary>
        public bool HaveStreamOfType(StreamType type)
        {
            lock (ms_State)
            {
                return GetClientSessionStates().SelectMany(sessionState => sessionState.StreamStateList.Select(ss => ss.Subsession)).Any(subsession => (subsession.IsVideo() && type.HasFlag(StreamType.Video)) || (subsession.IsAudio() && type.HasFlag(StreamType.AudioIn)) || (subsession.IsAudioOutput() && type.HasFlag(StreamType.AudioOut)) || (subsession.IsPlayback() && type.HasFlag(StreamType.VideoPlayback)) || (subsession.IsMetadata() && type.HasFlag(StreamType.Metadata)));
            }
        }
        /// <summary>
        /// True when any stream of this client's sessions has a multicast destination. Each
        /// DestInfo is read directly, so a stream state with a null DestInfo would throw here.
        /// </summary>
        public bool HaveMulticastStreams()
        {
            lock (ms_State)
            {
                return GetClientSessionStates().SelectMany(sessionState => sessionState.StreamStateList.Select(ss => ss.DestInfo)).Any(destInfo => destInfo.IsMulticast);
            }
        }

        /// <summary>
        /// Compares the URI exactly, and only for audio, video and playback subsessions; metadata
        /// and audio output subsessions never match.
        /// </summary>
        public bool HaveUri(string uri)
        {
            lock (ms_State)
            {
                return GetClientSessionStates().SelectMany(sessionState => sessionState.StreamStateList.Select(ss => ss.Subsession)).Any(subsession => (subsession.IsAudio() && subsession.AudioSource.Uri == uri) || (subsession.IsVideo() && subsession.VideoSource.Uri == uri) || (subsession.IsPlayback() && subsession.PlaybackSource.Uri == uri));
            }
        }

        /// <summary>
        /// Compares by reference with the video input of each subsession's parent session and
        /// returns at the first match; subsessions without a parent session are skipped.
        /// </summary>
        public bool HaveMediaStream(IVideoInput vi)
        {
            lock (ms_State)
            {
                foreach (var ss in GetClientSessionStates())
                {
                    foreach (var ss2 in ss.StreamStateList)
                    {
                        var ms = ss2.Subsession.ParentSession;
                        if (ms != null)
                        {
                            if (ms.VideoInput == vi)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool HaveMediaStreamId(uint StreamId)
        {
            lock (ms_State)
            {
                return GetClientSessionStates().SelectMany(sessionState => sessionState.StreamStateList.Select(ss => ss.Subsession)).Any(subsession => subsession.StreamId == StreamId);
            }
        }

        /// <summary>
        /// Adds statistic entries under path, for example path/total.sessions and
        /// path/session.&lt;id&gt;/stream. Keys are per session, so a session with both video and
        /// audio adds two /stream entries with the same key. Any exception is logged and swallowed,
        /// so callers may receive a partial list.
        /// </summary>
        public void GetStatistics(string path, List<StatisticElement> seList)
        {
            try
            {
                seList.Add(StatisticElement.CreateValue(path + "/remote.endpoint", RemoteEndpoint));
                lock (ms_State)
                {
                    var sessions = GetClientSessionStates();
                    seList.Add(StatisticElement.CreateValue(path + "/total.sessions", sessions.Count()));
                    foreach (var sess in sessions)
                    {
                        var sessPath = string.Format("{0}/session.{1}", path, sess.SessionId);
                        foreach (var strm in sess.StreamStateList)
                        {
                            if (strm.Subsession.IsVideo())
                            {
                                seList.Add(StatisticElement.CreateValue(sessPath + "/stream", strm.Subsession.VideoSource.FullName));
                                seList.Add(StatisticElement.CreateValue(sessPath + "/media.type", "video"));
                            }
                            else if (strm.Subsession.IsAudio())
                            {
                                seList.Add(StatisticElement.CreateValue(sessPath + "/stream", strm.Subsession.AudioSource.FullName));
                                seList.Add(StatisticElement.CreateValue(sessPath + "/media.type", "audio"));
                            }
                            else if (strm.Subsession.IsPlayback())
                            {
                                seList.Add(StatisticElement.CreateValue(sessPath + "/stream", strm.Subsession.PlaybackSource.FullName));
                                seList.Add(StatisticElement.CreateValue(sessPath + "/media.type", "playback"));
                            }
                            else
                            {
                                seList.Add(StatisticElement.CreateValue(sessPath + "/stream", "unknown"));
                                seList.Add(StatisticElement.CreateValue(sessPath + "/media.type", "unknown"));
                            }

                            if (strm.DestInfo != null)
                            {
                                // Only UDP wording is used here; a TCP interleaved destination
                                // that is not multicast is reported as "udp unicast".
                                seList.Add(StatisticElement.CreateValue(sessPath + "/protocol", (strm.DestInfo.IsMulticast ? "udp multicast" : "udp unicast")));

                                if (strm.DestInfo.IsMulticast)
                                {
                                    if (strm.DestInfo.DestEP != null)
                                    {
                                        seList.Add(StatisticElement.CreateValue(sessPath + "/destination.ip.address", strm.DestInfo.DestEP.Address));
                                        seList.Add(StatisticElement.CreateValue(sessPath + "/destination.port", strm.DestInfo.DestEP.Port));
                                    }

                                    // Create an array that contains all the destinations from all the streams
                                    var otherMulticastDestinations = new StringBuilder();

                                    // Lists the other subscribers of the same multicast
                                    // destination. Entries equal to this client's endpoint string
                                    // are skipped and the rest are joined with commas.
                                    foreach (var dest in strm.DestInfo.ClientList)
                                    {
                                        if (dest.CompareTo(RemoteEndpoint.ToString()) != 0)
                                        {
                                            if (otherMulticastDestinations.Length != 0)
                                            {
                                                otherMulticastDestinations.Append(',');
                                            }
                                            otherMulticastDestinations.Append(dest);
                                        }
                                    }

                                    if (otherMulticastDestinations.Length != 0)
                                    {
                                        seList.Add(StatisticElement.CreateValue(sessPath + "/other.multicast.subscribers", otherMulticastDestinations.ToString()));
                                    }
                                }
                                else
                                {
                                    if (strm.DestInfo.DestEP != null)
                                    {
                                        seList.Add(StatisticElement.CreateValue(sessPath + "/remote.ip.address", strm.DestInfo.DestEP.Address));
                                        seList.Add(StatisticElement.CreateValue(sessPath + "/remote.port", strm.DestInfo.DestEP.Port));
                                    }
                                }
                            }
                            else
                            {
                                seList.Add(StatisticElement.CreateValue(sessPath + "/protocol", "unknown"));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Counts video stream states across the whole shared dictionary, so the result covers
        /// every client, not only this one.
        /// </summary>
        internal static int CurrentNbVideoStreams
        {
            get
            {
                var nbVideoStreams = 0;
                lock (ms_State)
                {
                    nbVideoStreams = ms_State.SessionStateDictionary.Values
                        .Select(x => x.StreamStateList.Where(y => y.Subsession.IsVideo()).Count()).Sum();
                }

                return nbVideoStreams;
            }
        }

        /// <summary>
        /// Only marks the session inactive; the loop in Start notices this on its next check, and
        /// sockets and sessions are released by Shutdown.
        /// </summary>
        public void OnRtpSocketError()
        {
            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "OnRtpSocketError, DisableSession");
            DisableSession();
        }

        /// <summary>
        /// Lazy query over the shared dictionary, so it must be enumerated while ms_State is held;
        /// every caller either enumerates it inside the lock or copies it there.
        /// </summary>
        private IEnumerable<SessionState> GetClientSessionStates()
        {
            return ms_State.SessionStateDictionary.Where(x => m_ClientSessionList.Contains(x.Key)).Select(x => x.Value);
        }

        /// <summary>
        /// In tunnelling mode a read failure or a closed command stream does not end the session
        /// while this returns true, because media may still flow on the separate streaming side.
        /// </summary>
        private bool HasActiveTcpStreamingDestination()
        {
            lock (ms_State)
            {
                return GetClientSessionStates().SelectMany(x => x.StreamStateList).Any(x => x.DestInfo != null && x.DestInfo.IsTcp && x.DestInfo.ClientList.Count > 0);
            }
        }

        /// <summary>
        /// Prefixes each message with the remote endpoint so lines from concurrent clients can be
        /// told apart.
        /// </summary>
        private void RtspLog(TraceLevel level, string msgFmt, params object[] msgParams)
        {
            var msg = String.Format(msgFmt, msgParams);
            msg = String.Format("{0}: {1}", m_RemoteEP, msg);
            s_Logger.Log(TraceModule.Rtsp, level, msg);
        }

        private void RtspLogEx(Exception ex)
        {
            s_Logger.Log(TraceModule.Rtsp, m_RemoteEP.ToString(), ex);
        }

        /// <summary>
        /// Run after every handled message, so each reply starts from an empty buffer and DESCRIBE
        /// gets a fresh SDP builder.
        /// </summary>
        private void ResetMessageBuffer()
        {
            m_RequestMessageLength = 0;
            m_RequestMessageBuffer = null;
            m_ResponseBuffer.Remove(0, m_ResponseBuffer.Length);
            m_SdpDescription.Remove(0, m_SdpDescription.Length);
        }

        /// <summary>
        /// Error replies come in two kinds. Bad request, not supported, invalid rate control,
        /// invalid range and parameter not understood only write the reply, so the connection stays
        /// open. Not found, session not found, not valid in this state, unsupported transport,
        /// internal error and service unavailable also call DisableSession, so the loop ends after
        /// the reply is sent.
        /// </summary>
        private void HandleCmdBadRequest(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.BadRequest.RespFmt, cSeq, RtspServerService.RtspAllowedCommands);
        }

        private void HandleCmdNotSupported(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.NotSupported.RespFmt, cSeq, RtspServerService.RtspAllowedCommands);
        }

        private void HandleCmdNotFound(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.NotFound.RespFmt, cSeq);
            DisableSession();
        }

        private void HandleCmdSessionNotFound(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.SessionNotFound.RespFmt, cSeq);
            DisableSession();
        }

        private void HandleCmdNotValidInThisState(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.NotValidInThisState.RespFmt, cSeq);
            DisableSession();
        }

        private void HandleCmdUnsupportedTransport(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.UnsupportedTransport.RespFmt, cSeq);
            DisableSession();
        }

        private void HandleCmdInvalidRateControl(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.InvalidRateControl.RespFmt, cSeq);
        }

        private void HandleCmdInvalidRange(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.InvalidRange.RespFmt, cSeq);
        }

        private void HandleCmdParameterNotUnderstood(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.ParameterNotUnderstood.RespFmt, cSeq);
        }

        private void HandleCmdInternalServerError(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.InternalServerError.RespFmt, cSeq);
            DisableSession();
        }

        private void HandleCmdServiceUnavailableError(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.ServiceUnavailable.RespFmt, cSeq);
            DisableSession();
        }

        /// <summary>
        /// Lists the server's allowed commands; it needs no session and does not touch shared
        /// state.
        /// </summary>
        private void HandleCmdOptions(string cSeq)
        {
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Options.ResponseFmt, cSeq, RtspServerService.RtspAllowedCommands);
        }

        /// <summary>
        /// Reads header lines until the first empty line, which ends the headers. A Content-Length
        /// of zero, or no Content-Length at all, gets the plain reply; any other length gets the
        /// read-only reply, and the body itself is never read. Convert.ToInt32 accepts the leading
        /// space left after the colon, so "Content-Length: 12" gives 12.
        /// </summary>
        private void HandleCmdSetParameter(string cSeq, string fullRequest)
        {
            var reader = new StringReader(fullRequest);
            var line = reader.ReadLine();

            while (!string.IsNullOrEmpty(line))
            {
                var tokens = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length > 0)
                {
                    if (string.Compare(tokens[0], "Content-Length", true) == 0)
                    {
                        if (Convert.ToInt32(tokens[1]) == 0)
                        {
                            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.SetParameter.RespFmtWithNoBody, cSeq);
                            return;
                        }
                        else
                        {
                            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.SetParameter.RespFmtReadOnlyWithNoBody, cSeq);
                            return;
                        }
                    }
                }

                line = reader.ReadLine();
            }

            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.SetParameter.RespFmtWithNoBody, cSeq);
        }

        /// <summary>
        /// Pushes the session's timer SessionTimeout + 10 seconds into the future. It is called
        /// when SETUP registers a session, when a request carries a known Session header, and when
        /// interleaved data arrives on one of the session's channels. An unknown id is only logged.
        /// </summary>
        private void MarkLiveness(string SessionId)
        {
            lock (ms_TimerLock)
            {
                if (ms_LivenessTimer.TryGetValue(SessionId, out IonTimer livenessTimer))
                {
                    livenessTimer.ScheduleTaskInSeconds(SessionTimeout + 10);
                }
                else
                {
                    RtspLog(TraceLevel.Trace, "MarkLiveness : Rtsp session {0} not found.", SessionId);
                }
            }
        }

        /// <summary>
        /// Runs on the instance that subscribed in SETUP, so GetClientSessionStates here uses that
        /// connection's list. It counts the timeout, closes the timed-out session and, if the
        /// connection has no sessions left, disables the whole connection.
        /// </summary>
        private void TimerExpiredCallback(object sender, TimerEventArgs args)
        {
            var t = sender as IonTimer;

            if (t != null)
            {
                var tokens = t.DisplayName.Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (2 == tokens.Length)
                {
                    if (tokens[0].Equals(LivenessTimerName))
                    {
                        RtspLog(TraceLevel.Warning, "Rtsp session {0} timed out.", tokens[1]);

                        RtspServerService.SessionTimedOut += 1;

                        lock (ms_State)
                        {
                            if (ms_State.SessionStateDictionary.TryGetValue(tokens[1], out SessionState sessionState))
                            {
                                CloseSessionState(sessionState);

                                // Close the RTSP Tunnel if there is no more RTSP Session in it.
                                if (!GetClientSessionStates().Any())
                                {
                                    RtspLog(TraceLevel.Warning, "No more RTSP session for client {0}, closing it.", m_RemoteEP);
                                    RtspServerService.NoMoreSessionsInClient += 1;
                                    DisableSession();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for any path without the three markers. With the order in GetListenerProvider, a
        /// path containing "media.stm" but neither "PSIA" nor "onvif.stm" matches no style and
        /// gives None.
        /// </summary>
        private static bool IsLantedorStyle(UriBuilder url)
        {
            return ((!url.Path.Contains("media.stm"))
                && (!url.Path.Contains("PSIA"))
                && (!url.Path.Contains("onvif.stm")));
        }

        private static bool IsPSIAStyle(UriBuilder url)
        {
            return url.Path.Contains("PSIA");
        }

        private static bool IsOnVifStyle(UriBuilder url)
        {
            return url.Path.Contains("onvif.stm");
        }

        private static ListenerModuleProvider GetListenerProvider(UriBuilder url)
        {
            if (IsLantedorStyle(url))
            {
                return ListenerModuleProvider.Lantedor;
            }
            else if (IsPSIAStyle(url))
            {
                return  ListenerModuleProvider.PSIA;
            }
            else if (IsOnVifStyle(url))
            {
                return ListenerModuleProvider.Onvif;
            }
            else
            {
                return ListenerModuleProvider.None;
            }
        }


        /// <summary>
        /// Splitting on "?", "&amp;" and "amp;" also handles HTML-escaped separators:
        /// "?onvifvideotoken=v1&amp;amp;onvifaudiotoken=a1" gives "onvifvideotoken=v1" and
        /// "onvifaudiotoken=a1". Keys are matched case-insensitively, values are kept as written, a
        /// later duplicate overrides an earlier one, and a pair whose value contains '=' splits
        /// into more than two parts and is ignored.
        /// </summary>
        private static void ExtractOnvifTokens(UriBuilder url, ref string onvifVideoToken, ref string onvifAudioToken)
        {
            onvifVideoToken = null;
            onvifAudioToken = null;

            string[] queryStrings = url.Query.Split(new string[] { "?", "&", "amp;" }, StringSplitOptions.RemoveEmptyEntries);

            if (queryStrings != null && queryStrings.Length > 0)
            {
                for (int i = 0; i < queryStrings.Length; i++)
                {
                    var keyValue = queryStrings[i].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (keyValue.Length == 2)
                    {
                        if (string.Compare(keyValue[0].Trim(), "onvifvideotoken", /* ignoreCase = */ true) == 0)
                        {
                            onvifVideoToken = keyValue[1];
                            continue;
                        }

                        if (string.Compare(keyValue[0].Trim(), "onvifaudiotoken", /* ignoreCase = */ true) == 0)
                        {
                            onvifAudioToken = keyValue[1];
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites url.Path in place, and callers reuse the same UriBuilder; DESCRIBE uses the
        /// rewritten URL as its Content-Base. It first maps the provider's URL style to the
        /// internal ".stm" form, then the tunnelling query form, then adds a default ":0" listener
        /// suffix, and finally splits off a trailing track segment.
        /// </summary>
        private void ExtractMediaNameAndTrackId(UriBuilder url, ListenerModuleProvider provider, ref string mediaName, ref string trackId)
        {
            // Note: For security reason, url must be encoded on client side.
            mediaName = string.Empty;
            trackId = string.Empty;

            // Lantedor extraction
            // Ex: type://host:port/videoinput/videoinput_1/h264_1/metadata
            //     type://host:port/videoinput/videoinput_1/h264_1/audio
            if (provider == ListenerModuleProvider.Lantedor)
            {
                // Traced example: "/videoinput/1/h264/1/audio" splits into [videoinput, 1, h264,
                // 1, audio] and becomes "/videoinput_1/h264_1/media.stm/audio". Only paths whose
                // first segment is videoinput and whose third is mjpeg or h264 are rewritten; the
                // others are left as they are.
                var splittedPath = url.Path.Split(new char[]{ '/' }, StringSplitOptions.RemoveEmptyEntries);
                if ((string.Compare(splittedPath[0], "videoinput", true) == 0)
                    && ((string.Compare(splittedPath[2], "mjpeg", true) == 0) || (string.Compare(splittedPath[2], "h264", true) == 0)))
                {
                    var buffer = new StringBuilder(string.Concat("/videoinput_", splittedPath[1], "/", splittedPath[2], "_", splittedPath[3], "/media.stm"));

                    if (splittedPath.Length > 4)
                    {
                        for (int i = 4, splittedPathCount = splittedPath.Length; i < splittedPathCount; i++)
                        {
                            buffer.AppendFormat("/{0}", splittedPath[i]);
                        }
                    }
                    url.Path = buffer.ToString();
                }
            }
            // Ex: type://host:port/<Name>=<Number>/<Type>=<Number>/<Name>=<Number>/[<media>.stm]                                             
            else if (provider == ListenerModuleProvider.PSIA)
            {
                var target = string.Empty;
                var name = string.Empty;
                var resourceNumber = string.Empty;
                var simpleId = string.Empty;
                var id = 0;

                // This splitting removes the token if present in the url.
                var splittedPath = url.Path.Split(new char[] { '/' });
                foreach (var token in splittedPath)
                {
                    if (int.TryParse(token, out id))
                    {
                        break;
                    }
                }

                PSIAProtocolHelper.ParseId(id, /* out */ ref target, /* out */ ref name, /* out */ ref resourceNumber, /* out */ ref simpleId);

                url.Path = "/" + target + "_" + name + ":" + resourceNumber + "/" + simpleId + "/" + "media.stm";
            }
            // ONVIF extraction
            // Ex: type://host:port/<Type>=<Number>/[<media>.stm]                                           
            else if (provider == ListenerModuleProvider.Onvif)
            {
                //MediaProfileToken = [VideoInput_ID]:[UserStream_Name]/[Type]:[StreamerNumber]:[Codec]
                //MetadataProfileToken = metadata:[metadata profile name]/metadata:[StreamerNumber]
                var splittedPath = url.Path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (splittedPath[0].StartsWith("videoinput", true, CultureInfo.InvariantCulture))
                {
                    if (splittedPath.Length > 1 && splittedPath[1] == "metadata")
                    {
                        // Metadata
                        url.Path = url.Path.Replace("onvif.stm", "meta.stm");
                    }
                    else
                    {
                        // Video with audio in
                        url.Path = url.Path.Replace("onvif.stm", "media.stm");
                    }
                }
                else if (splittedPath[0].StartsWith("audioinput", true, CultureInfo.InvariantCulture) ||
                         splittedPath[0].StartsWith("audiooutput", true, CultureInfo.InvariantCulture))
                {
                    // Audio
                    url.Path = url.Path.Replace("onvif.stm", "audio.stm");
                }
                else if (splittedPath[0].StartsWith("metadata", true, CultureInfo.InvariantCulture))
                {
                    // Metadata
                    url.Path = url.Path.Replace("onvif.stm", "meta.stm");
                }
                else if (splittedPath[0].StartsWith("userstream", true, CultureInfo.InvariantCulture))
                {
                    // Video with audio in
                    url.Path = url.Path.Replace("onvif.stm", "media.stm");
                }
            }

            // The tunnelling query form is rewritten only when no ".stm" marker is present yet.
            // For example "/?source=videoinput_1&codec=h264" becomes
            // "/videoinput_1/h264/media.stm". A userstream parameter wins over source, a source
            // starting with "videoplayback" needs no codec, and the literal codec value "codec"
            // selects audio.stm. The query is cleared even when none of the parameters were found.
            if (RtspMode == RtspMode.tunnelling)
            {
                string uri = url.Uri.PathAndQuery;
                if (!uri.Contains("media.stm") && !uri.Contains("audio.stm") && !uri.Contains("meta.stm"))
                {
                    string source = String.Empty;
                    string codec = String.Empty;
                    string userStreamName = String.Empty;

                    var parts = url.Uri.PathAndQuery.Split(new char[] { '/', '?', '&' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var part in parts)
                    {
                        if (part.StartsWith("source"))
                        {
                            source = part.Substring(part.IndexOf('=') + 1);
                        }
                        else if (part.StartsWith("codec"))
                        {
                            codec = part.Substring(part.IndexOf('=') + 1);
                        }
                        else if (part.StartsWith("userstream"))
                        {
                            userStreamName = part.Substring(part.IndexOf('=') + 1);
                        }
                    }

                    if (!string.IsNullOrEmpty(userStreamName))
                    {
                        url.Path = $"/userstream/{userStreamName}/media.stm";
                    }
                    else if (!string.IsNullOrEmpty(source) && source.StartsWith("videoplayback"))
                    {
                        url.Path = string.Format("/{0}/{1}", source, "media.stm");
                    }
                    else if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(codec))
                    {
                        url.Path = string.Format("/{0}/{1}/{2}", source, codec, (codec == "codec" ? "audio.stm" : "media.stm"));
                    }

                    url.Query = string.Empty;
                }
            }

            // extract info.
            var tokens = url.Uri.PathAndQuery.Split(new char[] { '/', '?' }, StringSplitOptions.RemoveEmptyEntries);

            if (tokens != null && tokens.Length > 0)
            {
                // Extract media name and trackId
                mediaName = url.Path;

                // Generate a default ListenerId in the form of Listener_number if not specified
                if (tokens[0].IndexOf(':') == -1)
                {
                    if (tokens[0].IndexOf('_') > 0) // Videoinput1_1 -> Videoinput1_1:0
                    {
                        url.Path = "/" + tokens[0] + ":0" + url.Path.Substring(tokens[0].Length + 1);
                    }
                    else
                    {
                        url.Path = "/" + tokens[0] + url.Path.Substring(tokens[0].Length + 1);
                    }

                    mediaName = url.Path;
                }
                // Extract requested streamer
                if (tokens[(tokens.Length - 1)].IndexOf(MediaSubsession.TRACK_ID, 0, MediaSubsession.TRACK_ID.Length) != -1)
                {
                    trackId = tokens[(tokens.Length - 1)];
                    var index = mediaName.IndexOf(trackId);
                    if (index > 0)
                    {
                        mediaName = mediaName.Substring(0, (index - 1));
                    }
                }
                else
                {
                    trackId = string.Empty;
                }
            }

            // Dropping one trailing '/' lets ".../media.stm/" and ".../media.stm" resolve to the
            // same media session.
            if (mediaName.Length > 0 && mediaName[mediaName.Length - 1] == '/')
            {
                mediaName = mediaName.Remove(mediaName.Length - 1, 1);
            }
        }

        /// <summary>
        /// Runs in stages: check that every subsession's source is enabled, reject external video
        /// inputs, reserve the streams through RequestMediaStream, and on any failure apply the
        /// shared backoff delay and reply not found. On success it builds the SDP, releases the
        /// reservations and writes the DESCRIBE reply.
        /// </summary>
        private void HandleCmdDescribe(UriBuilder url, string cSeq, bool backchannelNeeded)
        {
            // Extract media name and trackId, generate a default ListenerId in the form of Listener_number if not specified
            string mediaName = string.Empty;
            string trackId = string.Empty;
            string onvifVideoToken = null;
            string onvifAudioToken = null;
            var subSessionList = new List<MediaSubsession>();
            var startDescribeTime = DateTime.Now;

            var provider = GetListenerProvider(url);

            this.ExtractMediaNameAndTrackId(url, provider, ref mediaName, ref trackId);
            ExtractOnvifTokens(url, ref onvifVideoToken, ref onvifAudioToken);

            if (m_LogActive && m_LogLevel > 75)
            {
                RtspLog(TraceLevel.Trace, $"HandleCmdDescribe: {url} - TrackId: {trackId} - onvifVideoToken: {onvifVideoToken} - onvifAudioToken: {onvifAudioToken}");
            }

            MediaSession session = m_OurRtspServer.LookupMediaSession(mediaName);

            // Checks to see if the session can be served.
            if (session != null)
            {

                // k holds the subsession count. The loop stops at the first unusable subsession
                // and sets session to null, which sends every later stage to the not-found path.
                for (int k = session.SubsessionList.Count, idx = 0; idx < k && session != null; ++idx)
                {
                    MediaSubsession subsession = session.SubsessionList[idx];
                    if (m_LogActive && m_LogLevel > 75)
                    {
                        RtspLog(TraceLevel.Trace, $"    Subsession: {subsession.GetType()} - IsDynamic: {subsession.IsDynamic} - StreamId: {subsession.StreamId}");
                    }

                    if (subsession.VideoSource != null)
                    {
                        if (!subsession.VideoSource.Enabled ||
                            !subsession.VideoSource.Base.ReferencedVideoInput().Enabled ||
                             !ValidateVideoSource(subsession.VideoSource))
                        {
                            session = null;
                            break;
                        }

                        // for T-Series only, we need to verify if we actually have a lock.  Otherwise, we need to reject the incoming request.
                        if ( (m_BoardType == BoardInfoBoardType.Klv)
                             && (subsession.VideoSource.Base.ReferencedVideoInput() != null)
                             && (InputLockStateEnum.UNLOCK == (InputLockStateEnum)Enum.Parse(typeof(InputLockStateEnum), subsession.VideoSource.Base.ReferencedVideoInput().InputLockState, true)) )
                        {
                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "RTSP Describe reject the request because the video is not locked");
                            session = null;
                            break;
                        }
                    }
                    else if (subsession.AudioSource != null)
                    {
                        if (!subsession.AudioSource.ReferencedAudioInput().Enabled)
                        {
                            session = null;
                            break;
                        }
                    }
                    else if (subsession.MetatdataSource != null)
                    {
                        if (!subsession.MetatdataSource.Enabled)
                        {
                            session = null;
                            break;
                        }
                    }
                    else if (subsession.AudioOutput != null)
                    {
                        // An audio output is rejected when disabled or without decoders. A session
                        // whose only subsession is an audio output (k == 1) is also rejected
                        // unless the client asked for the backchannel.
                        if (!subsession.AudioOutput.Enabled ||
                             subsession.AudioOutput.AudioDecoderList.Count == 0 ||
                             (!backchannelNeeded && (k == 1)))
                        {
                            session = null;
                            break;
                        }
                    }
                    else if (subsession.PlaybackSource != null && ((RecorderService)ServiceManager.GetInstance().GetService(RecorderService.Name)).ChangingPassword)
                    {
                        session = null;
                        break;
                    }
                }
            }

            // Avoid flooding by rejecting cameo streaming
            if (session != null)
            {
                for (int k = 0; k < session.SubsessionList.Count; ++k)
                {
                    var subsession = session.SubsessionList[k];
                    if (subsession.VideoSource != null)
                    {
                        var srvVip = subsession.VideoSource.Base.ReferencedVideoInput();
                        if (srvVip != null)
                        {
                            if (!srvVip.IsInternal)
                            {
                                session = null;
                                break;
                            }
                        }
                    }
                }
            }

            // Verify by requesting the streamers to the Video Streaming service wether the session of Streamer can be served.
            if (session != null)
            {
                // Each non-playback subsession is reserved in turn, stopping at the first refusal.
                // On a refusal only the reservations already made are released with
                // ReleaseMediaStream(false) before the session is dropped; playback subsessions
                // are never reserved.
                var backchannelOpened = true;
                for (int k = 0; k < session.SubsessionList.Count && backchannelOpened; ++k)
                {
                    if (!session.SubsessionList[k].IsPlayback())
                    {
                        backchannelOpened = session.SubsessionList[k].RequestMediaStream();
                        if (backchannelOpened)
                        {
                            subSessionList.Add(session.SubsessionList[k]);
                        }
                    }
                }

                if (!backchannelOpened)
                {
                    for (int k = 0; k < subSessionList.Count; ++k)
                    {
                        if (!subSessionList[k].IsPlayback())
                        {
                            subSessionList[k].ReleaseMediaStream(false);
                        }
                    }

                    subSessionList.Clear();
                    session = null;
                }
            }
            // Backoff shared by all clients: the delay is the counter's value before this
            // rejection, and the counter then rises by 200 up to 3000. Time already spent is
            // subtracted; for example, with a counter of 1000 and a DESCRIBE that took 300 ms, the
            // thread sleeps 700 ms. Elapsed time is clamped to 0..60000 ms before the comparison.
            if (session == null)
            {
                int sleep;

                lock (ms_BackoffLock)
                {
                    sleep = ms_BackoffCounter;
                    if (ms_BackoffCounter < 3000)
                    {
                        ms_BackoffCounter += 200;
                    }
                }

                int actualAdditionalDelay;
                TimeSpan actualElapsed = DateTime.Now - startDescribeTime;
                Int32 actualMs = (Int32)actualElapsed.TotalMilliseconds;
                actualMs = Math.Min(Math.Max(actualMs, 0), 60000);

                // If the total time we spent already doing the command has reached the counter, don't sleep.
                if (actualMs < sleep)
                {
                    actualAdditionalDelay = sleep - actualMs;
                }
                else
                {
                    actualAdditionalDelay = 0;
                }

                RtspLog(TraceLevel.Trace, "MediaSession <{0}> not found, sleeping {1} of {2}ms.", mediaName, actualAdditionalDelay, sleep);
                Thread.Sleep(actualAdditionalDelay);
                HandleCmdNotFound(cSeq);
                return;
            }

            // The SDP uses the local address of the control connection, so a client sees the
            // address it connected to.
            session.GenerateSdpDescription(m_SdpDescription, m_LocalEP.Address, provider, backchannelNeeded, onvifVideoToken, onvifAudioToken);

            // The reservations made above are released with ReleaseMediaStream(true) after the SDP
            // is built.
            for (int k = 0; k < subSessionList.Count; ++k)
            {
                if (!subSessionList[k].IsPlayback())
                {
                    subSessionList[k].ReleaseMediaStream(true);
                }
            }

            // An empty SDP is treated like a missing session, and it leaves the backoff counter
            // unchanged.
            if (m_SdpDescription.Length == 0)
            {
                HandleCmdNotFound(cSeq);
                RtspLog(TraceLevel.Critical, "No SDP description for <{0}>.", mediaName);
                return;
            }
            else
            {
                // Any successful DESCRIBE resets the shared backoff for every client.
                ms_BackoffCounter = 0;
            }

            string contentBase = url.ToString();

            // The Date header uses the "R" format, for example "Sun, 09 Mar 2025 08:13:24 GMT"
            // style RFC 1123 text in UTC.
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Describe.RespFmt, cSeq, contentBase, m_SdpDescription.Length, m_SdpDescription, DateTime.UtcNow.ToString("R"));
        }

        /// <summary>
        /// Only h265 sources are limited: a resolution whose width or height is above 2040 is
        /// refused, so "3840x2160" gives false and "1920x1080" gives true. Text that does not split
        /// into two parts on 'x' passes, and int.Parse throws on parts that are not numbers.
        /// </summary>
        private bool ValidateVideoSource(IVideoSource vs)
        {
            if (vs.VideoSourceType == VideoSourceType.h265)
            {
                var resolution = vs.Resolution.Split(new char[] { 'x' });
                if (resolution.Length == 2)
                {
                    var w = int.Parse(resolution[0]);
                    var h = int.Parse(resolution[1]);

                    if (w > 2040 || h > 2040)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Steps: resolve and validate the media session, find or create the session state, create
        /// stream states, choose the stream for the track, run the cellular check, parse and
        /// validate the Transport header, pick a destination, open a UDP or TCP stream, write the
        /// reply, then register the session and its liveness timer. Everything after the lookup
        /// runs under ms_State, and an early return before the end leaves a new session
        /// unregistered.
        /// </summary>
        private void HandleCmdSetup(UriBuilder url, string cSeq, string sessionId, string fullRequest, bool backchannelNeeded)
        {
            string sessionUrl = string.Empty;
            string trackId = string.Empty;
            MediaSession session = null;
            SessionState sessionState = null;
            StreamState streamState = null;

            // Extract media name and trackId
            var provider = GetListenerProvider(url);

            this.ExtractMediaNameAndTrackId(url, provider, ref sessionUrl, ref trackId);

            if (m_LogActive && m_LogLevel > 75)
            {
                RtspLog(TraceLevel.Trace, $"HandleCmdSetup: {url} - SessionId: {sessionId}, TrackId: {trackId}");
            }

            session = m_OurRtspServer.LookupMediaSession(sessionUrl);
            // Make sure the sessionId matches one of the known media sessions.
            if (session != null)
            {
                // Try Live Stream first
                for (int k = 0; k < session.SubsessionList.Count; ++k)
                {
                    var subsession = session.SubsessionList[k];
                    if (subsession.VideoSource != null)
                    {
                        if (!subsession.VideoSource.Enabled ||
                            !subsession.VideoSource.Base.ReferencedVideoInput().Enabled ||
                            !ValidateVideoSource(subsession.VideoSource))
                        {
                            session = null;
                            break;
                        }
                    }
                    else if (subsession.PlaybackSource != null && ((RecorderService)ServiceManager.GetInstance().GetService(RecorderService.Name)).ChangingPassword)
                    {
                        session = null;
                        break;
                    }
                }
            }

            if (session == null)
            {
                HandleCmdNotFound(cSeq);
                RtspLog(TraceLevel.Trace, "Media session <{0}> not found.", sessionUrl);
                return;
            }

            lock (ms_State)
            {
                // An existing session?
                if (sessionId != string.Empty)
                {
                    if (!ms_State.SessionStateDictionary.ContainsKey(sessionId) || !m_ClientSessionList.Contains(sessionId))
                    {
                        HandleCmdSessionNotFound(cSeq);
                        RtspLog(TraceLevel.Trace, "Invalid session identifier.");
                        return;
                    }

                    // Get existing session
                    sessionState = ms_State.SessionStateDictionary[sessionId];
                }

                // Create a new session
                if (sessionState == null)
                {
                    // A new id is only generated here; it reaches the shared dictionary and
                    // m_ClientSessionList at the end of the method, after the reply has been
                    // written.
                    sessionId = m_OurRtspServer.GenerateSessionId();
                    sessionState = new SessionState(sessionId, sessionUrl, trackId);
                }

                // Dynamic Subsession
                if (session.IsMediaSubSessionDynamic)
                {
                    int rtpPayloadFormat = 0;

                    // Extract RTP Payload. Validate MediaSubsession.PUT_DATA_OUTPUT = "put-data-output-" + nRtpPayload;
                    if (!string.IsNullOrEmpty(trackId))
                    {
                        rtpPayloadFormat = Convert.ToInt32(trackId.Substring(trackId.IndexOf('=') + 1));
                    }

                    var subsessionCreated = m_OurRtspServer.CreateDynamicMediaSubSession(session, rtpPayloadFormat);

                    if (m_LogActive && m_LogLevel > 75)
                    {
                        var logInfo = new StringBuilder();
                        logInfo.AppendLine($"HandleCmdSetup [{sessionId}]: {url} - SubSessions after CreateDynamicMediaSubSession");
                        foreach (var subsession in session.SubsessionList)
                        {
                            logInfo.AppendLine($"\tSubsession: {subsession.GetType()} - IsDynamic: {subsession.IsDynamic} - StreamId: {subsession.StreamId}");
                            if (subsession.StreamId > 0)
                            {
                                logInfo.AppendLine($"\t\tVideoSource: {subsession.VideoSource} - AudioSource: {subsession.AudioSource} - PlaybackSource: {subsession.PlaybackSource}");
                            }
                        }
                        RtspLog(TraceLevel.Trace, logInfo.ToString());
                    }

                    if (!subsessionCreated.Any())
                    {
                        HandleCmdBadRequest(cSeq);
                        RtspLog(TraceLevel.Trace, "Cannot create subsession : {0}", session.Name);
                        return;
                    }
                    else
                    {
                        sessionState.StreamStateList.AddRange(subsessionCreated.Select(s => new StreamState(s)));
                    }
                }
                else
                {
                    // Create stream states
                    var createStreamStates = sessionState.StreamStateList.Count == 0;
                    for (int k = 0; createStreamStates && k < session.SubsessionList.Count; ++k)
                    {
                        MediaSubsession subsession = session.SubsessionList[k];
                        sessionState.StreamStateList.Add(new StreamState(subsession));
                    }
                }

                // Get the stream state for the track of the requested stream
                if (!trackId.Equals(string.Empty))
                {
                    // Track ids are compared case-insensitively with each stream's subsession
                    // TrackId, and the first match is used.
                    for (int k = 0; k < sessionState.StreamStateList.Count; ++k)
                    {
                        StreamState tempStreamState = sessionState.StreamStateList[k];
                        if (tempStreamState.Subsession.TrackId.Equals(trackId, StringComparison.InvariantCultureIgnoreCase))
                        {
                            streamState = tempStreamState;
                            break;
                        }
                    }

                    if (streamState == null)
                    {
                        HandleCmdNotFound(cSeq);
                        RtspLog(TraceLevel.Trace, "Track id <{0}> not found for session <{1}>.", trackId, sessionUrl);
                        return;
                    }
                }
                else
                {
                    // Without a track id the first stream state is used, and a session with no
                    // stream states is a bad request.
                    if (sessionState.StreamStateList.Count < 1)
                    {
                        HandleCmdBadRequest(cSeq);
                        RtspLog(TraceLevel.Trace, "No track id specified for media session <{0}>.", session.Name);
                        return;
                    }
                    else
                    {
                        streamState = sessionState.StreamStateList[0];
                    }
                }

                // When the client requires the backchannel, the chosen stream must be an audio
                // output.
                if (streamState == null || (backchannelNeeded && streamState.Subsession.AudioOutput == null))
                {
                    HandleCmdNotValidInThisState(cSeq);
                    RtspLog(TraceLevel.Trace, "AudioOutput Required.");
                    return;
                }

                // Block session creation if not allowed 
                if (streamState.Subsession.AudioSource != null || streamState.Subsession.VideoSource != null || streamState.Subsession.PlaybackSource != null)
                {
                    if (CellularDataPlan.Current != null && !CellularDataPlan.Current.IsAllowedAudioVideoStreaming(this.LocalEndpoint.Address.ToString()))
                    {
                        IonLogger.GetInstance().Log(TraceModule.Rtsp, TraceLevel.Warning, "RTSP streaming <" + sessionUrl + "> blocked on cellular.");
                        HandleCmdServiceUnavailableError(cSeq);
                        return;
                    }
                    else if (streamState.Subsession.VideoSource != null)
                    {
                        var id = Convert.ToString(streamState.Subsession.VideoSource.BoardId);
                    }
                    else if (streamState.Subsession.PlaybackSource != null)
                    {
                        var id = streamState.Subsession.PlaybackSource.CurrentInput.Input.Split(new char[] { ':' }).Last();
                    }
                }

                // Defaults before the Transport header is read: UDP unicast to the client's own
                // address, port zero meaning "not given", and channel 255 meaning "no interleaved
                // channel given".
                var streamingMode = StreamingMode.RtpUdp;
                var isMulticast = false;
                var clientAddr = m_RemoteEP.Address;
                ushort clientStreamingPortNum = 0;
                ushort clientRtcpPortNum = 0;
                IPAddress destinationAddr = null;
                byte destinationTtl = 0;
                byte rtpChannelId = 255; // Used in the TCP case
                byte rtcpChannelId = 255; // Used in the TCP case

                var validRequest = this.ParseTransportHeader(fullRequest, ref streamingMode, ref destinationAddr, ref destinationTtl, ref isMulticast, ref clientStreamingPortNum, ref clientRtcpPortNum, ref rtpChannelId, ref rtcpChannelId);

                if (validRequest)
                {
                    // validate multicast with TCP
                    if (isMulticast && streamingMode == StreamingMode.RtpTcp)
                    {
                        validRequest = false;
                        RtspLog(TraceLevel.Trace, "Setup. Trying to do multicast and TCP in media session <{0}>", sessionUrl);
                    }
                }

                // UDP port rules: if both client ports are zero, the stream must be multicast with
                // a configured port, which gives that port and the next one (5000 gives 5000 and
                // 5001). If exactly one port is zero, the request is invalid.
                if (validRequest)
                {
                    if (streamingMode == StreamingMode.RtpUdp)
                    {
                        if (clientStreamingPortNum == 0 && clientRtcpPortNum == 0)
                        {
                            // Will assess port to use for multicasting
                            if (isMulticast && streamState.Subsession.MulticastPort != -1)
                            {
                                clientStreamingPortNum = (ushort)streamState.Subsession.MulticastPort;
                                clientRtcpPortNum = (ushort)(streamState.Subsession.MulticastPort == -1 ? 0 : (streamState.Subsession.MulticastPort + 1));
                            }
                            else
                            {
                                validRequest = false;
                                RtspLog(TraceLevel.Trace, "Setup. Client ports not given for media session <{0}>", sessionUrl);
                            }
                        }
                        else if (clientStreamingPortNum == 0 || clientRtcpPortNum == 0)
                        {
                            validRequest = false;
                            RtspLog(TraceLevel.Trace, "Setup. Rtp({1}) or Rtcp({2}) client port not correct for media session <{0}>", sessionUrl, clientStreamingPortNum, clientRtcpPortNum);
                        }
                    }
                }

                if (validRequest)
                {
                    // For TCP a channel of 255 means the client gave none, so the next free
                    // channel is picked and RTCP defaults to RTP + 1. For example, with 0 and 1
                    // already in use RTP gets 2 and RTCP gets 3. Both channels must be unused by
                    // this connection's other TCP streams.
                    if (streamingMode == StreamingMode.RtpTcp)
                    {
                        if (255 == rtpChannelId)
                        {
                            rtpChannelId = GetNextChannelId();
                            RtspLog(TraceLevel.Trace, "Setup. No RTP channel defined in media session <{0}>, using {1}", sessionUrl, rtpChannelId);
                        }
                        if (!ValidateChannelId(rtpChannelId))
                        {
                            validRequest = false;
                            RtspLog(TraceLevel.Trace, "Setup. RTP channel already used in media session <{0}>", sessionUrl);
                            RtspServerService.ChannelAlreadyUsed += 1;
                        }

                        if (255 == rtcpChannelId)
                        {
                            rtcpChannelId = (byte)(rtpChannelId + 1);
                            RtspLog(TraceLevel.Trace, "Setup. No RTCP channel defined in media session <{0}>, using {1}", sessionUrl, rtcpChannelId);
                        }
                        if (!ValidateChannelId(rtcpChannelId))
                        {
                            validRequest = false;
                            RtspLog(TraceLevel.Trace, "Setup. RTCP channel already used in media session <{0}>", sessionUrl);
                            RtspServerService.ChannelAlreadyUsed += 1;
                        }
                    }

                    // Unicast sends to the Transport destination if one was given, otherwise to
                    // the client address. Multicast without a destination uses the subsession's
                    // group for the local address family, and a TTL of zero is replaced by the
                    // subsession's multicast TTL.
                    if (!isMulticast)
                    {
                        if (destinationAddr == null)
                        {
                            destinationAddr = clientAddr;
                        }
                    }
                    else
                    {
                        if (destinationAddr == null && m_LocalEP.AddressFamily == AddressFamily.InterNetwork && streamState.Subsession.MulticastIPAddress != string.Empty)
                        {
                            destinationAddr = IPAddress.Parse(streamState.Subsession.MulticastIPAddress);
                        }
                        else if (destinationAddr == null && m_LocalEP.AddressFamily == AddressFamily.InterNetworkV6 && streamState.Subsession.MulticastIPv6Address != string.Empty)
                        {
                            destinationAddr = IPAddress.Parse(streamState.Subsession.MulticastIPv6Address);
                        }

                        if (destinationTtl == 0)
                        {
                            destinationTtl = (byte)streamState.Subsession.MulticastTTL;
                        }
                    }
                }

                if (!validRequest)
                {
                    HandleCmdParameterNotUnderstood(cSeq);
                    RtspLog(TraceLevel.Trace, "BadParameters. Refusing request to media session <{0}>", sessionUrl);
                    return;
                }

                // Reached when multicast was asked for but no group is configured for the local
                // address family.
                if (destinationAddr == null)
                {
                    HandleCmdBadRequest(cSeq);
                    RtspLog(TraceLevel.Trace, "No destination address provided. Refusing request to media session <{0}>", sessionUrl);
                    return;
                }

                // The listener will give us its Address and Listener port
                IPAddress sourceAddr = m_LocalEP.Address;
                ushort listenerStreamingPortNum = 0;
                ushort listenerRtcpPortNum = 0;

                // OpenStream returns the server's RTP and RTCP ports by ref, and these go into the
                // unicast reply. Failures map by stream kind: playback gives session not found,
                // audio output gives not valid in this state, and anything else gives an internal
                // error; all three disable the connection.
                if (streamingMode == StreamingMode.RtpUdp)
                {
                    Destination destInfo;

                    if (!streamState.Subsession.OpenStream(clientAddr, destinationAddr, clientStreamingPortNum, clientRtcpPortNum, destinationTtl, isMulticast, sourceAddr, ref listenerStreamingPortNum, ref listenerRtcpPortNum, out destInfo))
                    {
                        if (streamState.Subsession.IsPlayback())
                        {
                            HandleCmdSessionNotFound(cSeq);
                        }
                        else if (streamState.Subsession.IsAudioOutput())
                        {
                            HandleCmdNotValidInThisState(cSeq);
                        }
                        else
                        {

                            HandleCmdInternalServerError(cSeq);
                        }
                        return;
                    }

                    streamState.DestInfo = destInfo;
                }
                else if (streamingMode == StreamingMode.RtpTcp)
                {
                    // Interleaved media normally shares the control socket. In tunnelling mode it
                    // goes on the separate streaming socket and channel, and without a streaming
                    // socket the request fails.
                    var socket = m_CmdCtrlSocket;

                    if (RtspMode == RtspMode.tunnelling)
                    {
                        socket = StreamingSocket;
                    }

                    if (socket == null)
                    {
                        HandleCmdInternalServerError(cSeq);
                        return;
                    }

                    // Keepalive and a 500 ms send timeout are applied to the socket that will
                    // carry the interleaved media.
                    SetTcpKeepAlive((int)socket.Handle);
                    socket.SendTimeout = 500; // 500 ms

                    Stream channel = null;

                    if (RtspMode == RtspMode.tunnelling)
                    {
                        channel = StreamingChannel;
                    }

                    Destination destInfo;

                    if (!streamState.Subsession.OpenTcpStream(rtpChannelId, rtcpChannelId, m_SyncInstName, socket, RtspMode, channel, out destInfo))
                    {
                        if (streamState.Subsession.IsPlayback())
                        {
                            HandleCmdSessionNotFound(cSeq);
                        }
                        else if (streamState.Subsession.IsAudioOutput())
                        {
                            HandleCmdNotValidInThisState(cSeq);
                        }
                        else
                        {
                            HandleCmdInternalServerError(cSeq);
                        }
                        return;
                    }

                    streamState.DestInfo = destInfo;
                }

                // Multicast is only answered for UDP. The "system.disablemulticaststreaming"
                // property, read as a boolean, turns the request into an unsupported transport
                // reply instead of the multicast reply.
                if (isMulticast)
                {
                    switch (streamingMode)
                    {
                        case StreamingMode.RtpUdp:
                            {
                                if (Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming").Value))
                                {
                                    RtspLog(TraceLevel.Trace, "Setup. Trying to do multicast and multicast is disabled");
                                    HandleCmdUnsupportedTransport(cSeq);
                                }
                                else
                                {
                                    m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Setup.RtpUdpMcastRespFmt, cSeq, destinationAddr, destinationTtl, clientStreamingPortNum, clientRtcpPortNum, sessionId, SessionTimeout);
                                }
                                break;
                            }

                        case StreamingMode.RtpTcp:
                        default:
                            HandleCmdUnsupportedTransport(cSeq);
                            break;
                    }
                }
                else
                {
                    switch (streamingMode)
                    {
                        case StreamingMode.RtpUdp:
                            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Setup.RtpUdpUcastRespFmt, cSeq, clientStreamingPortNum, clientRtcpPortNum, listenerStreamingPortNum, listenerRtcpPortNum, sessionId, SessionTimeout);
                            break;

                        case StreamingMode.RtpTcp:
                            // Send RTP Uri only if requested
                            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Setup.RtpTcpUcastRespFmt, cSeq, rtpChannelId, rtcpChannelId, sessionId, SessionTimeout);
                            break;

                        default:
                            HandleCmdUnsupportedTransport(cSeq);
                            break;
                    }
                }

                // Registers the session in the shared dictionary and in this connection's list. A
                // timer named after LivenessTimerName and the id is created once per id, and the
                // first MarkLiveness call schedules it.
                ms_State.SessionStateDictionary[sessionId] = sessionState;
                if (!m_ClientSessionList.Contains(sessionId))
                {
                    m_ClientSessionList.Add(sessionId);
                }

                lock (ms_TimerLock)
                {
                    if (!ms_LivenessTimer.ContainsKey(sessionId))
                    {
                        ms_LivenessTimer[sessionId] = new IonTimer(string.Format("{0}_{1}", LivenessTimerName, sessionId));
                        ms_LivenessTimer[sessionId].ExpirationCallback += m_LivenessCB;

                        MarkLiveness(sessionId);
                    }
                }
            }
        }

        // Validate if the board supports audio and has audio codecs licenses on the server.
        private bool ValidateLicensing(string inputId)
        {
            // Only A5V and MM200 boards ask the device manager. Other boards, or a missing device
            // manager service, count as allowed.
            if (m_BoardType == BoardInfoBoardType.A5V || (m_BoardType == BoardInfoBoardType.MM200))
            {
                if (ServiceManager.GetInstance().GetService(Ion.Services.Devices.Common.DeviceServiceIdentifiers.DeviceManagerService) is IDeviceManager deviceManager)
                {
                    return deviceManager.IsAllowedAudioVideoStreaming(inputId);
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the media session exists, that the session id belongs to this connection,
        /// and that the session's PresentationUrl matches the request's media name, ignoring case,
        /// so an id cannot be used with another media URL. A track id picks one subsession; without
        /// it subsession stays null, and the command then applies to every stream of the session.
        /// </summary>
        private void HandleCmdWithinSession(UriBuilder url, string cmdName, string cSeq, string sessionId, string fullRequestStr, List<ActivateInfo> activateList)
        {
            MediaSession session = null;
            string sessionUrl = string.Empty;
            string trackId = string.Empty;
            var subsession = (MediaSubsession)null;
            SessionState sessionState = null;

            // Extract media name and trackId
            var provider = GetListenerProvider(url);

            this.ExtractMediaNameAndTrackId(url, provider, ref sessionUrl, ref trackId);

            session = m_OurRtspServer.LookupMediaSession(sessionUrl);
            if (session == null)
            {
                HandleCmdNotFound(cSeq);
                RtspLog(TraceLevel.Trace, "Media session <{0}> not found.", sessionUrl);
                return;
            }

            lock (ms_State)
            {
                // A session specified on the command line?
                if (!ms_State.SessionStateDictionary.ContainsKey(sessionId) || !m_ClientSessionList.Contains(sessionId))
                {
                    HandleCmdSessionNotFound(cSeq);
                    RtspLog(TraceLevel.Trace, "Invalid session identifier.");
                    return;
                }
                // Get existing session
                sessionState = ms_State.SessionStateDictionary[sessionId];

                if (string.Compare(sessionState.PresentationUrl, sessionUrl, true) != 0)
                {
                    HandleCmdSessionNotFound(cSeq);
                    RtspLog(TraceLevel.Trace, "Unexpected session name <{0}>. Invalid session identifier.", sessionUrl);
                    return;
                }

                // Get the stream state for the track of the requested stream
                if (!trackId.Equals(string.Empty))
                {
                    for (int k = 0; k < sessionState.StreamStateList.Count; ++k)
                    {
                        StreamState tempStreamState = sessionState.StreamStateList[k];
                        if (tempStreamState.Subsession.TrackId.Equals(trackId, StringComparison.InvariantCultureIgnoreCase))
                        {
                            subsession = tempStreamState.Subsession;
                            break;
                        }
                    }
                    if (subsession == null)
                    {
                        HandleCmdNotFound(cSeq);
                        RtspLog(TraceLevel.Trace, "Track <{0}> not found for session <{1}>.", trackId, sessionUrl);
                        return;
                    }
                }
                else
                {
                    subsession = null;
                }

                // Only in a session

                if (string.Compare(cmdName, Constants.Rtsp.Commands.Play.Name, false) == 0)
                {
                    HandleCmdPlay(cSeq, sessionState, subsession, fullRequestStr, activateList, sessionId);
                }
                else if (string.Compare(cmdName, Constants.Rtsp.Commands.Pause.Name, false) == 0)
                {
                    HandleCmdPause(cSeq, sessionState, subsession);
                }
                else if (string.Compare(cmdName, Constants.Rtsp.Commands.Teardown.Name, false) == 0)
                {
                    if (m_LogActive && m_LogLevel > 75)
                    {
                        RtspLog(TraceLevel.Trace, $"HandleCmdTeardown: {url} - TrackId: {trackId}");
                    }

                    HandleCmdTeardown(cSeq, sessionState, subsession);

                    if (m_LogActive && m_LogLevel > 75)
                    {
                        foreach (var item in session.SubsessionList)
                        {
                            RtspLog(TraceLevel.Trace, $"    Subsession - {item.GetType()}");
                        }
                    }
                }
                // GET_PARAMETER and Command within Session
                else if (string.Compare(cmdName, Constants.Rtsp.Commands.GetParameter.Name, false) == 0)
                {
                    HandleCmdGetParameter(cSeq, sessionState, subsession, fullRequestStr);
                }
            }
        }

        /// <summary>
        /// Each optional header is parsed in turn, and its echo is added to responseHeader; the
        /// first failure writes an error reply and returns before any stream is touched. For each
        /// chosen stream with a destination, stream parameters are set and the stream is started;
        /// the first failure clears the whole reply and writes an internal error. Streams are only
        /// queued for activation when every chosen stream succeeded.
        /// </summary>
        private void HandleCmdPlay(string cSeq, SessionState sessionState, MediaSubsession subsession, string fullRequestStr, List<ActivateInfo> activateList, string sessionId)
        {
            bool rtspCommandSuccessful = false;
            string responseHeader = string.Empty;
            var dataToActivate = new List<ActivateInfo>();
            var rangeStart = TimeSpan.Zero;
            var rangeEnd = TimeSpan.Zero;
            double scale = 1.0;
            double speed = 1.0;
            bool rateControl = true;
            bool keyframesOnly = false;
            double keyframeInterval = 1.0;

            // "Rate-Control:" header:
            if (!ParseRateControlHeader(fullRequestStr, ref rateControl, ref responseHeader))
            {
                HandleCmdInvalidRateControl(cSeq);
                return;
            }

            // "Range:" header
            if (!ParseRangeHeader(fullRequestStr, ref rangeStart, ref rangeEnd, ref responseHeader))
            {
                HandleCmdInvalidRange(cSeq);
                return;
            }

            // "Scale:" header:
            if (!ParseScaleHeader(fullRequestStr, ref scale, ref responseHeader))
            {
                HandleCmdParameterNotUnderstood(cSeq);
                return;
            }

            // "Speed:" header:
            if (!ParseSpeedHeader(fullRequestStr, ref speed, ref responseHeader))
            {
                HandleCmdParameterNotUnderstood(cSeq);
                return;
            }

            // "X-Keyframes-Only:" header:
            if (!ParseXKeyframesHeader(fullRequestStr, ref keyframesOnly, ref keyframeInterval))
            {
                HandleCmdParameterNotUnderstood(cSeq);
                return;
            }

            bool atLeastOneSubsessionHasARtpInfo = false;
            // The header echoes are written once, just before the first RTP-Info entry, and later
            // entries are joined with ", ".
            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Play.RespFmt, cSeq, sessionId);
            var responseHeaderPrinted = false;

            for (int k = 0; k < sessionState.StreamStateList.Count; ++k)
            {
                StreamState streamState = sessionState.StreamStateList[k];

                if (subsession == null || (streamState.Subsession == subsession))
                {
                    if (streamState.DestInfo != null)
                    {
                        ushort rtpSeqNum = 0;
                        var waitTime = DateTime.MinValue;

                        rtspCommandSuccessful = streamState.Subsession.SetStreamParameters(
                            rangeStart,
                            rangeEnd,
                            scale,
                            speed,
                            rateControl,
                            keyframesOnly,
                            keyframeInterval,
                            ref waitTime);

                        if (rtspCommandSuccessful)
                        {
                            rtspCommandSuccessful &= streamState.Subsession.StartStream(streamState.Subsession.StreamId, m_RemoteEP, streamState.DestInfo, ref rtpSeqNum);
                        }

                        if (rtspCommandSuccessful)
                        {
                            dataToActivate.Add(new ActivateInfo(streamState.Subsession, streamState.DestInfo));

                            if (!responseHeaderPrinted)
                            {
                                m_ResponseBuffer.Append(responseHeader);
                                m_ResponseBuffer.Append("RTP-Info: ");
                                responseHeaderPrinted = true;
                            }
                            else
                            {
                                m_ResponseBuffer.Append(", ");
                            }

                            // The port in RTP-Info URLs falls back to the server's configured port
                            // when the local endpoint has no usable port.
                            var tempListenerPort = m_LocalEP?.Port ?? 0;
                            if (tempListenerPort <= 0)
                            {
                                tempListenerPort = m_OurRtspServer.ServerPort;
                            }

                            var rtsp = m_OurRtspServer.GenerateRtspUrl(sessionState.PresentationUrl, m_LocalEP.Address.ToString(), tempListenerPort);

                            if (rtsp.EndsWith("/"))
                            {
                                rtsp = rtsp.Remove(rtsp.Length - 1);
                            }

                            if (streamState.Subsession.IsPlayback())
                            {
                                // Playback entries also carry rtptime, derived from the wait time
                                // as an offset from the Unix epoch; a wait time of 10 seconds
                                // after 1970-01-01 UTC gives a pts of 10 seconds before
                                // ProcessPlaybackTimestamp converts it.
                                var pts = waitTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                var rtpTime = streamState.Subsession.ProcessPlaybackTimestamp(pts);

                                m_ResponseBuffer.AppendFormat("url={0}/{1};seq={2};rtptime={3}", rtsp, streamState.Subsession.TrackId, rtpSeqNum, rtpTime);
                            }
                            else
                            {
                                m_ResponseBuffer.AppendFormat("url={0}/{1};seq={2}", rtsp, streamState.Subsession.TrackId, rtpSeqNum);
                            }

                            // The RTP-Info line is ended when the session's last stream state is
                            // reached; if that stream was not included, the line is ended after
                            // the loop instead.
                            if (streamState.Subsession == sessionState.StreamStateList[sessionState.StreamStateList.Count - 1].Subsession)
                            {
                                atLeastOneSubsessionHasARtpInfo = true;

                                // last RTP-Info subsession found
                                m_ResponseBuffer.Append("\r\n");
                            }
                        }
                        else
                        {
                            m_ResponseBuffer.Remove(0, m_ResponseBuffer.Length);
                            HandleCmdInternalServerError(cSeq);
                            rtspCommandSuccessful = false;
                            break;
                        }
                    }
                }
            }

            if (!atLeastOneSubsessionHasARtpInfo)
            {
                m_ResponseBuffer.Append("\r\n"); // last "Transport:" header
            }

            m_ResponseBuffer.Append("\r\n"); // end of response

            if (rtspCommandSuccessful)
            {
                activateList.AddRange(dataToActivate);
            }
        }

        /// <summary>
        /// Pauses the chosen stream, or all streams of the session when subsession is null, and
        /// then writes the reply; PauseStream's result is not checked.
        /// </summary>
        private void HandleCmdPause(string cSeq, SessionState sessionState, MediaSubsession subsession)
        {
            SendPauseCommand(sessionState, subsession);

            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Pause.RespFmt, cSeq);
        }

        /// <summary>
        /// Closes one track, or the whole session when subsession is null; see
        /// CloseSessionStateInternal for when the session itself is removed.
        /// </summary>
        private void HandleCmdTeardown(string cSeq, SessionState sessionState, MediaSubsession subsession)
        {
            CloseSessionState(sessionState, subsession);

            m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.Teardown.RespFmt, cSeq);
        }

        /// <summary>
        /// The body lines after the blank line are the parameters. "keyframe" and "sendkeyframe"
        /// both ask every chosen video source for an I-frame, but only "keyframe" adds "keyframe:
        /// 1" to the reply body. A request with no parameters gets the no-body reply. The content
        /// length counts the newline that AppendLine adds.
        /// </summary>
        private void HandleCmdGetParameter(string cSeq, SessionState sessionState, MediaSubsession subsession, string fullRequestStr)
        {
            List<String> parameters = new List<string>();
            StringBuilder responseBuffer = new StringBuilder();

            ParseParameters(fullRequestStr, parameters);

            for (int i = 0; i < parameters.Count; i++)
            {
                var param = parameters[i];

                if (param.Equals("keyframe") || param.Equals("sendkeyframe"))
                {
                    if (sessionState != null)
                    {
                        for (int k = 0; k < sessionState.StreamStateList.Count; ++k)
                        {
                            StreamState streamState = sessionState.StreamStateList[k];
                            if (subsession == null || (streamState.Subsession == subsession))
                            {
                                streamState.Subsession.VideoSource?.RequestIFrame();
                            }
                        }
                    }
                }

                if (param.Equals("keyframe"))
                {
                    responseBuffer.AppendLine("keyframe: 1");
                }
            }

            if (responseBuffer.Length > 0)
            {
                m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.GetParameter.RespFmtWithBody, cSeq, responseBuffer.Length, responseBuffer.ToString());
            }
            else
            {
                m_ResponseBuffer.AppendFormat(Constants.Rtsp.Commands.GetParameter.RespFmtWithNoBody, cSeq);
            }
        }

        /// <summary>
        /// Streams are chosen the same way as in PLAY: all streams when subsession is null,
        /// otherwise only the matching one.
        /// </summary>
        private void SendPauseCommand(SessionState sessionState, MediaSubsession subsession)
        {
            for (var k = 0; k < sessionState.StreamStateList.Count; ++k)
            {
                var streamState = sessionState.StreamStateList[k];
                if (subsession == null || (streamState.Subsession == subsession))
                {
                    streamState.Subsession.PauseStream(streamState.Subsession.StreamId, m_RemoteEP, streamState.DestInfo);
                }
            }
        }
        #region Public Method
        /// <summary>
        /// Copies the whole tunnel message from its start into a byte array, which the reader
        /// consumes before reading from CommandControlChannel. The stream must support Seek. A null
        /// message marks the session inactive and returns without running the loop.
        /// </summary>
        public void StartRtspOverHttp(Stream message)
        {
            if (message == null)
            {
                m_SessionIsActive = false;
                return;
            }
            message.Seek(0, SeekOrigin.Begin);
            byte[] messageBytes;
            using (var stream = new MemoryStream())
            {
                message.CopyTo(stream);

                messageBytes = stream.ToArray();
            }

            Start(messageBytes);
        }

        public void Start()
        {
            Start(null);
        }

        /// <summary>
        /// Blocks until the connection ends. The check under lock(this) pairs with Shutdown: if the
        /// session is already inactive nothing runs, otherwise m_ProcessingLoopStarted tells
        /// Shutdown to wait for the semaphore released in finally. Any exception leaves the loop,
        /// because the whole loop is inside the try.
        /// </summary>
        private void Start(byte[] initialTunnelData)
        {
            lock (this)
            {
                if (m_SessionIsActive == false)
                {
                    return;
                }

                m_ProcessingLoopStarted = true;
            }

            try
            {
                if (RtspMode == RtspMode.tunnelling)
                {
                    if (CommandControlChannel == null)
                    {
                        m_SessionIsActive = false;
                        return;
                    }
                }


                RtspBufferedNetReader rtspReader;
                if (RtspMode == RtspMode.tunnelling)
                {
                    rtspReader = new RtspBufferedNetReader(CommandControlChannel, initialTunnelData);
                }
                else
                {
                    rtspReader = new RtspBufferedNetReader(m_CmdCtrlSocket);
                }

                using (rtspReader)
                {
                    while (!m_ProcessIncomingDataThreadStopped && m_SessionIsActive)
                    {
                        if (rtspReader.WaitForData(DefaultProcessIncomingDataTimeout))
                        {
                            var success = true;
                            var failureType = RtspBufferedNetReader.ReadFailureType.NoFailure;

                            int rcv = 0;
                            if (RtspMode == RtspMode.tunnelling)
                            {
                                success = rtspReader.ReadData(ReadDataType.HttpTunnel, ref m_RequestMessageBuffer, ref rcv, ref failureType);
                            }
                            else
                            {
                                success = rtspReader.ReadData(ref m_RequestMessageBuffer, ref rcv, ref failureType);
                            }

                            // A timeout keeps the session alive. Other read failures, and a null
                            // buffer that signals a closed connection, end it, except in
                            // tunnelling mode while a TCP streaming destination still has clients.
                            if (!success)
                            {
                                if (failureType != RtspBufferedNetReader.ReadFailureType.Timeout)
                                {
                                    if (RtspMode != RtspMode.tunnelling || !HasActiveTcpStreamingDestination())
                                    {
                                        if (m_LogActive && m_LogLevel > 75)
                                        {
                                            RtspLog(TraceLevel.Trace, "Connection with client timed out while reading request.");
                                        }

                                        if (m_LogActive && m_LogLevel > 75)
                                        {
                                            RtspLog(TraceLevel.Trace, "Client session has been disabled.");
                                        }

                                        m_SessionIsActive = false;
                                    }
                                }
                            }
                            else
                            {
                                if (m_RequestMessageBuffer == null)
                                {
                                    // connection got shutdown.
                                    if (RtspMode != RtspMode.tunnelling || !HasActiveTcpStreamingDestination())
                                    {
                                        if (m_LogActive && m_LogLevel > 75)
                                        {
                                            RtspLog(TraceLevel.Trace, "Connection with client was closed.");
                                        }

                                        if (m_LogActive && m_LogLevel > 75)
                                        {
                                            RtspLog(TraceLevel.Trace, "Client session has been disabled.");
                                        }

                                        m_SessionIsActive = false;
                                    }
                                }
                                else
                                {
                                    bool interleavedMsg = false;
                                    if (m_LogActive)
                                    {
                                        if (m_LogLevel == 100)
                                        {
                                            RtspLog(TraceLevel.Trace, "Got Data.");
                                        }
                                    }

                                    m_RequestMessageLength = rcv;
                                    // Byte 0x24 is the ASCII '$' that starts an RTSP interleaved
                                    // frame, followed by a channel byte and a two-byte big-endian
                                    // length; for example bytes 0x01 and 0x2C give a length of 300
                                    // in the log.
                                    if (m_RequestMessageLength > 0 && m_RequestMessageBuffer[0] == 0x24)
                                    {
                                        interleavedMsg = true;
                                    }

                                    if (interleavedMsg)
                                    {
                                        if (m_LogActive)
                                        {
                                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "Interleave data for channel {0}, size {1}", m_RequestMessageBuffer[1], ((m_RequestMessageBuffer[2] << 8) + m_RequestMessageBuffer[3]));
                                        }

                                        // Interleaved data is passed to every TCP stream of this
                                        // connection whose RTP or RTCP channel equals the frame's
                                        // channel byte, and it refreshes that session's liveness
                                        // timer.
                                        lock (ms_State)
                                        {
                                            foreach (var sessionState in GetClientSessionStates())
                                            {
                                                foreach (var streamState in sessionState.StreamStateList)
                                                {
                                                    if (streamState.DestInfo != null && streamState.DestInfo.IsTcp)
                                                    {
                                                        if (m_RequestMessageBuffer[1] == streamState.DestInfo.RtpChannelId || m_RequestMessageBuffer[1] == streamState.DestInfo.RtcpChannelId)
                                                        {
                                                            MarkLiveness(sessionState.SessionId);
                                                            streamState.DestInfo.InterleavedMessage(m_RequestMessageBuffer, m_RequestMessageLength);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ProcessRtspMessage();
                                    }

                                    // Runs after both kinds of message, so the next read starts
                                    // with an empty request buffer and an empty reply.
                                    ResetMessageBuffer();
                                }
                            }
                        }
                    }
                }
            }
            catch (SocketException)
            {
                RtspLog(TraceLevel.Trace, "Communication with client was interrupted (Socket).");
                m_SessionIsActive = false;
            }
            catch (IOException)
            {
                RtspLog(TraceLevel.Trace, "Communication with client was interrupted (IO).");
                m_SessionIsActive = false;
            }
            catch (ObjectDisposedException)
            {
                RtspLog(TraceLevel.Trace, "Communication with client was interrupted (Dispose).");
                m_SessionIsActive = false;
            }
            catch (FormatException)
            {
                RtspLog(TraceLevel.Trace, "Decoding a base64 string failed.");
                m_SessionIsActive = false;
            }
            catch (Exception e)
            {
                RtspLogEx(e);
            }
            finally
            {
                m_ThreadEndSem.Release();

                if (m_LogActive)
                {
                    RtspLog(TraceLevel.Trace, "Client session stopped.");
                }
            }
        }

        /// <summary>
        /// Only sets a flag that the loop checks between reads, so the loop stops after the current
        /// WaitForData returns.
        /// </summary>
        public void Stop()
        {
            // Migth be smarter to use an event that is specific to the client session.
            m_ProcessIncomingDataThreadStopped = true;
        }
        #endregion
        /// <summary>
        /// Steps: decode the request as ASCII, label it for logging, parse it, authenticate it,
        /// check and refresh any Session header, dispatch to a handler, send the reply under the
        /// managed lock, and only then activate the streams queued by PLAY. Exceptions are logged
        /// and rethrown, which ends Start's loop.
        /// </summary>
        private void ProcessRtspMessage()
        {
            var performanceMonitor = IonStopWatch.StartNew($"RTSP Command Executed: ");
            string cmdName = string.Empty;
            var activateList = new List<ActivateInfo>();
            string debugMsg = string.Empty;

            try
            {
                var requestString = Encoding.ASCII.GetString(m_RequestMessageBuffer, 0, m_RequestMessageLength);

                var mustTrace = false;
                // The label is only used for logging and m_LastReceivedRequest, and it is taken
                // from the first substring found in this order; a SETUP request whose URL contains
                // "DESCRIBE" is labeled DESCRIBE.
                if (requestString.Contains("DESCRIBE"))
                {
                    debugMsg = "DESCRIBE";
                    mustTrace = true;
                }
                else if (requestString.Contains("SETUP"))
                {
                    debugMsg = "SETUP";
                    mustTrace = true;
                }
                else if (requestString.Contains("PLAY"))
                {
                    debugMsg = "PLAY";
                    mustTrace = true;
                }
                else if (requestString.Contains("PAUSE"))
                {
                    debugMsg = "PAUSE";
                    mustTrace = true;
                }
                else if (requestString.Contains("TEARDOWN"))
                {
                    debugMsg = "TEARDOWN";
                    mustTrace = true;
                }
                else if (requestString.Contains("OPTIONS"))
                {
                    debugMsg = "OPTIONS";
                    // OPTIONS requests that mention "Watchdog.Validate" are traced only at level
                    // 100, and other OPTIONS requests above 50.
                    if (requestString.Contains("Watchdog.Validate"))
                    {
                        mustTrace = m_LogLevel == 100;
                    }
                    else
                    {
                        mustTrace = m_LogLevel > 50;
                    }
                }
                else if (requestString.Contains("GET_PARAMETER"))
                {
                    debugMsg = "GET_PARAMETER";
                    mustTrace = m_LogLevel >= 50;
                }
                else if (requestString.Contains("SET_PARAMETER"))
                {
                    debugMsg = "SET_PARAMETER";
                    mustTrace = m_LogLevel >= 50;
                }
                else
                {
                    debugMsg = "UNKNOWN";
                    mustTrace = true;
                }

                m_LastRequestProcessStart = DateTime.UtcNow.Ticks;
                m_LastReceivedRequest = debugMsg;

                if (m_LogActive && mustTrace)
                {
                    if (m_LogLevel <= 50)
                    {
                        s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "Receive RTSP request: {0}", debugMsg);
                    }
                    else
                    {
                        // Above level 50 the full request is logged with every Authorization value
                        // replaced by "***".
                        var loggedRequest = Regex.Replace(requestString, "Authorization: [^\r\n]*", "Authorization: ***");
                        s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "Receive RTSP request:" + Environment.NewLine + Environment.NewLine + loggedRequest + Environment.NewLine, loggedRequest);
                    }
                }

                var cmdUrl = new UriBuilder();
                string cSeq, authorization, sessionId;

                // A request that cannot be parsed has no usable CSeq, so the bad request reply
                // uses "0".
                if (ParseRtspRequestString(requestString, out cmdName, out cmdUrl, out cSeq, out authorization, out sessionId, out bool backchannelNeeded) == false)
                {
                    HandleCmdBadRequest("0");
                }
                else
                {
                    if (string.Compare(cmdName, Constants.Rtsp.Commands.Options.Name, true) != 0 && m_LogActive)
                    {
                        s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "[{0}][{1}] - Start to Process the RTSP message: {2}", DateTime.Now.ToString("HH:mm:ss.fff"), Thread.CurrentThread.ManagedThreadId, cmdName);
                    }

                    // A failed authentication sends back the challenge text that
                    // ProcessAuthentication produced, and no handler runs.
                    if (m_OurRtspServer.ProcessAuthentication(cmdName, cSeq, authorization, m_RemoteEP.Address.ToString(), out IonPrincipal p, out string authChallengeReq))
                    {
                        m_CurrentPrincipal = p;
                        var sessionDeleted = false;
                        lock (ms_State)
                        {
                            // Verify that the sessionId found in the RTSP request exist
                            if (sessionId != string.Empty)
                            {
                                if (ms_State.SessionStateDictionary.ContainsKey(sessionId) && m_ClientSessionList.Contains(sessionId))
                                {
                                    MarkLiveness(sessionId);
                                }
                                else
                                {
                                    sessionDeleted = true;
                                    HandleCmdSessionNotFound(cSeq);
                                }
                            }
                        }

                        if (!sessionDeleted)
                        {
                            if (string.Compare(cmdName, Constants.Rtsp.Commands.Options.Name, true) == 0)
                            {
                                HandleCmdOptions(cSeq);
                            }
                            else if (string.Compare(cmdName, Constants.Rtsp.Commands.Describe.Name, true) == 0)
                            {
                                HandleCmdDescribe(cmdUrl, cSeq, backchannelNeeded);
                            }
                            else if (string.Compare(cmdName, Constants.Rtsp.Commands.SetParameter.Name, true) == 0)
                            {
                                HandleCmdSetParameter(cSeq, requestString);
                            }
                            else if (string.Compare(cmdName, Constants.Rtsp.Commands.Setup.Name, true) == 0)
                            {
                                HandleCmdSetup(cmdUrl, cSeq, sessionId, requestString, backchannelNeeded);
                            }
                            else if ((string.Compare(cmdName, Constants.Rtsp.Commands.Teardown.Name, true) == 0) ||
                                     (string.Compare(cmdName, Constants.Rtsp.Commands.Play.Name, true) == 0) ||
                                     (string.Compare(cmdName, Constants.Rtsp.Commands.Pause.Name, true) == 0) ||
                                     (string.Compare(cmdName, Constants.Rtsp.Commands.GetParameter.Name, true) == 0))
                            {
                                HandleCmdWithinSession(cmdUrl, cmdName, cSeq, sessionId, requestString, activateList);
                            }
                            else
                            {
                                HandleCmdNotSupported(cSeq);
                            }
                        }
                    }
                    else
                    {
                        m_ResponseBuffer.Append(authChallengeReq);
                    }
                }

                #region Send Response
                var responseBuffer = m_ResponseBuffer.ToString();

                if (m_LogActive && m_LogLevel >= 50)
                {
                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Trace, "Sending RTSP response ->\n{0}", responseBuffer);
                }

                int sndSize = 0;

                sndSize = Encoding.ASCII.GetBytes(responseBuffer, 0, responseBuffer.Length, m_ResponseBuffer2, 0);

                if (m_LogActive && m_LogLevel == 100)
                {
                    RtspLog(TraceLevel.Trace, "Getting Send Lock");
                }

                // The managed lock keeps this reply from mixing with other writes on the same
                // connection. If the lock call returns false, the reply is not sent.
                if (LibWrap.ManagedLockLock(m_SyncInst, 0xFFFFFFFF))
                {
                    if (m_LogActive && m_LogLevel == 100)
                    {
                        RtspLog(TraceLevel.Trace, "Got Send Lock");
                    }
                    try
                    {
                        if (RtspMode == RtspMode.tunnelling)
                        {
                            if (StreamingChannel != null)
                            {
                                // Do tcp locking to avoid mixing data on tunnel streaming.
                                lock (MediaSubsession.GetTcpSendLock(m_SyncInstName))
                                {
                                    // RTP message are sent when pausing or teardown
                                    StreamingChannel.Write(m_ResponseBuffer2, 0, sndSize);
                                    StreamingChannel.Flush();
                                }
                            }
                            else
                            {
                                m_SessionIsActive = false;
                            }
                        }
                        else
                        {
                            m_CmdCtrlSocket.Send(m_ResponseBuffer2, 0, sndSize, SocketFlags.None);
                        }
                    }
                    catch
                    {
                        // Any send error ends the session; the exception is not logged.
                        m_SessionIsActive = false;
                    }
                    finally
                    {
                        LibWrap.ManagedLockUnlock(m_SyncInst);
                    }
                }
                #endregion

                // Activation comes after the send, so a client receives the PLAY reply before the
                // first media packets.
                for (int i = 0; i < activateList.Count; i++)
                {
                    activateList[i].Activate();
                }
            }
            catch (Exception e)
            {
                this.RtspLog(TraceLevel.Warning, "Exception when processing the RTSP request : {0} - Exception: {1}", cmdName, e.Message);
                throw;
            }
            finally
            {
                // The label ends as "DONE", so SetLogLevel's report shows whether a request is
                // still in progress.
                m_LastReceivedRequest = debugMsg;
                m_LastReceivedRequest = "DONE";

                // The stopwatch result is dropped for OPTIONS or when logging is off; otherwise it
                // is stopped and reported with the command name.
                if (string.Compare(cmdName, Constants.Rtsp.Commands.Options.Name, true) == 0 || !m_LogActive)
                {
                    // Cancel logging - Done
                    performanceMonitor.Cancel();
                }
                else
                {
                    performanceMonitor.Stop(cmdName);
                }
            }
        }

        /// <summary>
        /// Only clears the flag, and logs that once; sockets and sessions are released later by
        /// Shutdown.
        /// </summary>
        private void DisableSession()
        {
            if (m_SessionIsActive)
            {
                RtspLog(TraceLevel.Trace, "Client session is being disabled.");
                m_SessionIsActive = false;
            }
        }

        // Close a session including all it's streams.
        // This method will close the teardown-able subsession and itself.
        private void CloseSessionState(SessionState sessionState, MediaSubsession subsession = null)
        {
            // Monitor locks are re-entrant, so callers that already hold ms_State can call this.
            // On A5V and MM200 boards a session whose URL contains "playback" first has its first
            // stream's playback source set to Paused and its chosen streams paused, and then it is
            // closed.
            lock (ms_State)
            {
                if (m_BoardType == BoardInfoBoardType.A5V || (m_BoardType == BoardInfoBoardType.MM200))
                {
                    // ensure playback only
                    if (sessionState.PresentationUrl.Contains("playback"))
                    {
                        var playbackSource = sessionState.StreamStateList.First().Subsession.PlaybackSource;
                        if (playbackSource != null)
                        {
                            // trigger as close
                            playbackSource.StreamingState = StreamingState.Paused;
                        }

                        SendPauseCommand(sessionState, subsession);
                    }
                }

                // Close ourselves
                CloseSessionStateInternal(sessionState, subsession);
            }
        }

        /// <summary>
        /// Each chosen stream is stopped and closed, its destination is cleared, and a dynamic
        /// subsession is removed from its parent session. When one track was torn down and another
        /// stream still has a destination, the session is kept; for example, tearing down audio
        /// keeps a session whose video is still open, and tearing down video afterwards removes it.
        /// </summary>
        private void CloseSessionStateInternal(SessionState sessionState, MediaSubsession subsession)
        {
            for (int i = 0; i < sessionState.StreamStateList.Count; ++i)
            {
                var ss = sessionState.StreamStateList[i];
                if (subsession == null || (ss.Subsession == subsession))
                {
                    ss.Subsession.StopStream(ss.Subsession.StreamId, m_RemoteEP, ss.DestInfo);
                    ss.Subsession.CloseStream(ss.DestInfo);
                    ss.DestInfo = null;

                    if (ss.Subsession.IsDynamic)
                    {
                        ss.Subsession.ParentSession?.RemoveSubsession(ss.Subsession);
                    }
                }
            }

            if (subsession != null && sessionState.StreamStateList.Any(x => x.DestInfo != null))
            {
                return;
            }

            // Removing the session unsubscribes and drops its timer, then deletes the id from the
            // shared dictionary and from this connection's list; the ms_TimerLock section runs
            // while the caller holds ms_State.
            lock (ms_TimerLock)
            {
                ms_LivenessTimer[sessionState.SessionId].ExpirationCallback -= m_LivenessCB;
                ms_LivenessTimer.Remove(sessionState.SessionId);
            }

            // SessionState.SessionStateDictionary is specific to an rtsp client session
            // So we need to close it here.
            ms_State.SessionStateDictionary.Remove(sessionState.SessionId);
            m_ClientSessionList.Remove(sessionState.SessionId);

            if (m_LogActive && m_LogLevel > 75)
            {
                RtspLog(TraceLevel.Trace, $"SessionState has been closed: {sessionState.SessionId}");
                RtspLog(TraceLevel.Trace, $"Active SessionState: {string.Join(",", m_ClientSessionList)}");
            }
        }

        /// <summary>
        /// Splits on CRLF only and keeps non-empty pieces, so text after the final CRLF is ignored
        /// and body lines are scanned like headers. The request line must have exactly three parts
        /// separated by spaces or tabs. Header prefixes are case-sensitive and the last occurrence
        /// wins; a Session value is trimmed but keeps any ";timeout" suffix. The returned cSeq is
        /// the parsed number, so "CSeq: 007" gives "7".
        /// </summary>
        private static bool ParseRtspRequestString(string request, out string cmdName, out UriBuilder url, out string cSeq, out string authorization, out string sessionId, out bool backchannelNeeded)
        {
            var logger = IonLogger.GetInstance();
            cmdName = null;
            url = null;
            cSeq = null;
            authorization = null;
            sessionId = string.Empty;
            backchannelNeeded = false;

            if (request == null)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request");
                return false;
            }

            var requestSplitted = new List<string>();
            var lastScanIndex = 0;

            while (lastScanIndex >= 0)
            {
                var stopCharacterIndex = request.IndexOf("\r\n", lastScanIndex);
                if (stopCharacterIndex == -1)
                {
                    break;
                }

                var subString = request.Substring(lastScanIndex, stopCharacterIndex - lastScanIndex);
                if (!string.IsNullOrEmpty(subString))
                {
                    requestSplitted.Add(subString);
                }

                lastScanIndex = stopCharacterIndex + "\r\n".Length;
            }

            // Get the command and version. Should be done for all the request received by the RTSPServer
            if (requestSplitted == null || requestSplitted.Count == 0)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request:\n{0}", request);
                return false;
            }

            var cmdUrlVer = requestSplitted[0].Split(" \t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (cmdUrlVer == null || cmdUrlVer.Length != 3)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request:\n{0}", request);
                return false;
            }

            var ver = cmdUrlVer[2].Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (ver == null || ver.Length != 2)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request:\n{0}", request);
                return false;
            }

            // Only the first character after '/' is read: "RTSP/1.0" gives "1", which becomes 1.0
            // and passes, and "RTSP/1.1" passes as well. A character that is not a digit makes
            // Convert.ToSingle throw.
            var version = Convert.ToSingle(Convert.ToString(ver[1][0]));
            if (version != 1.0)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Rtsp server doesn't supports version %f.", version);
                return false;
            }

            int idx = 1;

            UInt32 seqNum = UInt32.MaxValue;
            var cSeqFound = false;

            while (idx < requestSplitted.Count)
            {
                var requestHeader = requestSplitted[idx];
                // Searching for CSeq
                if (requestHeader.IndexOf("CSeq: ") == 0)
                {
                    // The CSeq line must split on spaces into exactly two parts, so "CSeq: 5" is
                    // accepted but "CSeq: 5 x" makes the request invalid.
                    var seqNumFromClient = requestHeader.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (seqNumFromClient == null || seqNumFromClient.Length != 2)
                    {
                        logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request:\n{0}", request);
                        return false;
                    }
                    seqNum = Convert.ToUInt32(seqNumFromClient[1]);
                    cSeqFound = true;
                }
                // Searching for the last "Authorization"
                else if (requestHeader.IndexOf("Authorization: ") == 0)
                {
                    authorization = requestHeader.Substring("Authorization: ".Length);
                }
                // Searching for the last "Session"
                else if (requestHeader.IndexOf("Session:") == 0)
                {
                    sessionId = requestHeader.Substring("Session:".Length).Trim();
                }
                // Searching if client supports backchannel
                else if (requestHeader.IndexOf("Require:") == 0)
                {
                    string requireValue = requestHeader.Substring("Require:".Length).Trim();

                    // ONVIF 1.02, RTSP 2.0 Section 13.1.3
                    // It's unclear in the arguments provided by the RTSP Server class whether the
                    // Require header provided by the client is a complete comparison of the header,
                    // or more of a "contains" search. For this purpose, a comparison based on equality
                    // is made.
                    backchannelNeeded = requireValue.Equals("www.onvif.org/ver20/backchannel");
                }

                idx++;
            }

            if (!cSeqFound)
            {
                logger.Log(TraceModule.Rtsp, TraceLevel.Critical, "Invalid rtsp request:\n{0}", request);
                return false;
            }

            cmdName = cmdUrlVer[0];

            // "*" and "Watchdog.Validate" are not URLs, so they get an empty UriBuilder. Other
            // targets are parsed by UriBuilder, which throws on text it cannot parse.
            if (cmdUrlVer[1].Equals("*") || cmdUrlVer[1].Equals("Watchdog.Validate"))
            {
                url = new UriBuilder();
            }
            else
            {
                url = new UriBuilder(cmdUrlVer[1]);
            }

            cSeq = seqNum.ToString();

            return true;
        }

        /// <summary>
        /// Reads the first "Transport: " line and splits it on ';'. Each field is tested for one
        /// keyword in this order: "RTP/AVP/TCP", "multicast", "destination", "interleaved", "ttl",
        /// "client_port", then any other "port". Values start one character after the keyword, to
        /// skip '='. For example "RTP/AVP;unicast;client_port=5000-5001" gives UDP with ports 5000
        /// and 5001, and "RTP/AVP/TCP;unicast;interleaved=0-1" gives TCP on channels 0 and 1. A
        /// value that fails to parse is logged and makes the result false, but later fields are
        /// still read, and values not given keep the caller's defaults.
        /// </summary>
        private bool ParseTransportHeader(string request, ref StreamingMode rStreamingMode, ref IPAddress rDestinationAddr, ref byte rDestinationTtl, ref bool rIsMulticast, ref ushort rClientStreamingPortNum, ref ushort rClientRtcpPortNum, ref byte rRtpChannelId, ref byte rRtcpChannelId)
        {
            bool success = true;

            // Get "Transport:" header line. Not mandatory?...
            var transportIdx = request.IndexOf("Transport: ");
            if (transportIdx == -1)
            {
                return false;
            }
            if (request.Length <= transportIdx + "Transport: ".Length)
            {
                return false;
            }

            var transportHeader = request.Substring(transportIdx + "Transport: ".Length);
            transportIdx = transportHeader.IndexOf("\r\n");
            if (transportIdx != -1)
            {
                transportHeader = transportHeader.Substring(0, transportIdx);
            }

            var currentTransportFields = transportHeader.Split(";".ToCharArray());
            foreach (var transportField in currentTransportFields)
            {
                if (transportField.IndexOf("RTP/AVP/TCP") != -1)
                {
                    // Tcp
                    rStreamingMode = StreamingMode.RtpTcp;
                }
                else if (transportField.IndexOf("multicast") != -1)
                {
                    rIsMulticast = true;
                }
                else if ((transportIdx = transportField.IndexOf("destination")) != -1)
                {
                    if (transportField.Length > transportIdx + "destination".Length + 1)
                    {
                        var destAddr = transportField.Substring(transportIdx + "destination".Length + 1);
                        try
                        {
                            rDestinationAddr = IPAddress.Parse(destAddr);

                            // A destination must be in the same address family as the local
                            // endpoint, so an IPv6 destination on an IPv4 connection is refused.
                            if (m_LocalEP.AddressFamily != rDestinationAddr.AddressFamily)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper destination address family");
                                success = false;
                            }
                        }
                        catch (FormatException)
                        {
                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper destination format");
                            success = false;
                        }
                    }
                }
                else if ((transportIdx = transportField.IndexOf("interleaved")) != -1)
                {
                    if (transportField.Length > transportIdx + "interleaved".Length + 1)
                    {
                        var channelField = transportField.Substring(transportIdx + "interleaved".Length + 1);

                        var channelValues = channelField.Split("-".ToCharArray());
                        if (channelValues != null && channelValues.Length > 0)
                        {
                            // Rtp channel parsing
                            try
                            {
                                rRtpChannelId = Convert.ToByte(channelValues[0]);
                            }
                            catch (FormatException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper TCP rtp interleave channel format");
                                success = false;
                            }
                            catch (OverflowException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper TCP rtp interleave channel value");
                                success = false;
                            }

                            // Rtcp channel parsing
                            if (channelValues.Length > 1)
                            {
                                try
                                {
                                    rRtcpChannelId = Convert.ToByte(channelValues[1]);
                                }
                                catch (FormatException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper TCP rtcp interleave channel format");
                                    success = false;
                                }
                                catch (OverflowException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper TCP rtcp interleave channel value");
                                    success = false;
                                }
                            }
                        }
                    }
                }
                else if ((transportIdx = transportField.IndexOf("ttl")) != -1)
                {
                    if (transportField.Length > transportIdx + "ttl".Length + 1)
                    {
                        var ttl = transportField.Substring(transportIdx + "ttl".Length + 1);
                        try
                        {
                            rDestinationTtl = Convert.ToByte(ttl);
                        }
                        catch (FormatException)
                        {
                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper ttl format");
                            success = false;
                        }
                        catch (OverflowException)
                        {
                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper ttl format");
                            success = false;
                        }
                    }
                }
                else if ((transportIdx = transportField.IndexOf("client_port")) != -1)
                {
                    if (transportField.Length > transportIdx + "client_port".Length + 1)
                    {
                        var channelField = transportField.Substring(transportIdx + "client_port".Length + 1);
                        var channelValues = channelField.Split("-".ToCharArray());

                        if (channelValues != null && channelValues.Length > 0)
                        {
                            // Rtp channel parsing
                            try
                            {
                                rClientStreamingPortNum = Convert.ToUInt16(channelValues[0]);
                            }
                            catch (FormatException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtp streaming port format");
                                success = false;
                            }
                            catch (OverflowException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtp streaming port value");
                                success = false;
                            }

                            // Rtcp channel parsing
                            if (channelValues.Length > 1)
                            {
                                try
                                {
                                    rClientRtcpPortNum = Convert.ToUInt16(channelValues[1]);
                                }
                                catch (FormatException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtcp streaming port format");
                                    success = false;
                                }
                                catch (OverflowException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtcp streaming port value");
                                    success = false;
                                }
                            }
                        }
                    }
                }
                // make sure we work also if CLIENT_PORT is not the one used.
                else if ((transportIdx = transportField.IndexOf("port")) != -1)
                {
                    if (transportField.Length > transportIdx + "port".Length + 1)
                    {
                        var channelField = transportField.Substring(transportIdx + "port".Length + 1);

                        var channelValues = channelField.Split("-".ToCharArray());
                        if (channelValues != null && channelValues.Length > 0)
                        {
                            // Rtp channel parsing
                            try
                            {
                                rClientStreamingPortNum = Convert.ToUInt16(channelValues[0]);
                            }
                            catch (FormatException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client streaming port format");
                                success = false;
                            }
                            catch (OverflowException)
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client streaming port value");
                                success = false;
                            }

                            // Rtcp channel parsing
                            if (channelValues.Length > 1)
                            {
                                try
                                {
                                    rClientRtcpPortNum = Convert.ToUInt16(channelValues[1]);
                                }
                                catch (FormatException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtcp streaming port format");
                                    success = false;
                                }
                                catch (OverflowException)
                                {
                                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Inproper client rtcp streaming port value");
                                    success = false;
                                }
                            }
                        }
                    }
                }
            } // Foreach current transport

            return success;
        }

        /// <summary>
        /// Takes everything after the first blank line and adds each non-empty line as a parameter;
        /// "...\r\n\r\nkeyframe\r\n" gives ["keyframe"], and a request without a body adds nothing.
        /// </summary>
        private void ParseParameters(string request, List<string> paramList)
        {
            const String ParameterStarter = "\r\n\r\n";

            var transportIdx = request.IndexOf(ParameterStarter);

            if (transportIdx != -1 && (request.Length > (transportIdx + ParameterStarter.Length)))
            {
                var paramHeader = request.Substring(transportIdx + ParameterStarter.Length, request.Length - (transportIdx + ParameterStarter.Length));

                if (paramHeader != null)
                {
                    var paramFields = paramHeader.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (paramFields != null)
                    {
                        for (int i = 0; i < paramFields.Length; i++)
                        {
                            var item = paramFields[i];
                            paramList.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without a Range header the reply echoes "Range: npt=" plus the current time with three
        /// decimals, "npt=0.000-" at zero, and the range stays zero. Otherwise the header is echoed
        /// and split on '=' and ';': "npt=10-20" gives unit "npt" and values "10" and "20", and an
        /// open end such as "10-" leaves an empty value, which ParseNptTime turns into the current
        /// time. Unit names are case-sensitive, and an unknown unit fails.
        /// </summary>
        private bool ParseRangeHeader(string request, ref TimeSpan rRangeStart, ref TimeSpan rRangeEnd, ref string response)
        {
            bool success;

            // Assuming 30 fps
            double fps = 30.0;

            rRangeStart = TimeSpan.Zero;
            rRangeEnd = TimeSpan.Zero;

            // "Range:" header

            int rangeIdx = request.IndexOf("Range: ");
            if (rangeIdx == -1)
            {
                response += String.Format("Range: npt={0:0.000}-\r\n", m_CurrentOrPauseTime.TotalSeconds);

                // Not matching implicit play tag
                return true;
            }

            rangeIdx += "Range: ".Length;
            var rangeEndIndex = request.IndexOf("\r\n", rangeIdx);
            var rangeField = request.Substring(rangeIdx, rangeEndIndex - rangeIdx);

            response += String.Format("Range: {0}\r\n", rangeField);

            var rangeFields = rangeField.Split(new char[] { '=', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (rangeFields.Length >= 2)
            {
                var rangeValues = rangeFields[1].Split(new char[] { '-' });
                if (rangeValues.Length == 2)
                {
                    switch (rangeFields[0])
                    {
                        case "npt":
                            if (rangeValues.Length == 2)
                            {
                                rRangeStart = ParseNptTime(rangeValues[0]);
                                rRangeEnd = ParseNptTime(rangeValues[1]);
                                success = true;
                            }
                            else
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed NPT range header.");
                                success = false;
                            }
                            break;

                        case "smpte":
                        case "smpte-30-drop":
                        case "smpte-25":

                            // Only "smpte-25" uses 25 frames per second; "smpte" and
                            // "smpte-30-drop" both use 30.
                            if (rangeFields[0] == "smpte-25")
                            {
                                fps = 25.0;
                            }

                            if (rangeValues.Length == 2)
                            {
                                rRangeStart = ParseSmpteTime(rangeValues[0], fps);
                                rRangeEnd = ParseSmpteTime(rangeValues[1], fps);
                                success = true;
                            }
                            else
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed SMPTE range header.");
                                success = false;
                            }
                            break;

                        case "clock":
                            if (rangeValues.Length == 2)
                            {
                                rRangeStart = ParseUtcTime(rangeValues[0]);
                                rRangeEnd = ParseUtcTime(rangeValues[1]);
                                success = true;
                            }
                            else
                            {
                                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed clock range header.");
                                success = false;
                            }
                            break;

                        default:
                            s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Range header: unknown format.");
                            success = false;
                            break;
                    }
                }
                else
                {
                    s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed time range.");
                    success = false;
                }
            } // rangeFields.Length == 2
            else
            {
                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed range header.");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// An empty value gives the current or pause time, and "now" gives the local clock as ticks
        /// since year 1. "h:m:s.frac" and plain seconds are split into whole seconds and
        /// milliseconds; since Convert.ToInt32 rounds, "12.7" gives 13 s and -300 ms, which still
        /// totals 12.7 s. Any parse error is logged and gives zero.
        /// </summary>
        private TimeSpan ParseNptTime(string strTime)
        {
            var time = TimeSpan.Zero;

            try
            {
                if (strTime == String.Empty)
                {
                    time = m_CurrentOrPauseTime;
                }
                else if (strTime == "now")
                {
                    time = new TimeSpan(DateTime.Now.Ticks);
                }
                else if (strTime.Contains(":"))
                {
                    String[] tokens = strTime.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    double seconds = Convert.ToDouble(tokens[2], CultureInfo.InvariantCulture);
                    int hours = Convert.ToInt32(tokens[0]);
                    int minutes = Convert.ToInt32(tokens[1]);
                    int secs = Convert.ToInt32(seconds);
                    int milliSecs = Convert.ToInt32((seconds - secs) * 1000);

                    time = new TimeSpan(0, hours, minutes, secs, milliSecs);
                }
                else
                {
                    double seconds = Convert.ToDouble(strTime, CultureInfo.InvariantCulture);
                    int secs = Convert.ToInt32(seconds);
                    int milliSecs = Convert.ToInt32((seconds - secs) * 1000);

                    time = new TimeSpan(0, 0, 0, secs, milliSecs);
                }
            }
            catch (Exception)
            {
                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed NPT time : {0}.", strTime);
            }

            return time;
        }

        /// <summary>
        /// Frames become milliseconds at the given rate: "00:00:10:15" at 30 fps gives 15 / 30 *
        /// 1000 = 500 ms, so 10.5 s, and sub-frames ride along as the decimal part, so "15.50"
        /// gives about 517 ms. Fewer than three fields throws inside the try, which is logged and
        /// gives zero.
        /// </summary>
        private TimeSpan ParseSmpteTime(string strTime, double framePerSecond)
        {
            // See ITU-T http://www.itu.int/rec/T-REC-H.261-199303-S/en for detailled explanation of SMPTE time.
            // smpte-time = hours ":" minutes ":" seconds [ ":" frames [ "." sub-frames ] ]            

            // hours = 2DIGIT ; 0-23
            // minutes = 2DIGIT ; 0-59
            // seconds = 2DIGIT ; 0-59
            // frames = 2DIGIT ; 0-[framerate-1]
            // sub-frames = 2DIGIT ; 0-99

            TimeSpan time = TimeSpan.Zero;

            try
            {
                if (strTime == String.Empty)
                {
                    time = m_CurrentOrPauseTime;
                }
                else
                {
                    var tokens = strTime.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    var h = Convert.ToInt32(tokens[0]);
                    var m = Convert.ToInt32(tokens[1]);
                    var s = Convert.ToInt32(tokens[2]);
                    var ms = 0;

                    if (tokens.Length >= 4)
                    {
                        ms = Convert.ToInt32((Convert.ToDouble(tokens[3]) / framePerSecond) * 1000);
                    }

                    time = new TimeSpan(0, h, m, s, ms);
                }
            }
            catch (Exception)
            {
                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed SMPTE time : {0}.", strTime);
            }

            return time;
        }

        // ISO 8601 standard for representation of dates and times
        // 19980223T122634.318Z => 30 Aout 2013 11 : 00 :  41  .  629Z
        //    YYYY      MM DD T hh   mm ss
        // 2013-08-30T11:00:41.629Z
        // 19980223        T 121634.318Z

        // ANSI C   ==> Example  "Mon May 28 20:24:13 1990"
        // %a %b %d %H:%M:%S %Y
        private TimeSpan ParseUtcTime(String strTime)
        {
            // Parses the compact UTC form such as "19980223T122634.318Z" and returns the moment as
            // ticks since year 1. Unlike the NPT and SMPTE parsers, an empty value gives zero
            // instead of the current time, and errors are logged and also give zero.
            var time = TimeSpan.Zero;

            try
            {
                if (strTime != String.Empty)
                {
                    var utcTime = DateTime.ParseExact(strTime, "yyyyMMdd\\THHmmss\\.FFFK", null,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

                    time = new TimeSpan(utcTime.Ticks);
                }
            }
            catch (Exception)
            {
                s_Logger.Log(TraceModule.Rtsp, TraceLevel.Warning, "Malformed UTC time : {0}.", strTime);
            }

            return time;
        }

        /// <summary>
        /// Only the exact values "yes" and "no" are accepted; anything else makes PLAY reply
        /// invalid rate control. The header is echoed into the PLAY reply, and without it rate
        /// control stays on.
        /// </summary>
        private bool ParseRateControlHeader(string request, ref bool rRateControl, ref string response)
        {
            rRateControl = true;

            // "Rate-Control:" header

            int rateControlIdx = request.IndexOf("Rate-Control: ");
            if (rateControlIdx == -1)
            {
                // not matching implicit play tag
                return true;
            }

            rateControlIdx += "Rate-Control: ".Length;
            var rateControlEndIndex = request.IndexOf("\r\n", rateControlIdx);
            var rateControlField = request.Substring(rateControlIdx, rateControlEndIndex - rateControlIdx);

            response = string.Format("{0}Rate-Control: {1}\r\n", response, rateControlField);

            if (rateControlField == "no")
            {
                rRateControl = false;
            }
            else if (rateControlField == "yes")
            {
                rRateControl = true;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scale is set to NaN before the lookup, so PLAY's initial 1.0 is replaced by NaN when the
        /// header is absent, and SetStreamParameters receives NaN. A value that does not parse as a
        /// double makes PLAY reply parameter not understood.
        /// </summary>
        private bool ParseScaleHeader(string request, ref double rScale, ref string response)
        {
            rScale = double.NaN;

            // "Scale:" header

            int scaleIdx = request.IndexOf("Scale: ");
            if (scaleIdx == -1)
            {
                // not matching implicit play tag
                return true;
            }

            scaleIdx += "Scale: ".Length;
            var scaleEndIndex = request.IndexOf("\r\n", scaleIdx);
            var scaleField = request.Substring(scaleIdx, scaleEndIndex - scaleIdx);
            response += string.Format("Scale: {0}\r\n", scaleField);

            return double.TryParse(scaleField, out rScale);
        }

        /// <summary>
        /// Works like the Scale parser: NaN when the header is absent, the header echoed into the
        /// reply, and false when the value does not parse.
        /// </summary>
        private bool ParseSpeedHeader(string request, ref double rSpeed, ref string response)
        {
            rSpeed = double.NaN;

            // "Speed:" header

            int speedIdx = request.IndexOf("Speed: ");
            if (speedIdx == -1)
            {
                // not matching implicit play tag
                return true;
            }

            speedIdx += "Speed: ".Length;
            var speedEndIndex = request.IndexOf("\r\n", speedIdx);
            var speedField = request.Substring(speedIdx, speedEndIndex - speedIdx);
            response += string.Format("Speed: {0}\r\n", speedField);

            return double.TryParse(speedField, out rSpeed);
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case. The interval header is only
        /// read when X-Keyframes-Only is present, and both results must parse for the method to
        /// succeed; without the header the values stay false and 1.0.
        /// </summary>
        private bool ParseXKeyframesHeader(string request, ref bool rKeyframesOnly, ref double rKeyframeInterval)
        {
            rKeyframesOnly = false;
            rKeyframeInterval = 1.0;
            bool success;

            // "X-Keyframes-Only:" header
            int keyframesOnlyIdx = request.IndexOf("X-Keyframes-Only: ");
            if (keyframesOnlyIdx == -1)
            {
                // not matching implicit play tag
                return true;
            }

            keyframesOnlyIdx += "X-Keyframes-Only: ".Length;
            var keyframesOnlyEndIndex = request.IndexOf("\r\n", keyframesOnlyIdx);
            var keyframesOnlyField = request.Substring(keyframesOnlyIdx, keyframesOnlyEndIndex - keyframesOnlyIdx);

            success = bool.TryParse(keyframesOnlyField, out rKeyframesOnly);

            // "X-Keyframes-Interval:" header
            int keyframesIntervalIdx = request.IndexOf("X-Keyframes-Interval: ");
            if (keyframesIntervalIdx == -1)
            {
                return success;
            }

            keyframesIntervalIdx += "X-Keyframes-Interval: ".Length;
            var keyframesIntervalEndIndex = request.IndexOf("\r\n", keyframesIntervalIdx);
            var keyframesIntervalField = request.Substring(keyframesIntervalIdx, keyframesIntervalEndIndex - keyframesIntervalIdx);

            success &= double.TryParse(keyframesIntervalField, out rKeyframeInterval);

            return success;
        }

        /// <summary>
        /// A channel is taken if any TCP stream of this connection's sessions uses it for RTP or
        /// RTCP; streams of other connections are not checked.
        /// </summary>
        private bool ValidateChannelId(byte ChannelId)
        {
            var success = true;

            lock (ms_State)
            {
                // For every sessions on the current socket ...
                if (GetClientSessionStates().Where(
                    y => y.StreamStateList
                            .Where(x => x.DestInfo != null && x.DestInfo.IsTcp &&
                                (ChannelId == x.DestInfo.RtpChannelId || ChannelId == x.DestInfo.RtcpChannelId)).Any()).Any())
                {
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// With no streams that have a destination, Max throws, which is caught, so minId stays 255
        /// and channel 0 is returned. If the lowest used channel is above 1, 0 is returned again;
        /// otherwise it is one past the highest. For example, in use 0 and 1 gives 2, and in use 4
        /// and 5 gives 0. The byte cast wraps 255 + 1 to 0.
        /// </summary>
        private byte GetNextChannelId()
        {
            var channelId = (byte)0;
            var minId = (byte)255;
            var maxId = (byte)0;

            lock (ms_State)
            {
                var states = GetClientSessionStates();

                try
                {
                    maxId = states.SelectMany(x => x.StreamStateList).Where(y => y.DestInfo != null).Select(y => Math.Max(y.DestInfo.RtpChannelId, y.DestInfo.RtcpChannelId)).Max();
                    minId = states.SelectMany(x => x.StreamStateList).Where(y => y.DestInfo != null).Select(y => Math.Min(y.DestInfo.RtpChannelId, y.DestInfo.RtcpChannelId)).Min();
                }
                catch (InvalidOperationException)
                {
                    /*
                        no active streams, simply go to the channel zero
                     */
                }
            }

            if (minId > 1)
            {
                channelId = 0;
            }
            else
            {
                // sure, there are overlap if channels are recycling and all channels are exhausted.  but for the moment, just ignore.
                channelId = (byte)(maxId + 1);
            }

            return channelId;
        }
    }
}
