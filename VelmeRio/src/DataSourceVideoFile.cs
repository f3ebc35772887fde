/*
 * Plays back a video file from a private data store directory as a data source. A worker thread,
 * woken by Connect, Disconnect and Dispose or every 10 ms, creates the native decoder instance,
 * starts and stops playback and recovers from fatal decoder errors. Each connection starts a
 * separate read thread that opens the file, feeds its frames through an Mp4Reader into OnNewData
 * and calls Play every 100 ms until it returns false. m_ReadLock orders the read thread's reader
 * creation against DisconnectInternal's stop request, and the path is confined to the data store
 * directory before any file is opened.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using static VelmeRio.DataSourceVideoFile;

namespace VelmeRio
{
    /// <summary>
    /// Construct to start the worker and call Dispose to stop it; the worker stops playback and
    /// deletes the native instance when it exits.
    /// </summary>
    public class DataSourceVideoFile : BaseDataSource, IDisposable
    {
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        /// <summary>
        /// Milliseconds the read thread sleeps between Play calls.
        /// </summary>
        private const int REPLAY_LOOP_TIMEOUT = 100;
        /// <summary>
        /// Guid passed to EnvironmentInfo to select the private data store directory that holds the
        /// playable files.
        /// </summary>
        private const string DATA_STORE = "DCE3FF24-05DF-4C91-9C37-9B0017BCB423";

        // Internal thread
        private Thread m_InternalThread = null;
        /// <summary>
        /// Signalled by Connect, Disconnect and Dispose; manual-reset, so the worker resets it
        /// after each wait.
        /// </summary>
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        private bool m_InternalDisposing = false;


        /// <summary>
        /// Created for each connection by ConnectInternal, then joined and cleared by
        /// DisconnectInternal.
        /// </summary>
        private Thread m_ReadThread = null;
        /// <summary>
        /// Guards m_ReadStopRequested and the points where m_Mp4Reader is created or stopped, so a
        /// stop request cannot slip between the read thread's check and the reader's creation.
        /// </summary>
        private readonly object m_ReadLock = new object();
        private bool m_ReadStopRequested = false;

        /// <summary>
        /// MP4 Reader for IP cameras and IP video encoders.
        /// </summary>
        private Mp4Reader m_Mp4Reader;

        /// <summary>
        /// Counts the instance and starts the worker, which creates the native instance on its own
        /// thread.
        /// </summary>
        public DataSourceVideoFile()
        {
            System.Threading.Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceVideoFileCount);
            m_InternalThread = new System.Threading.Thread(InternalThread);
            m_InternalThread.Name = "DataSourceVideoFile.InternalThread";
            m_InternalThread.Start();
        }

        ~DataSourceVideoFile()
        {
            System.Threading.Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceVideoFileCount);
        }

        /// <summary>
        /// The flag is set before Set so the woken worker sees it; Join returns after the worker
        /// has stopped playback and deleted the native instance.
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
        /// Only wakes the worker; connection work happens on that thread.
        /// </summary>
        protected override void Connect()
        {
            m_InternalEvent.Set();
        }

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
                    // Reset after waking so the next pass blocks until a new signal or the 10 ms
                    // timeout.
                    m_InternalEvent.Reset();

                    UpdateFrameRateAndBitRate();

                    // Connecting
                    if ((ConnRefCount > 0) &&
                        (ConnectionStatus == DataSourceConnectionStatus.Disconnected))
                    {
                        // Runs only from Disconnected; a missing file leaves Error, so there is no
                        // retry until a disconnect path resets the status.
                        ConnectInternal();
                    }

                    // Disconnecting
                    if ((ConnRefCount == 0) &&
                        (ConnectionStatus != DataSourceConnectionStatus.Disconnected))
                    {
                        DisconnectInternal();
                    }

                    // Monitor any error in the system and take action
                    if (m_FatalErrorDetected)
                    {
                        // Trigger a reconnection after 2 seconds.
                        if ((DateTime.UtcNow - m_FatalErrorDetectionTime).TotalSeconds > 2)
                        {
                            // Example: a fatal error flagged at t = 0 is handled on the first pass
                            // after t = 2 s; DisconnectInternal stops the read thread and the next
                            // pass opens the file again if still referenced.
                            DisconnectInternal();
                            m_FatalErrorDetected = false;
                        }
                    }

                    // Checked last; playback is stopped before leaving so the native instance can
                    // be deleted after the loop.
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
                    // Rethrown so it ends the worker thread.
                    throw;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
                    // Other exceptions set Error and the loop continues, or ends if disposal is
                    // under way.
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
                // Deleted under the lock the frame callback takes, so deletion cannot overlap its
                // native calls.
                DataSourceDeleteInstance(m_UnmanagedDataSource);
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }


        /// <summary>
        /// Connect to file to be played back.
        /// </summary>
        private void ConnectInternal()
        {
            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP,
                TraceLevel.LOG_LEVEL_INFO,
                Name + " connecting to " + ConnectionUri);


            // The status stays Initialising after a successful start; OnNewData sets Connected on
            // the first frame that enqueues without error.
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = "Initialising...";


            // Counters restart at zero for each playback.
            ByteReceived = 0;
            FrameReceived = 0;
            FrameDecoded = 0;
            PacketLost = 0;

            // Reset the FPS and audio bitrate calculation
            m_LastFrameReceived = 0;
            m_LastByteReceived = 0;
            m_LastUpdateTime = DateTime.UtcNow;


            // Start the file playback
            string filename = GetVideoFilePath();

            // Not allowing empty filename to be opened.
            if (!String.IsNullOrWhiteSpace(filename))
            {
                // File exists
                if (System.IO.File.Exists(filename))
                {

                        // Code to manage the data
                        lock (m_UnmanagedDataSourceLock)
                        {
                            // The native instance is set to AUTO and started before the read
                            // thread exists, so the first frame finds it running.
                            MediaType = DataSourceMediaType.AUTO;
                            DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                            DataSourceSetInfo(m_UnmanagedDataSource, Name, Component, ConnectionUri, false); // connectionUri effectively used as filename
                            DataSourceStart(m_UnmanagedDataSource);
                        }

                        // Start the thread
                        lock (m_ReadLock)
                        {
                            // Cleared before the thread starts so a stop request left from an
                            // earlier connection does not end the new one at once.
                            m_ReadStopRequested = false;
                        }
                        m_ReadThread = new Thread(FileReadThread);
                        m_ReadThread.Name = "FileReadThread";
                        m_ReadThread.Start();

                        // Send log
                        m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                            TraceLevel.LOG_LEVEL_INFO, Name + " connected to " + ConnectionUri);

                        // Returns with the status still Initialising; the read thread itself
                        // decides whether the file type is played.
                        return;
                    
                }
            }

            // Send log
            ConnectionStatus = DataSourceConnectionStatus.Error;
            // Reached when the path lies outside the data store, is blank or does not exist; Error
            // keeps the worker from retrying until ConnRefCount drops to 0.
            ConnectionHint = "Cannot find video file.";
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO, Name + " unable to connect to " + ConnectionUri);
        }

        /// <summary>
        /// Disconnect the file playback.
        /// </summary>
        private void DisconnectInternal()
        {
            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO, Name + " disconnecting from " + ConnectionUri);

            // Set status
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            ConnectionHint = "Disconnecting...";

            // Stop file readout.
            if (m_ReadThread != null)
            {
                // Stop ends the play loop so Join can return. If the reader has not been created
                // yet, the flag keeps the thread from playing; if it has already been cleared,
                // Join waits for the thread to finish by itself.
                lock (m_ReadLock)
                {
                    m_ReadStopRequested = true;
                    m_Mp4Reader?.Stop();
                }
                // Join waits for the read thread's finally block, which detaches and clears the
                // reader.
                m_ReadThread.Join();
                m_ReadThread = null;
            }

            lock (m_UnmanagedDataSourceLock)
            {
                // DataSourceStop runs only after the read thread has returned.
                DataSourceStop(m_UnmanagedDataSource);
            }

            // Update status.
            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            // Disconnected lets the worker connect again on a later pass.
            ConnectionHint = "";

            // Log the event.
            m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER,
                TraceLevel.LOG_LEVEL_INFO, Name + " disconnected from " + ConnectionUri);
        }

        /// <summary>
        /// Resolve the connection URI to a file inside the data store directory.
        /// </summary>
        /// <returns>The full file path, or null if it lies outside the data store directory.</returns>
        private string GetVideoFilePath()
        {
            // Example: with base /data/store and ConnectionUri "clip.mp4" the result is
            // /data/store/clip.mp4; "../clip.mp4" resolves to /data/clip.mp4, and a rooted URI
            // such as /tmp/clip.mp4 replaces the base in Path.Combine, so both fail the prefix
            // test and return null.
            string baseDir = Path.GetFullPath(EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(DATA_STORE), true).FullName);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, ConnectionUri));
            // The trailing separator keeps a sibling such as /data/store2 from matching the
            // /data/store prefix; the comparison ignores case.
            string basePrefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }

        private void FileReadThread()
        {
            // Resolves and checks the path again instead of taking it from ConnectInternal.
            string filename = GetVideoFilePath();

            // Not allowing empty filename to be opened.
            if (!String.IsNullOrWhiteSpace(filename))
            {
                // File exists
                if (System.IO.File.Exists(filename))
                {
                    try
                    {
                        using (FileStream fs = File.OpenRead(filename))
                        {
                            bool isPlaying = false;
                            string extension = Path.GetExtension(filename).ToLower();
                            // Only .mp4 and .mpg, compared lower-cased, are played; any other
                            // extension closes the file and ends the thread with the status left
                            // as ConnectInternal set it.
                            if ((extension == ".mp4") || (extension == ".mpg"))
                            {
                                
                                lock (m_ReadLock)
                                {
                                    // A stop requested before this point ends the thread without
                                    // creating a reader; the using block still closes the file.
                                    if (m_ReadStopRequested)
                                    {
                                        return;
                                    }
                                    m_Mp4Reader = new Mp4Reader(fs);
                                }
                                m_Mp4Reader.NewData += OnNewData;
                                // Parse all headers
                                m_Mp4Reader.ParseHeaders();
                                // Should immediate play file
                                isPlaying = true;
                                while (isPlaying)
                                {
                                    // The loop runs until Play returns false, sleeping 100 ms
                                    // between calls.
                                    isPlaying = m_Mp4Reader.Play();
                                    Thread.Sleep(REPLAY_LOOP_TIMEOUT);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Open, parse and playback failures are logged and end the thread; the
                        // status is not changed here.
                        m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
                    }
                    finally
                    {
                        if(m_Mp4Reader != null)
                        {
                            // Detaching and clearing here is what DisconnectInternal's Join waits
                            // for; later stop requests then find no reader.
                            m_Mp4Reader.NewData -= OnNewData;
                            m_Mp4Reader = null;
                        }
                    }
                }
            }
        }

        private void OnNewData(Mp4Reader sender, RtpFrame frame)
        {
            // When ShouldAbortDecoding returns true the frame is dropped before anything is
            // counted.
            if(ShouldAbortDecoding())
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
                        // Only H265 is detected as such; every other media type, including H264,
                        // is treated as H264.
                        switch (frame.MediaType)
                        {
                            case RtpMediaType.H265:
                                MediaType = DataSourceMediaType.H265;
                                break;
                            default:
                            case RtpMediaType.H264:
                                MediaType = DataSourceMediaType.H264;
                                break;
                        }

                        // Update the value in the unmanaged object
                        DataSourceSetMediaType(m_UnmanagedDataSource, MediaType);
                    }

                    // Send the REALTIME data to managed decoder.
                    unsafe
                    {
                        // ManageError sees each result, and bytes and frames are counted even when
                        // the enqueue fails.
                        var error = DataSourceEnqueueBuffer(m_UnmanagedDataSource, frame.Buffer, 0, frame.DataSize, frame.Timestamp);
                        ManageError(error);

                        ByteReceived += (uint)frame.DataSize;
                        FrameReceived++;
                        // Success marks Connected; a failure while m_FatalErrorDetected is set
                        // raises PlayError on the reader.
                        if (error == DataSourceDecoderError.DECODER_NO_ERROR)
                        {
                            FrameDecoded++;

                            // Force stream status to connected.
                            ConnectionStatus = DataSourceConnectionStatus.Connected;
                        }
                        else if(m_FatalErrorDetected)
                        {
                            // Reset the file readout.
                            m_Mp4Reader.PlayError = true;
                        }
                    }
                }

                // Forwarded to the base class, tagged as file video, after the native lock is
                // released.
                OnNewData(DataSourceType.VideoFile, frame);
            }
            catch (System.AccessViolationException)
            {
                // Access violations are rethrown; any other exception is logged and not passed
                // back to the reader.
                throw;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_GRAPHIC_RTSP | TraceModule.MODULE_DECODER, e);
            }
        }


        /// <summary>
        /// Status reporting for the data source
        /// </summary>
        /// <returns>String for diagnostic</returns>
        public override string GetInternalStatus()
        {
            if (Enabled)
            {
                // Reports only refcount and status, with no liveness or enqueue details.
                return $"{Component} (File): \"{Name}\", Status: refCount {ConnRefCount}, {ConnectionStatus}";
            }
            else
            {
                return $"{Component} (File): \"{Name}\", Status: Disabled";
            }
        }
    }
}
