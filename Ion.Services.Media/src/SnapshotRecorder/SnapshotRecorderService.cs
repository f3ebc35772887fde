using Ion.Services.Core.Common;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Transactions;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.SnapshotRecorder
{
    [DisplayName("Snapshot Recorder Service")]
    [Description("Snapshot Recorder Service")]
    [ServiceIdentifier("SnapshotRecorderService")]
    [ServiceCategory("B4C7AE6B-36E4-4AAA-B4D2-9096CFF10DA5")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.SnapshotRecorderServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("SnapshotRecorderService", "SnapshotRecorder", "internalservice", "Internal Services", HealthCheckState.unknown)]
    [EventPublisher("System/SnapshotArchiveStorageInitialized")]
    public partial class SnapshotRecorderService : BaseService, ISnapshotRecorder, IEventSubscribers, IStatisticProviders, IRecordingStorage, IStorageObserver
    {
        #region Constructor
        /// <summary>
        /// Default SnapshotRecorderService constructor
        /// </summary>
        public SnapshotRecorderService()
            : base("snapshotrecorder", true)
        {
            BoardInfoString boardSerial = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.System, ref boardSerial);
            // Lower-cased board serial; it names the per-device folder under the archive
            // directory.
            m_DeviceSerial = boardSerial.ToString().ToLower();

            m_Groomer = Ion.Framework.Core.Groomer.GetInstance();
            m_Logger = IonLogger.GetInstance();

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("RecorderState");
            AddPropertyRegInfo("StorageSupported");
            AddPropertyRegInfo("ArchiveProfile");
            AddPropertyRegInfo("GroomingMethod");
            AddPropertyRegInfo("Retention");
            AddPropertyRegInfo("StrictRetentionTime");
        }
        #endregion Constructor

        #region Definitions

        /// <summary>
        /// One captured frame waiting in m_JpegList for the recorder thread.
        /// </summary>
        internal class JpegInfo
        {
            /// <summary>
            /// Stand-alone frame: empty session id, both first and last of its own session.
            /// </summary>
            public JpegInfo(MemoryStream image, DateTime date, string videoInput) : this(image, date, videoInput, Guid.Empty, true, true) { }
            public JpegInfo(MemoryStream image, DateTime date, string videoInput, Guid sessionId, bool isFirstImageOfSession, bool isLastImageOfSession)
            {
                Image = image;
                Date = date;
                VideoInput = videoInput;
                SessionId = sessionId;
                IsFirstImageOfSession = isFirstImageOfSession;
                IsLastImageOfSession = isLastImageOfSession;
            }

            public MemoryStream Image { get; private set; }
            public DateTime Date { get; private set; }
            public string VideoInput { get; private set; }
            public Guid SessionId { get; private set; }
            /// <summary>
            /// Settable so the burst loop can mark the last frame after collecting them all.
            /// </summary>
            public bool IsFirstImageOfSession { get; set; }
            public bool IsLastImageOfSession { get; set; }
        }

        #endregion Definitions

        #region Constants

        //! Jpeg image file name suffix format.
        private readonly string c_SnapshotFileName = "_{0}.jpg";

        //! Board numbers 100 and above are external boards
        private const int c_ExternalBoardMin = 100;

        #endregion // Constants

        #region Variables

        //! Name of the snapshot archive directory
        private const string c_ArchiveName = "IonSnapshotArchive";
        private readonly string m_DeviceSerial;

        //! SnapshotRecorder input dictionary
        private readonly Dictionary<string, SnapshotRecorderInput> m_SnapshotRecorderInputsByVideoInput = new Dictionary<string, SnapshotRecorderInput>();
        //! SnapshotRecorder inputs lock
        private readonly object m_LockSnapshotRecorderInputs = new object();

        /// <summary>
        /// Keyed by IVideoInput.ToString(); snapshots are accepted only for inputs present here.
        /// </summary>
        private readonly SortedList<string, IVideoInput> m_VideoInputs = new SortedList<string, IVideoInput>();

        private SnapshotRecorderInputConfiguration m_DefaultInputConfig;
        private RecorderStatus m_RecorderState = RecorderStatus.Disabled;
        private ISnapshotIndex m_SnapshotIndex;
        private ArchiveConfiguration m_ArchiveConfiguration;

        /// <summary>
        /// -1 means no init or data store update thread is running.
        /// </summary>
        private int m_SnapshotRecorderInitThreadId = -1;

        private IGroomer m_Groomer;

        private bool m_Disposed;
        /// <summary>
        /// These three are keyed by video input name; they hold the brightness-filter capture
        /// thread, its waiting flag and the filter state per input.
        /// </summary>
        private readonly Dictionary<string, int> m_WaitForJpegThreadIdByVideoInput = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> m_CurrentlyWaitingForJpegByVideoInput = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> m_BrightnessFilterEnabledByVideoInput = new Dictionary<string, bool>();

        /// <summary>
        /// Null until BurstModeRecordThread starts.
        /// </summary>
        private SampleBlockingQueue<JpegInfo> m_JpegList;
        
        private int m_BurstModeRecordThreadId = -1;

        private IMediaProvider m_MediaProvider;

        #endregion // Variables

        /// <summary>
        /// Perform one time configuration of the Snapshot Recorder Service.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "SnapshotRecorderServiceConfiguration.xml", "SnapshotRecorderInputConfiguration.xml" },
                               new string[] { "SnapshotRecorderServiceConfiguration", "SnapshotRecorderInputConfiguration" }, Resource.ResourceManager);


                m_Configuration = Configuration.Retrieve("SnapshotRecorderService", this.GetType().Name, typeof(SnapshotRecorderServiceConfiguration), false);

                // Force the configuration with the ArchiveBasePath
                var archiveProfiles = m_Configuration["ArchiveProfiles"] as string;
                // The archive configuration comes from the persisted profiles string;
                // ArchiveDirectoryName names the archive folder under each storage root.
                m_ArchiveConfiguration = new ArchiveConfiguration(RecorderType.Snapshot, archiveProfiles, ArchiveDirectoryName);

                // Set current archive to fixed base path as it can be changed remotely
                if (!string.IsNullOrEmpty(Convert.ToString(m_Configuration["SnapshotArchiveBasePath"])))
                {
                    // Reconciles the saved fixed base path with the active profile. If the saved
                    // path's archive is available, it becomes active. Otherwise the saved path is
                    // overwritten with the active one and persisted, so the two agree after
                    // start-up.
                    var basePath = Convert.ToString(m_Configuration["SnapshotArchiveBasePath"]);
                    if ((m_ArchiveConfiguration.ActiveArchiveProfile != null) && (string.Compare(basePath, m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, true) != 0))
                    {
                        if (m_ArchiveConfiguration.IsSpecificArchiveAvailable(basePath))
                        {
                            m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.GetArchiveProfile(basePath);
                        }
                        else
                        {
                            m_Configuration["SnapshotArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                            Persist();
                        }
                    }
                }

                // Subscribed only after the reconciliation above, so changing ActiveArchiveProfile
                // there cannot reach the handler.
                m_ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;

                // Input id "-1" holds the defaults applied to every newly created recorder input.
                m_DefaultInputConfig = (SnapshotRecorderInputConfiguration)Configuration.Retrieve("-1", "SnapshotRecorderInput", typeof(SnapshotRecorderInputConfiguration), true);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Exception in InitializeDatabase : {0}", ex.ToString());

                // Set health check
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);

                return false;
            }

            try
            {
                // Health check
                if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
                {
                    // Unknown is raised to OK only here, so a Failed state set earlier by this
                    // service is kept.
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("Exception in InitializeDatabase while setting health check state : {0}", ex), new object[0]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Change archive embedded configuration.
        /// Must be called within a TransactionScope on the client
        /// </summary>
        /// <param name="archiveProfiles"></param>
        public void UpdateArchiveConfiguration(List<ArchiveProfile> archiveProfiles)
        {
            // The in-memory profiles change before the transaction. If the caller's transaction
            // later aborts, the persisted value is rolled back but the in-memory profiles are not.
            m_ArchiveConfiguration.UpdateProfiles(archiveProfiles);

            // Required joins the client's ambient transaction, so the store write commits only
            // when the caller's transaction does.
            using (var tran = new TransactionScope(TransactionScopeOption.Required))
            {
                lock (m_LockService)
                {
                    m_Configuration["ArchiveProfiles"] = m_ArchiveConfiguration.ToString();
                }
                tran.Complete();
            }
            // This id is shared with the InitRec thread started at boot. An update therefore also
            // stops an initialization still in progress before starting the data store update
            // thread.
            var currentThreadId = m_SnapshotRecorderInitThreadId;
            if (currentThreadId != -1)
            {
                // Waits up to 5 s for the previous thread to stop.
                ThreadManager.GetInstance().StopThread(currentThreadId, 5000);
            }
            m_SnapshotRecorderInitThreadId = ThreadManager.GetInstance().CreateThread("Snapshot.DataStoreUpdated", DataStoreUpdated, true);
        }

        /// <summary>
        /// Event handler of ActiveArchiveChanged occuring on configuration.
        /// </summary>
        /// <param name="recorderType">Archive configuration changed</param>
        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            // A null active profile keeps the saved base path as it is; the status event is still
            // raised, with an empty archive.
            if (m_ArchiveConfiguration.ActiveArchiveProfile != null)
            {
                // Persist fixed shapshot archive base path (not possible in auto mode)
                m_Configuration["SnapshotArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                Persist();
            }

            // Raise just in case active or selected archive change on config
            // Using these event arguments
            EventManagerArgs evtArg = new EventManagerArgs(RecorderType.Snapshot.ToString());
            evtArg["source"] = RecorderType.Snapshot.ToString();
            evtArg["state"] = RecorderStatus.ArchiveChanged.ToString();
            evtArg["archive"] = m_ArchiveConfiguration.ActiveArchiveProfile == null ? string.Empty : m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
            RaiseEvent(RecorderType.Snapshot.ToString(), "Recorder/RecorderStatusChanged", evtArg);
        }

        /// <summary>
        /// Configures the service state and registers it with the service manager.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                IThreadManager threadMgr = ThreadManager.GetInstance();

                m_Disposed = false;

                base.Initialize();

                // The RecorderState setter raises an event that reads m_ArchiveConfiguration, so
                // InitializeDatabase must have succeeded before Initialize.
                RecorderState = RecorderStatus.Disabled;

                m_SnapshotIndex = SnapshotIndex.GetInstance();
                // The index, the storage manager (storage profiles, drive checks) and its drive
                // changes follow the archive of the recorder.
                ((IRecordingStorageHandler)m_SnapshotIndex).RegisterRecordingStorage(this);
                StorageManager.GetInstance().RegisterRecordingStorage(this);
                StorageManager.GetInstance().RegisterStorageObserver(this);

                m_MediaProvider = m_SvcMgr.GetService("VideoInputManagerService") as IMediaProvider;
                // Starts the burst writer thread, which creates m_JpegList; captures must not be
                // queued before this.
                m_BurstModeRecordThreadId = threadMgr.GetPoolThread(threadMgr.SystemThreadPoolId, "BurstModeRecord", BurstModeRecordThread);
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, "Snapshot initialization error", ex);
                return false;
            }

            // Health check
            if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            }

            return true;
        }

        /// <summary>
        /// Tears down the service and unregister from any internal references.
        /// </summary>
        public override void Shutdown()
        {
            // Set first, so the RecorderState setter stops raising events and DataStoreUpdated
            // returns early while shutdown runs.
            m_Disposed = true;

            // Stop Snapshot recorder init thread
            if (m_SnapshotRecorderInitThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_SnapshotRecorderInitThreadId, 5000);
                m_SnapshotRecorderInitThreadId = -1;
            }
            if (m_BurstModeRecordThreadId != -1)
            {
                ThreadManager.GetInstance().StopThread(m_BurstModeRecordThreadId, 5000);
                m_BurstModeRecordThreadId = -1;
            }
            // Stops the brightness-filter capture threads; their flags and ids stay in the
            // dictionaries.
            var runningThreadIds = m_WaitForJpegThreadIdByVideoInput.Values.Where(x => x != -1).ToList();
            foreach (var threadId in runningThreadIds)
            {
                ThreadManager.GetInstance().StopThread(threadId, 5000);
            }

            // Stop snapshot recorder VI
            Enabled = false;

            // Enabled = false above queues DisableRecorder on a pool thread that may run after
            // m_Groomer is cleared here. DisableRecorder copes with that through m_Groomer?.
            m_Groomer.UnRegisterStorageFullUpdate(RecorderType);
            m_Groomer = null;

            StorageManager.GetInstance().UnregisterStorageObserver(this);
            StorageManager.GetInstance().UnregisterRecordingStorage(this);
            ((IRecordingStorageHandler)m_SnapshotIndex).UnregisterRecordingStorage(this);
            m_SnapshotIndex.Dispose();

            base.Shutdown();
        }

        /// <summary>
        /// Returns true if the component can be accessed with the specified alternateProperty
        /// </summary>
        /// <param name="alternatePropertyName">Property name of the media component.</param>
        /// <returns>True if the part number is a valid part number for this system.</returns>
        public override bool IsComponentValid(string alternatePropertyName)
        {
            string[] parts = alternatePropertyName.Split('.');
            string[] stringParts = parts[0].Split('_');

            return false;
        }

        /// <summary>
        /// Returns a collection of property keys with values for all the properites of this object.
        /// </summary>
        /// <returns>The collection will have an entry for each property of this object.  The key for 
        /// each entry will be the parameter string and the transient path. The value for each entry 
        /// will be the value of that property.</returns>
        /// <param name="propertyNames">
        /// The properties to save.
        /// </param>
        /// This method is used to save configuration of the object.
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            var descriptors = base.SaveProperties(propertyNames);

            try
            {
                lock (m_LockSnapshotRecorderInputs)
                {
                    foreach (var input in m_SnapshotRecorderInputsByVideoInput.Values)
                    {
                        var inputProperties = input.Persist();
                        if (inputProperties != null)
                        {
                            // If the base returns null, the first input's list becomes the result,
                            // and later inputs are appended to it.
                            if (descriptors != null)
                            {
                                descriptors.AddRange(inputProperties);
                            }
                            else
                            {
                                descriptors = inputProperties;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, ex);
            }

            return descriptors;
        }

        /// <summary>
        /// Returns the reflected object
        /// </summary>
        /// <param name="propertyName">Property name of the device configuration.</param>
        /// <param name="alternatePropertyName">Alternate property name for the snapshot recorder input object.</param>
        /// <param name="instance">Snapshot recorder input object owning the property</param>
        /// <returns>Snapshot recorder input object property info</returns>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            // Names not starting with "videoinput_" go to the base lookup. Input names must
            // contain a '.', as in "videoinput_1:0.enabled"; otherwise Substring throws.
            if (!alternatePropertyName.StartsWith("videoinput_"))
            {
                return base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            }

            PropertyInfo info = null;
            instance = null;

            var videoInput = alternatePropertyName.Substring(0, alternatePropertyName.IndexOf('.'));

            // Both info and instance stay null for unknown inputs.
            if (videoInput != null && GetSnapshotRecorderInput(videoInput) != null)
            {
                lock (m_LockSnapshotRecorderInputs)
                {
                    info = m_SnapshotRecorderInputsByVideoInput[videoInput].GetType().GetProperty(propertyName);
                }
                instance = GetSnapshotRecorderInput(videoInput);
            }

            return info;
        }

        /// <summary>
        /// Allows custom export of the settings 
        /// </summary>
        /// <param name="writer">Writer</param>
        /// <param name="memory">True if exporting from in-memory store, false if exporting from the config store</param>
        public override void ExportConfiguration(StreamWriter writer, bool memory)
        {
            if (m_Configuration != null)
            {
                m_Configuration.Export(writer, memory);
            }

            lock (m_LockSnapshotRecorderInputs)
            {
                foreach (var input in m_SnapshotRecorderInputsByVideoInput)
                {
                    input.Value.Export(writer, memory);
                    // An export from the config store writes only the first input; an in-memory
                    // export writes all of them.
                    if (!memory) break;
                }
            }
        }

        /// <summary>
        /// Validates the Configuration
        /// </summary>
        /// <returns>true if confguration is valid else false</returns>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Return true if Snapshot is enabled
        /// </summary>
        /// <param name="videoInput">The video input name</param>
        /// <returns>true if Snapshot is enabled</returns>
        public bool IsSnapshotEnabled(string videoInput)
        {
            // Throws KeyNotFoundException for a video input name with no recorder input.
            return (Enabled && m_SnapshotRecorderInputsByVideoInput[videoInput].Enabled);
        }

        /// <summary>
        /// Return true if Burst Mode is enabled
        /// </summary>
        /// <param name="videoInput">The video input name</param>
        /// <returns>true if Burst Mode is enabled</returns>
        public bool IsBurstModeEnabled(string videoInput)
        {
            return m_SnapshotRecorderInputsByVideoInput[videoInput].BurstModeEnabled;
        }

        /// <summary>
        /// Record to file a non-burst snapshot
        /// </summary>
        /// <param name="videoInput">The video input name</param>
        /// <param name="ms">Jpeg frame to be saved</param>
        /// <param name="dateTime">Optional snapshot timestamp</param>
        public void SnapshotRecordToFile(string videoInput, MemoryStream ms, DateTime dateTime = new DateTime())
        {
            // Null or empty data, and inputs not in m_VideoInputs, are logged and dropped. No
            // session events are raised for them.
            if (ms == null)
            {
                IonLogger.GetInstance().Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Snapshot Recorder: No recording because no data of snapshot was received");
                return;
            }

            if (string.IsNullOrEmpty(videoInput) || !m_VideoInputs.ContainsKey(videoInput))
            {
                IonLogger.GetInstance().Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Snapshot Recorder: No recording because video input determined does not exist");
                return;
            }

            if (ms.Length == 0)
            {
                IonLogger.GetInstance().Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Snapshot Recorder: No recording because no data of snapshot was received (0 length)");
                return;
            }
            
            // If the snapshot recorder and video source are both enabled, activate the snapshot recorder.
            if (Enabled && m_VideoInputs[videoInput].Enabled && (RecorderState != RecorderStatus.Full))
            {
                // With no timestamp given, the event time and the file name each take their own
                // UtcNow, so they can differ by a few milliseconds.
                var startTime = dateTime == default(DateTime) ? DateTime.UtcNow : dateTime;
                
                // Start and end events fire even when GetFilename returns null because no archive
                // is available. In that case nothing is written between them.
                EventManagerArgs evtArgs = new EventManagerArgs("SnapshotRecorderService");
                evtArgs[EventArgsNames.SessionId] = Guid.NewGuid();
                evtArgs[EventArgsNames.SessionStartDateTime] = startTime;
                EventManager.GetInstance().Fire("SnapshotRecorderService", "System/RecorderStartOfSnapshotSession", evtArgs);
                
                // GetFilename also creates the day directory as a side effect.
                var filename = GetFilename(videoInput, dateTime);
                RecordToFileInternal(filename, ms, startTime, true);

                evtArgs[EventArgsNames.SessionEndDateTime] = DateTime.UtcNow;
                EventManager.GetInstance().Fire("SnapshotRecorderService", "System/RecorderEndOfSnapshotSession", evtArgs);
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Snapshot Recorder: No recording because Snapshot Recorder is desactivated");
            }
        }

        /// <summary>
        /// Record a burst snapshot
        /// </summary>
        /// <param name="videoInput">Video input name to use for snapshot grab</param>
        /// <param name="firstStream">First jpeg frame obtained for session</param>
        /// <param name="lastStream">Last jpeg frame obtained for session</param>
        /// <param name="mediaProvider">media provider used for server side jpeg stream for burst mode</param>
        public void BurstModeSnapshotBlock(string videoInput, MemoryStream firstStream, MemoryStream lastStream, IMediaProvider mediaProvider)
        {
            var evtArgs = new EventManagerArgs("SnapshotRecorderService");
            evtArgs[EventArgsNames.SessionId] = Guid.NewGuid();
            evtArgs[EventArgsNames.SessionStartDateTime] = DateTime.UtcNow;
            EventManager.GetInstance().Fire("SnapshotRecorderService", "System/RecorderStartOfSnapshotSession", evtArgs);

            bool firstStreamCopied = false;
            // Starting at -1000 makes the first gap look like at least 1000 ms, so the first frame
            // is requested without sleeping.
            long startTime = -1000;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();

            // Burst mode grab uses stream. Request frame streaming here if it was not done by OSD
            mediaProvider.RequestJpegStream(videoInput);

            // This initial stream is only what gets copied to lastStream when the loop body never
            // runs, for example when BurstModeTimeMs is zero or less.
            MemoryStream image = new MemoryStream();
            //Creating Jpeg List in which we will store each frame retrieved
            var jpegInfoList = new List<JpegInfo>();
            JpegInfo info = null;
            bool firstImageOfSession = true;
            // Frames are taken at most every 200 ms. The elapsed-time check runs before the sleep,
            // so the last frame can land slightly after BurstModeTimeMs. For example, a 1000 ms
            // burst asks for frames near 0, 200, 400, 600, 800 and 1000 ms.
            while (watch.ElapsedMilliseconds < m_SnapshotRecorderInputsByVideoInput[videoInput].BurstModeTimeMs)
            {
                // Sleeps only for what is left of the 200 ms slot. If a request took 150 ms, the
                // next sleep is 50 ms; if it took 200 ms or more, there is no sleep.
                if(watch.ElapsedMilliseconds - startTime < 200)
                {
                    Thread.Sleep((int)(200 - (watch.ElapsedMilliseconds - startTime)));
                }
                startTime = watch.ElapsedMilliseconds;

                // Every request gets a fresh stream, including failed ones. After the loop,
                // 'image' is therefore the last stream requested, not the last successful one.
                image = new MemoryStream();
                IonResult msResult = mediaProvider.RequestJpegToStream(videoInput, image);

                if (msResult == IonResult.SUCCESS)
                {
                    // Only the first successful frame goes to the caller's firstStream. If every
                    // request fails, firstStream stays untouched.
                    if (!firstStreamCopied)
                    {
                        image.Position = 0;
                        image.CopyTo(firstStream);
                        // Rewinds the stream after the copy so the queued JpegInfo shares a stream
                        // positioned at its start.
                        image.Position = 0;
                        firstStreamCopied = true;
                    }

                    // All frames of one burst carry the same session id as the start event fired
                    // above. Only the first successful frame is flagged as first.
                    info = new JpegInfo(image, DateTime.UtcNow, videoInput, (Guid)evtArgs[EventArgsNames.SessionId], firstImageOfSession, false);
                    firstImageOfSession = false;
                    jpegInfoList.Add(info);
                }

            }
            // Only the last successful frame is marked last. If no frame succeeded, nothing is
            // queued and no end-of-session event follows, even though the start event has already
            // fired.
            if (info != null)
            {
                info.IsLastImageOfSession = true;
            }
            // Frames are queued only after the whole burst is collected. Disk writes for a burst
            // therefore start after BurstModeTimeMs, on the BurstModeRecordThread.
            jpegInfoList.ForEach((jpegInfo) => m_JpegList.Enqueue(jpegInfo));

            // lastStream receives the last requested stream. If the final request failed, that
            // stream is empty and nothing is copied.
            image.Position = 0;
            image.CopyTo(lastStream);

            // Balances the RequestJpegStream made at the start of the burst.
            mediaProvider.ReleaseJpegStream(videoInput);
        }

        /// <summary>
        /// This method returns Snapshot information in the specified range
        /// </summary>
        /// <param name="unitWildcard">Unit filter</param>
        /// <param name="inputWildcard">VideoInput filter</param>
        /// <param name="startTime">Start DateTime</param>
        /// <param name="endTime">End DateTime</param>
        /// <param name="includeFilePath">If true, includes file path in archive entries. Must be set to false when calling from the client</param>
        /// <returns>List of archive entries corresponding to snapshots</returns>
        public List<IArchiveEntry> GetSnapshotListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath)
        {
            return m_SnapshotIndex.QueryForEntries(unitWildcard, inputWildcard, startTime, endTime, includeFilePath);
        }

        /// <summary>
        /// This method returns Snapshot information, including file paths, in the specified range
        /// </summary>
        /// <param name="unitWildcard">Unit filter</param>
        /// <param name="inputWildcard">VideoInput filter</param>
        /// <param name="startTime">Start DateTime</param>
        /// <param name="endTime">End DateTime</param>
        /// <returns>List of archive entries corresponding to snapshots</returns>
        public List<IArchiveEntry> GetSnapshotListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime)
        {
            return GetSnapshotListInfo(unitWildcard, inputWildcard, startTime, endTime, true);
        }

        #region ISnapshotRecorder Members

        /// <summary>
        /// This delegate type has been created to perform LockFile/UnlockFile/DeleteFile handler factorization
        /// </summary>
        /// <param name="InFiles">List of file to lock/unfile/delete in the snapshot.</param>
        /// <returns>Returns a list of file to lock/unfile/delete in the snapshot.</returns>
        private delegate List<string> FileAction(List<string> InFiles);

        /// <summary>
        /// Checks if the snapshot are already locked if not lock them.
        /// And writes the updated index.
        /// </summary>
        /// <param name="FilesToLock">List of files to lock.</param>
        /// <returns>Returns the list of files properly locked.</returns>
        private List<string> LockSnapshot(List<string> FilesToLock)
        {
            // Only files whose lock state the index reports as changed are returned. The index is
            // committed once per batch, under the service lock.
            List<string> lockedFiles = new List<string>();

            lock (m_LockService)
            {
                foreach (var FileToLock in FilesToLock)
                {
                    if (m_SnapshotIndex.OnFileUserLockUpdated(FileToLock, LockState.UserLocked))
                    {
                        lockedFiles.Add(FileToLock);
                    }
                }

                m_SnapshotIndex.ForceCommitIndex();
            }

            return lockedFiles;
        }

        /// <summary>
        /// Checks if the snapshot are already locked if yes unlock them.
        /// And writes the updated index.
        /// </summary>
        /// <param name="FilesToUnlock">List of files to unlock.</param>
        /// <returns>Returns the list of unlocked files.</returns>
        private List<string> UnlockSnapshot(List<string> FilesToUnlock)
        {
            List<string> unlockedFiles = new List<string>();

            lock (m_LockService)
            {
                foreach (var FileToUnlock in FilesToUnlock)
                {
                    if (m_SnapshotIndex.OnFileUserLockUpdated(FileToUnlock, LockState.Unlocked))
                    {
                        unlockedFiles.Add(FileToUnlock);
                    }
                }

                m_SnapshotIndex.ForceCommitIndex(); 
            }

            return unlockedFiles;
        }

        /// <summary>
        /// Checks if the snapshot files are present in the snapshot archive directory represented by the file path.
        /// Delete the files and update the index.
        /// </summary>
        /// <param name="FilesToDelete">List of files to delete.</param>
        /// <returns>Returns the list of deleted files.</returns>
        private List<string> DeleteSnapshot(List<string> FilesToDelete)
        {
            // An entry counts as deleted when the index reports it removed. Whatever the index
            // does with the file itself happens in RemoveArchiveEntry.
            List<string> deletedFiles = new List<string>();

            lock (m_LockService)
            {
                foreach (var FileToDelete in FilesToDelete)
                {
                    if (m_SnapshotIndex.RemoveArchiveEntry(FileToDelete))
                    {
                        try
                        {
                            deletedFiles.Add(FileToDelete);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Error while deleting file {0}", FileToDelete);
                        }
                    }
                }

                m_SnapshotIndex.ForceCommitIndex();
            }
            return deletedFiles;
        }

        /// <summary>
        /// For each received filter take all corresponding files.
        /// </summary>
        /// <param name="clipFilterList">List of filter.</param>
        /// <param name="Action">Handler to apply on the list of file</param>
        /// <returns>Returns the list of files concern by the file action.</returns>
        private string[] DoFileAction(string[] clipFilterList, FileAction Action)
        {
            List<string> workedFiles = new List<string>();

            foreach (string currentId in clipFilterList)
            {
                string FilePattern = currentId;

                // Ids without the extension get ".jpg" appended: "videoinput_1-0_2012*" becomes
                // "videoinput_1-0_2012*.jpg".
                if (!FilePattern.EndsWith(".jpg"))
                {
                    FilePattern += ".jpg";
                }

                // check if it is a pattern file name, or an jpg file name (1 occurence of the file)
                if (FilePattern.LastIndexOfAny(new char[] { '?', '*' }) == (-1))
                {
                    // No '?' or '*' means a single file name. A name unknown to the index is
                    // skipped without error.
                    List<string> inFiles = new List<string>(1);
                    //a jpg file name, so do a query by file in the index.
                    string fileName = m_SnapshotIndex.QueryAvailableSnapshotByFile(FilePattern);
                    if (fileName != null)
                    {
                        inFiles.Add(fileName);
                        workedFiles.AddRange(Action(inFiles));
                    }
                }
                else
                {
                    // Wildcard ids go to the index as a pattern; every match is handed to the
                    // action in one batch.
                    List<string> foundPatterns =  m_SnapshotIndex.QueryAvailableSnapshotByFilePattern(FilePattern);
                    //a pattern, so do a query by pattern in the index.
                    workedFiles.AddRange(Action(foundPatterns));
                }
            }

            return workedFiles.ToArray();
        }

        /// <summary>
        /// Locks a list of snapshot files.
        /// </summary>
        /// <param name="snapshotFilterList">List of file id to lock.</param>
        /// <returns>Returns the list of locked files.</returns>
        public string[] LockSnapshot(string[] snapshotFilterList)
        {
            string[] workedFileList = null;

            try
            {
                // Grooming is paused during the batch so the groomer cannot remove files while
                // their lock state or index entries change. Resume runs in finally, so it happens
                // even after an exception.
                m_Groomer.Suspend(RecorderType);

                workedFileList = DoFileAction(snapshotFilterList, LockSnapshot);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("Exception in LockSnapshot: {0}", ex), new object[0]);
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }

            // Null when the operation threw, even if some files were already handled.
            return workedFileList;
        }

        /// <summary>
        /// Unlocks a list of snapshot files.
        /// </summary>
        /// <param name="snapshotFilterList">List of file id to unlock.</param>
        /// <returns>Returns the list of unlocked files.</returns>
        public string[] UnlockSnapshot(string[] snapshotFilterList)
        {
            string[] workedFileList = null;

            try
            {
                m_Groomer.Suspend(RecorderType);

                workedFileList = DoFileAction(snapshotFilterList, UnlockSnapshot);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("Exception in UnlockSnapshot: {0}", ex), new object[0]);
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }
            return workedFileList;
        }

        /// <summary>
        /// Delete a list of snapshot files.
        /// </summary>
        /// <param name="snapshotFilterList">List of file to delete.</param>
        /// <returns>Returns the effectively deleted files.</returns>
        public string[] DeleteSnapshot(string[] snapshotFilterList)
        {
            string[] workedFileList = null;

            try
            {
                m_Groomer.Suspend(RecorderType);

                workedFileList = DoFileAction(snapshotFilterList, DeleteSnapshotInternal);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("Exception in DeleteSnapshot: {0}", ex), new object[0]);
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }

            return workedFileList;
        }

        /// <summary>
        /// Each requested file is audited: DELETE when removed, DELETEATTEMPT otherwise.
        /// </summary>
        private List<string> DeleteSnapshotInternal(List<string> toDeleteList)
        {
            List<string> deletedList = DeleteSnapshot(toDeleteList);

            foreach (var file in toDeleteList)
            {
                if (deletedList.Contains(file))
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.SNAPSHOTRECORDER, UserAccessAction.DELETE, file);
                }
                else
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.SNAPSHOTRECORDER, UserAccessAction.DELETEATTEMPT, file);
                }
            }

            return deletedList;
        }

        /// <summary>
        /// Indicate if the Snapshot Recorder is enabled
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // The stored flag and the enabled-changed event update at once; the recorder state
                // follows later on a pool thread.
                base.Enabled = value;

                // Using these event arguments
                EventManagerArgs evtArg = new EventManagerArgs("SnapshotRecorder");
                evtArg["enabled"] = value;
                RaiseEvent("SnapshotRecorder", "SnapshotRecorder/SnapshotRecorderEnabledChanged", evtArg);

                System.Action f = delegate
                {
                    // The helper can change m_RecorderState through the ref parameter without
                    // raising an event. Comparing with the previous value and re-assigning through
                    // the property is what publishes that change.
                    var prevWorkingState = m_RecorderState;

                    RecorderHelper.UpdateStorageStatus(value, ref m_ArchiveConfiguration, ref  m_RecorderState, () => EnableRecorder(), () => DisableRecorder());

                    // Indicates to the client that the recorder state
                    // has changed iif recorder enabling
                    if (prevWorkingState != m_RecorderState)
                    {
                        RecorderState = m_RecorderState;
                    }
                };
                IThreadManager threadMgr = ThreadManager.GetInstance();
                threadMgr.GetPoolThread(threadMgr.SystemThreadPoolId, "SnapshotEnable", new ThreadStart(f));
            }
        }

        /// <summary>
        /// The recorder state
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.recorderstate", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public RecorderStatus RecorderState
        {
            get
            {
                return m_RecorderState;
            }
            private set
            {
                if (m_Disposed)
                    return;

                m_RecorderState = value;

                // Using these event arguments
                EventManagerArgs evtArg = new EventManagerArgs(RecorderType.Snapshot.ToString());
                evtArg["source"] = RecorderType.Snapshot.ToString();
                evtArg["state"] = value.ToString();
                evtArg["archive"] = m_ArchiveConfiguration.ActiveArchiveProfile == null ? string.Empty : m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                RaiseEvent(RecorderType.Snapshot.ToString(), "Recorder/RecorderStatusChanged", evtArg);
            }
        }

        /// <summary>
        /// Indicates if the storage is supported
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.storagesupported", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public bool StorageSupported
        {
            get
            {
                // True as soon as at least one archive profile is configured.
                return m_ArchiveConfiguration.ArchiveProfiles.Count > 0;
            }
        }

        /// <summary>
        /// Active archive profile to be displayed on client side
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.archiveprofile", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public string ArchiveProfile
        {
            get
            {
                // The same string form as the persisted "ArchiveProfiles" setting.
                return m_ArchiveConfiguration.ToString();
            }
        }

        /// <summary>
        /// Method used to grooming the snapshot files
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.groomingmethod", PossibleValues = "Manual,Chronological,RetentionTime", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public RecorderGroomingMethod GroomingMethod
        {
            get
            {
                // Enum.Parse throws if the stored value is not a RecorderGroomingMethod name.
                return (RecorderGroomingMethod)Enum.Parse(typeof(RecorderGroomingMethod), Convert.ToString(m_Configuration["GroomingMethod"]));
            }
            set
            {
                m_Configuration["GroomingMethod"] = value;
                ConfigureGroomer(false, false, null);
            }
        }

        /// <summary>
        /// Retention time of snapshot
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.retention", MinValue = 1, MaxValue = 365, MeasuringUnit = "days", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public uint Retention
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["Retention"]);
            }
            set
            {
                // Allowed range 1 to 365 days. Each change re-applies retention to all inputs.
                m_Configuration["Retention"] = value;
                ConfigureGroomer(false, true, null);
            }
        }

        /// <summary>
        /// Strict retention indicator
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.strictretentiontime", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public bool StrictRetentionTime
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["StrictRetentionTime"]);
            }
            set
            {
                m_Configuration["StrictRetentionTime"] = value;
                ConfigureGroomer(false, true, null);
            }
        }

        #endregion

        #region Archive management

        /// <summary>
        /// Gets or sets the currently used archive profile current base path
        /// </summary>
        public string CurrentRecordingBasePath
        {
            get { return m_ArchiveConfiguration.ActiveArchiveProfile == null ? null : m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath; }
            set
            {
                // Lookup archive profile matching with specified recording base path
                ArchiveProfile archive = m_ArchiveConfiguration.GetArchiveProfile(value);
                // A path that matches no profile leaves the active archive unchanged.
                if (archive != null)
                    m_ArchiveConfiguration.ActiveArchiveProfile = archive;
            }
        }

        /// <summary>
        /// Gets the currently used archive profile next base path
        /// </summary>
        public string NextRecordingBasePath
        {
            get { return m_ArchiveConfiguration.NextArchiveProfile == null ? null : m_ArchiveConfiguration.NextArchiveProfile.ArchiveBasePath; }
        }

        /// <summary>
        /// Data collector for snapshot recorder service
        /// </summary>
        /// <param name="element">Statistic element</param>
        /// <returns>The collected value</returns>
        public object StatisticDataCollector(StatisticElement element)
        {
            object collectedVal;
            try
            {
                long archiveMax = 0;
                long archiveCurrentSize = 0;
                long archiveThreshold = 0;

                #region Storage statistics

                // A profile slot that is not configured leaves size and maximum at 0.
                if (element.Name.Contains("storage.1"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 0)
                    {
                        archiveCurrentSize = GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveBasePath);
                        archiveMax = m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveThreshold;
                    }
                }
                else if (element.Name.Contains("storage.2"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 1)
                    {
                        archiveCurrentSize = m_SnapshotIndex.GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveBasePath);
                        archiveMax = m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveThreshold;
                    }
                }
                else if (element.Name.Contains("storage.3"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 2)
                    {
                        archiveCurrentSize = m_SnapshotIndex.GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveBasePath);
                        archiveMax = m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveThreshold;
                    }
                }
                #endregion

                switch (element.Name)
                {
                    #region Status statistics

                    case "snapshotrecorder/status/current":
                        collectedVal = RecorderState.ToString();
                        break;
                    case "snapshotrecorder/status/recordingpath":
                        collectedVal = string.IsNullOrEmpty(CurrentRecordingBasePath) ? "(none)" : CurrentRecordingBasePath;
                        break;

                    #endregion

                    #region Storage statistics

                    case "snapshotrecorder/storage.1/basepath":
                        collectedVal = m_ArchiveConfiguration.ArchiveProfiles.Count > 0 ? m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveBasePath : string.Empty;
                        break;
                    case "snapshotrecorder/storage.2/basepath":
                        collectedVal = m_ArchiveConfiguration.ArchiveProfiles.Count > 1 ? m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveBasePath : string.Empty;
                        break;
                    case "snapshotrecorder/storage.3/basepath":
                        collectedVal = m_ArchiveConfiguration.ArchiveProfiles.Count > 2 ? m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveBasePath : string.Empty;
                        break;
                    case "snapshotrecorder/storage.1/threshold":
                    case "snapshotrecorder/storage.2/threshold":
                    case "snapshotrecorder/storage.3/threshold":
                        collectedVal = string.Format("{0}%", archiveThreshold);
                        break;
                    case "snapshotrecorder/storage.1/size.current":
                    case "snapshotrecorder/storage.2/size.current":
                    case "snapshotrecorder/storage.3/size.current":
                        collectedVal = StringUtility.BytesToReadable(archiveCurrentSize);
                        break;
                    case "snapshotrecorder/storage.1/size.max":
                    case "snapshotrecorder/storage.2/size.max":
                    case "snapshotrecorder/storage.3/size.max":
                        collectedVal = StringUtility.BytesToReadable(archiveMax);
                        break;
                    case "snapshotrecorder/storage.1/size.percent":
                    case "snapshotrecorder/storage.2/size.percent":
                    case "snapshotrecorder/storage.3/size.percent":
                        // Integer percentage, truncated: 750 MB used of 1000 MB gives 75%, and
                        // 1999 of 4000 gives 49%. A maximum of 0 throws DivideByZeroException,
                        // which the catch turns into "Unknown/Unsupported".
                        collectedVal = string.Format("{0}%", (archiveCurrentSize * 100 / archiveMax));
                        break;
                    case "snapshotrecorder/storage.1/isfull":
                    case "snapshotrecorder/storage.2/isfull":
                    case "snapshotrecorder/storage.3/isfull":
                        // Full when the truncated percentage reaches the storage manager's
                        // threshold; a maximum of 0 yields "Unknown/Unsupported" as above.
                        collectedVal = (archiveCurrentSize * 100 / archiveMax) >= StorageManager.GetInstance().StorageFullThreshold;
                        break;

                    #endregion

                    default:
                        collectedVal = "Unknown/Unsupported";
                        break;
                }
                
                // Per-input names put '-' for ':'. Here
                // "snapshotrecorder/videoinput_1-0/size.current" is mapped back to
                // "videoinput_1:0"; other per-input keys keep "Unknown/Unsupported" from the
                // switch.
                if (element.Name.StartsWith("snapshotrecorder/videoinput_"))
                {
                    string[] names = element.Name.Split('/');
                    string videoInput = names[1].Replace('-', ':');
                    switch (names[2])
                    {
                        case "size.current":
                            // Get cumulated Snapshot archive size by VideoInput
                            archiveCurrentSize = m_SnapshotIndex.GetInputArchiveSize(videoInput);
                            collectedVal = StringUtility.BytesToReadable(archiveCurrentSize);
                            break;
                    }
                }
            }
            catch
            {
                collectedVal = "Unknown/Unsupported";
            }

            return collectedVal;
        }

        /// <summary>
        /// Gets the exported statistic elements
        /// </summary>
        [Ion.Framework.Statistic("snapshotrecorder", true)]
        public List<StatisticElement> SnapshotRecorderStatistics
        {
            get
            {
                List<StatisticElement> list = new List<StatisticElement>();
                StatisticDataCollectorDelegate datacollector = new StatisticDataCollectorDelegate(this.StatisticDataCollector);

                // Status statistics
                list.Add(new StatisticElement("snapshotrecorder/status/current", datacollector, false, true));
                list.Add(new StatisticElement("snapshotrecorder/status/recordingpath", datacollector, false, true));

                // One set of service statistics for each configured archive profile
                for (int i = 1; i <= m_ArchiveConfiguration.ArchiveProfiles.Count; i++)
                {
                    // Slots are one-based: "storage.1" reads ArchiveProfiles[0].
                    string archiveName = "snapshotrecorder/storage." + i;
                    list.Add(new StatisticElement(archiveName + "/basepath", datacollector, false, true));
                    list.Add(new StatisticElement(archiveName + "/threshold", datacollector, false, true));
                    list.Add(new StatisticElement(archiveName + "/size.current", datacollector, false, true));
                    list.Add(new StatisticElement(archiveName + "/size.max", datacollector, false, true));
                    list.Add(new StatisticElement(archiveName + "/size.percent", datacollector, false, true));
                    list.Add(new StatisticElement(archiveName + "/isfull", datacollector, false, true));
                }
                
                // Total statistics
                list.Add(new StatisticElement("snapshotrecorder/storage.total/size.current", datacollector, false, true));
                list.Add(new StatisticElement("snapshotrecorder/storage.total/size.max", datacollector, false, true));
                list.Add(new StatisticElement("snapshotrecorder/storage.total/size.percent", datacollector, false, true));
                list.Add(new StatisticElement("snapshotrecorder/storage.total/isfull", datacollector, false, true));

                lock (m_LockSnapshotRecorderInputs)
                {
                    foreach (var input in m_SnapshotRecorderInputsByVideoInput)
                    {
                        // ':' becomes '-' in the statistic name, and the collector reverses it.
                        string inputStatsName = string.Format("snapshotrecorder/{0}", input.Key.Replace(':', '-'));
                        list.Add(new StatisticElement(inputStatsName + "/size.current", datacollector, false, true));
                    }
                }
                
                return list;
            }
        }

        #endregion // Archive management

        #region Event Subscribers

        /// <summary>
        /// Handle event CheckStorageAtBootup
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        [EventSubscriber("System/CheckStorageAtBootup")]
        public void OnCheckStorageAtBootup(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Starts initialization only when no init or data store update thread id is
                // recorded.
                if (m_SnapshotRecorderInitThreadId == -1)
                {
                    m_SnapshotRecorderInitThreadId = ThreadManager.GetInstance().CreateThread("InitRec", InitializeRecorder, true);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("OnCheckStorageAtBootup: {0}", ex), new object[0]);
            }
        }

        /// <summary>
        /// Event handler for Register Video Input service events
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        [EventSubscriber("VideoInput/RegisterVideoSource")]
        public void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
        {
            try
            {
                lock (this)
                {
                    // The recorder input must exist before RegisterVideoSource runs, because that
                    // method looks it up and only logs a warning when it is missing. Board inputs
                    // are passed one-based, as BoardInput + 1.
                    IVideoInput videoInput = (IVideoInput)((EventManagerArgs)e)["videoinput"];

                    // Create SnapshotRecorder input
                    SnapshotRecorderInput sri = CreateSnapshotRecorderInput(videoInput.BoardId, videoInput.BoardInput + 1);

                    // Register video input to SnapshotRecorderInput
                    RegisterVideoSource(videoInput);

                    // Update groomer for new snapshot input
                    ConfigureGroomer(false, true, sri);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "OnRegisterVideoInput - " + ex.ToString(), new object[0]);
            }
        }

        /// <summary>
        /// Event handler for Unregister Video Input service events
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        [EventSubscriber("VideoInput/UnregisterVideoSource")]
        public void OnUnregisterVideoInput(object sender, string topicName, EventArgs e)
        {
            try
            {
                lock (this)
                {
                    // The order is the reverse of registration: the video source is detached while
                    // the recorder input can still be found, and only then is the input removed.
                    EventManagerArgs evtArg = (EventManagerArgs)e;

                    IVideoInput videoInput = (IVideoInput)evtArg["videoinput"];
                    bool deleted = false;
                    object oDeleted = evtArg["delete"];

                    // "delete" is optional and counts as false when absent.
                    if (oDeleted != null)
                    {
                        deleted = Convert.ToBoolean(evtArg["delete"]);
                    }

                    // Unregister VI to SnapshotRecorderInput
                    UnregisterVideoSource(videoInput);

                    // Delete SnapshotRecorder input
                    DeleteSnapshotRecorderInput(videoInput.BoardId, videoInput.BoardInput + 1, deleted);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "OnUnregisterVideoInput - " + ex.ToString(), new object[0]);
            }
        }

        /// <summary>
        /// Handle event SnapshotRecorderInputConfigUpdated
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        [EventSubscriber("System/SnapshotRecorderInputConfigUpdated")]
        public void OnSnapshotRecorderInputConfigUpdated(object sender, string topicName, EventArgs e)
        {
            try
            {
                SnapshotRecorderInput sri = (SnapshotRecorderInput)((EventManagerArgs)e)["snapshotrecorderinput"];
                ConfigureGroomer(false, true, sri);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, ex);
            }
        }

        /// <summary>
        /// Handle event ConfigurationChangedEvent
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = e as EventManagerArgs;
                if (args.Args.ContainsKey("ChangedList"))
                {
                    List<ConfigurationChangedInfo> changedList = args.Args["ChangedList"] as List<ConfigurationChangedInfo>;
                    if (changedList != null)
                    {
                        for (int i = 0; i < changedList.Count; i++)
                        {
                            IDevice apiObj = changedList[i].Instance as IDevice;
                            if (apiObj != null)
                            {
                                // Find video input registered with the matching board serial number and update its friendly name
                                lock (m_LockSnapshotRecorderInputs)
                                {
                                    foreach (var input in m_SnapshotRecorderInputsByVideoInput.Values)
                                    {
                                        // Every input of the changed board takes the device's new
                                        // name.
                                        if (apiObj.Id == input.BoardId)
                                        {
                                            input.FriendlyName = apiObj.Name;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, ex);
            }
        }

        /// <summary>
        /// Runs on a background thread and re-publishes the event internally.
        /// </summary>
        [EventSubscriber("System/RecorderSnapshotUpdated", IsBackground = true)]
        public void OnRecorderSnapshotUpdated(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs evtArgs = (EventManagerArgs)e;

            // Internal publication
            base.RaiseOnEventFired(sender.ToString(), "System/RecorderSnapshotUpdated", evtArgs);
        }
        #endregion // Event Subscribers

        #region Private methods

        /// <summary>
        /// Event handler of BrightnessFilterEnabled events
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        public void OnBrightnessFilterEnabled(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            var videoInputName = Convert.ToString(args["videoinput"]);
            var encoder = Convert.ToString(args["encoder"]);
            var enabled = Convert.ToBoolean(args["enabled"]);
            // Only the "mjpeg_3" encoder drives snapshot captures; events for other encoders are
            // ignored.
            if (encoder == "mjpeg_3")
            {
                m_BrightnessFilterEnabledByVideoInput[videoInputName] = enabled;
                if (enabled)
                {
                    // Stream request and release run on their own threads, so the event handler
                    // does not block on the media provider.
                    ThreadManager.GetInstance().CreateThread("RequestJpegStream", () =>
                    {
                        m_MediaProvider.RequestJpegStream(videoInputName);
                    }, true);
                }
                else
                {
                    // Disabling stops any capture still waiting for a frame before the stream is
                    // released.
                    if (m_WaitForJpegThreadIdByVideoInput.TryGetValue(videoInputName, out var threadId))
                    {
                        ThreadManager.GetInstance().StopThread(threadId, 5000);
                    }
                    ThreadManager.GetInstance().CreateThread("ReleaseJpegStream", () =>
                    {
                        m_MediaProvider.ReleaseJpegStream(videoInputName);
                    }, true);
                }
            }
        }

        /// <summary>
        /// Event handler of BrightnessFilterTriggered events
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="topicName">Name of the event</param>
        /// <param name="e">Event args</param>
        public void OnBrightnessFilterTriggered(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            var videoInputName = Convert.ToString(args["videoinput"]);
            var encoder = Convert.ToString(args["encoder"]);
            var trigger = Convert.ToBoolean(args["trigger"]);
            if ((encoder == "mjpeg_3") && trigger)
            {
                if (m_BrightnessFilterEnabledByVideoInput.TryGetValue(videoInputName, out var triggerEnabled) && triggerEnabled)
                {
                    // Allows at most one waiting capture per input. The flag is set before the
                    // thread starts, so a second trigger arriving during start-up is rejected.
                    if (!(m_CurrentlyWaitingForJpegByVideoInput.TryGetValue(videoInputName, out var waitingForJpeg) && waitingForJpeg))
                    {
                        m_CurrentlyWaitingForJpegByVideoInput[videoInputName] = true;
                        m_WaitForJpegThreadIdByVideoInput[videoInputName] = ThreadManager.GetInstance().CreateThread("WaitForValidJpegOnStream", () => BrightnessFilterWaitForValidJpegOnStream(videoInputName), true);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "OnBrightnessFilterTriggered: Received a brightness filter trigger, but we are already waiting for a jpeg on the stream " + videoInputName);
                    }
                }
                else
                {
                    // A trigger for an input whose filter is not enabled switches its trigger off,
                    // so it does not keep firing.
                    m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "OnBrightnessFilterTriggered: Received a brightness filter trigger, but the brightness filter is not enabled");
                    // Disable filter to prevent multiple triggers
                    m_MediaProvider.TriggerBrightnessFilter(videoInputName, false);
                }
            }
        }

        /// <summary>
        /// Helper method to record jpeg to a file and notify the index of the new file.
        /// </summary>
        /// <param name="filename">Filename including full path</param>
        /// <param name="ms">Jpeg data to be written</param>
        /// <param name="startTime">Snapshot timestamp</param>
        /// <param name="isEndOfSession">True if the image is the last one of its session</param>
        private void RecordToFileInternal(string filename, MemoryStream ms, DateTime startTime, bool isEndOfSession)
        {
            //Indicate the service that recording is about to start
            if (!string.IsNullOrEmpty(filename))
            {
                // Raises RecorderStatusChanged for Recording. The return to Idle after the write
                // sets m_RecorderState directly, so no event is raised for it. A null filename,
                // meaning no active archive, writes nothing and leaves the state unchanged.
                RecorderState = RecorderStatus.Recording;

                // Obtain the file stream and write stream to disk
                using (var fs = File.Create(filename))
                {
                    // Copies in 4 KB chunks from the stream's current position to its end. The
                    // caller must have rewound the stream, or only the tail is written.
                    int nb = 4 * 1024;
                    byte[] data = new byte[nb];

                    // File.Create truncates an existing file. Two snapshots of one input within
                    // the same millisecond therefore end up as a single file, holding the later
                    // one.
                    while (ms.Position != ms.Length)
                    {
                        nb = ms.Read(data, 0, data.Length);
                        if (nb != 0)
                        {
                            fs.Write(data, 0, nb);
                        }
                    }
                }

                //Notify the index with a new file.
                m_SnapshotIndex.OnFileCreated(filename, startTime, LockState.Unlocked, isEndOfSession);
                //Indicate the service that it is available to record
                m_RecorderState = RecorderStatus.Idle;
            }
        }

        private void BrightnessFilterWaitForValidJpegOnStream(string videoInputName)
        {
            // Polls every 10 ms until one frame is captured or the thread is asked to stop. A stop
            // therefore ends the wait without a snapshot.
            var manualResetEvent = ThreadManager.MyThreadSyncInfo.Value.ManualResetEvent;
            while (!manualResetEvent.WaitOne(10))
            {
                var ms = new MemoryStream();
                if (m_MediaProvider.RequestJpegToStream(videoInputName, ms) == IonResult.SUCCESS)
                {
                    // A brightness capture is a one-image session with an empty session id. The
                    // recorder thread still fires an end-of-session event for it.
                    m_JpegList.Enqueue(new JpegInfo(ms, DateTime.UtcNow, videoInputName));
                    break;
                }
            }
            // Disable filter to prevent multiple triggers
            m_MediaProvider.TriggerBrightnessFilter(videoInputName, false);
            // The trigger is switched off and the wait flag cleared on both paths, so the next
            // trigger can start a new capture.
            m_CurrentlyWaitingForJpegByVideoInput[videoInputName] = false;
        }

        /// <summary>
        /// The input number comes first and the board second. Board 3, input 1 gives
        /// "videoinput_1:3". RegisterVideoSource finds inputs by IVideoInput.ToString(), so that
        /// string must produce the same form for the two to meet.
        /// </summary>
        private static string GetVideoInputName(int board, int input)
        {
            // Only one JPEG snapshot input
            return String.Format("videoinput_{0}:{1}", input, board);
        }

        /// <summary>
        /// Single consumer of m_JpegList. Every burst frame and brightness-filter frame is written
        /// to disk on this thread, in queue order.
        /// </summary>
        public void BurstModeRecordThread()
        {
            var manualResetEvent = ThreadManager.MyThreadSyncInfo.Value.ManualResetEvent;

            // The queue is created here, not in the constructor. BurstModeSnapshotBlock and the
            // brightness filter need this thread to have started, which happens in Initialize.
            m_JpegList = new SampleBlockingQueue<JpegInfo>();
            
            JpegInfo info = null;
            EventManagerArgs evtArgs = new EventManagerArgs("SnapshotRecorderService");
            while (!manualResetEvent.WaitOne(c_ExternalBoardMin))
            {
                // Waits up to 500 ms for a frame; a null result is skipped and the loop checks the
                // stop signal again.
                info = m_JpegList.DequeueBlock(500);

                if (info != null)
                {                    
                    if (info.Image != null)
                    {
                        // RecordToFileInternal copies from the current position, so the stream is
                        // rewound first.
                        info.Image.Position = 0L;
                        string filename = GetFilename(info.VideoInput);
                        RecordToFileInternal(filename, info.Image, info.Date, info.IsLastImageOfSession);
                        // The end-of-session event fires only once the last frame of the session
                        // is on disk. The same args object is reused for every session.
                        if (info.IsLastImageOfSession)
                        {
                            evtArgs[EventArgsNames.SessionId] = info.SessionId;
                            evtArgs[EventArgsNames.SessionEndDateTime] = info.Date;
                            EventManager.GetInstance().Fire("SnapshotRecorderService", "System/RecorderEndOfSnapshotSession", evtArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a filenamized friendly name. If no friendly name is found, returns null.
        /// </summary>
        /// <param name="vi">The video input of interest</param>
        /// <returns>the friendly name, filenamized.</returns>
        private string GetVideoInputFriendlyName(IVideoInput vi, bool convertToFileName)
        {
            string result = null;
            // Friendly name for external board
            if (vi.BoardId >= c_ExternalBoardMin)
            {
                // External boards take the device name. Internal inputs take their custom name,
                // and only when it is not empty; otherwise the result is null.
                var propName = string.Format("device:{0}.name", vi.BoardId);
                var prop = m_SvcMgr.GetPropertyDescription(propName);
                if (prop != null)
                {
                    result = prop.Value as string;
                }
            }
            // Friendly name for internal board inputs
            else
            {
                var propName = string.Format("{0}.customname", string.Format("videoinput_{0}", vi.Id));
                var prop = m_SvcMgr.GetPropertyDescription(propName);
                if ((prop != null) && !string.IsNullOrEmpty(prop.Value as string))
                {
                    result = prop.Value as string;
                }
            }

            // Create a filenameized version, if desired
            if (result != null && convertToFileName)
            {
                // Strips characters not allowed in file names, then turns spaces into underscores:
                // "Gate: North" becomes "Gate_North".
                foreach (var c in Path.GetInvalidFileNameChars())
                    result = result.Replace(c.ToString(), string.Empty);
                result = result.Replace(' ', '_');
            }

            return result;
        }

        #endregion // Private methods

        /// <summary>
        /// Creates a snapshot recorder input for this board input
        /// </summary>
        /// <param name="board">Board identifier</param>
        /// <param name="boardInput">Board input number</param>
        private SnapshotRecorderInput CreateSnapshotRecorderInput(int board, int boardInput)
        {
            SnapshotRecorderInput sri = null;

            string name = GetVideoInputName(board, boardInput);
            lock (m_LockSnapshotRecorderInputs)
            {
                // Re-registering an input returns the existing object unchanged, so its
                // configuration survives unregister and register cycles within one run.
                if (m_SnapshotRecorderInputsByVideoInput.ContainsKey(name))
                {
                    sri = m_SnapshotRecorderInputsByVideoInput[name];
                    return sri;
                }

                // New inputs start from the default input configuration loaded in
                // InitializeDatabase.
                sri = new SnapshotRecorderInput(this, board, boardInput, m_DefaultInputConfig);

                m_SnapshotRecorderInputsByVideoInput[name] = sri;
            }

            return sri;
        }

        /// <summary>
        /// Delete a snapshot recorder.
        /// </summary>
        /// <param name="board"></param>
        /// <param name="boardInput"></param>
        private void DeleteSnapshotRecorderInput(int board, int boardInput, bool deleted)
        {
            string name = GetVideoInputName(board, boardInput);
            lock (m_LockSnapshotRecorderInputs)
            {
                if (m_SnapshotRecorderInputsByVideoInput.ContainsKey(name))
                {
                    SnapshotRecorderInput sri = m_SnapshotRecorderInputsByVideoInput[name];
                    m_SnapshotRecorderInputsByVideoInput.Remove(name);
                    // Only external boards that are being deleted drop their stored input settings
                    // through Remove. Otherwise the input only leaves the dictionary, and its
                    // settings stay behind for the next registration.
                    if (sri.BoardId >= c_ExternalBoardMin && deleted)
                    {
                        sri.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a SnapshotRecorderInput object for a given input
        /// </summary>
        /// <param name="name">The video input name</param>
        /// <returns>SnapshotRecorderInput or null</returns>
        private SnapshotRecorderInput GetSnapshotRecorderInput(string name)
        {
            SnapshotRecorderInput sri = null;

            lock (m_LockSnapshotRecorderInputs)
            {
                if (m_SnapshotRecorderInputsByVideoInput.ContainsKey(name))
                {
                    sri = m_SnapshotRecorderInputsByVideoInput[name];
                }
            }

            return sri;
        }

        /// <summary>
        /// Register a VideoInput to its SnapshotRecorderInput
        /// </summary> 
        /// <param name="videoInput">IVideoInput object</param>
        private void RegisterVideoSource(IVideoInput videoInput)
        {
            // Store video inputs
            lock (m_VideoInputs)
            {
                // Check to see if the videoInput source is already registered
                if (m_VideoInputs.ContainsKey(videoInput.ToString()))
                {
                    // Unregister the duplicate VS
                    UnregisterVideoSource(m_VideoInputs[videoInput.ToString()]);
                }

                // SortedList.Add throws on a duplicate key. That is why an entry with the same
                // name is unregistered first, which also detaches it from its recorder input.
                m_VideoInputs.Add(videoInput.ToString(), videoInput);
            }

            SnapshotRecorderInput sri = GetSnapshotRecorderInput(videoInput.ToString());
            if (sri != null)
            {
                // Stores the raw friendly name, with no filename conversion.
                sri.FriendlyName = GetVideoInputFriendlyName(videoInput, false);
                sri.RegisterVideoSource(videoInput);

            }
            else
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "RegisterVideoSource({0}) - Snapshot Recorder input not found", videoInput.ToString());
            }

        }

        private void UnregisterVideoSource(IVideoInput videoInput)
        {
            lock (m_VideoInputs)
            {
                m_VideoInputs.Remove(videoInput.ToString());
            }

            SnapshotRecorderInput sri = GetSnapshotRecorderInput(videoInput.ToString());
            if (sri != null)
            {
                sri.UnregisterVideoSource();
            }
            else
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "UnregisterVideoSource({0}) - Snapshot Recorder input not found", videoInput.ToString());
            }
        }

        /// <summary>
        /// Gets current video input file Name
        /// </summary>
        /// <param name="videoInput">Video input name.</param>
        /// <returns></returns>
        private string GetFilename(string videoInput, DateTime dateTime = default(DateTime))
        {
            // A default DateTime means "now" in UTC. Day folders and file names therefore follow
            // UTC, not local time.
            if (dateTime == default(DateTime)) dateTime = DateTime.UtcNow;
            string result;

            if (m_ArchiveConfiguration.IsActiveArchiveAvailable)
            {
                string basePath = videoInput.Replace(':', '-');
                string path = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                // Example: input "videoinput_1:0" at 2012-12-18 13:15:37.330 under base path P
                // gives P\videoinput_1-0\2012-12-18\videoinput_1-0_2012-12-18_13.15.37.330.jpg.
                // The ':' becomes '-' because Windows paths cannot contain ':'.
                result = Path.Combine(path, basePath, dateTime.ToString("yyyy-MM-dd"));

                //Get the daily directory and create it if it does not exist
                DirectoryInfo diDevice = new DirectoryInfo(result);

                if (!diDevice.Exists)
                {
                    diDevice.Create();
                }

                //Finish the full filename by adding videoinput_yyyy-MM-dd_HH.mm.ss.fff.jpg (e.g. videoinput_1-0_2012-12-18_13.15.37.330.jpg)
                result = Path.Combine(result, String.Format(basePath + c_SnapshotFileName, dateTime.ToString("yyyy-MM-dd_HH.mm.ss.fff")));
            }
            else
            {
                result = null;

                IonLogger.GetInstance().Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "Snapshot Recorder: Stop recording because no recording archive is available");
            }

            return result;
        }

        /// <summary>
        /// Handles the process of enabling the recorder, kicking off recording
        /// </summary>
        private void EnableRecorder()
        {
            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "Enabling Snapshot Recorder Service.");

            if (!m_Groomer.ActivateGrooming(RecorderType))
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, "Unable to start the groomer");
            }
            
            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "Snapshot Recorder service enabled.");

            RecorderState = RecorderStatus.Idle;
        }

        /// <summary>
        /// Handles the process of stopping the recorder
        /// </summary>
        private void DisableRecorder()
        {
            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.INFO, "Stopping Snapshot Recorder Service.");

            m_Groomer?.DeactivateGrooming(RecorderType);
            
            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.WARNING, "Snapshot Recorder Service Stopped.");

            RecorderState = RecorderStatus.Disabled;
        }

        /// <summary>
        /// Method defined as an OnStorageFull delegate to the Groomer.  Given the current storage
        /// size of the Snapshot archive, tell the Groomer if it should start grooming or stop
        /// grooming to stay under the max memory.
        /// </summary>
        /// <param name="storageFull">True if the maximum allowed directory size has been exceeded otherwise false.</param>
        /// <param name="recommendedStorageBasePath">The base path of the archive recording should move to, otherwise null</param>        
        private void OnArchiveStorageFull(bool storageFull, string recommendedStorageBasePath)
        {
            // If archive is full and there is another one avalaible, select fallback archive
            if (recommendedStorageBasePath != null && recommendedStorageBasePath != CurrentRecordingBasePath)
            {
                // A fallback archive is selected before the state is changed. A recommended path
                // that matches no profile is ignored by the CurrentRecordingBasePath setter.
                CurrentRecordingBasePath = recommendedStorageBasePath;
            }

            // While storage is full, SnapshotRecordToFile drops every snapshot. The "full" event
            // and the health error code are raised only on the first report, but the state is set
            // again each time.
            if (storageFull)
            {
                // Raise only if not previously in that mode
                if (RecorderState != RecorderStatus.Full)
                {
                    string sourceName = "snapshotrecorder";
                    EventManagerArgs evtArgs = new EventManagerArgs(sourceName);
                    evtArgs["full"] = "true";
                    this.RaiseEvent(sourceName, "SnapshotRecorder/StorageStateChanged", evtArgs);

                    HealthCheckManager.GetInstance().AddErrorCode("SnapshotRecorderService", HealthCheckErrorCode.storage_full);
                }

                // Set recorder into full storage state
                this.RecorderState = RecorderStatus.Full;
            }
            else
            {
                // Indicate that the total memory used for all clip archives is below the maximum allowed
                string sourceName = "snapshotrecorder";
                // The "not full" report always raises its event, clears the error code and sets
                // the state to Idle, whatever the previous state was.
                EventManagerArgs evtArgs = new EventManagerArgs(sourceName);
                evtArgs["full"] = "false";
                this.RaiseEvent(sourceName, "SnapshotRecorder/StorageStateChanged", evtArgs);

                HealthCheckManager.GetInstance().RemoveErrorCode("SnapshotRecorderService", HealthCheckErrorCode.storage_full);

                this.RecorderState = RecorderStatus.Idle;
            }
        }

        /// <summary>
        /// Registers the snapshot archive with the groomer (storage and retention), then enables
        /// the recorder if it is enabled and the storage is usable, and tells the other services
        /// that the archive is ready. Runs on the InitRec thread started at
        /// System/CheckStorageAtBootup, and again after a storage change.
        /// </summary>
        private void InitializeRecorder()
        {
            try
            {
                ConfigureGroomer(true, true, null);

                // The helper may change m_RecorderState through its ref argument without an
                // event; assigning it again through the property publishes the change.
                var prevWorkingState = m_RecorderState;
                RecorderHelper.UpdateStorageStatus(Enabled, ref m_ArchiveConfiguration, ref m_RecorderState, () => EnableRecorder(), () => DisableRecorder());
                if (prevWorkingState != m_RecorderState)
                {
                    RecorderState = m_RecorderState;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.ERROR, string.Format("InitializeRecorder: {0}", ex), new object[0]);
                return;
            }
            finally
            {
                m_SnapshotRecorderInitThreadId = -1;
            }

            EventManager.GetInstance().Fire(this, "System/SnapshotArchiveStorageInitialized", null);
        }

        /// <summary>
        /// Configures the groomer for the snapshot archive
        /// </summary>
        private void ConfigureGroomer(bool setStorageConfig, bool setRetentionConfig, SnapshotRecorderInput sri)
        {
            if (setStorageConfig)
            {
                (m_Groomer as IRecordingStorageHandler).RegisterRecordingStorage(this);
                
                m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.INFO, "Grooming - Snapshot storage configuration reset.");
            }

            // Snapshot recorder grooming method
            m_Groomer.SetGroomingMethod(RecorderType, GroomingMethod);

            // For storage change indicator
            m_Groomer.RegisterStorageFullUpdate(RecorderType, OnArchiveStorageFull);

            // With an input given, only that input's retention is set; otherwise every registered
            // input gets it. The current Retention value is used both as the value and as the
            // value passed next to it.
            if (setRetentionConfig)
            {
                lock (m_LockSnapshotRecorderInputs)
                {
                    // Configure retention for new videoInput
                    if (sri != null)
                    {
                        m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.INFO, "Grooming - Snapshot Retention: {0}, {1}, {2}", sri.VideoInputId, Retention, StrictRetentionTime);

                        m_Groomer.ConfigureRetention(RecorderType, sri.VideoInputId, Retention, Retention, ComputeRetentionTime, StrictRetentionTime);
                    }
                    // Configure retention for all videoInput
                    else
                    {
                        var sriIds = m_SnapshotRecorderInputsByVideoInput.Select(input => input.Value.VideoInputId);
                        foreach (var sriId in sriIds)
                        {
                            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.INFO, "Grooming - Snapshot Retention: {0}, {1}, {2}", sriId, Retention, StrictRetentionTime);

                            m_Groomer.ConfigureRetention(RecorderType, sriId, Retention, Retention, ComputeRetentionTime, StrictRetentionTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compute the retention value
        /// </summary>
        /// <param name="arg">The video input data object</param>
        /// <returns></returns>
        private uint ComputeRetentionTime(object arg)
        {
            // Ignores its argument, so every input gets the service-wide Retention in force when
            // the groomer asks.
            return Retention;
        }

        #region IEventSubscribers Members

        /// <summary>
        /// Gets the event subscribers from this service
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new System.Collections.Generic.List<EventSubscriberAttribute>(new EventSubscriberAttribute[]{
                new EventSubscriberAttribute("System/CheckStorageAtBootup", OnCheckStorageAtBootup),
                new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnRegisterVideoInput),
                new EventSubscriberAttribute("VideoInput/UnregisterVideoSource", OnUnregisterVideoInput),
                new EventSubscriberAttribute("System/SnapshotRecorderInputConfigUpdated", OnSnapshotRecorderInputConfigUpdated),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChange),
                new EventSubscriberAttribute("System/RecorderSnapshotUpdated", OnRecorderSnapshotUpdated),
                new EventSubscriberAttribute("System/BrigthnessFilterEnabled", OnBrightnessFilterEnabled),
                new EventSubscriberAttribute("System/BrigthnessFilterTriggered", OnBrightnessFilterTriggered)
            }).GetEnumerator();
        }

        #endregion

        #region IStatisticProviders Members

        /// <summary>
        /// Returns list of statistic providers
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            return new System.Collections.Generic.List<StatisticAttribute>(new StatisticAttribute[] {
                new StatisticAttribute("snapshotrecorder", true, () => this.SnapshotRecorderStatistics)
               
            }).GetEnumerator();
        }

        #endregion

        #region IRecordingStorage Members

        /// <summary>
        /// Gets the type of the recorder
        /// </summary>
        public RecorderType RecorderType
        {
            get { return RecorderType.Snapshot; }
        }

        /// <summary>
        /// Gets the archive configuration module
        /// </summary>
        public ArchiveConfiguration ArchiveConfiguration
        {
            get { return m_ArchiveConfiguration; }
        }

        /// <summary>
        /// Gets the archive indexer
        /// </summary>
        public IArchiveIndex ArchiveIndexer
        {
            get { return m_SnapshotIndex; }
        }

        #endregion

        #region IArchiveable members

        /// <summary>
        /// Gets the default archive threshold
        /// </summary>
        public int DefaultArchiveThreshold
        {
            get { return ArchiveConfiguration.DefaultArchiveThreshold(RecorderType.Snapshot); }
        }

        /// <summary>
        /// Gets the archive directory name
        /// </summary>
        public string ArchiveDirectoryName
        {
            get { return c_ArchiveName; }
        }

        /// <summary>
        /// Gets the recording directory name
        /// </summary>
        public string RecordingDirectoryName
        {
            get { return Path.Combine(c_ArchiveName, m_DeviceSerial); }
        }

        /// <summary>
        /// Gets the total archive size
        /// </summary>
        public long TotalArchiveSize
        {
            get { return m_SnapshotIndex.GetTotalArchiveSize(); }
        }

        /// <summary>
        /// Gets the current archive size
        /// </summary>
        public long CurrentArchiveSize
        {
            get { return m_SnapshotIndex.GetArchiveSizeFromPath(CurrentRecordingBasePath); }
        }

        /// <summary>
        /// Gets the archive size from the specified path
        /// </summary>
        /// <param name="path">
        /// The path to query
        /// </param>
        /// <returns>
        /// The size of the archive
        /// </returns>
        public long GetArchiveSizeFromPath(string path)
        {
            return m_SnapshotIndex.GetArchiveSizeFromPath(path);
        }
        #endregion

        #region IStorageObserver members

        /// <summary>
        /// Gets the list of storage path the observer is recording in
        /// </summary>
        IEnumerable<string> IStorageObserver.StoragePaths
        {
            get { return m_ArchiveConfiguration.ArchiveProfiles.Select(profile => profile.ArchiveBasePath); }
        }

        /// <summary>
        /// Event handler that indicates the root path of the system has changed.
        /// Method should replace all occurences of oldPath with newPath.
        /// </summary>
        /// <param name="oldRootPath">
        /// The old root system path
        /// </param>
        /// <param name="newRootPath">
        /// The new root system path
        /// </param>
        public void StorageRebase(string oldRootPath, string newRootPath)
        {
            string oldArchiveBasePath = Path.Combine(oldRootPath, ArchiveDirectoryName);
            string newArchiveBasePath = Path.Combine(newRootPath, ArchiveDirectoryName);
            string backup_archives = m_Configuration["ArchiveProfiles"] as string;

            m_Logger.Log(TraceModule.SNAPSHOTRECORDER, TraceLevel.INFO, "Snapshot recorder rebase {0} -> {1}", oldArchiveBasePath, newArchiveBasePath);

            // The "Auto" profile setting contains no path, so Replace leaves it as it is, but the
            // rebase is still persisted and the cache is recomputed. Example: roots "D:\" and
            // "E:\" turn "D:\IonSnapshotArchive" into "E:\IonSnapshotArchive". Replace is
            // case-sensitive.
            if (backup_archives.Contains(oldArchiveBasePath) || backup_archives == "Auto")
            {
                using (var tran = new TransactionScope(TransactionScopeOption.Required))
                {
                    m_Configuration["ArchiveProfiles"] = backup_archives.Replace(oldArchiveBasePath, newArchiveBasePath);
                    m_Configuration.Persist();

                    // The archive cache is rebased only after the new profile string has been
                    // committed.
                    tran.Complete();
                }

                // Recompute archive cache
                ArchiveConfiguration.RebaseArchive(oldArchiveBasePath, newArchiveBasePath);
            }
        }

        public void DataStoreUpdated()
        {
            if (m_Disposed)
                return;
            
            // An unavailable active archive is replaced by the next profile; with no archive
            // available at all, the active profile is cleared.
            if (m_ArchiveConfiguration.IsArchiveAvailable)
            {
                // Switch to the next archive if the active one is not available
                if ((m_ArchiveConfiguration.IsActiveArchiveAvailable == false))
                {
                    m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.NextArchiveProfile;
                }
            }
            else
            {
                // No archive is available
                m_ArchiveConfiguration.ActiveArchiveProfile = null;
            }

            // The recorder is disabled before it is re-initialized, so grooming is deactivated
            // before the new store is set up.
            DisableRecorder();
            // Change of database has occured
            InitializeRecorder();
        }

        public void SuspendStorage()
        {
            DisableRecorder();
        }

        public void ResumeStorage()
        {
            // Only a disabled recorder is re-initialized; Idle, Recording and full-storage states
            // are left as they are.
            if (RecorderState == RecorderStatus.Disabled)
            {
                InitializeRecorder();
            }
        }
        #endregion
    }
}
