/*
 * Receives video passively from an RTP stream selected by multicast group, source and port, and
 * feeds it to the unmanaged decoder. Connect and Disconnect only wake a worker loop that, on
 * signal or every 10 ms, connects while ConnRefCount is above zero, disconnects at zero, and
 * reconnects after a fatal decoder error. One PassiveRtpClient is created with the object and
 * reused: ConnectInternal configures it, attaches handlers and starts it, and DisconnectInternal
 * stops it and detaches them. Dispose must run so the loop ends and deletes the decoder instance.
 */
using System;
using System.Net;
using System.Threading;
using VelmeRio.Properties;

namespace VelmeRio
{
    public class DataSourcePassiveRtpVideo : BaseDataSource, IDisposable
    {
        //
        //  Constants
        //
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        /// <summary>
        /// How long Dispose waits for the worker thread, in milliseconds.
        /// </summary>
        private const int DISPOSE_TIMEOUT = 5000;
        //
        //  Fields
        //
        private readonly PassiveRtpClient m_RtpClient = new PassiveRtpClient();
        private Thread m_InternalThread = null;
        private bool m_Liveness = false;
        /// <summary>
        /// In this class it is only reported by GetInternalStatus; the loop has no stall-based
        /// reconnect.
        /// </summary>
        private DateTime m_LivenessChanged = DateTime.MaxValue;
        /// <summary>
        /// Set by Dispose. The worker loop disconnects and exits on the next pass once it is true.
        /// </summary>
        private bool m_InternalDisposing = false;
        // events
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        //
        //  Constructors
        //
        public DataSourcePassiveRtpVideo()
        {
            // Counts the instance in the shared statistics (the finalizer decrements it) and
            // starts the worker loop immediately.
            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourcePassiveRtpVideoCount);
            m_InternalThread = new Thread(InternalThread);
            m_InternalThread.Name = "DataSourcePassiveRtpVideo.InternalThread";
            m_InternalThread.Start();
        }
        //
        //  Destructors
        //
        ~DataSourcePassiveRtpVideo()
        {
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourcePassiveRtpVideoCount);
        }
        //
        //  Public Methods
        //
        public override void Dispose()
        {
            // Waits at most 5 s. On timeout only a warning is logged and the reference is dropped;
            // the thread is not aborted and may still complete its last pass.
            if (m_InternalThread != null)
            {
                m_InternalDisposing = true;
                m_InternalEvent.Set();
                if (!m_InternalThread.Join(DISPOSE_TIMEOUT))
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.WARN, Name + " forcefully stopped, disposing.");
                m_InternalThread = null;
            }
        }
        //
        //  Protected Methods
        //
        protected override void Connect()
        {
            // Only wakes the worker loop, which performs the connect itself.
            m_InternalEvent.Set();
        }
        protected override void Disconnect()
        {
            m_InternalEvent.Set();
        }

        //
        //  Private Methods
        //
        private void InternalThread()
        {
            // Creation and deletion of the unmanaged instance both happen on this worker thread,
            // under the lock the frame callback also takes.
            lock (m_UnmanagedDataSourceLock)
                m_UnmanagedDataSource = BaseDataSource.DataSourceCreateInstance();
            while (true)
            {
                try
                {
                    // Wakes on Connect, Disconnect or Dispose, or after 10 ms. Reset re-arms the
                    // manual event so the next pass waits again.
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    m_InternalEvent.Reset();
                    UpdateFrameRateAndBitRate();
                    // Example: ConnRefCount going from 0 to 1 while Disconnected connects on this
                    // pass, and going back to 0 disconnects on a later pass.
                    if (ConnRefCount > 0 && ConnectionStatus == DataSourceConnectionStatus.Disconnected)
                        ConnectInternal();
                    if (ConnRefCount == 0 && ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                        DisconnectInternal();
                    // A fatal error flagged more than 2 s ago disconnects. With the count still
                    // above zero, the next pass reconnects.
                    if (m_FatalErrorDetected && (DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2.00)
                    {
                        DisconnectInternal();
                        m_FatalErrorDetected = false;
                    }
                    if (m_InternalDisposing)
                    {
                        // Disconnects first if needed, so the RTP client and decoder are stopped
                        // before the instance is deleted after the loop.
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
                    // Example: a malformed StreamMulticastGroup makes IPAddress.Parse in
                    // ConnectInternal throw, and the status becomes Error. That stops the connect
                    // branch from retrying while the count stays above zero.
                    ConnectionStatus = DataSourceConnectionStatus.Error;
                    ConnectionHint = "Internal error.";
                    if (m_InternalDisposing)
                        break;
                }
            }
            // Reached only after the loop breaks on disposal. The pointer is cleared under the
            // lock the frame callback uses.
            lock (m_UnmanagedDataSourceLock)
            {
                BaseDataSource.DataSourceDeleteInstance(m_UnmanagedDataSource);
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Called only from the worker loop while Disconnected. It resets per-connection state,
        /// starts the decoder, then configures and starts the reused RTP client.
        /// </summary>
        private void ConnectInternal()
        {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connecting to " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = "Initialising...";
            //
            //  initialise state variables
            //
            m_LivenessChanged = DateTime.UtcNow;
            MediaType = DataSourceMediaType.AUTO;
            //
            //  early-decode
            //
            if (DefaultCodec == "h264") // not AUTO, not PCMU - can by mocked as AUTO & H264
            {
                // Example: DefaultCodec "h265" sets both the decoder and the client to H265 before
                // any frame arrives, so AUTO detection in OnRtpClientNewData is skipped. Any other
                // value leaves MediaType at AUTO for the first frame to decide.
                MediaType = DataSourceMediaType.H264;
                m_RtpClient.DefaultMediaType = RtpMediaType.H264;
            }
            else if (DefaultCodec == "h265") // not AUTO, not PCMU - can by mocked as AUTO & H265
            {
                MediaType = DataSourceMediaType.H265;
                m_RtpClient.DefaultMediaType = RtpMediaType.H265;
            }
            //
            // state variables
            //
            ByteReceived = 0;
            FrameReceived = 0;
            FrameDecoded = 0;
            PacketLost = 0;
            // report helper
            m_LastFrameReceived = 0;
            m_LastByteReceived = 0;
            m_LastUpdateTime = DateTime.UtcNow;
            //
            //  initialise unmanaged decoder
            //
            lock (m_UnmanagedDataSourceLock)
            {
                BaseDataSource.DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                // The decoder receives Resources.PASSIVE_CONN_URI instead of ConnectionUri. The
                // stream itself is selected by the multicast group, source and port set below.
                BaseDataSource.DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, Resources.PASSIVE_CONN_URI, true); // unblock is set as true by default
                BaseDataSource.DataSourceStart(m_UnmanagedDataSource);
            }
            m_RtpClient.Name = Name ?? Component;
            m_RtpClient.StreamMode = StreamMode;
            // IPAddress.Parse throws on a null or malformed address. The worker loop's catch then
            // sets Error, with the decoder already started.
            m_RtpClient.MulticastGroup = IPAddress.Parse(StreamMulticastGroup);
            m_RtpClient.MulticastSource = IPAddress.Parse(StreamMulticastSource);
            m_RtpClient.Port = StreamPort;
            // The client is reused across connections, so these handlers are removed in
            // DisconnectInternal; otherwise each reconnect would add another subscription.
            m_RtpClient.NewData += OnRtpClientNewData;
            m_RtpClient.NewSetParameters += OnNewSetParameters;
            m_RtpClient.LivenessChanged += OnRtpClientLivenessChanged;
            m_RtpClient.PacketLost += OnPacketLost;
            //
            // connection completed
            ConnectionStatus = DataSourceConnectionStatus.Connected;
            // Reported as Connected before any data, since there is no handshake. The hint shows
            // that video is still awaited.
            ConnectionHint = "Waiting for video...";
            m_RtpClient.Start();
        }
        /// <summary>
        /// Stops the reused client and detaches its handlers. m_RtpClient is readonly and set at
        /// construction, so no null check is involved.
        /// </summary>
        private void DisconnectInternal()
        {
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " disconnecting from " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            ConnectionHint = "Disconnecting...";
            m_RtpClient.Stop();
            m_RtpClient.NewData -= OnRtpClientNewData;
            m_RtpClient.NewSetParameters -= OnNewSetParameters;
            m_RtpClient.LivenessChanged -= OnRtpClientLivenessChanged;
            m_RtpClient.PacketLost -= OnPacketLost;
            // uninitialise unmanaged decoder
            lock (m_UnmanagedDataSourceLock)
                BaseDataSource.DataSourceStop(m_UnmanagedDataSource);
            // set state
            m_LivenessChanged = DateTime.MaxValue;
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            ConnectionHint = "";
            m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " disconnected from " + ConnectionUri);
        }
        /// <summary>
        /// Runs on the RTP client's callback thread for each frame. Every use of the unmanaged
        /// decoder stays inside m_UnmanagedDataSourceLock.
        /// </summary>
        private void OnRtpClientNewData(PassiveRtpClient sender, RtpFrame frame)
        {
            if (ShouldAbortDecoding()) // ignore errors - dispose sems to start execution in the meantime
                return;
            try
            {
                lock (m_UnmanagedDataSourceLock)
                {
                    // if MediaType is still unknown, try to assign it based on the received frame type :
                    if (MediaType == DataSourceMediaType.AUTO) // mandatory to handle AUTO media type before pushing data in the decoder
                    {
                        // Case labels match regardless of order, so H265 still maps to H265 even
                        // though it follows default. JPEG gives MJPEG, and everything else gives
                        // H264.
                        switch (frame.MediaType)
                        {
                            case RtpMediaType.JPEG: MediaType = DataSourceMediaType.MJPEG; break;
                            case RtpMediaType.H264:
                            default: MediaType = DataSourceMediaType.H264; break;
                            case RtpMediaType.H265: MediaType = DataSourceMediaType.H265; break;
                        }
                        BaseDataSource.DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                    }

                    var result = BaseDataSource.DataSourceEnqueueBuffer(m_UnmanagedDataSource, frame.Buffer, 0, frame.DataSize, frame.Timestamp);
                    ManageError(result);
                    // Bytes and received frames count every enqueued frame. Only FrameDecoded and
                    // the Connected status depend on a successful decode.
                    ByteReceived += (uint)frame.DataSize;
                    FrameReceived++;
                    // report bytes and frames on successful decoding only
                    if (result == DataSourceDecoderError.NERR_NoError)
                    {
                        FrameDecoded++;
                        ConnectionStatus = DataSourceConnectionStatus.Connected;
                    }
                }
                // Passes the frame to the base class as VideoRtp after the lock has been released.
                OnNewData(DataSourceType.VideoRtp, frame);
            }
            catch (AccessViolationException) // this kind of error cannot be recovered - we rethrow it for restarting the process
            {
                throw;
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
            }
        }
        /// <summary>
        /// Losing liveness only turns Connected into ConnectionLost and keeps waiting. MediaType is
        /// not reset here, so a detected codec stays set until the next ConnectInternal.
        /// </summary>
        private void OnRtpClientLivenessChanged(PassiveRtpClient sender, bool live)
        {
            try
            {
                // The timestamp moves only when the value flips, so repeated identical reports
                // keep the original time shown by GetInternalStatus.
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
                if (!live && ConnectionStatus == DataSourceConnectionStatus.Connected) // liveliness disabled
                {
                    m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, Ion.Framework.Logging.TraceLevel.INFO, Name + " connection lost with " + ConnectionUri);
                    ConnectionStatus = DataSourceConnectionStatus.ConnectionLost;
                    ConnectionHint = "Waiting for video...";
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.DOTNET, ex);
            }
        }
        private void OnPacketLost(PassiveRtpClient sender, uint packetsLost)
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
        private void OnNewSetParameters(PassiveRtpClient sender)
        {
            ResetDecoder();
        }

        /// <summary>
        /// Format the string with the data source internals.
        /// </summary>
        /// <returns></returns>
        public override string GetInternalStatus()
        {
            // Unlike the RTSP source, this status line has no enqueue-blocking fields.
            if (Enabled)
                return string.Format("{0} (PassiveRTP): \"{1}\", Status: refCount {2}, {3}, Liveness: {4} since {5}", Component, Name, ConnRefCount, ConnectionStatus, m_Liveness, m_LivenessChanged);
            else return Component + " (PassiveRTP): \"" + Name + "\", Status: Disabled";
        }
    }
}
