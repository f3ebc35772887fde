/*
 * Holds the latest GPS position and republishes it on a fixed interval. GpsManager is a lazily
 * created singleton, and on creation it hooks the CPU manager's position callback, registers for
 * System/GpsStatusChanged and starts a sampling thread. It does all this only when GPS is
 * supported or the GPS emulator is configured. The CPU callback and status events update
 * m_LastGpsPosition under s_LockObject. Every Sampling seconds the sampling thread raises
 * OnNewGpsPosition with that position, and the manager's own handler fires System/NewGpsPosition
 * for online positions. In emulator mode the thread instead walks the track points of a local
 * gps.coord.gpx file with random speed, satellite and elevation values, and Dispose wakes and
 * stops the thread.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using System.Xml.Linq;
using System.IO;
using System.Linq;
#endregion
namespace Ion.Services.Core
{
    #region GpsData

    ///<summary>
    /// Maintains the gps metadata
    ///</summary>
    public class GpsPosition : IGpsPosition
    {
        #region Properties

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public double Elevation { get; set; }

        public double Speed { get; set; }

        public double Acceleration { get; set; }

        public double Accuracy { get; set; }

        public double Heading { get; set; }

        public int Satellite { get; set; }

        /// <summary>
        /// MinValue marks a position that has never been stamped; OnGpsStatusChanged and the
        /// sampling thread set real times.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.MinValue;

        /// <summary>
        /// New positions count as Online unless a status is set.
        /// </summary>
        public GpsStatus Status { get; set; } = GpsStatus.Online;

        #endregion
    }

    #endregion

    #region GpsManager

    public class GpsManager : IGpsManager, IDisposable, IEventSubscribers
    {
        #region Private Member(s)

        /// <summary>
        /// Single instance, created and initialized by GetInstance; s_LockObject also guards
        /// m_LastGpsPosition and the event raise in the sampling thread.
        /// </summary>
        private static GpsManager s_Singleton = null;
        protected static object s_LockObject = new object();
        /// <summary>
        /// Latest position: replaced wholesale by the CPU callback or emulator setup, or edited in
        /// place by status changes and the emulator.
        /// </summary>
        private GpsPosition m_LastGpsPosition;
        private ICpuManager m_CpuManager;

        #endregion

        #region Events

        /// <summary>
        /// Event fired when a new gps position is received
        /// </summary>
        public event NewGpsPositionDelegate OnNewGpsPosition;

        #endregion

        #region Constructor

        private GpsManager()
        {
        }

        /// <summary>
        /// Creation and Initialize both run inside s_LockObject, so concurrent first calls get one
        /// fully initialized instance; Initialize takes the same lock again, which Monitor allows
        /// on the same thread.
        /// </summary>
        public static IGpsManager GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_Singleton == null)
                {
                    s_Singleton = new GpsManager();
                    s_Singleton.Initialize();
                }
            }

            return s_Singleton;
        }

        #endregion Constructor

        #region Methods

        #region IGpsManager Members

        /// <summary>
        /// Position polling interval in seconds
        /// </summary>
        public int Sampling
        {
            // Shares m_SamplingRate with GpsSampling; the sampling thread reads it for each wait,
            // so a change applies from the next interval.
            get { return m_SamplingRate; }
            set { m_SamplingRate = value; }
        }

        /// <summary>
        /// Gets the last GPS position
        /// </summary>
        public IGpsPosition GpsPosition
        {
            get
            {
                lock (s_LockObject)
                {
                    // Returns the shared object itself, so callers see later in-place updates made
                    // under the lock.
                    return m_LastGpsPosition;
                }
            }
        }

        /// <summary>
        /// Returns whether a gps feature is supported or not regardless of board capabilities
        /// </summary>
        /// <returns></returns>
        public bool IsGpsFeatureSupported()
        {
            return (ProductManager.GetInstance().IsFeatureSupported("gps").GetValueOrDefault());
        }

        #endregion IGpsManager Members

        public bool IsGpsSupported
        {
            // False until Initialize has set the CPU manager.
            get { return m_CpuManager != null && m_CpuManager.IsGpsSupported(); }
        }

        public GpsStatus CurrentGpsStatus
        {
            get
            {
                if (m_CpuManager != null)
                {
                    return m_CpuManager.CurrentGpsStatus;
                }
                else
                {
                    // Without a CPU manager the status is reported as Offline.
                    return GpsStatus.Offline;
                }
            }
        }

        /// <summary>
        /// Position polling interval in seconds
        /// </summary>
        public int GpsSampling
        {
            get { return m_SamplingRate; }
            set { m_SamplingRate = value; }
        }

        /// <summary>
        /// Default latitude
        /// </summary>
        public double DefaultLatitudePosition
        {
            // Writes the default position object, which Initialize assigns as the last position
            // itself, so these setters also change the current position until a new one replaces
            // it.
            get { return m_DefaultGpsPosition.Latitude; }
            set { m_DefaultGpsPosition.Latitude = value; }
        }

        /// <summary>
        /// Default longitude
        /// </summary>
        public double DefaultLongitudePosition
        {
            get { return m_DefaultGpsPosition.Longitude; }
            set { m_DefaultGpsPosition.Longitude = value; }
        }

        #endregion Methods

        #region Object Member(s)

        public override string ToString()
        {
            string result = "Unavailable";

            if (m_CpuManager != null && m_CpuManager.IsGpsSupported())
            {
                GpsPosition p = new GpsPosition();
                // Reads a fresh position from the CPU manager rather than the cached one; the
                // format arguments are reordered so {2} is the timestamp and {3}, {4} and {5} are
                // speed, acceleration and heading, as in "(51.500000, -0.120000, 12.000, 0.000,
                // 90.000) @ " followed by the invariant-culture timestamp.
                if (m_CpuManager.GetGpsPosition(ref p) == true)
                {
                    result = string.Format("({0:F6}, {1:F6}, {3:F3}, {4:F3}, {5:F3}) @ {2}",
                        p.Latitude, p.Longitude, p.Timestamp.ToString(CultureInfo.InvariantCulture), p.Speed, p.Acceleration, p.Heading);
                }
            }

            return result;
        }

        /// <summary>
        /// Handler of the GPS status event changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the topic</param>
        /// <param name="e">Event data</param>
        public void OnGpsStatusChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // In emulator mode the sampling thread sets the status, so real status events are
            // ignored.
            if (ConfigurationSettings.GetInstance().IsGpsEmulator)
            {
                return;
            }

            if (args["status"] is not null)
            {
                // Parsed case-insensitively, so "offline" and "Offline" both map to
                // GpsStatus.Offline; unknown text throws.
                GpsStatus gpsstatus = (GpsStatus)Enum.Parse(typeof(GpsStatus), (string)args["status"], true);

                lock (s_LockObject)
                {
                    // With no position yet, one is filled from the CPU manager before the status
                    // is applied.
                    if (m_LastGpsPosition is null)
                    {
                        m_LastGpsPosition = new GpsPosition();
                        CpuManager.GetInstance().GetGpsPosition(ref m_LastGpsPosition);
                    }
                    m_LastGpsPosition.Status = gpsstatus;
                    m_LastGpsPosition.Timestamp = args.Timestamp;
                    // Clean the current position if the status is disabled...
                    if (gpsstatus == GpsStatus.Offline)
                    {
                        m_LastGpsPosition.Latitude = 0;
                        m_LastGpsPosition.Longitude = 0;
                        m_LastGpsPosition.Elevation = 0;
                        m_LastGpsPosition.Satellite = 0;
                        m_LastGpsPosition.Heading = 0;
                        m_LastGpsPosition.Speed = 0;
                        m_LastGpsPosition.Acceleration = 0;
                        m_LastGpsPosition.Accuracy = 0;
                    }
                }
            }
        }

        private void Initialize()
        {
            // Set unconditionally, even when neither GPS nor the emulator is available, so
            // IsGpsSupported and CurrentGpsStatus can query it.
            m_CpuManager = ((CpuManager.GetInstance()));

            // When neither real GPS nor the emulator is available, nothing else is set up: no
            // registration, callback or sampling thread.
            if (m_CpuManager.IsGpsSupported() || ConfigurationSettings.GetInstance().IsGpsEmulator)
            {
                var systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
                if (systemService is not null)
                {
                    // Without a SystemService the default of 5 seconds stays.
                    m_SamplingRate = systemService.GpsSampling;
                }
                lock (s_LockObject)
                {
                    // Assigns the default position object itself, not a copy.
                    m_LastGpsPosition = m_DefaultGpsPosition;
                }
                EventManager.GetInstance().Register(this);

                m_CpuManager.NewGpsPosition += GpsManager_NewGpsPosition;

                // s_Singleton is this instance here, since GetInstance assigns it before calling
                // Initialize; the event is reset so the thread's waits time out instead of ending
                // the loop.
                s_Singleton.m_GpsPollResetEvent.Reset();
                s_Singleton.m_GpsPollThreadId =
                    ThreadManager.GetInstance().CreateThread("GpsSamplingThread", s_Singleton.GpsSamplingThread,
                        true, null);
                // Connects the sampling thread's raise to the EventManager publisher below.
                OnNewGpsPosition += GpsManager_OnNewGpsPosition;
            }
        }

        private void GpsManager_OnNewGpsPosition(IGpsPosition Position)
        {
            // Only Online positions are published; Offline and Searching ticks fire nothing.
            if (Position.Status == GpsStatus.Online)
            {
                var args = new EventManagerArgs("system");
                // The timestamp travels as DateTime ticks, not as a DateTime.
                args["timestamp"] = Position.Timestamp.Ticks;
                args["latitude"] = Position.Latitude;
                args["longitude"] = Position.Longitude;
                args["Elevation"] = Position.Elevation;
                args["Satellite"] = Position.Satellite;
                args["heading"] = Position.Heading;
                args["speed"] = Position.Speed;
                args["acceleration"] = Position.Acceleration;
                args["accuracy"] = Position.Accuracy;

                EventManager.GetInstance().Fire(
                    this, "System/NewGpsPosition", args);
            }
        }

        private void GpsManager_NewGpsPosition(IGpsPosition position)
        {
            lock (s_LockObject)
            {
                //In emulator mode the position supplied above has no values
                if (!ConfigurationSettings.GetInstance().IsGpsEmulator)
                {
                    // The cast requires the concrete GpsPosition type; the supplied object becomes
                    // the cached one.
                    m_LastGpsPosition = (GpsPosition)position;
                }
            }
        }

        private void GpsSamplingThread()
        {
            List<XElement> gpx = null;
            int index = 0;
            XElement gpxItem = null;

            Random rnd = new Random();

            // Random.Next excludes its upper bound, so speed is 10 to 24 and satellites 1 to 24;
            // elevation falls in [0, 1).
            int spd = rnd.Next(10, 25);
            int sat = rnd.Next(1, 25);
            double elevation = rnd.NextDouble();

            if (ConfigurationSettings.GetInstance().IsGpsEmulator)
            {
                if (File.Exists(".\\gps.coord.gpx"))
                {
                    lock (s_LockObject)
                    {
                        m_LastGpsPosition = new GpsPosition();
                        m_LastGpsPosition.Status = GpsStatus.Online;
                    }

                    // Keeps every trkpt element by local name, whatever its namespace; the first
                    // point seeds the position.
                    gpx = XDocument.Load(".\\gps.coord.gpx").Descendants().Where(e => e.Name.LocalName == "trkpt").ToList();
                    gpxItem = gpx[index];

                    lock (s_LockObject)
                    {
                        m_LastGpsPosition.Latitude = Convert.ToDouble(gpxItem.Attribute("lat").Value, CultureInfo.InvariantCulture);
                        m_LastGpsPosition.Longitude = Convert.ToDouble(gpxItem.Attribute("lon").Value, CultureInfo.InvariantCulture);
                        m_LastGpsPosition.Speed = spd;
                        m_LastGpsPosition.Elevation = elevation;
                        m_LastGpsPosition.Satellite = sat;
                        m_LastGpsPosition.Timestamp = DateTime.UtcNow;

                        if (gpxItem.Element("magvar") != null)
                        {
                            m_LastGpsPosition.Heading = Convert.ToDouble(gpxItem.Element("magvar").Value, CultureInfo.InvariantCulture);
                        }
                    }
                }
                else
                {
                    lock (s_LockObject)
                    {
                        // Without a track file the default position is published as Online.
                        m_LastGpsPosition = m_DefaultGpsPosition;
                        m_LastGpsPosition.Status = GpsStatus.Online;
                    }
                }
            }

            //Forcing thread to exit from the sleeping so it can stop properly
            while (!m_GpsPollResetEvent.WaitOne(m_SamplingRate * 1000, true))
            {
                // Each pass follows a wait of Sampling seconds, 5000 ms by default; once Dispose
                // sets the event, the wait returns true and the loop ends.
                try
                {
                    lock (s_LockObject)
                    {
                        if (OnNewGpsPosition is not null && OnNewGpsPosition.GetInvocationList().Length > 0)
                        {
                            // Handlers run while s_LockObject is held, and they receive the
                            // position as it stood before this tick's emulator update.
                            OnNewGpsPosition(m_LastGpsPosition);
                        }
                    }


                    // gpxItem is null when no track file was loaded, so only track playback
                    // advances here.
                    if (ConfigurationSettings.GetInstance().IsGpsEmulator && gpxItem is not null)
                    {
                        lock (s_LockObject)
                        {
                            m_LastGpsPosition.Latitude = Convert.ToDouble(gpxItem.Attribute("lat").Value, CultureInfo.InvariantCulture);
                            m_LastGpsPosition.Longitude = Convert.ToDouble(gpxItem.Attribute("lon").Value, CultureInfo.InvariantCulture);
                            m_LastGpsPosition.Speed = spd;
                            m_LastGpsPosition.Elevation = elevation;
                            m_LastGpsPosition.Satellite = sat;
                            m_LastGpsPosition.Timestamp = DateTime.UtcNow;

                            if (gpxItem.Element("magvar") != null)
                            {
                                m_LastGpsPosition.Heading = Convert.ToDouble(gpxItem.Element("magvar").Value, CultureInfo.InvariantCulture);
                            }

                            spd = rnd.Next(10, 25);
                            // Trace with 3 points: indexes 0 to 2 play the track, indexes 3 to 12
                            // give 10 Searching ticks with speed and the other values zeroed while
                            // latitude and longitude stay at the last point, and at 13 the index
                            // returns to 0 and the status to Online.
                            index++;
                            if (index >= gpx.Count)
                            {
                                if (index >= gpx.Count + 10)
                                {
                                    index = 0;
                                    m_LastGpsPosition.Status = GpsStatus.Online;
                                }
                                else
                                {
                                    m_LastGpsPosition.Status = GpsStatus.Searching;
                                    m_LastGpsPosition.Speed = 0;
                                    m_LastGpsPosition.Elevation = 0;
                                    m_LastGpsPosition.Satellite = 0;
                                    m_LastGpsPosition.Acceleration = 0;
                                    m_LastGpsPosition.Heading = 0;
                                }
                            }
                            else
                            {
                                gpxItem = gpx[index];
                            }
                        }
                    }
                }
                catch
                {
                    // Gracefully ignore any exception that might happen while processing gps positions
                }
            }


        }


        #endregion Methods

        #region Private Member(s)

        /// <summary>
        /// -1 means no sampling thread; Dispose checks for it.
        /// </summary>
        private int m_GpsPollThreadId = -1;
        /// <summary>
        /// Starts unset; setting it wakes the sampling thread's wait and ends its loop.
        /// </summary>
        private ManualResetEvent m_GpsPollResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Interval in seconds between sampling passes.
        /// </summary>
        private int m_SamplingRate = 5;

        /// <summary>
        /// Default position: zero values, Status Online and Timestamp MinValue until the
        /// DefaultLatitudePosition and DefaultLongitudePosition setters change it.
        /// </summary>
        private GpsPosition m_DefaultGpsPosition = new GpsPosition();


        #endregion Private methods & variables
        #region IDisposable Member(s)

        public void Dispose()
        {
            if (m_GpsPollThreadId != -1)
            {
                // Signals before StopThread so the thread leaves its wait at once; StopThread then
                // waits up to 2000 ms.
                m_GpsPollResetEvent.Set();
                ThreadManager.GetInstance().StopThread(m_GpsPollThreadId, 2000);
                m_GpsPollThreadId = -1;
            }

            // Unhooks only the manager's own publisher.
            OnNewGpsPosition -= GpsManager_OnNewGpsPosition;
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Subscribes OnGpsStatusChanged to System/GpsStatusChanged only; Initialize registers
            // this with EventManager.
            return (new List<EventSubscriberAttribute> { 
                new EventSubscriberAttribute("System/GpsStatusChanged",OnGpsStatusChanged)}).GetEnumerator();
        }

        #endregion
    }

    #endregion
}
