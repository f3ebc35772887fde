/*
 * Connects to a Milestone video stream through MilestoneClient and feeds its RTP frames into an
 * unmanaged decoder, choosing JPEG, H.264 or H.265 from the incoming frames. A worker thread,
 * woken by Connect, Disconnect or Dispose or after 10 ms, creates the unmanaged instance, starts a
 * fresh client or tears it down according to ConnRefCount and ConnectionStatus, restarts after
 * fatal decoder errors, and forces a disconnect when liveness has stayed false for more than 10
 * seconds. Client callbacks update counters, liveness, media type and status text. Dispose joins
 * the worker, which disconnects and then deletes the instance.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.IO;
using System.Threading;

namespace VelmeRio
{
    internal class DataSourceMilestoneVideo : BaseDataSource, IDisposable
    {
        private const int INTERNAL_LOOP_TIMEOUT = 10;  /* ms */
        /// <summary>
        /// Seconds liveness may stay false, counted from its last change or from the start of a
        /// connect, before the worker forces a reconnect.
        /// </summary>
        private const int LIVENESS_DISCONNECT_TIMEOUT = 10;  /* s */
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        private Thread m_InternalThread;
        private bool m_InternalDisposing;
        /// <summary>
        /// Set to 1 only around DataSourceEnqueueBuffer; together with m_InternalEnqueueTime it
        /// lets GetInternalStatus show an enqueue in progress and how long it has run.
        /// </summary>
        private int m_InternalEnqueue;
        private DateTime m_InternalEnqueueTime;
        private MilestoneClient m_MilestoneClient;
        /// <summary>
        /// False until the client reports live, and reset to false by DisconnectInternal.
        /// </summary>
        private bool m_Liveness;
        /// <summary>
        /// MaxValue while disconnected, so the stall check sees a negative elapsed time and stays
        /// idle; ConnectInternal sets it to now so a client that never goes live is also restarted
        /// after 10 s.
        /// </summary>
        private DateTime m_LivenessChanged = DateTime.MaxValue;
        /// <summary>
        /// Failure text written into the hint when a non-live report arrives before the connection
        /// is established; cleared on going live and in DisconnectInternal.
        /// </summary>
        private string m_ConnectionHintPrefix = string.Empty;

        public DataSourceMilestoneVideo()
        {
            Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceMilestoneVideoCount);

            m_InternalThread = new Thread(new ThreadStart(InternalThread));
            m_InternalThread.Name = "DataSourceMilestoneVideo.InternalThread";
            m_InternalThread.Start();
        }

        ~DataSourceMilestoneVideo()
        {
            Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceMilestoneVideoCount);
        }

        public override void Dispose()
        {
            if (m_InternalThread != null)
            {
                m_InternalDisposing = true;
                m_InternalEvent.Set();
                m_InternalThread.Join();
                m_InternalThread = null;
            }
        }

        protected override void Connect()
        {
            m_InternalEvent.Set();
        }

        protected override void Disconnect()
        {
            m_InternalEvent.Set();
        }

        private void InternalThread()
        {
            lock (m_UnmanagedDataSourceLock)
            {
                // Created on the worker so the instance is built, used by the loop and deleted on
                // this one thread.
                m_UnmanagedDataSource = DataSourceCreateInstance();
            }

            while (true)
            {
                try
                {
                    // Wait for action
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    // Resetting loses nothing: each pass re-reads ConnRefCount, ConnectionStatus
                    // and the liveness fields rather than relying on the signal.
                    m_InternalEvent.Reset();

                    // Update frame rate and bit rate
                    UpdateFrameRateAndBitRate();

                    // Connects only from Disconnected; Error or ConnectionLost are left alone here
                    // and cleared by the stall check or when references reach zero.
                    if (ConnRefCount > 0 && ConnectionStatus == DataSourceConnectionStatus.Disconnected)
                    {
                        ConnectInternal();
                    }

                    if (ConnRefCount == 0 && ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                    {
                        DisconnectInternal();
                    }

                    // Check if a fatal error was detected in the unmanaged context. To restart the decoder
                    // we need to disconnect and reconnect again. We wait a few seconds to make sure there are no
                    // events in transition in the unmanaged context.
                    if (m_FatalErrorDetected)
                    {
                        // Example: a fatal error flagged at time T is handled at the first pass
                        // after T plus 2 s; the resulting Disconnected state lets the next pass
                        // reconnect if references remain.
                        if ((DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2)
                        {
                            DisconnectInternal();
                            m_FatalErrorDetected = false;
                        }
                    }

                    // If no packets has been received for a given period, disconnect.
                    // We do this to work around a weird Milestone behaviour where certain cameras
                    // fall into a "zombie" state from which the connection never recovers unless you
                    // actually stop and restart the stream.
                    if (!m_Liveness)
                    {
                        // Example: a client started at T that never reports live keeps
                        // m_LivenessChanged at T, so the first pass after T plus 10 s disconnects
                        // and, with references held, the following pass connects a new client.
                        if ((DateTime.UtcNow - m_LivenessChanged).TotalSeconds > LIVENESS_DISCONNECT_TIMEOUT)
                        {
                            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connection stalled, forcing a reconnection.");
                            DisconnectInternal();
                        }
                    }

                    // Checked last, so the pass still runs the other checks before it leaves the
                    // loop.
                    if (m_InternalDisposing)
                    {
                        m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Component + " disposing.");
                        if (ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                        {
                            DisconnectInternal();
                        }

                        break;
                    }
                }
                catch (OutOfMemoryException e)
                {
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
                    // Out-of-memory is logged and rethrown instead of being absorbed like the
                    // other exceptions below.
                    throw;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
                    // Other failures, such as a malformed URI or a missing certificate directory,
                    // mark the source Error and keep looping; during disposal the loop exits so
                    // Dispose's Join returns.
                    ConnectionStatus = DataSourceConnectionStatus.Error;
                    ConnectionHint = "Internal error.";
                    if (m_InternalDisposing)
                    {
                        break;
                    }
                }
            }

            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceDeleteInstance(m_UnmanagedDataSource);
                // Reached after every break; zeroing the handle under the lock lets other lock
                // holders see the instance is gone.
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns early with Error on an empty URI or, for an encrypted connection, an empty
        /// certificate directory; neither path starts the decoder or the client, so
        /// DisconnectInternal later finds m_MilestoneClient null.
        /// </summary>
        private void ConnectInternal()
        {
            if (string.IsNullOrEmpty(ConnectionUri))
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " has an empty connection URI, unable to connect.");
                ConnectionStatus = DataSourceConnectionStatus.Error;
                ConnectionHint = "Empty connection URI, unable to connect.";
                return;
            }

            // Only the "milestones" scheme selects encryption; new Uri throws on a malformed URI,
            // which the worker's catch turns into Error.
            bool encryptedConnection = new Uri(ConnectionUri).Scheme == "milestones";

            if (encryptedConnection)
            {
                // GetFiles throws when the directory does not exist, which also ends in the
                // worker's catch with "Internal error.".
                var existingCert = new DirectoryInfo(Path.Combine(EnvironmentInfo.GetUserCertificateDirectory().FullName, Constants.MilestoneSslCertDir));
                if (existingCert == null || existingCert.GetFiles().Length == 0)
                {
                    ConnectionStatus = DataSourceConnectionStatus.Error;
                    ConnectionHint = "Missing Milestone streaming media certificate.";
                    return;
                }
            }

            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connecting to " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = m_ConnectionHintPrefix + "Initialising...";
            m_LivenessChanged = DateTime.UtcNow;
            // AUTO lets the incoming frames choose the real codec in OnNewData.
            MediaType = DataSourceMediaType.AUTO;

            ByteReceived = 0;
            FrameReceived = 0;
            FrameDecoded = 0;
            PacketLost = 0;
            m_LastFrameReceived = 0;
            m_LastByteReceived = 0;
            m_LastUpdateTime = DateTime.UtcNow;

            // The decoder is started before the client so frames arriving right after Start find
            // it running.
            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, ConnectionUri, true);
                DataSourceStart(m_UnmanagedDataSource);
            }

            // A new client is built on each connect and dropped in DisconnectInternal, so each
            // reconnect starts a fresh stream.
            m_MilestoneClient = new MilestoneClient()
            {
                Name = Name,
                // Support all URIs https://developer.milestonesys.com/s/article/RTSP-url-schemes
                // - Async Video Stream Encrypted
                // - Async Video Stream
                // - Snyc Video Stream Encrypted  [does not support simulcast; never mind this one]
                Domain = "",
                StreamAddress = StreamAddress,
                Hostname = Host,
                Port = HttpPort,
                ImageServerPort = StreamPort,
                Username = Username,
                Password = Password,
                Uri = ConnectionUri,
                Encryption = encryptedConnection
            };
            m_MilestoneClient.NewData += OnNewData;
            m_MilestoneClient.LivenessChanged += OnLivenessChanged;
            m_MilestoneClient.PacketLost += OnPacketLost;

            ConnectionStatus = DataSourceConnectionStatus.Connecting;
            ConnectionHint = m_ConnectionHintPrefix + "Connecting... ";
            m_MilestoneClient.Start();
        }

        /// <summary>
        /// Stops and releases the client before stopping the decoder, then resets liveness so the
        /// stall check is idle until the next connect; it always ends in Disconnected, which lets
        /// the worker reconnect.
        /// </summary>
        private void DisconnectInternal()
        {
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnecting from " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            m_ConnectionHintPrefix = "";
            ConnectionHint = "Disconnecting...";

            if (m_MilestoneClient != null)
            {
                m_MilestoneClient.Stop();
                m_MilestoneClient.NewData -= OnNewData;
                m_MilestoneClient.LivenessChanged -= OnLivenessChanged;
                m_MilestoneClient.PacketLost -= OnPacketLost;
                m_MilestoneClient = null;
            }

            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceStop(m_UnmanagedDataSource);
            }

            m_Liveness = false;
            m_LivenessChanged = DateTime.MaxValue;
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            ConnectionHint = "";
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnected from " + ConnectionUri);
        }

        /// <summary>
        /// Each RTP frame is enqueued with its own timestamp and data size rather than the whole
        /// buffer length.
        /// </summary>
        private void OnNewData(MilestoneClient sender, RtpFrame frame)
        {
            if (ShouldAbortDecoding()) return;

            try
            {
                lock (m_UnmanagedDataSourceLock)
                {
                    // Only the first frame after a connect or a liveness drop picks the type;
                    // afterwards MediaType is no longer AUTO and later frames skip the switch.
                    if (MediaType == DataSourceMediaType.AUTO)
                    {
                        // If we are running in AUTO mode we need to understand if we are dealing with JPEG, H264 or H265 stream
                        switch (frame.MediaType)
                        {
                            case RtpMediaType.JPEG:
                                MediaType = DataSourceMediaType.MJPEG;
                                DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                                break;

                            case RtpMediaType.H265:
                                MediaType = DataSourceMediaType.H265;
                                DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                                break;

                            case RtpMediaType.H264:
                            // Any frame type other than JPEG or H265 is decoded as H264.
                            default:
                                MediaType = DataSourceMediaType.H264;
                                DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                                break;
                        }
                    }

                    // The flag and time are written inside the lock just before the unmanaged
                    // call, so the blocked time shown by GetInternalStatus measures that call.
                    m_InternalEnqueue = 1;
                    m_InternalEnqueueTime = DateTime.UtcNow;
                    var error = DataSourceEnqueueBuffer(m_UnmanagedDataSource, frame.Buffer, 0, frame.DataSize, frame.Timestamp);
                    ManageError(error);
                    m_InternalEnqueue = 0;

                    // Bytes and frames count every enqueue; only error-free ones count as decoded
                    // and set Connected.
                    ByteReceived = ByteReceived + (uint)frame.DataSize;
                    FrameReceived = FrameReceived + 1;
                    if (error == DataSourceDecoderError.DSDE_NO_ERROR)
                    {
                        FrameDecoded = FrameDecoded + 1;
                        ConnectionStatus = DataSourceConnectionStatus.Connected;
                    }
                }

                // Forwarded outside the lock whatever the decoder returned.
                OnNewData(DataSourceType.VideoMilestone, frame);
            }
            catch (AccessViolationException)
            {
                // Access violations from the unmanaged call are rethrown; any other exception is
                // only logged.
                throw;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
            }
        }

        private void OnLivenessChanged(MilestoneClient sender, bool live)
        {
            try
            {
                // The time is recorded only on a real change, so repeated false reports do not
                // push back the 10 s stall timeout.
                if (live != m_Liveness)
                {
                    m_Liveness = live;
                    m_LivenessChanged = DateTime.UtcNow;
                }

                if (live)
                {
                    ConnectionStatus = DataSourceConnectionStatus.Connected;
                    m_ConnectionHintPrefix = "";
                    ConnectionHint = "";
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connected to " + ConnectionUri);
                }

                if (!live)
                {
                    // A drop from Connected becomes ConnectionLost; in the connecting states the
                    // status is kept and only the hint is rewritten.
                    if (ConnectionStatus == DataSourceConnectionStatus.Connected)
                    {
                        m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connection lost with " + ConnectionUri);
                        ConnectionStatus = DataSourceConnectionStatus.ConnectionLost;
                        ConnectionHint = "Connection lost, attempting to reconnect...";
                    }
                    else if (ConnectionStatus != DataSourceConnectionStatus.ConnectionLost &&
                            ConnectionStatus != DataSourceConnectionStatus.Disconnecting &&
                            ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                    {
                        // On an encrypted connection an invalid certificate gives its own hint;
                        // otherwise a generic retry hint is shown.
                        if (m_MilestoneClient.Encryption && m_MilestoneClient.IsCertificateValid == false)
                            m_ConnectionHintPrefix = "Invalid Milestone streaming media certificate.";
                        else
                            m_ConnectionHintPrefix = "Connection failed, attempting to reconnect...";
                        ConnectionHint = m_ConnectionHintPrefix;
                    }

                    // Every non-live report returns to AUTO, so the next frame detects the codec
                    // again.
                    MediaType = DataSourceMediaType.AUTO;
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
            }
        }

        private void OnPacketLost(MilestoneClient sender, uint packetsLost)
        {
            try
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, string.Format("{0} lost {1} packets", Name, packetsLost));
                // Adds the client's reported count to PacketLost, which ConnectInternal zeroes on
                // each connect.
                PacketLost += packetsLost;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
            }
        }

        private string GetFullUri()
        {
            string uri = ConnectionUri;
            if (!uri.StartsWith("milestone://"))
                uri = "milestone://" + uri;

            if (!string.IsNullOrEmpty(Username))
            {
                string userinfo = String.Format("{0}:{1}@", Username, Password);
                // add userinfo if it does not exist
                if (uri.IndexOf(userinfo) != 12)
                    uri = uri.Insert(12, userinfo);
            }
            return uri;
        }

        public override string GetInternalStatus()
        {
            // Blocked milliseconds are the time since the last enqueue began and describe a stall
            // only while Enqueue shows 1.
            if (Enabled)
                return string.Format("{0} (Milestone): \"{1}\", Status: refCount {2}, {3}, Liveness: {4} since {5}, Enqueue: {6} (blocked {7} ms)",
                    Component, Name, ConnRefCount, ConnectionStatus, m_Liveness, m_LivenessChanged, m_InternalEnqueue, (int)(DateTime.UtcNow - m_InternalEnqueueTime).TotalMilliseconds);
            else return Component + " (Milestone): \"" + Name + "\", Status: Disabled";
        }
    }
}
