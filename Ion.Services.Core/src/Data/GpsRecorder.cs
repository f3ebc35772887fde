/*
 * Records GPS positions into daily append-only XML fragment files under the active archive, and
 * answers time-range queries over those files as GPX or XML export files. A long-lived control
 * thread waits on a shared auto-reset handle. It decides whether to call Start or Stop whenever
 * the handle is signalled by a change in service enablement, record mode, archive path or video
 * recording state. Start subscribes OnGpsDataUpdate to GpsManager and launches
 * WritePositionsToFile. OnGpsDataUpdate throttles samples into a bounded queue, and
 * WritePositionsToFile drains that queue into the day's file and updates the metadata index.
 * m_LockObject serialises start and stop, file switching and writes, and the reading of database
 * files by queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Constructing an instance starts the control thread and registers it with the service and
    /// event managers, so Dispose is needed to stop that thread again.
    /// </summary>
    [Serializable()]
    [XmlDataProvider("GpsRecorderConfiguration.xml", "configuration.xsd")]
    public sealed class GpsRecorder :
        DataObject,
        IDisposable,
        IMetadataRecorder,
        IRecordingStorageHandler,
        IEventSubscribers
    {
        #region Constructor/Destructor Methods

        /// <summary>
        /// The configuration is loaded before RegisterDataObject runs, because that call starts the
        /// control thread, and the thread reads RecordMode from m_Configuration.
        /// </summary>
        public GpsRecorder()
        {
            m_Configuration = (GpsRecorderConfiguration)Configuration.Retrieve("GpsRecorder", "GpsRecorder", typeof(GpsRecorderConfiguration), false);
            RegisterDataObject();
        }

        /// <summary>
        /// Same registration as the default constructor, but it uses a supplied configuration
        /// instead of retrieving one.
        /// </summary>
        public GpsRecorder(GpsRecorderConfiguration configuration)
        {
            m_Configuration = configuration;
            RegisterDataObject();
        }

        /// <summary>
        /// Must run after m_Configuration is set. The names registered here match public properties
        /// below that carry a PropertyAttribute.
        /// </summary>
        private void RegisterDataObject()
        {
            BoardInfoString oemSerialNumber = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.BOARD_INFO_METABOARD, ref oemSerialNumber);
            // The lowercased serial is the per-device subfolder that ConfigureRecordingPath joins
            // to the archive base path.
            m_DeviceSerial = oemSerialNumber.ToString().ToLower();
            ComponentName = "metarecorder.gps";
            IncludeBoardId = false;

            AddPropertyRegInfo("RecordMode");
            AddPropertyRegInfo("Retention");
            AddPropertyRegInfo("StrictRetentionTime");
            AddPropertyRegInfo("Sampling");
            AddPropertyRegInfo("Range");

            // Set before the thread is created, because GpsRecorderThread tests this flag on loop
            // entry and would return at once while it is false.
            m_GpsThreadRunning = true;
            // The id is kept so Dispose can stop the thread; -1 means no control thread is
            // running.
            m_GpsThreadId = ThreadManager.GetInstance().CreateThread("GpsRecorderThread", new ThreadStart(GpsRecorderThread), true);
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            EventManager.GetInstance().Register(this);
        }

        /// <summary>
        /// Clears the running flag before signalling, so the thread wakes from its 10 s wait and
        /// sees the flag at once instead of re-evaluating. It then waits up to 1000 ms, during
        /// which the thread's finally block calls Stop if recording is on. Resetting the id to -1
        /// makes a second Dispose skip this block.
        /// </summary>
        public override void Dispose()
        {
            if (m_GpsThreadId != -1)
            {
                m_GpsThreadRunning = false;
                m_GpsRecWaitHandle.Set();
                ThreadManager.GetInstance().StopThread(m_GpsThreadId, 1000);
                m_GpsThreadId = -1;
            }
            base.Dispose();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Static, so every GpsRecorder in the process shares this handle. Auto-reset means several
        /// Set calls before a wait collapse into one wake-up. That is enough because the control
        /// thread recomputes its whole decision from current state each time.
        /// </summary>
        private static readonly EventWaitHandle m_GpsRecWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private bool m_ServiceEnabled;
        public bool ServiceEnabled
        {
            get { return m_ServiceEnabled; }
            // Storing the flag does not start or stop recording directly; it only wakes the
            // control thread, which acts asynchronously.
            set
            {
                m_ServiceEnabled = value;
                m_GpsRecWaitHandle.Set();
            }
        }

        // path of database
        private string m_DatabaseBaseFilePath;
        private string m_DeviceSerial;
        /// <summary>
        /// The placeholder receives the position date as yyyy.MM.dd, so each day gets its own file,
        /// named GpsRecorderData.yyyy.MM.dd.xml.
        /// </summary>
        private const string c_DatabaseFileName = "GpsRecorderData.{0}.xml";
        /// <summary>
        /// An Environment.TickCount value in milliseconds. OnGpsDataUpdate accepts a position only
        /// once the current tick has passed it, then moves it Sampling seconds ahead.
        /// </summary>
        int m_SamplingTick;
        /// <summary>
        /// Created on the first Start and reused by every later Start.
        /// </summary>
        ThreadManagerStopHandler m_WritePositionsToFileThreadStopHandler = null;

        /// <summary>
        /// The getter parses the stored string case-insensitively on every read, so an unknown or
        /// missing value makes Enum.Parse throw. The control thread tests the values with bitwise
        /// AND, treating them as flags. The setter stores the name and signals the control thread
        /// to re-decide.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordmode", PossibleValues = "RecordContinuous,RecordOnRecording,NotRecorded", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public RecordMode RecordMode
        {
            get
            {
                return (RecordMode)Enum.Parse(typeof(RecordMode), m_Configuration["RecordMode"] as string, true);
            }
            set
            {
                m_Configuration["RecordMode"] = value.ToString();
                m_GpsRecWaitHandle.Set();
            }
        }

        /// <summary>
        /// The attribute limits the value to 1 to 365 days. The setter passes the new value to the
        /// groomer as both retention arguments, together with the ComputeRetentionTime callback and
        /// the current strictness.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.retentiontime", ReadAccess = 4, MinValue = 1, MaxValue = 365, MeasuringUnit = "days", HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public UInt32 Retention
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["Retention"]);
            }
            set
            {
                m_Configuration["Retention"] = value;
                Groomer.GetInstance().ConfigureRetention(RecorderType.Metadata, "gps", value, value, ComputeRetentionTime, StrictRetentionTime);
            }

        }

        /// <summary>
        /// Re-registers retention with the groomer using the current Retention, so the strict flag
        /// takes effect without a restart.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.strictretentiontime", ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public Boolean StrictRetentionTime
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["StrictRetentionTime"]);
            }
            set
            {
                m_Configuration["StrictRetentionTime"] = value;
                Groomer.GetInstance().ConfigureRetention(RecorderType.Metadata, "gps", Retention, Retention, this.ComputeRetentionTime, value);
            }
        }

        /// <summary>
        /// The value is limited to 0 to 3600 seconds and is validated before it is stored.
        /// Resetting m_SamplingTick to now means the next position at least one millisecond later
        /// is queued, rather than waiting out the interval set under the old value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.sampling", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", IsPublic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public UInt32 Sampling
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["Sampling"]);
            }
            set
            {
                AttributeValidation.Validate(this, ComponentName + ".sampling", value);
                m_Configuration["Sampling"] = value;
                m_SamplingTick = Environment.TickCount;
            }
        }

        /// <summary>
        /// Reads the GPS time range from the metadata index and joins start and end with a pipe,
        /// each to the millisecond. The T and Z are literal characters, and the DateTime values are
        /// printed without conversion.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.range", ReadAccess = 4, ReadOnly = true, HttpServiceName = "system", ServiceName = "MetadataRecorderService")]
        public string Range
        {
            get
            {
                MetaTimeRange range = MetadataRecorderIndex.GetInstance().GetMetaTimeRange(MetadataProvider.Gps);
                return string.Format("{0:yyyy-MM-dd\\THH:mm:ss.fff\\Z}|{1:yyyy-MM-dd\\THH:mm:ss.fff\\Z}", range.Start, range.End);
            }
        }

        #endregion
        #region Interface IMetadataRecorder

        /// <summary>
        /// No filter fragment and no field list, so each record is written with its full fixed
        /// attribute set.
        /// </summary>
        public string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format)
        {
            return Query(startDate, endDate, null, format, null);
        }

        /// <summary>
        /// Goes straight to InternalQuery with no extra XPath filter; only the time range and the
        /// chosen fields apply.
        /// </summary>
        public string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format, string[] fields)
        {
            return InternalQuery(startDate, endDate, null, format, fields);
        }

        public string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format)
        {
            return Query(startDate, endDate, xpathFragment, format, null);
        }

        public string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format, string[] fields)
        {
            return InternalQuery(startDate, endDate, xpathFragment, format, fields);
        }

        /// <summary>
        /// Returns matching stored elements lazily and writes no export file. Because
        /// InternalXPathQuery holds m_LockObject while yielding from a file, the writer thread and
        /// Start and Stop wait for as long as a consumer is part-way through a file.
        /// </summary>
        public IEnumerable<XElement> XElementQuery(DateTime startDate, DateTime endDate, string xpathFragment)
        {
            // With startDate.Ticks 100 and endDate.Ticks 200 and no fragment, the final expression
            // is gps[@ticks >= 100 and @ticks <= 200], with both ends inclusive.
            string xpath = string.Format("gps[@ticks >= {0} and @ticks <= {1}", startDate.Ticks, endDate.Ticks);
            if (!string.IsNullOrEmpty(xpathFragment))
            {
                xpath += "and " + xpathFragment;
            }
            xpath += "]";
            return InternalXPathQuery(xpath, startDate, endDate);
        }
        #endregion

        #region Worker Thread Methods

        /// <summary>
        /// On a 10 s timeout, signaled is false and nothing is re-evaluated, so decisions happen
        /// only after a Set. Recording runs when the service is enabled, a database path exists,
        /// and the mode is continuous, or the mode is on-recording while any video source is
        /// recording. The finally block stops recording even if the loop exits through an
        /// exception.
        /// </summary>
        private void GpsRecorderThread()
        {
            try
            {
                while (m_GpsThreadRunning)
                {
                    bool signaled = m_GpsRecWaitHandle.WaitOne(10000);
                    // Re-checked after the wait because Dispose clears the flag and then signals.
                    // Without this check, the shutdown signal would be treated as a configuration
                    // change and could start recording again.
                    if (!m_GpsThreadRunning)
                    {
                        break;
                    }
                    if (signaled)
                    {
                        // is interrupted by config change
                        bool doStart = ServiceEnabled &&
                                       !string.IsNullOrEmpty(m_DatabaseBaseFilePath) &&
                                       ((this.RecordMode & RecordMode.RecordContinuous) == RecordMode.RecordContinuous ||
                                        ((this.RecordMode & RecordMode.RecordOnRecording) == RecordMode.RecordOnRecording && m_IsVideoRecording));

                        // Start and Stop are called only on a transition between the current state
                        // and the computed one.
                        if (m_IsStarted && !doStart)
                        {
                            Stop();
                        }
                        else if (!m_IsStarted & doStart)
                        {
                            Start();
                        }
                    }
                }
            }
            finally
            {
                if (m_IsStarted)
                {
                    Stop();
                }
            }
        }
        #endregion

        #region GpsRecorder Methods
        /// <summary>
        /// The whole start sequence runs under m_LockObject and returns true if recording is
        /// already on. It returns false only when no database path is set. Retention is registered
        /// before positions flow. Because m_IsStarted is set last, positions that arrive between
        /// subscribing and the end of Start are ignored by OnGpsDataUpdate.
        /// </summary>
        public bool Start()
        {
            lock (m_LockObject)
            {
                if (m_IsStarted)
                {
                    return true;
                }

                if (string.IsNullOrEmpty(m_DatabaseBaseFilePath))
                {
                    IonLogger.GetInstance().Log(TraceModule.eModuleGeneral, TraceLevel.eLevelMinimal, "Gps Recorder cannot start because the recording path is not valid.");
                    return false;
                }

                Groomer.GetInstance().ConfigureRetention(RecorderType.Metadata, "gps", Retention, Retention, ComputeRetentionTime, StrictRetentionTime);

                GpsManager.GetInstance().OnNewGpsPosition += OnGpsDataUpdate;

                // Resetting the sampling tick lets the first position after Start be queued at
                // once.
                m_SamplingTick = Environment.TickCount;
                // Must be cleared before the writer thread is created; the flag starts as true,
                // and the writer loop would exit immediately.
                m_StopWritePositionsToFile = false;

                if (m_WritePositionsToFileThreadStopHandler == null)
                {
                    m_WritePositionsToFileThreadStopHandler = new ThreadManagerStopHandler(WritePositionsToFileThreadStopHandler);
                }
                // The stop handler reports whether a stop was requested. The returned id lets Stop
                // end this thread.
                m_WritePositionsToFileThreadId = ThreadManager.GetInstance().CreateThread("WriteGpsPositionsToFile", new ThreadStart(WritePositionsToFile), true, m_WritePositionsToFileThreadStopHandler);

                EventManagerArgs args = new EventManagerArgs("GpsRecorder");
                args.Args["state"] = "Started";
                EventManager.GetInstance().Fire("GpsRecorder", "System/GpsRecorderStateChanged", args);

                m_IsStarted = true;
            }

            IonLogger.GetInstance().Log(TraceModule.eModuleGeneral, TraceLevel.eLevelInfo, "GPS Recorder started.");

            return true;
        }

        /// <summary>
        /// Unsubscribes first so nothing new is queued, then raises the stop flag, which the writer
        /// sees within its 2000 ms peek timeout, and waits up to 5000 ms. Positions still in
        /// m_PositionQueue are not cleared here, so they are written after the next Start.
        /// </summary>
        public bool Stop()
        {
            lock (m_LockObject)
            {
                if (!m_IsStarted)
                {
                    return true;
                }

                GpsManager.GetInstance().OnNewGpsPosition -= OnGpsDataUpdate;

                if (m_WritePositionsToFileThreadId != -1)
                {
                    m_StopWritePositionsToFile = true;
                    ThreadManager.GetInstance().StopThread(m_WritePositionsToFileThreadId, 5000);
                    m_WritePositionsToFileThreadId = -1;
                }

                m_IsStarted = false;

                EventManagerArgs args = new EventManagerArgs("GpsRecorder");
                args.Args["state"] = "Stopped";
                EventManager.GetInstance().Fire("GpsRecorder", "System/GpsRecorderStateChanged", args);
            }

            IonLogger.GetInstance().Log(TraceModule.eModuleGeneral, TraceLevel.eLevelInfo, "GPS Recorder stopped.");

            return true;
        }

        /// <summary>
        /// Handed to the groomer as a callback; it reads Retention on each call, so later changes
        /// to the setting are picked up.
        /// </summary>
        private UInt32 ComputeRetentionTime(object arg)
        {
            return Retention;
        }

        /// <summary>
        /// Converts one stored record into a GPX trkpt: long becomes lon, head becomes magvar, and
        /// ticks become the time element. The T and Z in that time format are literal. Attributes
        /// lat, long, ticks, speed, acc and status must exist, or .Value throws on null. Missing
        /// head, ele and sat are left out, and a missing accuracy is written as 0.
        /// </summary>
        private void WriteTrackpoint(StreamWriter sw, XElement elem)
        {
            sw.WriteLine("<trkpt lat='{0}' lon='{1}'>", elem.Attribute("lat").Value, elem.Attribute("long").Value);
            sw.WriteLine("<time>{0}</time>", new DateTime(Convert.ToInt64(elem.Attribute("ticks").Value)).ToString("yyyy-MM-ddTHH:mm:ssZ"));

            if (elem.Attribute("head") != null)
            {
                sw.WriteLine("<magvar>{0}</magvar>", elem.Attribute("head").Value);
            }

            if (elem.Attribute("ele") != null)
            {
                sw.WriteLine("<ele>{0}</ele>", elem.Attribute("ele").Value);
            }

            if (elem.Attribute("sat") != null)
            {
                sw.WriteLine("<sat>{0}</sat>", elem.Attribute("sat").Value);
            }

            sw.WriteLine("<extension><speed>{0}</speed><acc>{1}</acc><status>{2}</status><ticks>{3}</ticks><accuracy>{4}</accuracy></extension>",
                         elem.Attribute("speed").Value,
                         elem.Attribute("acc").Value,
                         elem.Attribute("status").Value,
                         elem.Attribute("ticks").Value,
                         elem.Attribute("accuracy") != null ? elem.Attribute("accuracy").Value : "0");

            sw.WriteLine("</trkpt>");
        }

        /// <summary>
        /// Writes the results to a new file named by a fresh GUID with a .dat extension in the
        /// export folder of the common private store, and returns its path without deleting it
        /// afterwards. Gpx writes a gpx/trk document and Xml writes a metadata root with one gps
        /// element per record. Any other format leaves the file empty.
        /// </summary>
        private string InternalQuery(
            DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format, string[] fields)
        {
            // The folder is created on first use, so the StreamWriter below can create the result
            // file.
            var exportDir = new DirectoryInfo(Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Constants.CommonStoreId), true).FullName, "export"));
            if (exportDir != null && !exportDir.Exists)
            {
                exportDir.Create();
            }
            string resultPath = Path.Combine(exportDir.FullName, Guid.NewGuid().ToString() + ".dat");

            // The device name fills the GPX metadata name. The as cast yields null if the property
            // value is not a string.
            var objDescr = ServiceManager.GetInstance().GetPropertyDescription("system.devicename");
            string deviceName = objDescr.Value as String;

            string xpath = string.Format("gps[@ticks >= {0} and @ticks <= {1}", startDate.Ticks, endDate.Ticks);
            if (!string.IsNullOrEmpty(xpathFragment))
            {
                xpath += "and " + xpathFragment;
            }
            xpath += "]";

            // trackpoints
            using (StreamWriter sw = new StreamWriter(resultPath))
            {
                // The GPX header includes the OEM name from the board as author, and the export
                // time in UTC as metadata time.
                if (format == MetadataOutputFormat.Gpx || format == MetadataOutputFormat.Gpx)
                {
                    BoardInfoString oemName = new BoardInfoString();
                    BoardInfoWrapper.GetOemName(ref oemName);

                    sw.WriteLine("<gpx xmlns=\"http://www.topografix.com/GPX/1/1\" version=\"1.1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
                    sw.WriteLine("<metadata>");
                    sw.WriteLine("<name>{0}</name>", deviceName);
                    sw.WriteLine("<author><name>{0}</name></author>", oemName.value);
                    sw.WriteLine("<time>{0}</time>", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                    sw.WriteLine("</metadata>");
                    sw.WriteLine("<trk>");
                }
                else if (format == MetadataOutputFormat.Xml)
                {
                    // The provider attribute identifies the records as GPS metadata for whoever
                    // parses the Xml export.
                    sw.WriteLine("<metadata provider='{0}'>", MetadataProvider.Gps);
                }

                //making some post-processing here to merge into 
                //track segment (<trkseg>) all trackpoints (<trkpt>) which are subsequent and share the same GPS_STATUS
                string temp_gps_status = string.Empty;
                // Tracks whether a trkseg is open, so the footer closes it. Status is compared
                // case-insensitively with the previous record's status: a run of statuses A, A, B
                // gives one segment with two points, then a closing tag, then a second segment
                // with one point. The first record never writes a closing tag, because the
                // previous status is still empty.
                bool opentrkseg = false;

                // Records come file by file in the order the index returns them, and in file order
                // within each file.
                foreach (XElement elem in InternalXPathQuery(xpath, startDate, endDate))
                {
                    if (format == MetadataOutputFormat.Gpx || format == MetadataOutputFormat.Gpx)
                    {
                        if (String.Compare(temp_gps_status, elem.Attribute("status").Value, true) == 0)
                        {
                            WriteTrackpoint(sw, elem);
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(temp_gps_status))
                            {
                                sw.WriteLine("</trkseg>");
                                opentrkseg = false;
                            }
                            sw.WriteLine("<trkseg>");
                            opentrkseg = true;
                            WriteTrackpoint(sw, elem);
                        }
                    }
                    else if (format == MetadataOutputFormat.Xml)
                    {
                        // With no field list, the date is derived from ticks with no zone suffix.
                        // Missing ele, sat and head become empty strings, and a missing accuracy
                        // becomes 0.
                        if (fields == null || fields.Length == 0)
                        {
                            sw.WriteLine(string.Format("<gps ticks='{0}' date='{1}' status='{2}' acc='{3}' speed='{4}' lat='{5}' long='{6}' ele='{7}' sat='{8}' head='{9}' accuracy='{10}'/>",
                                       elem.Attribute("ticks").Value,
                                       new DateTime(Convert.ToInt64(elem.Attribute("ticks").Value)).ToString("yyyy-MM-ddTHH:mm:ss"),
                                       elem.Attribute("status").Value,
                                       elem.Attribute("acc").Value,
                                       elem.Attribute("speed").Value,
                                       elem.Attribute("lat").Value,
                                       elem.Attribute("long").Value,
                                       elem.Attribute("ele") != null ? elem.Attribute("ele").Value : string.Empty,
                                       elem.Attribute("sat") != null ? elem.Attribute("sat").Value : string.Empty,
                                       elem.Attribute("head") != null ? elem.Attribute("head").Value : string.Empty,
                                       elem.Attribute("accuracy") != null ? elem.Attribute("accuracy").Value : "0"));
                        }
                        else
                        {
                            // Requested fields are written in the caller's order, and names absent
                            // from the record get n.a. For example, fields lat and foo give <gps
                            // lat='…' foo='n.a' />.
                            sw.Write("<gps");
                            foreach (string element in fields)
                            {
                                if (elem.Attribute(element) != null)
                                {
                                    sw.Write(" {0}='{1}' ", element, elem.Attribute(element).Value);
                                }
                                else
                                {
                                    sw.Write(" {0}='n.a' ", element);
                                }
                            }
                            sw.Write("/>\r\n");
                        }
                    }

                    // Updated for every record in every format, although only the Gpx branch reads
                    // it.
                    temp_gps_status = elem.Attribute("status").Value;
                }

                // A segment is closed only if at least one point was written; an empty result
                // gives an empty trk element.
                if (format == MetadataOutputFormat.Gpx || format == MetadataOutputFormat.Gpx)
                {
                    if (opentrkseg)
                    {
                        sw.WriteLine("</trkseg>");
                    }
                    sw.WriteLine("</trk>");
                    sw.WriteLine("</gpx>");
                }
                else if (format == MetadataOutputFormat.Xml)
                {
                    sw.WriteLine("</metadata>");
                }

                sw.Close();
            }

            return resultPath;
        }

        /// <summary>
        /// The index supplies the daily files covering the range, and files missing on disk are
        /// skipped. Each file is read under m_LockObject, so no sample is appended to it mid-read.
        /// </summary>
        private IEnumerable<XElement> InternalXPathQuery(string xpath, DateTime startDate, DateTime endDate)
        {
            var databases = MetadataRecorderIndex.GetInstance().GetDatabaseFiles(MetadataProvider.Gps, startDate, endDate);
            foreach (string databasePath in databases)
            {
                if (File.Exists(databasePath))
                {
                    // this need locking when Stop is called within WritePositionsToFile 
                    lock (m_LockObject)
                    {
                        foreach (XElement element in XmlFragmentXPathReader.Query(databasePath, xpath))
                        {
                            yield return element;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when Stop has raised the stop flag.
        /// </summary>
        private bool WritePositionsToFileThreadStopHandler(int threadId, Exception e)
        {
            if (m_StopWritePositionsToFile)
            {
                return true;
            }
            m_StopWritePositionsToFile = false;
            return false;
        }

        /// <summary>
        /// Peeks rather than dequeues, so a position leaves the queue only after it is written. A
        /// null peek after the 2000 ms timeout just loops, re-checking the stop flag. An online fix
        /// keeps its own timestamp; any other status is stamped with the current UTC time, which
        /// also picks its daily file.
        /// </summary>
        private void WritePositionsToFile()
        {
            DateTime lastErrorLogMessage = DateTime.MinValue;
            IMetadataRecorderIndex index = MetadataRecorderIndex.GetInstance();

            string currentPath = string.Empty;
            string databaseFile = string.Empty;

            while (!m_StopWritePositionsToFile)
            {
                try
                {
                    GpsPosition position = null;
                    position = m_PositionQueue.PeekBlock(2000);
                    if (position == null)
                    {
                        continue;
                    }

                    DateTime positionTimestamp;
                    if (position.Status == GpsStatus.Online)
                    {
                        positionTimestamp = position.Timestamp;
                    }
                    else
                    {
                        positionTimestamp = DateTime.UtcNow;
                    }

                    try
                    {
                        // Each sample becomes one element with attributes; its ticks attribute is
                        // what queries filter on.
                        XElement gps = new XElement("gps",
                                                    new XAttribute("long", position.Longitude),
                                                    new XAttribute("lat", position.Latitude),
                                                    new XAttribute("ele", position.Elevation),
                                                    new XAttribute("sat", position.Satellite),
                                                    new XAttribute("speed", position.Speed),
                                                    new XAttribute("acc", position.Acceleration),
                                                    new XAttribute("head", position.Heading),
                                                    new XAttribute("accuracy", position.Accuracy),
                                                    new XAttribute("status", position.Status),
                                                    new XAttribute("ticks", positionTimestamp.Ticks.ToString()));

                        // Under the lock, the target file is switched when the position's day of
                        // month differs from the last write or the base path has changed. On the
                        // first pass the switch always happens, because currentPath starts empty.
                        // Each element is appended as its own line with no root element. That is
                        // why the reader parses the files as fragments.
                        lock (m_LockObject)
                        {
                            //
                            // Change destination database when day changes or device is switched
                            //
                            if (m_LastWriteDate.Day != positionTimestamp.Day || currentPath != m_DatabaseBaseFilePath)
                            {
                                currentPath = m_DatabaseBaseFilePath;
                                // The file name uses the position's date, not the current date.
                                databaseFile = Path.Combine(currentPath, string.Format(c_DatabaseFileName, positionTimestamp.ToString("yyyy.MM.dd")));
                                m_LastWriteDate = positionTimestamp;

                                IonLogger.GetInstance().Log(
                                    TraceModule.eModuleGeneral,
                                    TraceLevel.eLevelInfo,
                                    "Change the current gps database to {0} and last timestamp is {1}",
                                    databaseFile,
                                    positionTimestamp.ToString("yyyy.MM.dd"));
                            }

                            //
                            // Write in database
                            //
                            if (!String.IsNullOrEmpty(databaseFile))
                            {
                                // The file is opened in append mode and closed for each sample, so
                                // no handle stays open between samples or across an archive
                                // switch.
                                using (StreamWriter writer = new StreamWriter(new System.IO.FileStream(databaseFile, FileMode.Append, FileAccess.Write)))
                                {
                                    writer.WriteLine(gps.ToString());
                                    writer.Flush();
                                    writer.Close();
                                }

                                // the element was written successfully into file
                                m_PositionQueue.Dequeue();

                                // Marks the timestamp in the index as Ready for online fixes and
                                // NoData otherwise, and saves the index after every sample.
                                index.AddOrUpdateIndex(MetadataProvider.Gps, positionTimestamp, position.Status == GpsStatus.Online ? MetadataSourceStatus.Ready : MetadataSourceStatus.NoData);
                                index.SaveIndex();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed write clears the whole queue. Without the clear, the peeked
                        // position would stay at the head and be retried on every pass. The full
                        // exception is logged each time, and the short sleep spaces out the
                        // retries.
                        DateTime now = DateTime.Now;
                        // only log the error once in every 30 min, in order to not to flood the logs
                        if ((now - lastErrorLogMessage).Ticks > 18000000000) // 30min
                        {
                            IonLogger.GetInstance().Log(TraceModule.eModuleEvents, TraceLevel.eLevelWarning, "Error writing position: long: {0} - lat: {1} - speed: {2} - timestamp: {3}",
                                                        position.Longitude, position.Latitude, position.Speed, position.Timestamp.ToString(CultureInfo.InvariantCulture));
                            lastErrorLogMessage = now;
                        }

                        IonLogger.GetInstance().Log(TraceModule.eModuleEvents, TraceLevel.eLevelError, e.ToString());
                        m_PositionQueue.Clear();
                        Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    // Catches failures outside the write block, such as from PeekBlock, so that
                    // the loop keeps running until stopped.
                    IonLogger.GetInstance().Log(TraceModule.eModuleEvents, TraceLevel.eLevelWarning, string.Format("Error WritePositionsToFile : {0}", e));
                }
            }

        }

        /// <summary>
        /// Throttles positions to one per Sampling interval. tickCount - m_SamplingTick &gt; 0 is
        /// an int difference, so it stays correct when TickCount wraps. With Sampling 5 and a
        /// position accepted at tick 10000, the next limit is 15000: tick 14999 is rejected
        /// (difference -1) and 15001 is accepted. With Sampling 0, at most one position per
        /// millisecond tick is queued. The cast requires a GpsPosition and throws for any other
        /// IGpsPosition.
        /// </summary>
        private void OnGpsDataUpdate(IGpsPosition position)
        {
            if (m_IsStarted)
            {
                int tickCount = Environment.TickCount;

                if (tickCount - m_SamplingTick > 0)
                {
                    m_PositionQueue.Enqueue((GpsPosition)position);
                    m_SamplingTick = (int)(tickCount + (Sampling * 1000));
                }
            }
        }

        /// <summary>
        /// The path is the active archive's base path plus the device serial, or null when no
        /// active archive exists. A null path makes the control thread's doStart false and Start
        /// refuse to run. The control thread is always signalled, and the writer picks up a changed
        /// path on its next sample.
        /// </summary>
        private void ConfigureRecordingPath()
        {
            if (m_RecordingStorage?.ArchiveConfiguration?.IsActiveArchiveAvailable ?? false)
            {
                m_DatabaseBaseFilePath = Path.Combine(m_RecordingStorage.ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, m_DeviceSerial);
                IonLogger.GetInstance().Log(TraceModule.eModuleGeneral, TraceLevel.eLevelMinimal, "Gps Recorder: Set the current recording path to {0}", m_DatabaseBaseFilePath);
            }
            else
            {
                m_DatabaseBaseFilePath = null;
                IonLogger.GetInstance().Log(TraceModule.eModuleGeneral, TraceLevel.eLevelMinimal, "Gps Recorder: Stop recording because no recording archive is available");
            }

            m_GpsRecWaitHandle.Set();
        }
        #endregion
        #region IRecordingStorageHandler Interface
        /// <summary>
        /// Only the first storage is taken; later registrations are ignored while one is held.
        /// Handlers are attached before the path is computed, so later archive changes also
        /// recompute it.
        /// </summary>
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            if (m_RecordingStorage == null)
            {
                m_RecordingStorage = recordingStorage;
                m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged += ArchiveConfiguration_OnArchiveConfigurationChanged;
                m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;
                ConfigureRecordingPath();
            }
        }

        /// <summary>
        /// Ignored unless the given storage is the registered one. Afterwards the path becomes
        /// null, so the control thread stops recording.
        /// </summary>
        public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            if (m_RecordingStorage == recordingStorage)
            {
                m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged -= ArchiveConfiguration_OnArchiveConfigurationChanged;
                m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged -= ArchiveConfiguration_OnActiveArchiveChanged;
                m_RecordingStorage = null;
                ConfigureRecordingPath();
            }
        }
        /// <summary>
        /// Any change to the active archive recomputes the path and wakes the control thread.
        /// </summary>
        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            ConfigureRecordingPath();
        }

        /// <summary>
        /// Configuration changes are handled the same way as active-archive changes.
        /// </summary>
        private void ArchiveConfiguration_OnArchiveConfigurationChanged(RecorderType recorderType)
        {
            ConfigureRecordingPath();
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Guards m_IsStarted transitions, the writer's file switching and appends, and the reading
        /// of database files by queries.
        /// </summary>
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Filled by OnGpsDataUpdate and drained by WritePositionsToFile; it is constructed with 5
        /// as its argument.
        /// </summary>
        private readonly SampleBlockingQueue<GpsPosition> m_PositionQueue = new SampleBlockingQueue<GpsPosition>(5);
        private int m_WritePositionsToFileThreadId = -1;
        /// <summary>
        /// Starts as true, so no writer loop runs until Start clears it.
        /// </summary>
        private bool m_StopWritePositionsToFile = true;
        private bool m_IsStarted = false;
        /// <summary>
        /// Derived from m_VideoRecordingStates: true while any source's last reported state is on.
        /// </summary>
        private bool m_IsVideoRecording = false;
        private readonly Dictionary<string, bool> m_VideoRecordingStates = new Dictionary<string, bool>();
        /// <summary>
        /// Only its day of month is compared, to decide when to change to a new daily file.
        /// </summary>
        private DateTime m_LastWriteDate = DateTime.UtcNow;
        private IRecordingStorage m_RecordingStorage = null;
        #endregion

        #region ThreadId and ThreadRunning
        private Int32 m_GpsThreadId = -1;
        private Boolean m_GpsThreadRunning = false;

        #endregion
        #region EventSubscriber Methods

        /// <summary>
        /// Keeps the last state per source, where only the exact string on counts as recording.
        /// With sources a on and b off the flag is true; after a reports off it becomes false. The
        /// handler assumes EventManagerArgs carrying source and state keys; otherwise the cast or
        /// lookup fails.
        /// </summary>
        private void OnVideoRecordingStateChanged(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            var source = (string)args["source"];
            var state = ((string)args["state"]).Equals("on");

            m_VideoRecordingStates[source] = state;
            m_IsVideoRecording = m_VideoRecordingStates.Values.Any(s => s);
            // in case there is a state change, signal the worker thread
            m_GpsRecWaitHandle.Set();
        }

        /// <summary>
        /// Subscribes only to video input recording-state changes, which drive the on-recording
        /// mode.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var subscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("VideoInput/RecordingStateChanged", this.OnVideoRecordingStateChanged),
            };
            return subscribers.GetEnumerator();
        }
        #endregion

    }


    /// <summary>
    /// Lazily yields the elements from a rootless XML file that match an XPath. Each top-level
    /// element is wrapped in its own XDocument, so the expression is evaluated from that document
    /// root: a relative gps[...] matches the record element itself. DTDs are prohibited and no
    /// resolver is set. The reader is disposed when enumeration ends or the enumerator is disposed.
    /// </summary>
    internal static class XmlFragmentXPathReader
    {
        public static IEnumerable<XElement> Query(string path, string xpath)
        {
            var expression = XPathExpression.Compile(xpath);
            var settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null // will raise exception if external xml specified with DOCTYPE
            };

            using (var reader = XmlReader.Create(path, settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // ReadFrom leaves the reader on the node after the element, and the loop's
                        // next Read moves past that node; in files from WritePositionsToFile, that
                        // node is the line break between elements.
                        if (XNode.ReadFrom(reader) is XElement element)
                        {
                            // For <gps ticks='150' …/> and gps[@ticks >= 100 and @ticks <= 200],
                            // the navigator starts at the new document root, its gps child
                            // matches, and that element is yielded.
                            var navigator = new XDocument(element).CreateNavigator();
                            var matches = navigator.Select(expression);
                            while (matches.MoveNext())
                            {
                                if (matches.Current.UnderlyingObject is XElement match)
                                {
                                    yield return match;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
