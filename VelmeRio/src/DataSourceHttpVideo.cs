/*
 * Feeds an MJPEG stream fetched over HTTP into an unmanaged decoder instance held by the base data
 * source. A dedicated worker thread creates that instance, then loops every 10 ms or whenever
 * Connect, Disconnect or Dispose signal its event, comparing ConnRefCount with ConnectionStatus to
 * decide whether to start or stop the HTTP multipart client and the decoder. While connected, each
 * part delivered by the client's NewData event is enqueued to the decoder under
 * m_UnmanagedDataSourceLock and then forwarded to OnNewData, while LivenessChanged updates the
 * status and hint. Dispose sets a flag, wakes the worker and joins it, so the worker itself
 * disconnects and deletes the unmanaged instance.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace VelmeRio
{
    public class DataSourceHttpVideo : BaseDataSource, IDisposable
    {
        /// <summary>
        /// Upper bound in milliseconds on each wait in the worker loop, so rates are refreshed and
        /// the fatal-error timer is checked even when nothing signals the event.
        /// </summary>
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        /// <summary>
        /// One client is reused across reconnects; ConnectInternal subscribes its handlers and
        /// DisconnectInternal removes them, and the worker only calls ConnectInternal from
        /// Disconnected, so subscriptions stay paired.
        /// </summary>
        private readonly HttpMultipartClient m_HttpClient = new HttpMultipartClient();
        /// <summary>
        /// Only wakes the worker early; it carries no data, and the worker resets it itself after
        /// each wait because it is manual-reset.
        /// </summary>
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        private Thread m_InternalThread;
        /// <summary>
        /// Set by Dispose and read at the end of each worker pass, which then disconnects and
        /// leaves the loop.
        /// </summary>
        private bool m_InternalDisposing;

        public DataSourceHttpVideo()
        {
            // Counts live instances in the shell statistics; the matching decrement is in the
            // finalizer, not in Dispose.
            Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceHttpVideoCount);

            // The worker starts at construction and both creates and deletes the unmanaged
            // instance, so m_UnmanagedDataSource is only set once that thread has run its first
            // step.
            m_InternalThread = new Thread(new ThreadStart(InternalThread));
            m_InternalThread.Name = "DataSourceHttpVideo.InternalThread";
            m_InternalThread.Start();
        }

        ~DataSourceHttpVideo()
        {
            Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceHttpVideoCount);
        }

        /// <summary>
        /// Blocks until the worker has left its loop and deleted the unmanaged instance; clearing
        /// m_InternalThread makes any second call do nothing.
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
        /// Connect and Disconnect only wake the worker, which decides from ConnRefCount and
        /// ConnectionStatus, so the decoder and HTTP client are started and stopped only on that
        /// thread.
        /// </summary>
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
            // Created on the worker rather than in the constructor, so building, using from the
            // loop and deleting the instance all happen on this one thread.
            lock (m_UnmanagedDataSourceLock)
            {
                m_UnmanagedDataSource = DataSourceCreateInstance();
            }

            while (true)
            {
                try
                {
                    // Wait for action
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    // Resetting loses nothing: every pass re-reads ConnRefCount and
                    // ConnectionStatus instead of relying on the signal itself.
                    m_InternalEvent.Reset();

                    // Update frame rate and bit rate
                    UpdateFrameRateAndBitRate();

                    // Connects only from Disconnected, so after Error (empty URI or an exception)
                    // the source stays in Error until the count drops to zero and the next branch
                    // tears it down to Disconnected.
                    if (ConnRefCount > 0 && ConnectionStatus == DataSourceConnectionStatus.Disconnected)
                    {
                        ConnectInternal();
                    }

                    // Any state other than Disconnected, including Error and ConnectionLost, is
                    // torn down once the last reference is gone.
                    if (ConnRefCount == 0 && ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                    {
                        DisconnectInternal();
                    }

                    // Check if a fatal error was detected in the unmanaged context. To restart the decoder
                    // we need to disconnect and reconnect again. We wait a few seconds to make sure there are no
                    // events in transition in the unmanaged context.
                    if (m_FatalErrorDetected)
                    {
                        // Example: a fatal error flagged at time T is acted on at the first pass
                        // after T plus 2 s; DisconnectInternal leaves Disconnected, so if
                        // references remain the following pass reconnects and the decoder
                        // restarts.
                        if ((DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2)
                        {
                            DisconnectInternal();
                            m_FatalErrorDetected = false;
                        }
                    }

                    // Checked last, so a pass that sees the flag still runs the normal connect and
                    // disconnect logic before leaving.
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
                    // Other failures mark the source Error and keep looping; during disposal the
                    // loop exits instead so Dispose's Join can return.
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
        /// Configures and starts the decoder before the HTTP client, so the first part NewData
        /// delivers already meets a running decoder.
        /// </summary>
        private void ConnectInternal()
        {
            // An empty or null URI sets Error and starts nothing; the worker loop clears it only
            // when references reach zero.
            if (string.IsNullOrEmpty(ConnectionUri))
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " has an empty connection URI, unable to connect.");
                ConnectionStatus = DataSourceConnectionStatus.Error;
                ConnectionHint = "Empty connection URI, unable to connect.";
            }
            else
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connecting to " + ConnectionUri);
                ConnectionStatus = DataSourceConnectionStatus.Initialising;
                ConnectionHint = "Initialising...";
                MediaType = DataSourceMediaType.MJPEG;

                lock (m_UnmanagedDataSourceLock)
                {
                    DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                    DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, ConnectionUri, true);
                    DataSourceStart(m_UnmanagedDataSource);
                }

                // Counters and rate baselines are zeroed so UpdateFrameRateAndBitRate measures
                // from this connection only.
                ByteReceived = 0;
                FrameReceived = 0;
                FrameDecoded = 0;
                PacketLost = 0;
                m_LastFrameReceived = 0;
                m_LastByteReceived = 0;
                m_LastUpdateTime = DateTime.UtcNow;

                // Falls back to Component when Name is null.
                m_HttpClient.Name = Name == null ? Component : Name;
                m_HttpClient.Uri = GetFullUri();
                m_HttpClient.Username = Username;
                m_HttpClient.Password = Password;
                m_HttpClient.NewData += OnHttpMultipartClientNewData;
                m_HttpClient.LivenessChanged += OnHttpMultipartClientLivenessChanged;

                ConnectionStatus = DataSourceConnectionStatus.Connecting;
                ConnectionHint = "Connecting...";
                m_HttpClient.Start();
            }
        }

        /// <summary>
        /// Called by the worker when references reach zero, after a fatal error and on disposal; it
        /// always ends in Disconnected, which is what allows the worker to connect again.
        /// </summary>
        private void DisconnectInternal()
        {
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnecting from " + ConnectionUri);
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            ConnectionHint = "Disconnecting...";

            lock (m_UnmanagedDataSourceLock)
            {
                // The decoder is stopped before the HTTP client.
                DataSourceStop(m_UnmanagedDataSource);
            }

            m_HttpClient.Stop();
            m_HttpClient.LivenessChanged -= OnHttpMultipartClientLivenessChanged;
            m_HttpClient.NewData -= OnHttpMultipartClientNewData;

            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            ConnectionHint = "";
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnected from " + ConnectionUri);
        }

        /// <summary>
        /// Each call carries one multipart part, enqueued whole to the decoder with a timestamp of
        /// 0.
        /// </summary>
        private void OnHttpMultipartClientNewData(HttpMultipartClient sender, byte[] frame)
        {
            if (ShouldAbortDecoding()) return;

            try
            {
                lock (m_UnmanagedDataSourceLock)
                {
                    var error = DataSourceEnqueueBuffer(m_UnmanagedDataSource,
                                                        frame, 0, frame.Length, 0);
                    ManageError(error);

                    // Bytes and frames count every part, but only error-free enqueues count as
                    // decoded; three 10000-byte parts with one rejected give ByteReceived 30000,
                    // FrameReceived 3, FrameDecoded 2.
                    ByteReceived = ByteReceived + (uint)frame.Length;
                    FrameReceived = FrameReceived + 1;
                    if (error == DataSourceDecoderError.DSDE_NO_ERROR)
                    {
                        FrameDecoded = FrameDecoded + 1;
                        ConnectionStatus = DataSourceConnectionStatus.Connected;
                    }
                }

                // Forwarded outside the lock whatever the decoder returned.
                OnNewData(DataSourceType.VideoHttp, frame);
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

        /// <summary>
        /// A true report always sets Connected; a false one turns Connected into ConnectionLost,
        /// and in the other non-idle states only rewrites the hint, leaving the status as it was.
        /// </summary>
        private void OnHttpMultipartClientLivenessChanged(HttpMultipartClient sender, bool live)
        {
            try
            {
                if (live)
                {
                    ConnectionStatus = DataSourceConnectionStatus.Connected;
                    ConnectionHint = "";
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connected to " + ConnectionUri);
                }

                if (!live)
                {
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
                        // A non-empty LastError is put into the hint, so a LastError of "401"
                        // gives "Connection failed. (HTTP code: 401) ".
                        if (!string.IsNullOrEmpty(sender.LastError))
                        {
                            ConnectionHint = string.Format("Connection failed. (HTTP code: " + sender.LastError + ") ");
                        }
                        else
                        {
                            ConnectionHint = "Connection failed, attempting to reconnect...";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
            }
        }

        private string GetFullUri()
        {
            string uri = ConnectionUri;
            if (!uri.StartsWith("http://") && !uri.StartsWith("https://"))
                uri = "http://" + uri;
            return uri;
        }

        public override string GetInternalStatus()
        {
            // Disabled sources report only their names and Disabled, without refCount or status.
            if (Enabled)
                return string.Format("{0} (HTTP): \"{1}\", Status: refCount {2}, {3}",
                    Component, Name, ConnRefCount, ConnectionStatus);
            else return Component + " (HTTP): \"" + Name + "\", Status: Disabled";
        }
    }
}
