/*
 * Plays a semicolon-separated list of image files as a data source, handing a file path to
 * OnNewData every 100 ms and moving to the next file every ImageCarouselInterval seconds. A worker
 * thread, woken by Connect, Disconnect or Dispose or after 10 ms, creates the unmanaged instance
 * and starts or stops a separate read thread according to ConnRefCount and ConnectionStatus. The
 * read thread runs until DisconnectInternal sets m_StopRequested and joins it, and only then is
 * the unmanaged instance stopped. Dispose joins the worker, which disconnects first and then
 * deletes the instance.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using System;
using System.IO;
using System.Threading;

namespace VelmeRio
{
    public class DataSourceImageCarousel : BaseDataSource, IDisposable
    {
        private const int INTERNAL_LOOP_TIMEOUT = 10;
        /// <summary>
        /// Passed as a Guid to select the private data store directory that carousel file names are
        /// resolved against.
        /// </summary>
        private const string DATA_STORE = "DCE3FF24-05DF-4C91-9C37-9B0017BCB423";
        private readonly ManualResetEvent m_InternalEvent = new ManualResetEvent(false);
        /// <summary>
        /// Stops only the read thread; being manual-reset it stays set after a disconnect, so
        /// ConnectInternal resets it before each new read thread.
        /// </summary>
        private readonly ManualResetEvent m_StopRequested = new ManualResetEvent(false);
        private Thread m_InternalThread;
        private bool m_InternalDisposing;
        /// <summary>
        /// Non-null only between a ConnectInternal that started a read thread and the
        /// DisconnectInternal that joins it.
        /// </summary>
        private Thread m_ReadThread;

        public DataSourceImageCarousel()
        {
            Interlocked.Increment(ref ShellContext.GetInstance().Statistics.DataSourceImageCarouselCount);

            m_InternalThread = new Thread(new ThreadStart(InternalThread))
            {
                Name = "DataSourceImageCarousel.InternalThread"
            };
            m_InternalThread.Start();
        }

        ~DataSourceImageCarousel()
        {
            Interlocked.Decrement(ref ShellContext.GetInstance().Statistics.DataSourceImageCarouselCount);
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
                m_UnmanagedDataSource = DataSourceCreateInstance();
            }

            while (true)
            {
                try
                {
                    // Wait for action
                    m_InternalEvent.WaitOne(INTERNAL_LOOP_TIMEOUT);
                    m_InternalEvent.Reset();

                    // Unlike the video sources, this loop does no rate update or fatal-error
                    // restart; an Error from an empty list clears only once references reach zero.
                    if (ConnRefCount > 0 && ConnectionStatus == DataSourceConnectionStatus.Disconnected)
                        ConnectInternal();

                    if (ConnRefCount == 0 && ConnectionStatus != DataSourceConnectionStatus.Disconnected)
                        DisconnectInternal();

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
                    throw;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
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
                m_UnmanagedDataSource = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reports Connected as soon as the read thread starts, without checking any file; missing
        /// files are replaced inside the read thread.
        /// </summary>
        private void ConnectInternal()
        {
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connecting...");
            ConnectionStatus = DataSourceConnectionStatus.Initialising;
            ConnectionHint = "Initialising...";

            // A null, empty or whitespace list sets Error and starts no thread, so
            // DisconnectInternal skips the join.
            if (!String.IsNullOrWhiteSpace(ImageCarousel))
            {
                // Must come before starting the thread: an event left set by the last disconnect
                // would make the first WaitOne return true and end the loop after a single image.
                m_StopRequested.Reset();
                m_ReadThread = new Thread(new ThreadStart(FileReadThread));
                m_ReadThread.Start();

                ConnectionStatus = DataSourceConnectionStatus.Connected;
                ConnectionHint = "";
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " connected");
            }
            else
            {
                ConnectionStatus = DataSourceConnectionStatus.Error;
                ConnectionHint = "Cannot find image file.";
                m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " unable to connect");
            }
        }

        private void DisconnectInternal()
        {
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnecting");
            ConnectionStatus = DataSourceConnectionStatus.Disconnecting;
            ConnectionHint = "Disconnecting...";

            // The join waits for the read thread's current 100 ms wait to see the signal, so
            // disconnecting takes up to about one tick.
            if (m_ReadThread != null)
            {
                m_StopRequested.Set();
                m_ReadThread.Join();
                m_ReadThread = null;
            }

            lock (m_UnmanagedDataSourceLock)
            {
                DataSourceStop(m_UnmanagedDataSource);
            }

            ConnectionStatus = DataSourceConnectionStatus.Disconnected;
            ConnectionHint = "";
            m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, TraceLevel.INFORM, Name + " disconnected");
        }

        /// <summary>
        /// Works as a countdown: time drops by 100 each 100 ms tick and a new file is taken once it
        /// reaches zero. Example: with ImageCarouselInterval 3 and list "a.jpg;b.jpg", a.jpg is
        /// sent 30 times, then b.jpg 30 times, then a.jpg again; the same path is resent on every
        /// tick, not only when it changes.
        /// </summary>
        private void FileReadThread()
        {
            if (!String.IsNullOrWhiteSpace(ImageCarousel))
            {
                string dataStore = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(DATA_STORE), true).FullName;
                // Doubled or trailing semicolons leave empty entries; Path.Combine then yields the
                // data store directory itself, which File.Exists reports false for, so they show
                // the placeholder.
                var imageCarouselList = ImageCarousel.Split(";".ToCharArray());
                int i = 0;
                string filename = "";
                int time = 0;
                try
                {
                    do
                    {
                        if (time <= 0)
                        {
                            filename = Path.Combine(dataStore, imageCarouselList[i]);
                            // A missing file is replaced by webimages/ImageNotAvailable.jpg under
                            // the web directory, and the index still advances.
                            if (!File.Exists(filename))
                            {
                                string webimagesPath = EnvironmentInfo.GetWebDirectory().FullName;
                                string defaultImagePath = Path.Combine(webimagesPath, "webimages");
                                filename = Path.Combine(defaultImagePath, "ImageNotAvailable.jpg");
                            }
                            // Wraps back to the first entry after the last.
                            i = (i + 1) % imageCarouselList.Length;
                            // An interval of zero or less leaves time at or below zero after the
                            // tick, so a new file is picked every 100 ms.
                            time = ImageCarouselInterval * 1000;
                        }

                        // Read image file
                        OnNewData(DataSourceType.ImageCarousel, filename);

                        time -= 100;
                    } while (!m_StopRequested.WaitOne(100));
                }
                catch (Exception e)
                {
                    // Any exception is logged and ends the read thread, after which
                    // DisconnectInternal's join returns at once.
                    m_Logger.Log(TraceModule.MASK_TRACE_MODULE_DEFAULT, e);
                }
            }
        }

        public override string GetInternalStatus()
        {
            // Disabled sources report only their names and Disabled, without refCount or status.
            if (Enabled)
            {
                return string.Format("{0} (Image): \"{1}\", Status: refCount {2}, {3}",
                    Component, Name, ConnRefCount, ConnectionStatus);
            }
            else return Component + " (Image): \"" + Name + "\", Status: Disabled";
        }
    }
}
