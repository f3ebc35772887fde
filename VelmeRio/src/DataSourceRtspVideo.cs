/*
 * Wraps an RTSP video stream as a data source. A private worker thread creates a native decoder
 * instance, then wakes every 10 ms or when signalled to connect, disconnect, recover from fatal
 * decoder errors and force a reconnect when the stream stalls. Connect, Disconnect and Dispose
 * only signal that thread, so RtspClient creation and teardown happen on it. Frames arrive on
 * RtspClient callbacks, which detect the codec, push each frame into the native instance under
 * m_UnmanagedDataSourceLock and update the counters and status. Liveness callbacks record when the
 * stream changed state, and the worker compares that time with a 10 second limit.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace VelmeRio
{
    /// <summary>
    /// Construct to start the worker thread and call Dispose to stop it; the worker deletes the
    /// native instance when it exits its loop.
    /// </summary>
    public class DataSourceRtspVideo : BaseDataSource, IDisposable
    {
        /// <summary>
        /// Milliseconds the worker waits on m_InternalEvent before running a pass anyway, so the
        /// timed checks still run without any signal.
        /// </summary>
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        /// <summary>
        /// Seconds the stream may stay not live before the worker forces DisconnectInternal;
        /// compared against TotalSeconds.
        /// </summary>
        private const int LIVENESS_DISCONNECT_TIMEOUT = 10;


        // Internal thread
        private Thread m_InternalThread = null;
        /// <summary>
        /// Signalled by Connect, Disconnect and Dispose to wake the worker early; it is
        /// manual-reset, so the worker resets it itself after each wait.
        /// </summary>
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set by Dispose before signalling; the worker checks it at the end of each pass and after
        /// a caught exception, then leaves its loop.
        /// </summary>
        private bool m_InternalDisposing = false;
        /// <summary>
        /// 1 while a frame is inside DataSourceEnqueueBuffer and 0 otherwise; with
        /// m_InternalEnqueueTime it lets GetInternalStatus show how long a native enqueue has been
        /// blocking.
        /// </summary>
        private int m_InternalEnqueue = 0;
        private DateTime m_InternalEnqueueTime;



        /// <summary>
        /// Liveness detection
        /// </summary>
        private bool m_Liveness = false;
        /// <summary>
        /// MaxValue while disconnected: UtcNow minus MaxValue is negative, so the worker's stall
        /// check cannot pass its limit until ConnectInternal stamps the current time.
        /// </summary>
        private DateTime m_LivenessChanged = DateTime.MaxValue;


        /// <summary>
        /// RTSP client object for receving encoded streams.
        /// </summary>
        private RtspClient m_RtspClient;


        /// <summary>
        /// To support multiple error messages, we use a prefix for the connection hint string.
        /// This prefix will be overwritten when a new status update occurs.
        /// </summary>
        private string m_ConnectionHintPrefix = String.Empty;


        /// <summary>
        /// Counts the instance in the shared statistics and starts the worker at once, so the
        /// native instance is created on that thread, not on the caller's.
        /// </summary>
        public DataSourceRtspVideo()
        {
            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceRtspVideoCount);
            m_InternalThread = new System.Threading.Thread(InternalThread);
            m_InternalThread.Name = "DataSourceRtspVideo.InternalThread";
            m_InternalThread.Start();
        }

        /// <summary>
        /// Decrements the same statistics counter when the object is finalized; Dispose does not
        /// touch it.
        /// </summary>
        ~DataSourceRtspVideo()
        {
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceRtspVideoCount);
        }

        /// <summary>
        /// The flag is set before Set so the woken worker sees it; Join blocks until the worker has
        /// disconnected and deleted the native instance. A second call does nothing because the
        /// thread field is then null.
        /// </summary>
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

        /// <summary>
        /// Only wakes the worker, which compares ConnRefCount with ConnectionStatus and connects on
        /// its own thread.
        /// </summary>
        protected override void Connect()
        {
            m_InternalEvent.Set();
        }

        /// <summary>
        /// Same signal as Connect; the worker decides from ConnRefCount whether to disconnect.
        /// </summary>
        protected override void Disconnect()
        {
            m_InternalEvent.Set();
        }

        /// <summary>
        /// Internal thread allow the singleton object to manage its own 
        /// </summary>
        private void InternalThread()
        {
            // Create unmanaged object
            lock (m_UnmanagedDataSourceLock)
            {
                m_UnmanagedDataSource = DataSourceCreateInstance();
            }

            // Internal thread shouldn't be blocked much by muxer or unmanaged thread
            // to keep responsive.
            while (true)
            {
                try
                {
                    // Wait or manual set.
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    // Reset right after waking so the next pass blocks again until a new signal or
                    // the 10 ms timeout.
                    m_InternalEvent.Reset();

                    // Runs before the state checks on every pass; ConnectInternal resets the
                    // m_Last* values it works from.
                    UpdateFrameRateAndBitRate();

                    // Connecting
                    if ((ConnRefCount > 0) &&
                        (ConnectionStatus == DataSourceConnectionStatus.Disconnected))
                    {
                        // Only starts from Disconnected: a source left in Error or in any
                        // in-progress state is not reconnected here until a disconnect path sets
                        // Disconnected again.
                        ConnectInternal();
                    }

                    // Disconnecting
                    if ((ConnRefCount == 0) &&
                        (ConnectionStatus != DataSourceConnectionStatus.Disconnected))
                    {
                        // Runs for any state other than Disconnected, including Error, so
                        // releasing the last reference also clears a failed connection.
                        DisconnectInternal();
                    }

                    // Monitor any error in the system and take action
                    if (m_FatalErrorDetected)
                    {
                        // Trigger a reconnection after 2 seconds.
                        if ((DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2)
                        {
                            // Example: a fatal error flagged at t = 0 is handled on the first pass
                            // after t = 2 s, which disconnects and clears the flag; the next pass
                            // sees Disconnected and, with ConnRefCount > 0, reconnects.
                            DisconnectInternal();
                            m_FatalErrorDetected = false;
                        }
                    }

                    // Monitor that we are still receiving data, if not
                    // mark the stream as dead.
                    if (m_Liveness == false)
                    {
                        // Example: ConnectInternal stamps t = 0 and no live report arrives; the
                        // first pass after t = 10 s disconnects, and the following pass reconnects
                        // if still referenced. A live report sets m_Liveness and skips this check;
                        // a later loss restamps the time and restarts the 10 s window.
                        if ((DateTime.UtcNow - m_LivenessChanged).TotalSeconds > LIVENESS_DISCONNECT_TIMEOUT)
                        {
                            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                               TraceLevel.LOG_LEVEL_INFO, Name + " connection stalled, forcing a reconnection.");

                            DisconnectInternal();
                        }
                    }

               
                    // Checked last so the pass still runs its other steps; an active connection is
                    // torn down before leaving so the native instance can be deleted after the
                    // loop.
                    if (m_InternalDisposing)
                    {
                        m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                            TraceLevel.LOG_LEVEL_INFO, Component + " disposing.");
                        if (ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                        {
                            DisconnectInternal();
                        }
                        break;
                    }
                }
                catch (OutOfMemoryException e)
                {
                    m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
                    // Logged and rethrown, so it ends the worker thread instead of letting the
                    // loop continue.
                    throw;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
                    // Any other exception marks the source as Error and the loop goes on; Error is
                    // not Disconnected, so no reconnect happens until a disconnect path resets the
                    // status.
                    ConnectionStatus = DataSourceConnectionStatus.Error;
                    ConnectionHint = "Internal error.";

                    // Leaves the loop when the failure happened during disposal, so Dispose's Join
                    // can return.
                    if (m_InternalDisposing)
                    {
                        break;
                    }
                }
            }

            lock (m_UnmanagedDataSourceLock)
            {
                // Deleted after the loop under the same lock the frame callbacks take, so deletion
                // cannot overlap a native call made by them; the handle is zeroed afterwards.
                DataSourceDeleteInstance(m_UnmanagedDataSource);
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }


        /// <summary>
        /// Connect to the RTSP stream.
        /// </summary>
        private void ConnectInternal()
        {
            // Check if URI is valid
            if (string.IsNullOrEmpty(ConnectionUri))
            {
                // An empty URI ends in Error rather than Disconnected, so the worker does not
                // retry on its own; only a disconnect path lets it try again.
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP,
                    TraceLevel.LOG_LEVEL_INFO,
                    Name + " has an empty connection URI, unable to connect.");
                ConnectionStatus = DataSourceConnectionStatus.Error;
                ConnectionHint = "Empty connection URI, unable to connect.";
                return;
            }

            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP,
                TraceLevel.LOG_LEVEL_INFO,
                Name + " connecting to " + ConnectionUri);

            // Initialising and then Connecting are set before the stream starts; Connected comes
            // only from a successful enqueue in OnNewData or a live report.
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = m_ConnectionHintPrefix + "Initialising...";

            // Reset the liveness
            m_LivenessChanged = DateTime.UtcNow;

            // Force autodetection of video codec
            MediaType = DataSourceMediaType.AUTO;
            // Counters restart at zero on each connection so the statistics describe the current
            // stream only.
            ByteReceived = 0;
            FrameReceived = 0;
            FrameDecoded = 0;
            PacketLost = 0;

            // Reset the FPS and audio bitrate calculation
            m_LastFrameReceived = 0;
            m_LastByteReceived = 0;
            m_LastUpdateTime = DateTime.UtcNow;

            // Code to manage the data
            lock (m_UnmanagedDataSourceLock)
            {
                // The native instance is configured with AUTO and started before the client
                // exists; OnNewData replaces AUTO with the detected codec when the first frame
                // arrives.
                DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, ConnectionUri, true);
                DataSourceStart(m_UnmanagedDataSource);
            }


            // Start RTSP
            // Created managed RTSP Client
            m_RtspClient = new RtspClient()
            {
                Name = (Name == null) ? Component : Name,    // custom name only for external input
                StreamMode = RtspStreamMode,
                Uri = ConnectionUri,
                Username = this.Username,
                Password = this.Password,
                DefaultMulticastGroup = IPAddressEx.Parse("237.0.0." + Component.Replace("datasource_", "")),
                SSMGroup = (string.IsNullOrEmpty(this.StreamMulticastGroup) ?
                    IPAddressEx.Parse("232.0.0." + Component.Replace("datasource_", "")) :
                    IPAddressEx.Parse(this.StreamMulticastGroup)),
                SSMPort = this.StreamPort
            };
            m_RtspClient.NewData += OnNewData;
            m_RtspClient.NewSetParameters += OnNewSetParameters;
            m_RtspClient.LivenessChanged += OnLivenessChanged;
            m_RtspClient.PacketLost += OnPacketLost;
            m_RtspClient.RtcpActive += OnRtcpActiveHandler;

            // Connecting, but we don't know if we are connected, as name suggest.
            // We are in 'connenting' mode though.
            ConnectionStatus = DataSourceConnectionStatus.Connecting;
            // Connecting is set before Start because, from Start on, the client's callbacks may
            // change the status and hint themselves.
            ConnectionHint = m_ConnectionHintPrefix + "Connecting... ";
            m_RtspClient.Start();
        }

        /// <summary>
        /// Disconnect from the RTSP stream.
        /// </summary>
        private void DisconnectInternal()
        {
            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO,
                Name + " disconnecting from " + ConnectionUri);

            // Set status
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            // Clearing the prefix here keeps a failure message set by OnLivenessChanged from
            // carrying into the next connection's hints.
            m_ConnectionHintPrefix = "";
            ConnectionHint = "Disconnecting...";

            // Stop RTSP Client
            if (m_RtspClient != null)
            {
                // Stop runs before the handlers are detached, and the field is nulled so a
                // repeated call skips this block.
                m_RtspClient.Stop();
                m_RtspClient.NewData -= OnNewData;
                m_RtspClient.NewSetParameters -= OnNewSetParameters;
                m_RtspClient.LivenessChanged -= OnLivenessChanged;
                m_RtspClient.PacketLost -= OnPacketLost;
                m_RtspClient.RtcpActive -= OnRtcpActiveHandler;
                m_RtspClient = null;
            }


            lock (m_UnmanagedDataSourceLock)
            {
                // The native stop comes after the client is stopped, under the lock the frame
                // callback takes.
                DataSourceStop(m_UnmanagedDataSource);
            }

            // Reset liveness
            m_LivenessChanged = DateTime.MaxValue;

            // Update status.
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            // With the liveness time back at MaxValue the stall check is idle, and Disconnected
            // lets the connect branch run again on a later pass while ConnRefCount > 0.
            ConnectionHint = "";

            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO,
                Name + " disconnected from " + ConnectionUri);
        }

        /// <summary>
        /// Runs on the RTSP client's callback, not on the worker; when ShouldAbortDecoding returns
        /// true the frame is dropped before any counter is touched.
        /// </summary>
        private void OnNewData(RtspClient sender, RtpFrame frame)
        {
            if (ShouldAbortDecoding())
            {
                return;
            }

            try
            {
                lock (m_UnmanagedDataSourceLock)
                {
                    // MediaType may be updated after new stream was connected, detect the codec
                    // in the incoming bitstream.
                    if (MediaType == DataSourceMediaType.AUTO)
                    {
                        // Detection runs only while MediaType is AUTO, which ConnectInternal and a
                        // not-live report set: JPEG maps to MJPEG, H264 and H265 map to
                        // themselves, and any other type falls back to H264.
                        switch (frame.MediaType)
                        {
                            case RtpMediaType.JPEG:
                                MediaType = DataSourceMediaType.MJPEG;
                                break;
                            case RtpMediaType.H264:
                                MediaType = DataSourceMediaType.H264;
                                break;
                            case RtpMediaType.H265:
                                MediaType = DataSourceMediaType.H265;
                                break;
                            default:
                                MediaType = DataSourceMediaType.H264;
                                break;
                        }

                        // Update the value in the unmanaged object
                        DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                    }

                    // Send the REALTIME data to managed decoder.
                    unsafe
                    {
                        // Update the enqueue flag.
                        m_InternalEnqueue = 1;
                        // The flag and time bracket the native call; if it blocks,
                        // GetInternalStatus shows Enqueue 1 and the elapsed milliseconds.
                        m_InternalEnqueueTime = System.DateTime.UtcNow;
                        var error = DataSourceEnqueueBuffer(m_UnmanagedDataSource, frame.Buffer, 0, frame.DataSize, frame.Timestamp);
                        ManageError(error);
                        m_InternalEnqueue = 0;

                        // Bytes and frames count even when the enqueue fails; FrameDecoded and the
                        // Connected status follow only DECODER_NO_ERROR.
                        ByteReceived += (uint)frame.DataSize;
                        FrameReceived++;
                        if (error == DataSourceDecoderError.DECODER_NO_ERROR)
                        {
                            FrameDecoded++;
                            // Force stream status to connected.
                            ConnectionStatus = DataSourceConnectionStatus.Connected;
                        }
                    }
                }

                // Forwarded to the base class, tagged as RTSP video, after the native lock is
                // released, so downstream handlers do not run while holding it.
                OnNewData(DataSourceType.VideoRtsp, frame);
            }
            catch (System.AccessViolationException)
            {
                // Access violations from the native call are rethrown; anything else is logged and
                // swallowed so it does not reach the RTSP client.
                throw;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
            }
        }

        private void OnNewSetParameters(RtspClient sender)
        {
            // Each NewSetParameters event from the client resets the decoder through the base
            // class.
            ResetDecoder();
        }

        private void OnLivenessChanged(RtspClient sender, bool live)
        {
            try
            {
                // Update the liveness information
                if (live != m_Liveness)
                {
                    // The time is restamped only on a real change, so repeated reports of the same
                    // state do not restart the worker's 10 s stall window.
                    m_Liveness = live;
                    m_LivenessChanged = DateTime.UtcNow;
                }

                // A live report marks Connected even before any frame has decoded, and clears any
                // failure prefix.
                if (live)
                {
                    // Update the decoder connection status, as we are not dependent on the test
                    // we still want to decode information from the RTSP source.
                    ConnectionStatus = DataSourceConnectionStatus.Connected;

                    // Clear the prefix
                    m_ConnectionHintPrefix = "";
                    ConnectionHint = "";
                    m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                        TraceLevel.LOG_LEVEL_INFO,
                        Name + " connected to " + ConnectionUri);

                }

                // Any not-live report resets MediaType to AUTO so the next frame runs codec
                // detection again.
                if (live == false)
                {
                    // A drop from Connected becomes ConnectionLost; the worker's stall check then
                    // disconnects after 10 s, and the following pass reconnects if ConnRefCount >
                    // 0.
                    if (ConnectionStatus == DataSourceConnectionStatus.Connected)
                    {
                        m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                            TraceLevel.LOG_LEVEL_INFO,
                            Name + " connection lost with " + ConnectionUri);
                        ConnectionStatus = DataSourceConnectionStatus.ConnectionLost;
                        ConnectionHint = "Connection lost, attempting to reconnect...";
                    }
                    else if ((ConnectionStatus != DataSourceConnectionStatus.ConnectionLost)
                        && (ConnectionStatus != DataSourceConnectionStatus.Disconnecting)
                        && (ConnectionStatus != DataSourceConnectionStatus.Disconnected))
                    {
                        // A failure in any other state, such as Connecting, sets a prefix that
                        // includes the client's last RTSP error when it has one; the hint keeps it
                        // until a live report or DisconnectInternal clears it.
                        if (!String.IsNullOrEmpty(sender.LastRtspError))
                        {
                            m_ConnectionHintPrefix = $"Connection failed. (RTSP code: {sender.LastRtspError}) ";
                        }
                        else
                        {
                            m_ConnectionHintPrefix = $"Connection failed, attempting to reconnect...";
                        }
                        ConnectionHint = m_ConnectionHintPrefix;
                    }

                    // Force detection of codec
                    MediaType = DataSourceMediaType.AUTO;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged here and not passed back to the client.
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
            }
        }

        private void OnPacketLost(RtspClient sender, uint packetsLost)
        {
            try
            {
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO,
                $"{this.Name} lost {packetsLost} packets");
                // PacketLost accumulates over one connection; ConnectInternal resets it to zero.
                PacketLost += packetsLost;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
            }
        }

        private void OnRtcpActiveHandler(RtspClient sender, bool active)
        {

        }

        /// <summary>
        /// Get the full RTSP URI to connect to the RTSP server, combining
        /// the userid/password if required.
        /// </summary>
        /// <returns>The full connection URI for RTSP</returns>
        private string GetFullUri()
        {
            var uri = ConnectionUri;
            if (uri.StartsWith("rtsp://") == false)
            {
                uri = "rtsp://" + uri;
            }
            if (!string.IsNullOrEmpty(Username))
            {
                string authenticationPrefix = String.Format("{0}:{1}@", Username, Password);
                if (uri.IndexOf(authenticationPrefix) != 7)
                {
                    uri = uri.Insert(7, authenticationPrefix);
                }
            }
            return uri;
        }

        /// <summary>
        /// Status reporting for the data source
        /// </summary>
        /// <returns>String for diagnostic</returns>
        public override string GetInternalStatus()
        {
            if (Enabled)
            {
                // With Enqueue 1 the blocked figure is how long the current native enqueue has
                // run; with 0 it is the time since the last enqueue began. The liveness time shows
                // MaxValue while disconnected.
                return $"{Component} (RTSP): \"{Name}\", Status: refCount {ConnRefCount}, {ConnectionStatus}, Liveness: {m_Liveness} since {m_LivenessChanged}, Enqueue: {m_InternalEnqueue} (blocked {(int)(DateTime.UtcNow - m_InternalEnqueueTime).TotalMilliseconds} ms)";
            }
            else
            {
                return $"{Component} (RTSP): \"{Name}\", Status: Disabled";
            }
        }
    }
}
