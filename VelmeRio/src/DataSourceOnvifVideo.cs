/*
 * Runs an RTSP video data source whose connection lifecycle is handled on one dedicated worker
 * thread. Connect and Disconnect only signal an event. The worker loop, woken by that event or
 * every 10 ms, compares ConnRefCount with the connection status and calls ConnectInternal or
 * DisconnectInternal. It also forces a reconnect after a fatal decoder error or a stalled
 * connection. RtspClient callbacks push frames into the unmanaged decoder under
 * m_UnmanagedDataSourceLock, and Dispose must run so the loop exits and deletes that decoder
 * instance.
 */
using Ion.Framework.Helpers;
using System;
using System.Threading;

namespace VelmeRio
{
    public class DataSourceOnvifVideo : BaseDataSource, IDisposable
    {
        #region Constants
        // internal thread loop timeout
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        // liveliness disconnection timeout
        private const int LIVENESS_DISCONNECT_TIMEOUT = 10;
        #endregion Constants
        #region Fields
        // rtsp client
        private RtspClient m_RtspClient = null;
        // internal thread
        private Thread m_InternalThread = null;
        // state
        private bool m_Liveness = false;
        /// <summary>
        /// Holds the moment m_Liveness last flipped, or the start of a connection attempt. It is
        /// DateTime.MaxValue while disconnected, so UtcNow minus it is negative and the stall check
        /// in InternalThread cannot fire.
        /// </summary>
        private DateTime m_LivenessChanged = DateTime.MaxValue;
        /// <summary>
        /// Set by Dispose and read on each pass of the worker loop, which disconnects and exits
        /// once it is true.
        /// </summary>
        private bool m_InternalDisposing = false;
        // events
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        /// <summary>
        /// Is 1 while a frame is inside DataSourceEnqueueBuffer and 0 after the call returns.
        /// Together with m_InternalEnqueueTime it lets GetInternalStatus report how long a decoder
        /// call has been blocking.
        /// </summary>
        private int m_InternalEnqueue;
        private DateTime m_InternalEnqueueTime;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Counts the instance in the shared statistics (the finalizer decrements it again) and
        /// starts the worker thread immediately, so the loop is already running before any Connect
        /// call.
        /// </summary>
        public DataSourceOnvifVideo()
        {
            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceOnvifVideoCount);
            m_InternalThread = new Thread(InternalThread);
            m_InternalThread.Name = "DataSourceOnvifVideo.InternalThread";
            m_InternalThread.Start();
        }
        #endregion Constructors
        #region Destructors
        ~DataSourceOnvifVideo()
        {
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceOnvifVideoCount);
        }
        #endregion Destructors
        #region Override Methods
        /// <summary>
        /// Waits for the worker with no timeout. Before Join returns, the thread disconnects if
        /// needed and deletes the unmanaged instance. Clearing m_InternalThread makes a second call
        /// do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (m_InternalThread != null)
            {
                // The flag is set before the event so that the pass woken by the event already
                // sees it, instead of waiting for the 10 ms timeout.
                m_InternalDisposing = true;
                m_InternalEvent.Set();
                m_InternalThread.Join();
                m_InternalThread = null;
            }
        }
        #endregion Override Methods
        #region Protected Methods
        /// <summary>
        /// Only wakes the worker. The actual connect happens there when ConnRefCount is above zero
        /// and the status is Disconnected, so the caller never waits on the network.
        /// </summary>
        protected override void Connect()
        {
            m_InternalEvent.Set();
        }
        protected override void Disconnect()
        {
            m_InternalEvent.Set();
        }
        #endregion Protected Methods
        #region Private Methods
        /// <summary>
        /// Owns the whole connection lifecycle: each pass updates rates, then applies the connect,
        /// disconnect, fatal-error, stall and dispose rules in that order.
        /// </summary>
        private void InternalThread()
        {
            // Created here rather than in the constructor, so creation, use and deletion of the
            // unmanaged instance all happen on this thread.
            lock (m_UnmanagedDataSourceLock)
                m_UnmanagedDataSource = BaseDataSource.DataSourceCreateInstance();
            while (true)
            {
                try
                {
                    // Returns when Connect, Disconnect or Dispose sets the event, or after 10 ms.
                    // Reset re-arms the manual event, which would otherwise stay signalled and
                    // make every later wait return at once.
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    m_InternalEvent.Reset();
                    UpdateFrameRateAndBitRate();
                    // Example: the first consumer raises ConnRefCount from 0 to 1 while
                    // Disconnected, so this pass connects. When the count falls back to 0, the
                    // next branch disconnects.
                    if (ConnRefCount > 0 && ConnectionStatus == DataSourceConnectionStatus.Disconnected)
                        ConnectInternal();
                    if (ConnRefCount == 0 && ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                        DisconnectInternal();
                    // A fatal error flagged more than 2 s ago tears the connection down. With the
                    // count still above zero, the next pass sees Disconnected and connects again.
                    if (m_FatalErrorDetected && (DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2.00)
                    {
                        DisconnectInternal();
                        m_FatalErrorDetected = false;
                    }
                    //
                    // non blocking connection procedure (RTSP liveliness check loop)
                    //
                    if (!m_Liveness && (DateTime.UtcNow - m_LivenessChanged).TotalSeconds > LIVENESS_DISCONNECT_TIMEOUT)
                    {
                        // Example: a connect at time T after which the client has not reported
                        // live leaves m_Liveness false and m_LivenessChanged at T. About 10 s
                        // later this forces a disconnect, and the following pass reconnects.
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connection stalled, forcing a reconnection.");
                        DisconnectInternal();
                    }
                    //
                    // dispose
                    //
                    if (m_InternalDisposing)
                    {
                        // Disconnects first if needed, so the RTSP client and the decoder are
                        // stopped before the instance is deleted after the loop.
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Component + " disposing.");
                        if (ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                            DisconnectInternal();
                        break;
                    }
                }
                catch (OutOfMemoryException ex) // this kind of error cannot be recovered - we rethrow it for restarting the process
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
                    throw;
                }
                catch (Exception ex)
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
                    // Any other failure marks the source as Error and keeps the loop running.
                    // Because the status is no longer Disconnected, the connect branch does not
                    // fire while it stays Error.
                    ConnectionStatus = DataSourceConnectionStatus.Error;
                    ConnectionHint = "Internal error.";
                    //
                    // dispose
                    //
                    if (m_InternalDisposing)
                        break;
                }
            }
            // Reached only after the loop breaks on disposal. The pointer is cleared under the
            // same lock the frame callbacks hold while using it.
            lock (m_UnmanagedDataSourceLock)
            {
                BaseDataSource.DataSourceDeleteInstance(m_UnmanagedDataSource);
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Called only from the worker loop while the status is Disconnected. It resets
        /// per-connection state, starts the decoder, then builds and starts the RTSP client.
        /// </summary>
        private void ConnectInternal()
        {
            if (string.IsNullOrEmpty(ConnectionUri)) // safety check - required to avoid a crash
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " has an empty connection URI, unable to connect.");
                // The status stays Error rather than Disconnected, so the connect branch does not
                // retry. No RTSP client is created, which DisconnectInternal allows for by
                // checking m_RtspClient for null.
                ConnectionStatus = DataSourceConnectionStatus.Error;
                ConnectionHint = "Empty connection URI, unable to connect.";
                return;
            }
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connecting to " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = "Initialising...";
            //
            //  initialise state variables
            //
            m_LivenessChanged = DateTime.UtcNow;
            // Setting m_LivenessChanged just above starts the 10 s stall timer for this attempt.
            // AUTO lets the first received frame choose the codec in OnNewData.
            MediaType = DataSourceMediaType.AUTO;
            ByteReceived = 0;
            FrameReceived = 0;
            FrameDecoded = 0;
            PacketLost = 0;
            // report helper
            m_LastFrameReceived = 0;
            // Reset together with ByteReceived and FrameReceived, so these report baselines match
            // the fresh totals of this connection.
            m_LastByteReceived = 0;
            m_LastUpdateTime = DateTime.UtcNow;
            //
            //  initialise unmanaged decoder
            //
            lock (m_UnmanagedDataSourceLock)
            {
                BaseDataSource.DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                BaseDataSource.DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, ConnectionUri, true);
                BaseDataSource.DataSourceStart(m_UnmanagedDataSource);
            }
            //
            // initialise RTSP client
            //
            m_RtspClient = new RtspClient
            {
                Name = Name ?? Component,
                StreamMode = RtspStreamMode,
                Uri = ConnectionUri,
                Username = Username,
                Password = Password,
                DefaultMulticastGroup = IPAddressEx.Parse("237.0.0." + Component.Replace("datasource_", "")),
                SSMGroup = String.IsNullOrEmpty(StreamMulticastGroup) ? IPAddressEx.Parse("232.0.0." + Component.Replace("datasource_", "")) : IPAddressEx.Parse(StreamMulticastGroup),
                SSMPort = StreamPort
            };
            //
            // register RTSP events
            //
            m_RtspClient.NewData += OnNewData;
            // Handlers are attached before Start so no early event is missed. Each one is detached
            // in DisconnectInternal, so a discarded client cannot call back into this source.
            m_RtspClient.NewSetParameters += OnNewSetParameters;
            m_RtspClient.LivenessChanged += OnLivenessChanged;
            m_RtspClient.PacketLost += OnPacketLost;
            m_RtspClient.RtcpActive += OnRtcpActiveHandler;
            //
            // start RTSP client
            //
            ConnectionStatus = DataSourceConnectionStatus.Connecting;
            ConnectionHint = "Connecting... ";
            // The outcome of the session arrives later through OnLivenessChanged. An attempt that
            // never goes live is ended by the worker loop's stall check.
            m_RtspClient.Start();
        }
        /// <summary>
        /// Runs on the worker thread for a normal release and for the fatal-error and stall
        /// reconnects. The status moves through Disconnecting to Disconnected, which the loop reads
        /// to decide whether to connect again.
        /// </summary>
        private void DisconnectInternal()
        {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " disconnecting from " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            ConnectionHint = "Disconnecting...";
            //
            // stop RTSP client
            //
            if (m_RtspClient != null)
            {
                // Stopped before its handlers are removed. The null check covers a connect that
                // returned early on an empty URI.
                m_RtspClient.Stop();
                m_RtspClient.NewData -= OnNewData;
                m_RtspClient.NewSetParameters -= OnNewSetParameters;
                m_RtspClient.LivenessChanged -= OnLivenessChanged;
                m_RtspClient.PacketLost -= OnPacketLost;
                m_RtspClient.RtcpActive -= OnRtcpActiveHandler;
                m_RtspClient = null;
            }
            //
            // uninitialise unmanaged decoder
            //
            lock (m_UnmanagedDataSourceLock)
                BaseDataSource.DataSourceStop(m_UnmanagedDataSource);
            //
            // set state
            //
            m_LivenessChanged = DateTime.MaxValue;
            // With m_LivenessChanged at MaxValue (set just above), the stall check stays off until
            // the next ConnectInternal.
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            ConnectionHint = "";
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " disconnected from " + ConnectionUri);
        }
        /// <summary>
        /// Runs on the RTSP client's callback thread for each frame. Every use of the unmanaged
        /// decoder stays inside m_UnmanagedDataSourceLock, which the worker thread also takes to
        /// start, stop and delete it.
        /// </summary>
        private void OnNewData(RtspClient sender, RtpFrame frame)
        {
            if (ShouldAbortDecoding()) // ignore errors - dispose sems to start execution in the meantime
                return;
            try
            {
                //
                // pass frame data to decoder
                //
                lock (m_UnmanagedDataSourceLock)
                {
                    // if MediaType is still unknown, try to assign it based on the received frame type : 
                    if (MediaType == DataSourceMediaType.AUTO)
                    {
                        // Example: a first JPEG frame selects MJPEG, an H265 frame selects H265,
                        // and H264 or any other type selects H264. The decoder is told the type
                        // before this frame is enqueued.
                        switch (frame.MediaType)
                        {
                            case RtpMediaType.JPEG: MediaType = DataSourceMediaType.MJPEG; break;
                            case RtpMediaType.H265: MediaType = DataSourceMediaType.H265; break;
                            case RtpMediaType.H264:
                            default: MediaType = DataSourceMediaType.H264; break;
                        }
                        BaseDataSource.DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                    }

                    // Marks the enqueue as in progress and records its start time, so
                    // GetInternalStatus can report a decoder call that is blocking.
                    m_InternalEnqueue = 1;
                    m_InternalEnqueueTime = DateTime.UtcNow;
                    var result = BaseDataSource.DataSourceEnqueueBuffer(m_UnmanagedDataSource, frame.Buffer, 0, frame.DataSize, frame.Timestamp);
                    ManageError(result);
                    m_InternalEnqueue = 0;
                    // Bytes and received frames count every enqueued frame whatever the result.
                    // Only FrameDecoded and the Connected status depend on a successful decode.
                    ByteReceived += (uint)frame.DataSize;
                    FrameReceived++;
                    if (result == DataSourceDecoderError.NERR_NoError) // report bytes and frames on successful decoding only
                    {
                        FrameDecoded++;
                        ConnectionStatus = DataSourceConnectionStatus.Connected;
                    }
                }
                //
                // store RTP transmitted data
                //
                OnNewData(DataSourceType.VideoOnvif, frame);
            }
            catch (AccessViolationException) // this kind of error cannot be recovered - we rethrow it for restarting the process
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other errors are logged and swallowed so they do not propagate back into the
                // RTSP client that raised the event.
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
            }
        }
        private void OnNewSetParameters(RtspClient sender)
        {
            ResetDecoder();
        }
        private void OnLivenessChanged(RtspClient sender, bool live)
        {
            try
            {
                // The timestamp moves only when the value flips, so repeated identical reports do
                // not restart the 10 s stall timer.
                if (live != m_Liveness)
                {
                    m_Liveness = live;
                    m_LivenessChanged = DateTime.UtcNow;
                }
                if (live) // liveness enabled
                {
                    ConnectionStatus = DataSourceConnectionStatus.Connected;
                    ConnectionHint = "";
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connected to " + ConnectionUri);
                }
                if (!live) // liveliness disabled
                {
                    // Example: going not live while Connected becomes ConnectionLost. While
                    // Initialising or Connecting, the status is kept and only the hint reports the
                    // failure, including the RTSP code when the client has one. ConnectionLost,
                    // Disconnecting and Disconnected are left unchanged.
                    if (ConnectionStatus == DataSourceConnectionStatus.Connected)
                    {
                        m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connection lost with " + ConnectionUri);
                        ConnectionStatus = DataSourceConnectionStatus.ConnectionLost;
                        ConnectionHint = "Connection lost, attempting to reconnect...";
                    }
                    else if (ConnectionStatus != DataSourceConnectionStatus.ConnectionLost &&
                        ConnectionStatus != DataSourceConnectionStatus.Disconnecting &&
                        ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                    {
                        if (!String.IsNullOrEmpty(sender.LastRtspError))
                        {
                            ConnectionHint = String.Format("Connection failed. (RTSP code: " + sender.LastRtspError + ") ");
                        }
                        else
                        {
                            ConnectionHint = "Connection failed, attempting to reconnect...";
                        }
                    }
                    //
                    // reset Media Type - it might be changed between two reconnection attempts
                    //
                    MediaType = DataSourceMediaType.AUTO;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
            }
        }
        private void OnPacketLost(RtspClient sender, uint packetsLost)
        {
            try
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, String.Format("{0} lost {1} packets", Name, packetsLost));
                // Adds to the per-connection total that ConnectInternal resets to zero.
                PacketLost += packetsLost;
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
            }
        }
        /// <summary>
        /// Subscribed and unsubscribed along with the other handlers, but takes no action.
        /// </summary>
        private void OnRtcpActiveHandler(RtspClient sender, bool active)
        {
        }
        private String GetFullUri()
        {
            String url = ConnectionUri;
            // add rtsp:// if required
            if (!url.StartsWith("rtsp://")) url = "rtsp://" + url;
            // add username and password only if not null (so empty for anonymous access)
            if (!String.IsNullOrEmpty(Username))
            {
                String credentials = String.Format("{0}:{1}@", Username, Password);
                // insert credentials right after the scheme unless already there
                if (url.IndexOf(credentials) != 7)
                    url = url.Insert(7, credentials);
            }
            return url;
        }

        /// <summary>
        /// Format the string with the data source internals.
        /// </summary>
        /// <returns></returns>
        public override string GetInternalStatus()
        {
            // Enqueue 1 means a frame is inside DataSourceEnqueueBuffer and the blocked value is
            // how long it has been there. With 0, the value is only the time since the last
            // enqueue started.
            if (Enabled)
                return string.Format("{0} (OnVif): \"{1}\", Status: refCount {2}, {3}, Liveness: {4} since {5}, Enqueue: {6} (blocked {7} ms)", Component, Name, ConnRefCount, ConnectionStatus, m_Liveness, m_LivenessChanged, m_InternalEnqueue, (int)(DateTime.UtcNow - m_InternalEnqueueTime).TotalMilliseconds);
            else return Component + " (OnVif): \"" + Name + "\", Status: Disabled";
        }
        #endregion Private Methods
    }
}
