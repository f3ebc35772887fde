#pragma warning disable 162 // Unreachable code since release mode disables all traces

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Archiving;
using Ion.Framework.AsfFileParser;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Services.Core.Common;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Common;
using Ion.Services.Media.Rtsp;
using Ion.Services.Media.Video;

using AudioCodecType = Ion.Services.Media.Common.AudioCodecType;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// Recorder Service
    /// </summary>
    [DisplayName("ION Recorder Service")]
    [Description("Recorder service")]
    [ServiceIdentifierAttribute("RecorderService")]
    [ServiceCategory("A9727246-98DF-4d03-84E7-2E3C916D7D42")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.RecorderServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("RecorderService", "Recorder", "internalservice", "Internal Services", HealthCheckState.unknown)]
    [EventPublisher("System/ArchiveStorageInitialized")]
    public partial class RecorderService : BaseService, Ion.Services.Media.Common.IMediaRecorder, IService, IEventSubscribers, IStatisticProviders, IRecordingStorage, IStorageObserver
    {
        /// <summary>
        /// Identifier under which the service is registered and looked up.
        /// </summary>
        public const string Name = "RecorderService";

        /// <summary>
        /// The same threshold is compared with &gt;= in GetVideoInputFriendlyName and
        /// DeleteRecorderInput, so a board id of exactly 100 is treated as external there.
        /// </summary>
        private const int c_ExternalBoardMin = 100; // External boards have id board above 100
        /// <summary>
        /// ProcessRecordedClip keeps retrying while its counter is at most this value, which allows
        /// up to six indexing attempts before a clip is dropped.
        /// </summary>
        private const int c_MaxFileProcessingCount = 5;
        /// <summary>
        /// Required gap in seconds between MinimumFileDuration and MaximumFileDuration. For
        /// example, with a maximum of 60 the minimum can be at most 55.
        /// </summary>
        private const uint c_MinFileDurationGap = 5;

        // Services providing video or audio inputs
        private AudioInputManagerService m_AudioService = null;
        /// <summary>
        /// Both service references stay null until System/OnServicesRegistered fires.
        /// UpdateMediaAssociation reaches the audio service through ?., so a missing service
        /// resolves to no audio input.
        /// </summary>
        private VideoInputManagerService m_VideoService = null;
        /// <summary>
        /// Looked up from AccessControlService in Initialize with an as cast. OnSecurityInitialized
        /// reads the default media encryption key through it.
        /// </summary>
        private IEncryptionSecurity m_EncryptionSecurity = null;

        // Default values for the input configuration building
        private Ion.Services.Media.Data.RecorderInputConfiguration m_DefaultInputConfig = null;

        // Services related to storage
        private VideoArchiveIndex m_ArchiveIndex = null;
        /// <summary>
        /// Set through SuspendRecorder. UpdateRecorderEnableState passes Enabled &amp;&amp; !this
        /// flag to the storage helper, so suspending stops recording while Enabled keeps its value.
        /// </summary>
        private bool m_RecordedSuspended = false;
        /// <summary>
        /// Built in InitializeDatabase from the ArchiveProfiles string. Most members read it
        /// without a null check, so they depend on InitializeDatabase having succeeded.
        /// </summary>
        private ArchiveConfiguration m_ArchiveConfiguration;

        // Interface to the unmanaged media recorder
        private IntPtr m_pIonRecorder = IntPtr.Zero;

        /// <summary>
        /// Keyed by IVideoInput.ToString(). The value pairs the video input with an audio input;
        /// RegisterVideoSource stores null in that audio slot. Access is synchronised by locking
        /// this dictionary itself, not m_LockRecorderInputs.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<IVideoInput, IAudioInput>> m_VideoInputs = new Dictionary<string, KeyValuePair<IVideoInput, IAudioInput>>();
        /// <summary>
        /// Recorder inputs keyed by names such as videoinput_2:0 (input number first, then board).
        /// CreateRecorderInput and DeleteRecorderInput keep this dictionary in step with
        /// m_RecorderInputs while holding m_LockRecorderInputs.
        /// </summary>
        private readonly Dictionary<string, RecorderInput> m_RecorderInputsByVideoInput = new Dictionary<string, RecorderInput>();
        /// <summary>
        /// This is a Monitor lock, so it is re-entrant. StartRecorder and StopRecorder take it
        /// again while callers such as ProcessEventThread already hold it on the same thread, and
        /// this does not deadlock.
        /// </summary>
        private readonly object m_LockRecorderInputs = new object();
        /// <summary>
        /// The same RecorderInput objects keyed by RecorderInput.Id. Alarm, stream-end and encoder
        /// handling iterate this dictionary; state queries and statistics use the name-keyed one.
        /// </summary>
        private readonly Dictionary<int, RecorderInput> m_RecorderInputs = new Dictionary<int, RecorderInput>();
        /// <summary>
        /// Groomer singleton. It is registered for storage-full callbacks in ConfigureGroomer and
        /// set to null in Shutdown.
        /// </summary>
        private IGroomer m_Groomer;
        /// <summary>
        /// Toggled by System/ActivateLog for the recorder module and passed on to the groomer.
        /// </summary>
        private bool m_LogActive;

        // Enumerator defining the states of the recorder
        private int m_RecorderInitThreadId = -1;
        /// <summary>
        /// Backing field of RecorderState. UpdateRecorderEnableState lets the storage helper change
        /// it by reference and then replays any change through the setter.
        /// </summary>
        private RecorderStatus m_RecorderState = RecorderStatus.StorageNotAvailable;

        public enum AlarmState
        {
            On = 0,
            Off,
            Unknown
        }

        public enum InputPinState
        {
            On = 0,
            Off,
            Unknown
        }
        public enum MotionEventState
        {
            On = 0,
            Off
        }

        /// <summary>
        /// Member names are published through ToString() as the state argument of
        /// System/NvrServerConnectionStateChanged. Renaming a member therefore changes the strings
        /// connected and disconnected that listeners receive.
        /// </summary>
        public enum NvrConnectionState
        {
            connected = 0,
            disconnected = 1,
        }

        /// <summary>
        /// Parsed from the ServerDetectMethod string with Enum.Parse, so the member names must
        /// match that property's PossibleValues. With either heartbeat member,
        /// StartConnectionDetection starts no ping thread.
        /// </summary>
        public enum NvrServerDetectMethod
        {
            PingServer = 0,
            ServerApiHeartbeat = 1,
            RtspServerApiHeartbeat = 2
        }

        /// <summary>
        /// Environment.TickCount of the last successful ping. It is set when ServerPingThread
        /// starts and on each alive update, and OnPingUpdate measures the silence from it.
        /// </summary>
        private int m_LastPingTime;

        /// <summary>
        /// Id of ServerPingThread, or -1 when ping detection is not running.
        /// </summary>
        private int m_ServerPingThreadId = -1;
        /// <summary>
        /// Starts true and is set back to true each time ping detection starts, so only a later
        /// loss of replies reports disconnected. It is exposed as the nvrserver.isalive statistic.
        /// </summary>
        private bool m_ServerPingIsAlive = true;

        /// <summary>
        /// Pool thread id of EventProcessingThread. StartEventProcessingThread checks for -1 so it
        /// never starts a second consumer.
        /// </summary>
        private int m_EventProcessingThreadId = -1;

        /// <summary>
        /// Created on the first start and reused by later starts.
        /// </summary>
        private ThreadManagerStopHandler m_EventProcessingThreadStopHandler = null;
        /// <summary>
        /// Loop flag of EventProcessingThread. It is cleared before StopThread so the stop handler
        /// treats the exit as expected.
        /// </summary>
        private bool m_EventProcessingRunning = false;
        /// <summary>
        /// Work items for EventProcessingThread: alarm handling queued by ProcessEvents and
        /// post-record ends queued by PostRecordingWatchThread. They run in the order they were
        /// enqueued.
        /// </summary>
        private readonly SampleBlockingQueue<EventProcessingInfo> m_EventsToProcess = new SampleBlockingQueue<EventProcessingInfo>();
        /// <summary>Lock object used to manage multi-thread access to the list of event states held in m_EventStates.</summary>
        private readonly object m_LockEventProcessingObject = new Object();

        /// <summary>
        /// True only while every recorder input reports a stalled ASF writer. It is exposed as
        /// RecordingStalled.
        /// </summary>
        private bool m_RecordingFullyStalled = false;
        /// <summary>
        /// Id of the ProcessRecorderEvents thread created in Initialize.
        /// </summary>
        private int m_ProcessRecorderEventsThreadId = -1;
        /// <summary>
        /// Starts true. Initialize clears it just before the thread starts and Shutdown sets it
        /// again. ProcessRecordedClip also checks it to stop retrying.
        /// </summary>
        private bool m_StopProcessRecorderEvents = true;
        /// <summary>
        /// Clip update, pre-record flush and end-of-session events. ProcessRecorderEvents drains
        /// them one at a time in arrival order.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_RecorderEventQueue = new SampleBlockingQueue<EventManagerArgs>(20);
        /// <summary>
        /// Guards m_PendingArchiveSessions and the flags inside every PendingArchiveSession.
        /// </summary>
        private readonly object m_ArchiveSessionLock = new object();
        /// <summary>
        /// Sessions still waiting for registration, end-of-session and possibly a pre-record flush.
        /// The entry is removed once completion has been attempted.
        /// </summary>
        private readonly Dictionary<Guid, PendingArchiveSession> m_PendingArchiveSessions = new Dictionary<Guid, PendingArchiveSession>();

        /// <summary>
        /// Maps native signature formats to the strings stored in the SignatureFormat setting.
        /// UpdateSignatureFormat searches it by value and falls back to NONE.
        /// </summary>
        private readonly Dictionary<LibWrap.SignatureFormat, string> m_SignatureFormatLookup = new Dictionary<LibWrap.SignatureFormat, string>{{LibWrap.SignatureFormat.NONE, "None"}, {LibWrap.SignatureFormat.SHA256_FRAME_FILE, "SHA256FnF"}};

        private ThreadManagerStopHandler m_PostRecordingWatchThreadStopHandler = null;
        /// <summary>
        /// Last stall flag reported for each source by Recorder/AsfFileWriterStalled.
        /// OnWriterStalled counts the true values across all entries.
        /// </summary>
        private readonly Dictionary<string, bool> m_WriterStallStateList = new Dictionary<string, bool>();
        private bool m_PostRecordingWatchRunning = false;

        private int m_PostRecordingWatchThreadId = -1;
        /// <summary>Lock object used to manage multi-thread access to the post recording end times held in m_PostRecEndTime.</summary>
        private readonly object m_PostRecEndTimeLock = new Object();
        /// <summary>
        /// Post-recording deadline in UTC for each video input name. DateTime.MaxValue means an
        /// alarm is holding recording on, DateTime.MinValue means nothing is pending, and any other
        /// value is the moment recording must stop.
        /// </summary>
        private readonly Dictionary<string, DateTime> m_PostRecEndTime = new Dictionary<string, DateTime>();

        /// <summary>Global filter list for alarm events</summary>
        private readonly HashSet<string> m_TopicFilters = new HashSet<string>();

        //Stores the last recorded states of any alarm events that are subscribed to.
        //The dictionary is keyed on "<alarm event topic name>|<source device>", and
        //the dictionary values are event objects that include the alarm state as
        //one of the event arguments.
        private readonly Dictionary<string, EventManagerArgs> m_EventStates = new Dictionary<string, EventManagerArgs>();

        /// <summary>
        /// Thread manager singleton. Every worker thread in this class is created, started and
        /// stopped through it.
        /// </summary>
        private readonly IThreadManager m_ThreadManager = ThreadManager.GetInstance();
        /// <summary>
        /// True from the moment a new key is set until ChangeEncryptionKey finishes. EncryptionKey
        /// rejects another change while it is set.
        /// </summary>
        private bool m_PasswordCurrentlyInUse = false;
        /// <summary>
        /// Set together with m_PasswordCurrentlyInUse when a key change starts, and read through
        /// ChangingPassword.
        /// </summary>
        private bool m_ChangingPassword = false;
        /// <summary>
        /// Guards m_ChangingPassword and m_PasswordCurrentlyInUse.
        /// </summary>
        private readonly object m_EncryptionPasswordLock = new object();

        /// <summary>
        /// Checked after each file in ChangeEncryptionKey. Shutdown sets it so re-encryption stops
        /// partway.
        /// </summary>
        private bool m_StopChangeEncryptionKeyThread;

        /// <summary>
        /// Created signalled, so downloads are allowed. ManageDownloadPermission resets it to make
        /// IsDownloadAllowed wait and fail.
        /// </summary>
        private readonly ManualResetEvent m_DownloadLock = new ManualResetEvent(true);
        /// <summary>
        /// Decryptors handed out by GetDecryptor and not yet released. While the list is not empty,
        /// EncryptionKey refuses changes.
        /// </summary>
        private readonly List<Decryptor> m_DecryptorList = new List<Decryptor>();
        /// <summary>
        /// Set at the start of Shutdown. It stops RecorderState from changing, makes
        /// DataStoreUpdated return early, and makes OnPingUpdate return false.
        /// </summary>
        private bool m_ShuttingDown;
        /// <summary>
        /// Property description of bodycamera.currentwearerid, captured in Initialize. Its Value is
        /// read each time the wearer id is pushed to the inputs.
        /// </summary>
        private PropertyDescription m_WearerIdPropertyDescription;

        /// <summary>
        /// Constructor, calls the base service constructor
        /// </summary>
        public RecorderService() : base("recorder", true)
        {
            m_Groomer = Groomer.GetInstance();
            m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();

            // Each registered name matches a property declared in this class, so renaming one of
            // those properties requires changing the matching string here.
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("RecorderState");
            AddPropertyRegInfo("RecordingStalled");
            AddPropertyRegInfo("ServerDetectMethod");
            AddPropertyRegInfo("ServerAddress");
            AddPropertyRegInfo("ServerDetectTimeout");
            AddPropertyRegInfo("GroomingMethod");
            AddPropertyRegInfo("MinimumFileDuration");
            AddPropertyRegInfo("MaximumFileDuration");
            AddPropertyRegInfo("MaximumFileSize");
            AddPropertyRegInfo("StorageSupported");
            AddPropertyRegInfo("ArchiveProfile");
            AddPropertyRegInfo("MaxConcurrentPlaybackSessions");
            AddPropertyRegInfo("ConnectionTypeList");
            AddPropertyRegInfo("StorageServerAddress");
            AddPropertyRegInfo("StorageServerHttpPort");
            AddPropertyRegInfo("StorageServerRtspPort");
            AddPropertyRegInfo("StorageRtspPath");
            AddPropertyRegInfo("CustomEventsLantedor");
            AddPropertyRegInfo("SignatureFormat");
            AddPropertyRegInfo("EncryptionKey");
            AddPropertyRegInfo("ContinuousRecordingRetentionTime");
            AddPropertyRegInfo("MaxTotalRate");
        }

        #region Service Interface

        public override bool IsServiceEnabled()
        {
            // If the product manager gives no answer, the feature counts as unsupported because of
            // GetValueOrDefault.
            return ProductManager.GetInstance().IsFeatureSupported("video.recorder").GetValueOrDefault();
        }

        /// <summary>
        /// Setting Enabled stores the value, raises Recorder/RecorderEnabledChanged with it, and
        /// then has UpdateRecorder apply it on a pool thread, so recording starts or stops after
        /// the setter has returned.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "RecorderService")]
        public override bool Enabled
        {
            get { return base.Enabled; }

            set
            {
                base.Enabled = value;

                EventManagerArgs args = new EventManagerArgs("Recorder");
                args["enabled"] = value;
                RaiseEvent("Recorder", "Recorder/RecorderEnabledChanged", args);

                UpdateRecorder();
            }
        }

        /// <summary>
        /// Only an actual change schedules UpdateRecorder; writing the current value does nothing.
        /// </summary>
        public bool SuspendRecorder
        {
            get { return m_RecordedSuspended; }

            set
            {
                if (m_RecordedSuspended != value)
                {
                    m_RecordedSuspended = value;
                    UpdateRecorder();
                }
            }
        }

        /// <summary>
        /// The enable decision runs on a system pool thread, so property setters never wait for
        /// inputs to start or stop.
        /// </summary>
        private void UpdateRecorder()
        {
            m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "RecorderEnableUpdate", UpdateRecorderEnableState, true, null);
        }

        /* This method should be used for small initialization like instantiation of non-ION
         * services and reading DB configuration. Note that inside the init method it is NOT
         * be possible to call functionality in other services since they may not be
         * registered yet.
         */

        public override bool InitializeDatabase()
        {
            // On a factory reset, a copy of the current settings is kept so it can be merged into
            // the recreated defaults further down.
            bool resetSettings = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.RestoreFactoryDefault);

            try
            {
                Configuration backup = null;

                if (resetSettings)
                {
                    backup = Configuration.Retrieve("RecorderService", this.GetType().Name, typeof(Ion.Services.Media.Data.RecorderServiceConfiguration), true);
                }

                // Create databse configurations and retrieve default configuration for the service
                CreateDatabase(new string[] { "RecorderConfiguration.xml", "RecorderInputConfiguration.xml", "RecorderInputAlarmConfiguration.xml" },
                                        new string[] { "RecorderConfiguration", "RecorderInputConfiguration", "RecorderInputAlarmConfiguration" },
                                        Ion.Services.Media.Recorder.Resource.ResourceManager);

                m_Configuration = Configuration.Retrieve("RecorderService", this.GetType().Name,
                                                            typeof(Ion.Services.Media.Data.RecorderServiceConfiguration), false);

                // When no salt exists yet, a random 16-byte salt is created and any existing
                // EncryptionKey value is treated as the plain key and encrypted under that salt.
                if (string.IsNullOrEmpty(Salt))
                {
                    var salt = new byte[16];
                    using (var rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(salt);
                    }

                    // The salt and the encrypted key are written inside one transaction scope, so
                    // both configuration updates commit together.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        Salt = Convert.ToBase64String(salt);

                        try
                        {
                            if (!string.IsNullOrEmpty(m_Configuration["EncryptionKey"] as string))
                            {
                                m_Configuration["EncryptionKey"] = EncryptPassword(Convert.FromBase64String(Salt),
                                                                                          m_Configuration["EncryptionKey"] as string);
                            }
                        }
                        catch (Exception ex)
                        {
                            // If encryption fails, the key is cleared, so DecryptPassword only
                            // ever sees values that EncryptPassword produced.
                            m_Configuration["EncryptionKey"] = string.Empty;
                            m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
                            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "The encryption key has been reset because an exception occurs during the encryption of the legacy password");
                        }

                        scope.Complete();
                    }

                    m_Configuration.Persist(null);
                }

                string archiveProfiles = m_Configuration["ArchiveProfiles"] as string;

                // When the asset archiver feature is supported, each profile percentage is capped
                // at half the default threshold; ClampArchiveProfilesPercent shows a worked
                // example.
                if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.ProviderAssetArchiverServices).Value)
                {
                    archiveProfiles = ClampArchiveProfilesPercent(archiveProfiles, ArchiveConfiguration.DefaultArchiveThreshold(RecorderType.Media) / 2);
                }

                m_ArchiveConfiguration = new ArchiveConfiguration(RecorderType.Media, archiveProfiles, ArchiveDirectoryName);

                // If the default path is specified in the configuration we check that it is consistant
                // with the profiles or we just rewrite it
                if (!string.IsNullOrEmpty(Convert.ToString(m_Configuration["VideoArchiveBasePath"])))
                {
                    // A stored VideoArchiveBasePath that differs, case-insensitively, from the
                    // active profile's path either selects the profile with that path when it is
                    // available, or is overwritten with the active path and persisted.
                    string videoArchiveBasePath = Convert.ToString(m_Configuration["VideoArchiveBasePath"]);

                    if (m_ArchiveConfiguration.ActiveArchiveProfile != null &&
                        string.Compare(videoArchiveBasePath, m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath, true) != 0)
                    {
                        if (m_ArchiveConfiguration.IsSpecificArchiveAvailable(videoArchiveBasePath))
                        {
                            m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.GetArchiveProfile(videoArchiveBasePath);
                        }
                        else
                        {
                            m_Configuration["VideoArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                            Persist(null);
                        }
                    }
                }

                // Register for complete data store reload (configuration and license)
                m_ArchiveConfiguration.OnActiveArchiveChanged += ArchiveConfiguration_OnActiveArchiveChanged;

                // Set only after a factory reset, and that is the only case in which the merged
                // configuration is persisted here.
                var configsaved = false;

                // If this configuration is being retrieved after a reset, we need to defaults
                // before merging it into the current factory defaults.
                if (resetSettings)
                {
                    if (backup != null)
                    {
                        // The filter keeps NextRecorderEventId out of what is merged from the
                        // backup.
                        StringCollection filter = new StringCollection{"NextRecorderEventId"}; // Do not merge the NextRecorderEventId
                        Configuration.Merge(backup, m_Configuration, filter);
                    }
                    configsaved = true;
                }

                if (configsaved)
                {
                    Persist(null);
                }

                // Get default input configuration
                Ion.Services.Media.Data.RecorderInputConfiguration config = null;
                // Instance -1 is the default input configuration. CreateRecorderInput builds every
                // new RecorderInput from it.
                config = (Ion.Services.Media.Data.RecorderInputConfiguration) Configuration.Retrieve("-1", "RecorderInput", typeof(Ion.Services.Media.Data.RecorderInputConfiguration), true);
                m_DefaultInputConfig = config;
            }
            catch (Exception ex)
            {
                // Any failure above marks the service critical with an initialization error code
                // and returns false, so Initialize should not be relied upon afterwards.
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Exception in InitializeDatabase : {0}", ex.ToString());
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

                return false;
            }

            try
            {
                // Update the HealthCheck after initialize the database
                if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
                {
                    // Health is raised to healthy only from unknown, so a state set earlier by
                    // another path is kept.
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Called when the archive configuration changes its active profile. It keeps the legacy
        /// VideoArchiveBasePath equal to the new path and raises Recorder/RecorderStatusChanged
        /// with state ActiveStorageChanged and that path, or an empty string when no profile is
        /// active.
        /// </summary>
        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType)
        {
            if (m_ArchiveConfiguration.ActiveArchiveProfile != null)
            {
                // Update reverse compatibility configuration
                m_Configuration["VideoArchiveBasePath"] = m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                Persist(null);
            }

            EventManagerArgs args = new EventManagerArgs(RecorderType.Media.ToString());
            args["source"] = RecorderType.Media.ToString();
            args["state"] = RecorderStatus.ActiveStorageChanged.ToString();
            args["archive"] = m_ArchiveConfiguration.ActiveArchiveProfile != null ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : string.Empty;
            RaiseEvent(RecorderType.Media.ToString(), "Recorder/RecorderStatusChanged", args);
        }

        /*
        * Initialize the recorder state, register alarm topics and create the unmanaged recorder.
        * Recording is started once storage is checked (upon the 'CheckStorageAtBootup' event reception).
        */
        public override bool Initialize()
        {
            try
            {
                // Cleared so that a service started again after Shutdown raises state events
                // again.
                m_ShuttingDown = false;

                //Retreive recorder configuration
                base.Initialize();

                // Uses an as cast: a missing service, or one that does not implement
                // IEncryptionSecurity, leaves the field null.
                m_EncryptionSecurity = m_SvcMgr.GetService("AccessControlService") as IEncryptionSecurity;

                // Wait to have access to security
                RecorderState = RecorderStatus.Disabled;

                // Obtain the list of alarm topics used to register for alarms.
                foreach (string instance in m_SvcMgr.GetPropertyInstanceNames("alarm_", true))
                {
                    // Each alarm_ instance publishes its event topic through its .topic property.
                    // The HashSet drops duplicates, so a topic shared by several alarms is
                    // subscribed only once.
                    m_TopicFilters.Add(m_SvcMgr.GetPropertyDescription(string.Format("{0}.topic", instance)).Value as string);
                }

                if (m_TopicFilters.Count > 0)
                {
                    IEventManager evtMgr = EventManager.GetInstance();

                    foreach (string topic in m_TopicFilters)
                    {
                        // Every filtered topic is routed to ProcessEvents, which again ignores any
                        // topic that is not in m_TopicFilters.
                        EventSubscriberAttribute evtSubscriber = new EventSubscriberAttribute(topic, new Action<object, string, EventArgs>(ProcessEvents), true);
                        evtMgr.Register(this, evtSubscriber);
                    }
                }

                // The native recorder must exist before the device name and signature format below
                // use m_pIonRecorder.
                CreateAndInitUnmanagedRecorder();

                ISystemService sysSvc = m_SvcMgr.GetService("SystemService") as ISystemService;

                // A device name of Unknown, in any letter case, is not sent to the native
                // recorder.
                if (0 != string.Compare(sysSvc.DeviceName, "Unknown", true))
                {
                    LibWrap.IonRecorderSetDeviceName(m_pIonRecorder, sysSvc.DeviceName);
                }

                // A stored signature format that this board does not offer falls back to None, and
                // the setter then applies it to the native recorder.
                if (!AttributeValidation.CheckStringPossibleValue(this.SignatureFormat, SignatureFormatValues))
                {
                    this.SignatureFormat = m_SignatureFormatLookup[LibWrap.SignatureFormat.NONE];
                }

                // Only when the database has just been created: IP camera products switch grooming
                // to RetentionTime and turn the recorder on, and setting Enabled also schedules
                // UpdateRecorder.
                if (m_DatabaseAlreadyCreated == false)
                {
                    BoardInfoWrapper.GetBoardType(BoardInfoBoard.MAIN);
                    BoardInfoWrapper.IsMobile();
                    if (ProductManager.GetInstance().IsFeatureSupported("ip.camera") == true)
                    {
                        GroomingMethod = RecorderGroomingMethod.RetentionTime.ToString();

                        //For Onvif/P4 series. Enable NVR by default because no configuration is needed
                        Enabled = true;
                    }
                }

                // The lowercased serial number of the user partition board names this unit in the
                // archive index, the same value RecordingDirectoryName uses.
                BoardInfoString boardSerial = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.USER_PARTITION, ref boardSerial);

                m_ArchiveIndex = VideoArchiveIndex.GetInstance();
                m_ArchiveIndex.DefaultArchiveUnit = boardSerial.ToString().ToLower();

                // The index, the storage manager (storage profiles, drive checks) and its drive
                // changes follow the archive of the recorder.
                m_ArchiveIndex.RegisterRecordingStorage(this);
                StorageManager.GetInstance().RegisterRecordingStorage(this);
                StorageManager.GetInstance().RegisterStorageObserver(this);

                // The flag is cleared before the thread is created so that ProcessRecorderEvents
                // does not exit on its first check.
                m_StopProcessRecorderEvents = false;
                m_ProcessRecorderEventsThreadId = m_ThreadManager.CreateThread("ProcessRecorderEvents", ProcessRecorderEvents, true, null);

                //
                // Register for configuration change
                //
                m_WearerIdPropertyDescription = ServiceManager.GetInstance().GetPropertyDescription("bodycamera.currentwearerid");
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                m_Logger.Log(TraceModule.MODULE_MEDIA, "Initialization error", e);
                return false;
            }

            // Update the HealthCheck after initialize the database
            if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.unknown)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            }

            // Subscribed only after a successful initialization. When the system has booted, the
            // current wearer id is pushed to every input.
            BoardInfoWrapper.OnSystemBooted += BoardInfoWrapper_OnSystemBooted;

            return true;
        }

        public override void Shutdown()
        {
            // Set first so that RecorderState changes made while stopping raise no events and
            // leave the stored state as it is.
            m_ShuttingDown = true;

            //
            // Signal all threads to exit
            //
            m_StopChangeEncryptionKeyThread = true;
            // InitRec is stopped first, with up to 5 seconds to finish, so it cannot run the
            // enable decision while the remaining threads and the native recorder are being torn
            // down.
            if (m_RecorderInitThreadId != -1)
            {
                m_ThreadManager.StopThread(m_RecorderInitThreadId, 5000);
                m_RecorderInitThreadId = -1;
            }

            StopPostRecordingWatchThread();

            StopEventProcessingThread();

            if (m_ProcessRecorderEventsThreadId != -1)
            {
                m_StopProcessRecorderEvents = true;
                m_ThreadManager.StopThread(m_ProcessRecorderEventsThreadId, 1000);
                m_ProcessRecorderEventsThreadId = -1;
            }

            // Recording is stopped only when it could be running. DisableRecorder also stops ping
            // detection and grooming.
            if (EdgeRecordingState == true)
            {
                DisableRecorder();
            }

            // The native instance is deleted after every recording path has stopped. The handle is
            // then cleared so that UpdateDeviceName and SignatureFormatValues see IntPtr.Zero.
            LibWrap.IonRecorderDeleteInstance(m_pIonRecorder);
            m_pIonRecorder = IntPtr.Zero;

            // The storage-full callback registered in ConfigureGroomer is removed before the
            // groomer reference is dropped.
            m_Groomer.UnRegisterStorageFullUpdate(RecorderType);
            m_Groomer = null;

            StorageManager.GetInstance().UnregisterStorageObserver(this);
            StorageManager.GetInstance().UnregisterRecordingStorage(this);
            m_ArchiveIndex.UnregisterRecordingStorage(this);

            base.Shutdown();
        }
        
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            List<PropertyDescription> properties = base.SaveProperties(propertyNames);

            // Check if there are audio inputs in the list
            try
            {
                lock (m_LockRecorderInputs)  // List of input may be modified concurently
                {
                    foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                    {
                        // Each input persists its own settings. The returned descriptions are
                        // appended to the base list, or become the list when the base class
                        // returned null.
                        List<PropertyDescription> props = input.Persist(null);
                        if (props != null)
                        {
                            if (properties != null) properties.AddRange(props);
                            else properties = props;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
            }

            return properties;
        }

        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out Object instance)
        {
            // Names that do not start with videoinput_ go to the base class. For
            // videoinput_2:0.enabled, the text before the first '.' selects the recorder input and
            // the property is looked up on its type, so the name must contain a '.'.
            if (alternatePropertyName.StartsWith("videoinput_") == false) return base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            PropertyInfo result = null;
            instance = null;

            string videoInputName = alternatePropertyName.Substring(0, alternatePropertyName.IndexOf('.'));
            if (videoInputName != null)
            {
                if (GetRecorderInput(videoInputName) != null)
                {
                    lock (m_LockRecorderInputs)
                    {
                        result = m_RecorderInputsByVideoInput[videoInputName].GetType().GetProperty(propertyName);
                    }
                    // The instance returned is the RecorderInput itself, so the caller reads or
                    // writes the property on that input. An unknown input returns null for both
                    // the property and the instance.
                    instance = GetRecorderInput(videoInputName);
                }
            }

            return result;
        }

        public override bool IsComponentValid(string alternatePropertyName)
        {
            // Arguments length validation: verify that the instance count is valid
            string[] values = alternatePropertyName.Split('.');
            string[] args;

            args = values[0].Split('_');

            switch (args[0])
            {
                default:
                    return false;
            }
        }

        public override void ExportConfiguration(StreamWriter writer, bool memory)
        {
            //
            // Export RecorderSevice configuration
            //
            m_Configuration?.Export(writer, memory);

            // When memory is false, the loop exports the first input in dictionary order and
            // stops; when it is true, every input is exported.
            lock (m_LockRecorderInputs) //List of input may be modified concurently
            {
                foreach (RecorderInput videoInput in m_RecorderInputsByVideoInput.Values)
                {
                    videoInput.Export(writer, memory);
                    if (!memory)
                    {
                        break;
                    }
                }
            }
        }

        public override bool Validate()
        {
            // Nothing to validate for now (verify that a callback has been setup)
            return true;
        }
#endregion

        /// <summary>
        /// Counts every recording session in the archive index by enumerating all of them.
        /// </summary>
        public uint TotalNumberOfSessions
        {
            get { return (uint)(m_ArchiveIndex.GetAllRecordingSessions().Count()); }
        }

        /// <summary>
        /// Get a list of information about clips in a particular directory storage directory (local or remote).
        /// The request is accepted only if the requesting client is sending from the same time zone.
        /// </summary>
        /// <param name="unitWildcard">Unit name to look for clips. Must be in the form '*' or 'unit'</param>
        /// <param name="inputWildcard">Input name to look for clips. Must be in the form '*' or 'videoinput_2:0'</param>
        /// <param name="startTime">Start time of clips to return</param>
        /// <param name="endTime">End time and date of clips to return</param>
        /// <param name="includeFilePath">True if the full file path (usually combination of the unit serial number and video input name</param>
        /// <returns>A list of information about clips in the specified period and with a matching input name filter</returns>
        public List<IArchiveEntry> GetClipListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime, bool includeFilePath)
        {
            // Delegates to the archive index, which applies the wildcards and the time range.
            return m_ArchiveIndex.QueryForEntries(unitWildcard, inputWildcard, startTime, endTime, includeFilePath);
        }

         /// <summary>
         ///  Get a list of information about clips in a particular directory storage directory (local or remote).
         /// </summary>
         /// <param name="unitWildcard">Unit name to look for clips. Must be in the form '*' or 'unit'</param>
         /// <param name="inputWildcard">Input name to look for clips. Must be in the form '*' or 'videoinput_2:0'</param>
         /// <param name="startTime">Start time of clips to return</param>
         /// <param name="endTime">End time and date of clips to return</param>
         /// <returns>A list of information about clips in the specified period and with a matching input name filter</returns>
         public List<IArchiveEntry> GetClipListInfo(string unitWildcard, string inputWildcard, DateTime startTime, DateTime endTime)
        {
            // This overload always includes the file path.
            return GetClipListInfo(unitWildcard, inputWildcard, startTime, endTime, true);
        }

        /// <summary>
        /// Lock the specified file 
        /// </summary>
        /// <param name="filesToLock">Filename of clip to lock</param>
        /// <returns>Bool describing success of locking files</returns>
        private List<string> LockClip(List<string> filesToLock)
        {
            List<string> lockedFiles = new List<string>();

            lock (m_LockService)
            {
                foreach (string filename in filesToLock)
                {
                    // Each file is flagged UserLocked in the index. Files the index refuses are
                    // left out of the result, and the index is committed once after the whole
                    // batch while the service lock is held.
                    if (m_ArchiveIndex.OnFileUserLockUpdated(filename, LockState.UserLocked))
                    {
                        lockedFiles.Add(filename);
                    }
                }

                m_ArchiveIndex.ForceCommitIndex();
            }

            return lockedFiles;
        }

        /// <summary>
        /// Unlock the specified file 
        /// </summary>
        /// <param name="filesToUnlock">Filename of clip to unlock</param>
        /// <returns>Bool describing success of unlocking files</returns>
        private List<string> UnlockClip(List<string> filesToUnlock)
        {
            List<string> unlockedFiles = new List<string>();
            
            lock (m_LockService)
            {
                foreach (string filename in filesToUnlock)
                {
                    // Same as LockClip with the Unlocked state; only files the index accepted are
                    // returned.
                    if (m_ArchiveIndex.OnFileUserLockUpdated(filename, LockState.Unlocked))
                    {
                        unlockedFiles.Add(filename);
                    }
                }

                m_ArchiveIndex.ForceCommitIndex();
            }

            return unlockedFiles;
        }

        /// <summary>
        /// Delete the specified files 
        /// </summary>
        /// <param name="filesToDelete">List of filenames to delete</param>
        /// <returns>Bool describing success of deleting files</returns>
        private List<string> DeleteClip(List<string> filesToDelete)
        {
            List<string> deletedFiles = new List<string>();
            lock (m_LockService)
            {
                foreach (string filename in filesToDelete)
                {
                    // Removing the index entry is what counts as deletion here. The result lists
                    // the files whose entry was removed, and the index is committed once at the
                    // end.
                    if (m_ArchiveIndex.RemoveArchiveEntry(filename))
                    {
                        try
                        {
                            deletedFiles.Add(filename);
                        }
                        catch
                        {
                            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Error while deleting file {0}", filename);
                        }
                    }
                }

                m_ArchiveIndex.ForceCommitIndex();
            }
            return deletedFiles;
        }

        private bool DeleteClip(RecordedClipInfo clipInfo)
        {
            // Removes a single clip's index entry and commits at once; used when a clip cannot be
            // indexed.
            bool result = false;
            lock (m_LockService)
            {
                result = m_ArchiveIndex.RemoveArchiveEntry(clipInfo.Clip);
                m_ArchiveIndex.ForceCommitIndex();
            }

            return result;
        }

        /// <summary>
        /// Signature shared by the lock, unlock and delete batches, so that DoFileAction resolves
        /// names once and applies any of them.
        /// </summary>
        private delegate List<string> FileAction(List<string> inFiles);

        /// <summary>
        /// Signature of the work items run by EventProcessingThread; the argument is the queued
        /// MethodParam.
        /// </summary>
        private delegate void EventProcessingMethod(object parameter);

        /// <summary>
        /// Common method which resolves files identified by a filter and invokes the associated operation in the callback on each file (delete, lock, unlock).
        /// </summary>
        /// <param name="clipFilterList">Array of files and/or wildcard filters to apply on file names</param>
        /// <param name="action">function to invoke with the computed list of files to act on</param>
        /// <returns>A collection of string containing the name of each clip that were acted upon</returns>
        private string[] DoFileAction(string[] clipFilterList, FileAction action)
        {
            // For each filter, .asf is appended when missing, so clip1 becomes clip1.asf. A name
            // without ? or * is looked up as one file and skipped if not found. Otherwise every
            // match of the pattern, for example cam*.asf, is passed to the action in a single
            // call. Results from all filters are concatenated.
            List<string> actedFiles = new List<string>();

            foreach (string clip in clipFilterList)
            {
                string filter = clip;
                if (!filter.EndsWith(".asf"))
                {
                    filter += ".asf";
                }
                
                if (filter.LastIndexOfAny(new char[] {'?', '*'}) == -1)
                {
                    // Single file
                    List<string> toDeleteList = new List<string>(1);
                    string clipPath = m_ArchiveIndex.QueryAvailableVideoByFile(filter);

                    if (clipPath != null)
                    {
                        toDeleteList.Add(clipPath);
                        actedFiles.AddRange(action(toDeleteList));
                    }
                }
                else
                {
                    // Multiple files
                    List<string> toDeleteList = m_ArchiveIndex.QueryAvailableVideoByFilePattern(filter);
                    actedFiles.AddRange(action(toDeleteList));
                }
            }

            return actedFiles.ToArray();
        }

        /// <summary>
        /// Common method which resolves files identified by a filter and invokes the associated operation in the callback on each file (delete).
        /// Logs operation to the user access log
        /// </summary>
        /// <param name="toDeleteList">List of files and/or wildcard filters to apply on file names</param>
        /// <returns>A collection of string containing the name of each clip that were acted upon</returns>
        private List<string> DeleteClipInternal(List<string> toDeleteList)
        {
            // Every requested file is written to the user access log as deleted or delete-failed,
            // according to whether DeleteClip returned it.
            List<string> deletedList = DeleteClip(toDeleteList);

            foreach (string file in toDeleteList)
            {
                if (deletedList.Contains(file))
                {
                    ((IUserAccessLogger) m_Logger).Log(TraceModule.MODULE_MEDIA, UserAccessAction.FileDeleted, file);
                }
                else
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.MODULE_MEDIA, UserAccessAction.FileDeleteFailed, file);
                }
            }

            return deletedList;
        }

        /// <summary>
        /// Lock the specified clips.
        /// </summary>
        /// <param name="clipFilterList">Array of filter of clips to lock</param>
        /// <returns>True if the request succeeded</returns>
        public string[] LockClip(string[] clipFilterList)
        {
            // The media recorder's groomer is suspended while files are locked and resumed in
            // finally. An exception is swallowed and the method returns null instead of a list.
            string[] lockedList = null;

            try
            {
                m_Groomer.Suspend(RecorderType);
                lockedList = DoFileAction(clipFilterList, LockClip);
            }
            catch
            {
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }

            return lockedList;
        }

        /// <summary>
        /// Unlock the specified clips.
        /// </summary>
        /// <param name="clipFilterList">Array of filter of clips to unlock</param>
        /// <returns>True if the request succeeded</returns>
        public string[] UnlockClip(string[] clipFilterList)
        {
            // Same bracket as LockClip: the groomer is suspended, a failure is swallowed, and null
            // is returned.
            string[] unlockedList = null;

            try
            {
                m_Groomer.Suspend(RecorderType);
                unlockedList = DoFileAction(clipFilterList, UnlockClip);
            }
            catch
            {
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }

            return unlockedList;
        }

        /// <summary>
        /// Arrays a filter of clip names and deletes those clips from the archive. Filter supports wildcards.
        /// </summary>
        /// <param name="clipFilterList">Array of filter of clips to delete</param>
        /// <returns>True if the request succeeded</returns>
        public string[] DeleteClip(string[] clipFilterList)
        {
            // Same bracket as LockClip, except that the exception is logged. A failure returns
            // null rather than the files deleted so far.
            string[] deletedList = null;

            try
            {
                m_Groomer.Suspend(RecorderType);
                deletedList = DoFileAction(clipFilterList, DeleteClipInternal);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, $"Exception in DeleteClip: {ex}");
            }
            finally
            {
                m_Groomer.Resume(RecorderType);
            }
            
            return deletedList;
        }

        /// <summary>
        /// Get clip associate metadata (text)
        /// </summary>
        /// <param name="clip">Clip file name with extension</param>
        /// <returns>The associated metadata, null if none</returns>
        public string GetAssociatedMetadata(string clip)
        {
            // The clip is resolved through the index. If the file exists and its ASF header
            // parses, the Data descriptor of the extended content description is decoded as
            // ISO-8859-1, one character per byte. If any step is missing, the result is null.
            string metadata = null;

            string clipPath = m_ArchiveIndex.QueryAvailableVideoByFile(clip);
            if (File.Exists(clipPath))
            {
                AsfFileParser asf = new AsfFileParser(clipPath);
                if (asf.ParseFile(true, false, false))
                {
                    AsfHeaderObject headerObject = asf.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HEADER_OBJECT);
                    if (headerObject != null)
                    {
                        //
                        // Get additional descriptors
                        //
                        AsfExtendedContentDescriptionHeaderObject extended = headerObject.GetHeaderObject<AsfExtendedContentDescriptionHeaderObject>(HeaderObjectType.EXTENDED_CONTENT_DESCRIPTION_OBJECT);
                        AsfContentDescriptor descriptor;

                        if (extended != null && extended.TryGet("Data", out descriptor))
                        {
                            metadata = Encoding.GetEncoding("iso-8859-1").GetString(descriptor.Data);
                        }
                    }
                }
            }

            return metadata;
        }

        /// <summary>
        /// Get clip associate WearerId
        /// </summary>
        /// <param name="clip">Clip file name with extension</param>
        /// <returns>The associated WearerId, null if not available</returns>
        public string GetAssociatedWearerId(string clip)
        {
            // Same lookup as GetAssociatedMetadata, reading the WearerId descriptor instead of
            // Data.
            string wearerId = null;

            string clipPath = m_ArchiveIndex.QueryAvailableVideoByFile(clip);
            if (File.Exists(clipPath))
            {
                AsfFileParser asf = new AsfFileParser(clipPath);
                if (asf.ParseFile(true, false, false))
                {
                    var headerObject = asf.GetTopLevelObject<AsfHeaderObject>(TopLevelObjectType.HEADER_OBJECT);
                    if (headerObject != null)
                    {
                        //
                        // Get additional descriptors
                        //
                        var extended = headerObject.GetHeaderObject<AsfExtendedContentDescriptionHeaderObject>(HeaderObjectType.EXTENDED_CONTENT_DESCRIPTION_OBJECT);
                        AsfContentDescriptor descriptor;

                        if (extended != null && extended.TryGet("WearerId", out descriptor))
                        {
                            wearerId = Encoding.GetEncoding("iso-8859-1").GetString(descriptor.Data);
                        }
                    }
                }
            }

            return wearerId;
        }

        /*
         * Return the HTTP server address for the unit
         */
        public string GetStorageServerHttpAddress()
        {
            return StorageServerAddress;
        }

        /*
         * Return the HTTP server port for the unit
         */
        public int GetStorageServerHttpPort()
        {
            return StorageServerHttpPort;
        }

        /*
         * Start on demande recording for specified inputs.  Normal recording mode will be restored once all on demande
         * recording request are stopped.  If the input list is empty, all inputs will be set in on demand recording mode.
         */
        public void StartOnDemandRecording(string inputs, string clientAddr)
        {
            // When edge recording is not possible, the request is only logged.
            if (this.EdgeRecordingState == true)
            {
                List<string> inputList = new List<string>();

                // An empty list or videoinput_*:* targets every registered recorder input.
                // Otherwise, each comma-separated name without a board gets :0 appended, so
                // videoinput_3 becomes videoinput_3:0.
                if (!string.IsNullOrEmpty(inputs) && inputs != "videoinput_*:*")
                {
                    string[] clientInputList = inputs.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string input in clientInputList)
                    {
                        string fullname = input;
                        if (input.Contains(":") == false) fullname = fullname + ":0";
                        inputList.Add(fullname);
                    }
                }
                else
                {
                    lock (m_LockRecorderInputs) 
                    {
                        foreach (string input in m_RecorderInputsByVideoInput.Keys)
                        {
                            inputList.Add(input);
                        }
                    }
                }

                // This method starts nothing directly. It fires one Recorder/OnDemandRecording
                // event with state on for each input, carrying the client address.
                foreach (string input in inputList)
                {
                    EventManagerArgs args = new EventManagerArgs(input);
                    args.Source = input;
                    args["inputs"] = input;
                    args["state"] = "on";
                    args["client"] = clientAddr;
                    EventManager.GetInstance().Fire("Recorder", "Recorder/OnDemandRecording", args);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Recorder disabled.  Cannot start on-demand recording.");
            }
        }

        /*
         * Stop on demande recording for specified inputs and restore normal recording modes.  If the input list
         * is empty, all inputs will be restore to normal record mode.
         */
        public void StopOnDemandRecording(string inputs, string clientAddr)
        {
            // This overload keeps the configured post-recording time.
            StopOnDemandRecording(inputs, clientAddr, false);
        }

        /*
         * Stop on demande recording for specified inputs and restore normal recording modes.  If the input list
         * is empty, all inputs will be restore to normal record mode. Recording will end at the end of previously set duration
         * upon calling StartOnDemandRecording or the default In Progress duration if no value was set.
         */
        public void StopOnDemandRecording(string inputs, string clientAddr, bool ignorePostRecording)
        {
            // Input names are resolved exactly as in StartOnDemandRecording.
            if (this.EdgeRecordingState == true)
            {
                List<string> inputList = new List<string>();

                if (!string.IsNullOrEmpty(inputs) && inputs != "videoinput_*:*")
                {
                    string[] clientInputList = inputs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string input in clientInputList)
                    {
                        string fullname = input;
                        if (input.Contains(":") == false) fullname = fullname + ":0";
                        inputList.Add(fullname);
                    }
                }
                else
                {
                    lock (m_LockRecorderInputs)
                    {
                        foreach (string input in m_RecorderInputsByVideoInput.Keys)
                        {
                            inputList.Add(input);
                        }
                    }
                }

                foreach (string input in inputList)
                {
                    EventManagerArgs args = new EventManagerArgs(input);
                    args.Source = input;
                    args["inputs"] = input;
                    args["state"] = "off";
                    args["client"] = clientAddr;
                    // ignorepost travels with the event. When ProcessEventThread sees it as true,
                    // the recording ends with no post-recording time.
                    args["ignorepost"] = ignorePostRecording;
                    EventManager.GetInstance().Fire("Recorder", "Recorder/OnDemandRecording", args);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Recorder disabled.  Cannot stop on-demand recording.");
            }
        }

        /// <summary>
        /// Get the total time recorded so far for the specified input.  For recorders that have pre-record time enabled
        /// pre-recording contribution will not be included.
        /// </summary>
        /// <param name="input">specified input (videoinput_X:Y)</param>
        /// <returns>TimeSpan of total recording time</returns>
        public TimeSpan GetInputRecordingTime(string input)
        {
            if (!m_RecorderInputsByVideoInput.ContainsKey(input))
            {
                throw new ArgumentOutOfRangeException("input");
            }

            return m_RecorderInputsByVideoInput[input].RecordingTime;
        }

        /// <summary>
        /// Return the maximum of configured bitrates from each recorder input
        /// </summary>
        /// <returns>The maximum bitrate that would be recorded by all the recorder input enabled to do so</returns>
        private int GetConfiguredBitRate()
        {
            // Highest bitrate among inputs whose record mode is not NotRecorded. An input without
            // a video source counts as 0, and with no qualifying input the result is 0. For inputs
            // at 2 and 4 Mbit/s the result is 4 Mbit/s, not their sum.
            lock (m_LockRecorderInputs)
            {
                return (m_RecorderInputs.Values.Where(ri => ri.InputRecordMode != RecordMode.NotRecorded).Select(ri => ri.VideoSource?.BitRate ?? 0)).DefaultIfEmpty(0).Max();
            }
        }

        /// <summary>
        /// Return the an evaluation of an time interval until we run out the storage free space.
        /// </summary>
        /// <returns>Total time that the system can Edge Record with the configured bitrate and available free space on the storage.</returns>
        public TimeSpan GetRecordingTimeRemaining()
        {
            // Get allocation values from RecordingOutput and calculate recording time remaining
            int configuredBitRate = GetConfiguredBitRate();

            if (configuredBitRate == 0)
            {
                // A zero bitrate could mean that initialization steps has not completed yet or that there is a problem with encoders.
                // In any case, returning a zero TimeSpan clearly indicates that there is problem with the video configuration
                // preventing any recording to take place.
                return TimeSpan.Zero;
            }

            // A missing archive configuration or profile list also gives zero.
            if (m_ArchiveConfiguration == null || m_ArchiveConfiguration.ArchiveProfiles == null)
            {
                return TimeSpan.Zero;
            }

            // Compute the total space remaining on each archive allocated storage
            long totalAllowedAllSpace = 0;
            long totalUsedAllSpace = 0;
            // Allowed space and used space are summed over every archive profile, not only the
            // active one.
            foreach (ArchiveProfile archive in m_ArchiveConfiguration.ArchiveProfiles)
            {
                totalAllowedAllSpace += archive.ArchiveAllowedSpace;
                totalUsedAllSpace += GetArchiveSizeFromPath(archive.ArchiveBasePath);
            }

            // The result is (allowed − used) bytes × 8 ÷ bitrate seconds, reading the bitrate as
            // bits per second. For example, 6,000,000,000 free bytes at 4,000,000 gives 12,000
            // seconds, and using more than is allowed clamps to zero.
            if (totalAllowedAllSpace == 0)
            {
                // Probably no archive were found (not recordable, storage not supported, etc.)
                return TimeSpan.Zero;
            }

            // Compute the remaining Edge Recording time based on a semi-direct model.
            // The method does not take into consideration the overhead from aggregating files and other factors such as actual settings.
            return TimeSpan.FromSeconds(Math.Max(0, (totalAllowedAllSpace - totalUsedAllSpace) * 8.0 / configuredBitRate));
        }

        public RecorderGroomingMethod GetGroomingMode()
        {
            RecorderGroomingMethod mode;

            // A GroomingMethod string that is not an enum name falls back to Manual.
            if (Enum.TryParse(GroomingMethod, out mode))
                return mode;

            return RecorderGroomingMethod.Manual;
        }

        /// <summary>
        /// Lock to manage the download permission
        /// </summary>
        public bool IsDownloadAllowed => m_DownloadLock.WaitOne(c_ExternalBoardMin);

        /// <summary>
        /// Verify if the recorder has all its requirement to start Edge Recording
        /// </summary>
        public bool EdgeRecordingState
        {
            // Edge recording is possible only when three things hold. If a profile list exists, it
            // is not empty and the active archive is available; the state is not Disabled, Full or
            // HWEncoderReset; and Enabled is true. A null profile list skips the storage test.
            get
            {
                //Begin pervasive pre-requirement
                if (m_ArchiveConfiguration.ArchiveProfiles != null)
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count == 0 || !m_ArchiveConfiguration.IsActiveArchiveAvailable)
                        return false;
                }

                //End pervasive pre-requirement
                if (m_RecorderState == RecorderStatus.Disabled || m_RecorderState == RecorderStatus.Full ||
                    m_RecorderState == RecorderStatus.Full || m_RecorderState == RecorderStatus.HWEncoderReset)
                    return false;

                return this.Enabled;
            }
        }

        #region Properties Implementation
        /// <summary>
        /// Get/Set the recorder state
        /// </summary>
        [Property(ComponentAttributeName = "#.recorderstate", IsPublic = true, ReadAccess = IonRole.User, 
            HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]
        public RecorderStatus RecorderState
        {
            get { return m_RecorderState; }
            // During shutdown the assignment is dropped entirely, including the field. Otherwise
            // every assignment, even one to the same value, refreshes the storage_full and
            // hardware_encoder_reset health codes and raises Recorder/RecorderStatusChanged with
            // the active archive path. Only the log line requires an actual change.
            private set
            {
                if (m_ShuttingDown)
                {
                    // Do not raise event if system is shutting down
                    return;
                }

                RecorderStatus oldValue = m_RecorderState;
                m_RecorderState = value;

                if (m_RecorderState == RecorderStatus.Full)
                {
                    if (BoardInfoBoardType.APX == BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION) ||
                        BoardInfoBoardType.APX_NEXT == BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION))
                    {
                        HealthCheckManager.GetInstance().AddErrorCode("RecorderService", HealthCheckErrorCode.storage_full);
                    }
                }
                else
                {
                    HealthCheckManager.GetInstance().RemoveErrorCode("RecorderService", HealthCheckErrorCode.storage_full);
                }

                if (m_RecorderState == RecorderStatus.HWEncoderReset)
                {
                    HealthCheckManager.GetInstance().AddErrorCode("RecorderService", HealthCheckErrorCode.hardware_encoder_reset);
                }
                else
                {
                    HealthCheckManager.GetInstance().RemoveErrorCode("RecorderService", HealthCheckErrorCode.hardware_encoder_reset);
                }

                if (m_RecorderState == RecorderStatus.Full)
                {
                    HealthCheckManager.GetInstance().AddErrorCode("RecorderService", HealthCheckErrorCode.storage_full);
                }
                else
                {
                    HealthCheckManager.GetInstance().RemoveErrorCode("RecorderService", HealthCheckErrorCode.storage_full);
                }

                if (oldValue != m_RecorderState)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, string.Format("Recorder state changed from {0} to {1}", oldValue, value));
                }

                EventManagerArgs args = new EventManagerArgs(RecorderType.Media.ToString());
                args["source"] = RecorderType.Media.ToString();
                args["state"] = value.ToString();
                args["archive"] = m_ArchiveConfiguration.ActiveArchiveProfile != null ? m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath : string.Empty;
                RaiseEvent(RecorderType.Media.ToString(), "Recorder/RecorderStatusChanged", args);
            }
        }
        #endregion

        /// <summary>
        /// Get the state of the recorder in changing its password
        /// </summary>
        public bool ChangingPassword
        {
            get
            {
                bool result;
                lock (m_EncryptionPasswordLock)
                {
                    // Read under the same lock that ChangeEncryptionKey uses to clear the flag.
                    result = m_ChangingPassword;
                }

                return result;
            }
        }

        public bool IsDownloadingFile()
        {
            // True while any decryptor from GetDecryptor has not yet been released.
            return m_DecryptorList.Count != 0;
        }
        
        /// <summary>
        /// Only moves between Idle and Recording: Idle becomes Recording when any input records,
        /// and Recording becomes Idle when none does. Full, Disabled and every other state are left
        /// as they are.
        /// </summary>
        public void RecorderInputStateChanged()
        {
            // Verify if at least one recorder input is recording and set state accordingly
            bool recording = false;
            lock (m_LockRecorderInputs)
            {
                foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                {
                    if (input.InputRecording == true)
                    {
                        recording = true; break;
                    }
                }
            }

            if (RecorderState == RecorderStatus.Idle)
            {
                if (recording == true)
                {
                    RecorderState = RecorderStatus.Recording;
                }
            }
            else if (RecorderState == RecorderStatus.Recording)
            {
                if (recording == false)
                {
                    RecorderState = RecorderStatus.Idle;
                }
            }
        }

        /// <summary>
        /// Verify the current RecordingMode value of our RecorderInput object
        /// </summary>
        public RecordMode RecordingMode
        {
            // The modes of all inputs are combined with bitwise OR, so the result carries every
            // mode in use anywhere. It equals NotRecorded only when every input reports
            // NotRecorded.
            get
            {
                RecordMode recordingMode = RecordMode.NotRecorded;
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                    {
                        recordingMode |= input.InputRecordingMode;
                    }
                }

                return recordingMode;
            }
        }

        /// <summary>
        /// Verify if the specified input is in a post recording state.
        /// </summary>
        /// <param name="input">Input to verify</param>
        /// <returns>True if input is in a post recording state</returns>
        public bool IsPostRecordingActive(string input)
        {
            // Active means a real deadline is pending. MaxValue (an alarm still on) and MinValue
            // (nothing pending) both return false.
            lock (m_PostRecEndTimeLock)
            {
                DateTime endTime = DateTime.MinValue;
                if (m_PostRecEndTime.TryGetValue(input, out endTime) && endTime < DateTime.MaxValue && endTime != DateTime.MinValue)
                    return true;
            }
            return false;
        }

        public void ManageDownloadPermission()
        {
            // Nothing changes until the service has started.
            if (!m_sd.IsStarted)
            {
                return;
            }

            try
            {
                // The download gate closes only when playback and download are disallowed, the
                // unit is docked and the active interface is wlan0; any other combination opens
                // it. Missing bodycamera properties read as false. An exception is logged and
                // leaves the gate as it was.
                bool allowPlaybackAndDownload = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.allowplaybackanddownload")?.Value);
                bool isDocked = Convert.ToBoolean(m_SvcMgr.GetPropertyDescription("bodycamera.isdocked")?.Value);
                string activeInterface = Convert.ToString(m_SvcMgr.GetPropertyDescription("system.activeinterface").Value);

                if (!allowPlaybackAndDownload && activeInterface == "wlan0" && isDocked)
                {
                    m_DownloadLock.Reset();
                }
                else
                {
                    m_DownloadLock.Set();
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, e.ToString());
            }
        }
        
        /// <summary>
        /// Each decryptor uses the current plain key and is added to m_DecryptorList, which blocks
        /// key changes until ReleaseDecryptor removes it.
        /// </summary>
        public Decryptor GetDecryptor(string filename)
        {
            Decryptor decryptor = new Decryptor(filename, EncryptionKeyInternal);
            m_DecryptorList.Add(decryptor);

            return decryptor;
        }

        public void ReleaseDecryptor(Decryptor decryptor)
        {
            m_DecryptorList.Remove(decryptor);
        }

        /// <summary>
        /// AsStream(false) means that disposing the returned stream also completes the pipe reader.
        /// </summary>
        public Stream GetDecryptedStream(string path)
        {
            return GetDecryptedPipe(path).AsStream(false);
        }

        public PipeReader GetDecryptedPipe(string path)
        {
            var decryptor = GetDecryptor(path);
            // The writer pauses once 16384 unread bytes are buffered and resumes below 8192;
            // segments are at least 1024 bytes. Decryption starts at once without being awaited,
            // so it fills the pipe while the caller reads.
            var pipe = new Pipe(new PipeOptions(null, null, null, 16384, 8192, 1024, true));
            HandleFileDecryption(pipe.Writer, decryptor);

            return pipe.Reader;
        }

        /// <summary>
        /// Whether the decryptor finishes or fails, it is removed from the list and disposed, which
        /// allows key changes again.
        /// </summary>
        private async Task HandleFileDecryption(PipeWriter pipeWriter, Decryptor decryptor)
        {
            try
            {
                await decryptor.DecryptAndWriteToPipe(pipeWriter);
            }
            finally
            {
                ReleaseDecryptor(decryptor);
                decryptor.Dispose();
            }
        }

        #region Service Properties
        /// <summary>
        /// Get the state and recording of our recorders
        /// </summary>
        [Property(ComponentAttributeName = "#.recordingstalled", IsPublic = true, ReadAccess = IonRole.User,
            HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]

        public bool RecordingStalled => m_RecordingFullyStalled;

        /// <summary>
        /// Stores the method name, then turns on the system NVR watchdog for ServerApiHeartbeat or
        /// the RTSP watchdog for RtspServerApiHeartbeat; PingServer turns both off. Detection is
        /// then restarted so the ping thread follows the new choice.
        /// </summary>
        [Property(ComponentAttributeName = "#.serverdetectmethod", 
            PossibleValues = "PingServer,ServerApiHeartbeat,RtspServerApiHeartbeat", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")]
        public string ServerDetectMethod
        {
            get { return Convert.ToString(m_Configuration["ServerDetectMethod"]); }

            set
            {
                m_Configuration["ServerDetectMethod"] = value;

                ISystemService sysSvc = m_SvcMgr.GetService("SystemService") as ISystemService;
                NvrServerDetectMethod method = (NvrServerDetectMethod)Enum.Parse(typeof(NvrServerDetectMethod), value);

                sysSvc.NvrWatchdogEnabled = method == NvrServerDetectMethod.ServerApiHeartbeat;
                sysSvc.NvrRtspWatchdogEnabled = method == NvrServerDetectMethod.RtspServerApiHeartbeat;

                ResetConnectionDetection();
            }
        }

        /// <summary>
        /// Accepts only a dotted IPv4 unicast address with four parts: 10.0.0 fails the part count,
        /// and text that does not parse fails as well. MaxSize 15 fits 255.255.255.255. A valid
        /// change restarts connection detection.
        /// </summary>
        [Property(ComponentAttributeName = "#.serveraddress",  
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", MaxSize=15)] 
        public string ServerAddress
        {
            get { return Convert.ToString(m_Configuration["ServerAddress"]); }

            set
            {
                IPAddressEx addr = IPAddressEx.TryParse(value);
                
                if (value.Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length != 4 || addr == null)
                {
                    throw new InvalidRangeException();
                }

                if( !addr.IsIPv4Unicast)
                {
                    throw new InvalidRangeException();
                }    

                m_Configuration["ServerAddress"] = value;

                ResetConnectionDetection();
            }
        }

        /// <summary>
        /// ServerPingThread pings every third of this many seconds, and OnPingUpdate reports
        /// disconnected once this many seconds pass without a reply. A value of 30 gives a ping
        /// every 10 seconds.
        /// </summary>
        [Property(ComponentAttributeName = "#.serverdetecttimeout", 
            MinValue = 10, MaxValue = 3600, MeasuringUnit = "s", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")] 
        public UInt32 ServerDetectTimeout
        {
            get { return Convert.ToUInt32(m_Configuration["ServerDetectTimeout"]); }

            set
            {
                m_Configuration["ServerDetectTimeout"] = value;

                ResetConnectionDetection();
            }
        }

        /// <summary>
        /// Stored and then reapplied through ConfigureGroomer(false, false, null), which
        /// re-registers the storage and sets the grooming method but leaves retention alone.
        /// </summary>
        [Property(ComponentAttributeName = "#.groomingmethod", 
            PossibleValues = "Manual,Chronological,RetentionTime", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")]
        public string GroomingMethod
        {
            get
            {
                return Convert.ToString(m_Configuration["GroomingMethod"]);
            }

            set
            {
                m_Configuration["GroomingMethod"] = value;
                ConfigureGroomer(false, false, null);
            }
        }

        /// <summary>
        /// Range 0 to 3595 seconds. The setter also keeps it at least c_MinFileDurationGap below
        /// the maximum, and the native recorder receives it at once.
        /// </summary>
        [Property(ComponentAttributeName = "#.minimumfileduration", MinValue = 0, MaxValue = 3595, MeasuringUnit = "s", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")] 
        public UInt32 MinimumFileDuration
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["MinimumFileDuration"]);
            }

            set
            {
                // With MaximumFileDuration at 60, values up to 55 are accepted and 56 throws
                // ArgumentException.
                if (MaximumFileDuration < value + c_MinFileDurationGap)
                {
                    throw new ArgumentException(string.Format("MinimumFileDuration must be at least {0} seconds less than MaximumFileDuration.", c_MinFileDurationGap));
                }

                m_Configuration["MinimumFileDuration"] = value;
                UpdateRecorderParams();
            }
        }

        [Property(ComponentAttributeName = "#.maximumfileduration",
            PossibleValues = "MaximumFileDurationValues", IsPossibleValuesDynamic = true, MeasuringUnit = "s",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")] 
        public UInt32 MaximumFileDuration
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["MaximumFileDuration"]);
            }

            set
            {
                // With MinimumFileDuration at 30, 35 is the smallest value accepted.
                if (value < MinimumFileDuration + c_MinFileDurationGap)
                {
                    throw new ArgumentException(string.Format("MaximumFileDuration must be at least {0} seconds greater than MinimumFileDuration.", c_MinFileDurationGap));
                }

                m_Configuration["MaximumFileDuration"] = value;
                UpdateRecorderParams();
            }
        }

        /// <summary>
        /// The lower bound is the larger of a board floor and the minimum plus 5. With
        /// MinimumFileDuration at 200, a non-APX board gives 205 - 3600; with 10 it gives 120 -
        /// 3600. APX boards use a floor of 30 and an upper bound of 300.
        /// </summary>
        public string MaximumFileDurationValues
        {
            get
            {
                uint minFileDurationGap;
                uint minDuration;

                minFileDurationGap = MinimumFileDuration + c_MinFileDurationGap;

                // APX units are limited to 5 minutes (300 seconds) because of the lack of memory.
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION) == BoardInfoBoardType.APX)
                {
                    minDuration = 30;
                    return string.Format("{0} - 300", Math.Max(minDuration, minFileDurationGap));
                }
                else
                {
                    minDuration = 120;
                    return string.Format("{0} - 3600", Math.Max(minDuration, minFileDurationGap));
                }
            }
        }

        /// <summary>
        /// APX_NEXT boards allow up to 2048 MB except for the one listed product id; every other
        /// board, and that product, allows up to 1024 MB.
        /// </summary>
        public string MaximumFileSizeValues
        { 
            get
            {
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION);
                var productId = BoardInfoWrapper.GetProductId();

                bool isMainlineApxNext = boardType == BoardInfoBoardType.APX_NEXT;

                if (isMainlineApxNext && productId != BoardInfoProductId.APX_NEXT_BODY_CAMRA_LAND_BORDER_PATROL)
                {
                    return "8 - 2048";
                }

                return "8 - 1024";
            }
        }

        /// <summary>
        /// Stored and then sent to the native recorder together with the other storage parameters.
        /// </summary>
        [Property(ComponentAttributeName = "#.maximumfilesize", PossibleValues = "MaximumFileSizeValues", IsPossibleValuesDynamic = true, MeasuringUnit = "MB", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")] 
        public UInt32 MaximumFileSize
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["MaximumFileSize"]);
            }

            set
            {
                m_Configuration["MaximumFileSize"] = value;
                UpdateRecorderParams();
            }
        }

        public bool UseLocalTime
        {
            get { return false; }

            set 
            { 
                m_Configuration["UseLocalTime"] = value;
                UpdateRecorderParams();
            }
        }

        /// <summary>
        /// True when at least one archive profile exists.
        /// </summary>
        [Property(ComponentAttributeName = "#.storagesupported",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)] 
        public bool StorageSupported
        {
            get
            {
                return (m_ArchiveConfiguration.ArchiveProfiles.Count > 0);
            }
        }

        /// <summary>
        /// String form of the archive configuration, the same text that UpdateArchiveConfiguration
        /// persists as ArchiveProfiles.
        /// </summary>
        [Property(ComponentAttributeName = "#.archiveprofile",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")] 
        public string ArchiveProfile
        {
            get
            {
                return m_ArchiveConfiguration.ToString();
            }
        }

        /// <summary>
        /// Null when no profile is active; UpdateRecorderParams passes this value to the native
        /// recorder as the recording path.
        /// </summary>
        public string CurrentArchiveBasePath
        {
            get
            {
                if (m_ArchiveConfiguration.ActiveArchiveProfile != null)
                {
                    return m_ArchiveConfiguration.ActiveArchiveProfile.ArchiveBasePath;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Null when there is no next profile; DataStoreUpdated switches to this profile when the
        /// active one is lost.
        /// </summary>
        public string NextRecordingBasePath
        {
            get
            {
                if(m_ArchiveConfiguration.NextArchiveProfile != null)
                {
                    return this.m_ArchiveConfiguration.NextArchiveProfile.ArchiveBasePath;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 64 sessions on IP camera products, 5 on others.
        /// </summary>
        [Property(ComponentAttributeName = "#.maxconcurrentplaybacksessions",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]
        public int MaxConcurrentPlaybackSessions
        {
            get
            {
                if (ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault())
                    return 64;
                else
                    return 5;
            }
        }

        [Property(ComponentAttributeName = "#.connectiontype",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]
        public string ConnectionTypeList
        {
            get { return "unicast_udp"; }
        }

        [Property(ComponentAttributeName = "#.storageserveraddress", 
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false, MaxSize=15)]
        public string StorageServerAddress
        {
            get 
            {
                string serveraddress = Convert.ToString(m_Configuration["StorageServerAddress"]);
                if (serveraddress == "0.0.0.0" || serveraddress == "localhost")
                {
                    INetworkConfiguration netConfig = m_SvcMgr.GetService("SystemService") as INetworkConfiguration;

                    // Return the address of the current in-use interface
                    return netConfig.IPv4Address;
                }

                return serveraddress;
            }

            set 
            {
                // The configuration must enlist in the transaction, or an exception is thrown and
                // nothing is stored. After a successful change, an application-services reboot is
                // scheduled for 2000 ms later.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!m_Configuration.Enlist(true))
                    {
                        throw new Exception("");
                    }

                    m_Configuration["StorageServerAddress"] = value;
                    scope.Complete();
                }
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "StorageServerAddress parameter changed to {0}, unit will reboot in 2 sec", value);

                SystemReboot.DelayedReboot(2000, RebootInfo.APPLICATIONSERVICES);
            }
        }

        /// <summary>
        /// Same enlist, store and reboot sequence as StorageServerAddress, with a range of 1 to
        /// 65535.
        /// </summary>
        [Property(ComponentAttributeName = "#.storageserverhttpport", 
            MinValue = 1, MaxValue = 65535, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)] 
        public int StorageServerHttpPort
        {
            get { return Convert.ToInt32(m_Configuration["StorageServerHttpPort"]); }

            set 
            {
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!m_Configuration.Enlist(true))
                        {
                            throw new Exception("");
                        }

                        m_Configuration["StorageServerHttpPort"] = value;
                        scope.Complete();
                    }
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "StorageServerHttpPort parameter changed to {0}, unit will reboot in 2 sec", value);

                    SystemReboot.DelayedReboot(2000, RebootInfo.APPLICATIONSERVICES);
            }
        }

        /// <summary>
        /// Same enlist, store and reboot sequence as StorageServerAddress, with a range of 1 to
        /// 65535.
        /// </summary>
        [Property(ComponentAttributeName = "#.storageserverrtspport", 
            MinValue = 1, MaxValue = 65535, IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)] 
        public int StorageServerRtspPort
        {
            get { return Convert.ToInt32(m_Configuration["StorageServerRtspPort"]); }

            set 
            {
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!m_Configuration.Enlist(true))
                    {
                        throw new Exception("");
                    }

                    m_Configuration["StorageServerRtspPort"] = value;
                    scope.Complete();
                }
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "StorageServerRtspPort parameter changed to {0}, unit will reboot in 2 sec", value);

                SystemReboot.DelayedReboot(2000, RebootInfo.APPLICATIONSERVICES);
            }
        }

        /// <summary>
        /// Built from the lowercased board serial as
        /// videoplayback_1:0:&lt;serial&gt;/h264_1/media.stm.
        /// </summary>
        [Property(ComponentAttributeName = "#.storagertsppath",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false, MaxSize=1024)] 
        public string StorageRtspPath
        {
            get
            {
                BoardInfoString boardSerial = new BoardInfoString();
		        BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.USER_PARTITION, ref boardSerial);

                return string.Format("videoplayback_1:0:{0}/h264_1/{1}", boardSerial.value.ToLower(), "media.stm");   
            }
        }

        /// <summary>
        /// Reads the counter that IncrementNextRecorderEventId advances; UpdateRecorderParams sends
        /// it to the native recorder.
        /// </summary>
        public uint RecorderEventId
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["NextRecorderEventId"]);
            }
        }

        /// <summary>
        /// Fixed comma-separated list of four event labels.
        /// </summary>
        [Property(ComponentAttributeName = "#.customevents",
            IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)] 
        public string CustomEventsLantedor
        {
            get
            {
                return "Edge recorder started,Edge recorder stopped,Edge recording started,Edge recording stopped";
            }
        }

        [Property(ComponentAttributeName = "#.signatureformat", 
            PossibleValues = "SignatureFormatValues", IsPossibleValuesDynamic = true,
            IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService")]
        public string SignatureFormat
        {
            get
            {
                return Convert.ToString(m_Configuration["SignatureFormat"]);
            }

            set
            {
                // Only values listed by SignatureFormatValues for this board are accepted. An
                // accepted value is stored and applied to the native recorder at once.
                if (!AttributeValidation.CheckStringPossibleValue(value, SignatureFormatValues))
                {
                    throw new InvalidRangeException();
                }

                m_Configuration["SignatureFormat"] = value;
                UpdateSignatureFormat();
            }
        }

        /// <summary>
        /// None is always offered. SHA256FnF is added only when the native recorder exists, the
        /// board family is not APX_NEXT, and the native recorder reports support for it.
        /// </summary>
        public string SignatureFormatValues
        {
            get
            {
                var result = new StringBuilder();
                result.Append(m_SignatureFormatLookup[LibWrap.SignatureFormat.NONE]);

                if (IntPtr.Zero != m_pIonRecorder && BoardInfoBoardFamily.APX_NEXT != BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId))
                {
                    LibWrap.SignatureFormat supportedSignatureFormat = LibWrap.IonRecorderGetSupportedSignatureFormat(m_pIonRecorder);
                    // The native result is a bit mask, and only the SHA256_FRAME_FILE bit is
                    // tested.
                    if (0 != ((int) supportedSignatureFormat & (int) LibWrap.SignatureFormat.SHA256_FRAME_FILE))
                    {
                        result.Append(',');
                        result.Append(m_SignatureFormatLookup[LibWrap.SignatureFormat.SHA256_FRAME_FILE]);
                    }
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Readable only by administrators and marked as a password. The setter checks the
        /// conditions and then hands over to EncryptionKeyInternal.
        /// </summary>
        [Property(ComponentAttributeName = "#.encryptionkey",
            ReadAccess = IonRole.Administrator, IsPublic = true, 
            HttpServiceName = "media", ServiceName = "RecorderService", IsPassword = true)]
        public string EncryptionKey
        {
            get
            {
                return EncryptionKeyInternal;
            }

            set
            {
                // Writing the current key, or the ******** mask, is ignored, so a form that sends
                // the mask back changes nothing.
                if (value == EncryptionKey || value.Equals("********", StringComparison.Ordinal)) return;

                // Checks run in order. A change already in progress rejects; then all RTSP
                // playback is closed; then an active download or a Recording state rejects.
                // Playback is closed even when a later check rejects.
                if (m_ChangingPassword ||  m_PasswordCurrentlyInUse)
                {
                    throw new InvalidRangeException("Cannot change the password while the password is currently being changed.");
                }

                var rtspService = (RtspServerService)m_SvcMgr.GetService("RtspServerService");
                rtspService.CloseAllPlayback();

                if (m_DecryptorList.Count != 0)
                {
                    throw new InvalidRangeException("You can't change the password when downloading a file");
                }

                if (RecorderState == RecorderStatus.Recording)
                {
                    throw new InvalidRangeException("you can't change the password when the recorder is on");
                }

                if (value != "********")
                {
                    EncryptionKeyInternal = value;
                }
            }
        }

        /// <summary>
        /// Base64 text of the 16-byte salt created in InitializeDatabase. Every stored key is
        /// encrypted under it, so replacing it makes the stored key unreadable.
        /// </summary>
        private string Salt
        {
            get { return m_Configuration["Salt"] as string; }
            set { m_Configuration["Salt"] = value; }
        }

        public string EncryptionKeyInternal
        {
            // Decrypts the stored value with the salt. An empty stored value is returned as it is,
            // and a decryption failure gives an empty string.
            get
            {
                string encryptedPassword = m_Configuration["EncryptionKey"] as string;
                if (!String.IsNullOrEmpty(encryptedPassword))
                {
                    encryptedPassword = DecryptPassword(Convert.FromBase64String(Salt), encryptedPassword);
                }

                return encryptedPassword;
            }

            // Marks a change in progress, starts ChangeEncryptionKey on a pool thread with the new
            // and the current plain keys, then stores the new key encrypted (an empty key stays
            // empty) and pushes it to the native recorder. The old key is read for the thread
            // before the configuration is overwritten.
            private set
            {
                string newValueEncrypted = value;
                lock (m_EncryptionPasswordLock)
                {
                    m_ChangingPassword = true;
                    m_PasswordCurrentlyInUse = true;
                }

                m_StopChangeEncryptionKeyThread = false;
                // Index 0 holds the new key and index 1 the old one; ChangeEncryptionKey and
                // ProcessFilesEncryptionVerification rely on that order.
                object passwords = new object[] { String.Copy(newValueEncrypted), String.Copy(EncryptionKeyInternal) };
                m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "ChangePassword", ChangeEncryptionKey, true, null, passwords);

                if (!String.IsNullOrEmpty(newValueEncrypted))
                {
                    newValueEncrypted = EncryptPassword(Convert.FromBase64String(Salt), value);
                }

                m_Configuration["EncryptionKey"] = newValueEncrypted;
                UpdateEncryptionKey();
            }
        }

        /// <summary>
        /// A blank or whitespace key is refused with false. Otherwise the key goes through the
        /// EncryptionKey setter, which can throw; then a Configuration/ConfigurationChanged event
        /// naming EncryptionKey is fired and the properties are saved.
        /// </summary>
        public bool SetEncryptionKey(string key)
        {
            bool changed = false;

            if (!string.IsNullOrWhiteSpace(key))
            {
                EncryptionKey = key;
                changed = true;

                var changeInfo = new EventManagerArgs(this.ToString());

                changeInfo["ChangedList"] = new List<ConfigurationChangedInfo> {
                    new ConfigurationChangedInfo {
                        Instance = this,
                        PropInfo = GetType().GetProperty("EncryptionKey"),
                        AttributeName = m_ComponentName + ".encryptionkey",
                        PropertyName = "EncryptionKey"
                    }
                };

                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", changeInfo);
                SaveProperties(null);
            }

            return changed;
        }

        /// <summary>
        /// Fixed password input to Rfc2898DeriveBytes in SetupEncryption. Changing it would make
        /// every stored EncryptionKey undecryptable.
        /// </summary>
        public static readonly string s_Guid = new Guid("00000000-0000-0000-0000-000000000000").ToString();
        /// <summary>
        /// Iteration count for the key derivation; it must stay the same for stored keys to
        /// decrypt.
        /// </summary>
        public static readonly int s_Rfc2898KeygenIterations = 100;
        /// <summary>
        /// AES key size. 128 bits gives a 16-byte key, and the IV is taken with the same length.
        /// </summary>
        public static readonly int s_AesKeySizeInBits = 128;

        /// <summary>
        /// Announces stage start, then rewrites every .asf file under every archive profile,
        /// recursively, from the old key to the new one, and finally refreshes the index's
        /// encryption status with the new key. A stop request returns early and skips the refresh,
        /// but finally still clears both flags and announces stage completed.
        /// </summary>
        private void ChangeEncryptionKey(object passwords)
        {
            EventManagerArgs args = new EventManagerArgs("RecorderService");

            try
            {
                args[EventArgsNames.Stage] = "start";

                RaiseEvent("RecorderService", "Recorder/EncryptionKeyChange", args);

                Array x = (Array)passwords;
                foreach (ArchiveProfile profile in m_ArchiveConfiguration.ArchiveProfiles)
                {
                    bool versionUpdated = false;
                    foreach (var videoFilePath in Directory.EnumerateFiles(profile.ArchiveBasePath, "*.asf", SearchOption.AllDirectories))
                    {
                        // versionUpdated is shared across the files of one profile and passed to
                        // each of them by reference.
                        AsfHelper.ChangeFilePassword(new FileInfo(videoFilePath), (string) x.GetValue(0), (string) x.GetValue(1), ref versionUpdated);
                        if (m_StopChangeEncryptionKeyThread)
                        {
                            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "RecorderService::ChangeEncryptionKey - was asked to stop before completing the password change for all files.");
                            return;
                        }
                    }
                }

                FilesEncryptionVerification((string)x.GetValue(0));
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "error while changing the passwords: {0}", ex);
            }
            finally
            {
                lock (m_EncryptionPasswordLock)
                {
                    m_ChangingPassword = false;
                    m_PasswordCurrentlyInUse = false;
                }

                args[EventArgsNames.Stage] = "completed";
                RaiseEvent("RecorderService", "Recorder/EncryptionKeyChange", args);
            }

        }

        /// <summary>
        /// The password is encoded as UTF-16 (Encoding.Unicode), encrypted with AES-128 in the
        /// default CBC mode with PKCS7 padding, and returned as Base64. Failures are logged and
        /// rethrown.
        /// </summary>
        private static string EncryptPassword(byte[] salt, string password)
        {
            byte[] cipherTextBytes = null;

            try
            {
                byte[] passwordBytes = Encoding.Unicode.GetBytes(password);

                using (Aes aes = new AesManaged())
                {
                    SetupEncryption(aes, salt);

                    using (var ms = new MemoryStream())
                    {
                        using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(passwordBytes, 0, passwordBytes.Length);
                        }

                        // ToArray is read after the CryptoStream has been disposed, which flushes
                        // the final padded block into the memory stream.
                        cipherTextBytes = ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.MODULE_MEDIA, e);
                throw;
            }

            string cipherText = Convert.ToBase64String(cipherTextBytes);
            return cipherText;
        }

        /// <summary>
        /// The key and the IV both come from one PBKDF2 stream: the first 16 bytes are the key and
        /// the next 16 the IV. The same salt therefore always gives the same pair, which
        /// DecryptPassword depends on.
        /// </summary>
        private static void SetupEncryption(Aes aes, byte[] salt)
        {
            aes.Padding = PaddingMode.PKCS7;
            aes.KeySize = s_AesKeySizeInBits;
            int keyBytesLength = aes.KeySize/8;

            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(s_Guid, salt, s_Rfc2898KeygenIterations);
            aes.Key = rfc.GetBytes(keyBytesLength);
            aes.IV = rfc.GetBytes(keyBytesLength);
        }

        /// <summary>
        /// Mirror of EncryptPassword. Any failure, such as bad Base64 or the wrong salt, is logged
        /// and an empty string is returned instead of throwing.
        /// </summary>
        private static string DecryptPassword(byte[] salt, string b64CipherText)
        {
            string decryptedPassword = string.Empty;

            try
            {
                byte[] cipherText = Convert.FromBase64String(b64CipherText);

                using (Aes aes = new AesManaged())
                {
                    SetupEncryption(aes, salt);

                    using (var ms = new MemoryStream())
                    {
                        using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(cipherText, 0, cipherText.Length);
                        }

                        decryptedPassword = Encoding.Unicode.GetString(ms.ToArray());
                    }
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.MODULE_MEDIA, e);
            }

            return decryptedPassword;
        }

        /// <summary>
        /// Range 1 to 365 days. Only stored here; nothing else in this class reads it.
        /// </summary>
        [Property(ComponentAttributeName = "#.continuousrecordingretentiontime", MinValue = 1, MaxValue = 365, MeasuringUnit = "days",
        IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]
        public uint ContinuousRecordingRetentionTime
        {
           get
           {
               return Convert.ToUInt32(m_Configuration["ContinuousRecordingRetentionTime"]);
           }

           set
           {
               m_Configuration["ContinuousRecordingRetentionTime"] = value;
           }
        }

        /// <summary>
        /// A fixed limit in bits per second on APX_NEXT family boards, and 0 on all others.
        /// </summary>
        [Property(ComponentAttributeName = "#.maxtotalrate", ReadOnly = true, MeasuringUnit = "bps",
            IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsExportable = false)]
        public uint MaxTotalRate
        {
            get { return BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.USER_PARTITION) == BoardInfoBoardFamily.APX_NEXT ? (uint)20971520 : 0; }
        }
        #endregion

        /// <summary>
        /// Re-synchronizes the state of associated recorders with all alarm events received in the past.
        /// </summary>
        ///
        /// <param name="topic">The optional topic name to limit the recomputing of alarm states to a specific topic.</param>
        internal void SynchronizeEventStates(string topic = null)
        {
            List<EventManagerArgs> states;

            // The states are copied under the lock and replayed outside it, because ProcessEvents
            // takes the same lock to record each state again. When a topic is given, only states
            // of that topic are replayed.
            lock (m_LockEventProcessingObject)
            { 
                states = new List<EventManagerArgs>(m_EventStates.Values);
            }

            if (states == null) 
            {
                return;
            }

            foreach (EventManagerArgs e in states)
            {
                if (string.IsNullOrEmpty(topic))
                {
                    ProcessEvents("Recorder", e.TopicName, e);
                }
                else if (e.TopicName == topic)
                {
                    ProcessEvents("Recorder", e.TopicName, e);
                }
            }
        }

        /// <summary>
        /// Gets the pointer to the native recorder object.
        /// </summary>
        internal IntPtr UnmanagedRecorder
        {
            get { return m_pIonRecorder; }
        }

        /// <summary>
        /// Gets the pointer to the audio service.
        /// </summary>
        internal AudioInputManagerService AudioInputService
        {
            get { return m_AudioService; }
        }

        /// <summary>
        /// Gets the pointer to the video service.
        /// </summary>
        internal VideoInputManagerService VideoInputService
        {
            get { return m_VideoService; }
        }

        /// <summary>
        /// Gets access to the list of recorder inputs
        /// </summary>
        internal object RecorderInputListLock
        {
            // Exposes m_LockRecorderInputs so that RecorderInput code can synchronise on the same
            // object as this class.
            get { return m_LockRecorderInputs; }
        }

        #region Statistics
        private class RecordingInfo
        {
            public DateTime StartRecording = DateTime.MaxValue;
            public DateTime StopRecording = DateTime.MinValue;
            public TimeSpan RecordingDuration = TimeSpan.MinValue;
            public long NbRecordingCount = 0;
        }

        /// <summary>
        /// First, for a storage.1, .2 or .3 element, reads the sizes and threshold of the profile
        /// at that index; then chooses the value by exact name. Videoinput elements are handled
        /// after the switch and overwrite its default. Any exception, such as a missing input or a
        /// zero maximum in the percent cases, gives Unknown/Unsupported.
        /// </summary>
        public object StatisticDataCollector(StatisticElement element)
        {
            object value;

            try
            {
                long archiveMaxSize = 0;
                long archiveCurrentSize = 0;
                long archiveThreshold = 0;
                RecordingInfo recording = null;

                // Get storage information
                StorageManager sm = StorageManager.GetInstance();

                if (element.Name.Contains("storage.1"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 0)
                    {
                        archiveCurrentSize = GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveBasePath);
                        archiveMaxSize = m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveThreshold;
                    }
                }
                else if (element.Name.Contains("storage.2"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 1)
                    {
                        archiveCurrentSize = m_ArchiveIndex.GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveBasePath);
                        archiveMaxSize = m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveThreshold;
                    }
                }
                else if (element.Name.Contains("storage.3"))
                {
                    if (m_ArchiveConfiguration.ArchiveProfiles.Count > 2)
                    {
                        archiveCurrentSize = m_ArchiveIndex.GetArchiveSizeFromPath(m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveBasePath);
                        archiveMaxSize = m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveAllowedSpace;
                        archiveThreshold = m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveThreshold;
                    }
                }

                switch (element.Name)
                {
                    case "recorder/status/current":
                        value = RecorderState.ToString();
                        break;
                    case "recorder/status/nvrserver.isalive":
                        value = m_ServerPingIsAlive;
                        break;
                    case "recorder/status/recordingpath":
                        value = string.IsNullOrEmpty(CurrentArchiveBasePath) ? "(none)" : CurrentArchiveBasePath;
                        break;
                    case "recorder/status/recordingmode":
                        value = RecordingMode.ToString();
                        break;
                    case "recorder/status/serverping/last.start":
                    case "recorder/status/serverheartbeat/last.start":
                        value = recording != null ? recording.StartRecording.ToString() : "";
                        break;
                    case "recorder/status/serverping/last.stop":
                    case "recorder/status/serverheartbeat/last.stop":
                        value = recording != null ? recording.StopRecording.ToString() : "";
                        break;
                    case "recorder/status/serverping/last.duration":
                    case "recorder/status/serverheartbeat/last.duration":
                        value = recording != null ? recording.RecordingDuration.ToString() : "";
                        break;

                    case "recorder/storage.1/basepath":
                        value = m_ArchiveConfiguration.ArchiveProfiles.Count > 0 ? m_ArchiveConfiguration.ArchiveProfiles[0].ArchiveBasePath : string.Empty;
                        break;
                    case "recorder/storage.2/basepath":
                        value = m_ArchiveConfiguration.ArchiveProfiles.Count > 1 ? m_ArchiveConfiguration.ArchiveProfiles[1].ArchiveBasePath : string.Empty;
                        break;
                    case "recorder/storage.3/basepath":
                        value = m_ArchiveConfiguration.ArchiveProfiles.Count > 2 ? m_ArchiveConfiguration.ArchiveProfiles[2].ArchiveBasePath : string.Empty;
                        break;

                    case "recorder/storage.1/threshold":
                    case "recorder/storage.2/threshold":
                    case "recorder/storage.3/threshold":
                        value = $"{archiveThreshold}%";
                        break;

                    case "recorder/storage.1/size.current":
                    case "recorder/storage.2/size.current":
                    case "recorder/storage.3/size.current":
                        value = StringUtility.BytesToReadable(archiveCurrentSize);
                        break;
                    case "recorder/storage.1/size.max":
                    case "recorder/storage.2/size.max":
                    case "recorder/storage.3/size.max":
                        value = StringUtility.BytesToReadable(archiveMaxSize);
                        break;
                    case "recorder/storage.1/size.percent":
                    case "recorder/storage.2/size.percent":
                    case "recorder/storage.3/size.percent":
                        // Integer percent: 3 GB used of 12 GB gives 25%.
                        value = (archiveCurrentSize * 100 / archiveMaxSize) + "%";
                        break;
                    case "recorder/storage.1/isfull":
                    case "recorder/storage.2/isfull":
                    case "recorder/storage.3/isfull":
                        // The storage counts as full when this integer percent reaches the storage
                        // manager's full threshold.
                        value = (archiveCurrentSize*100/archiveMaxSize >= StorageManager.GetInstance().StorageFullThreshold);
                        break;


                    default:
                        value = "Unknown/Unsupported";
                        break;
                }

                // Names look like recorder/videoinput_1-0/isrecording. The second part, with '-'
                // turned back into ':', selects the input; the third part selects the value.
                if (element.Name.StartsWith("recorder/videoinput_"))
                {
                    string[] elementParts = element.Name.Split('/');

                    string input = elementParts[1].Replace('-', ':');

                    RecorderInput recorderInput = m_RecorderInputsByVideoInput[input];

                    switch (elementParts[2])
                    {
                        case "isrecording":
                            value = recorderInput.InputRecordingMode != RecordMode.NotRecorded;
                            break;
                        case "recordingmode":
                            value = recorderInput.InputRecordMode.ToString();
                            break;
                        case "size.current":
                            archiveCurrentSize = m_ArchiveIndex.GetInputArchiveSize(m_ArchiveIndex.DefaultArchiveUnit, input);
                            value = StringUtility.BytesToReadable(archiveCurrentSize);
                            break;

                        case "alarms":
                            value = recorderInput.GetStatistics();
                            break;

                        default:
                            break;
                    }
                }
            }
            catch
            {
                value = "Unknown/Unsupported";
            }

            return value;
        }

        /// <summary>
        /// Lists the element names that StatisticDataCollector serves: fixed status entries, six
        /// entries for each archive profile numbered from 1, the storage totals, and four entries
        /// for each recorder input, whose ':' is written as '-'.
        /// </summary>
        [Statistic("recorder", true)]
        public List<StatisticElement> RecorderStatistics
        {
            get
            {
                List<StatisticElement> elements = new List<StatisticElement>();
                StatisticDataCollectorDelegate statToNotifica = new StatisticDataCollectorDelegate(StatisticDataCollector);

                elements.Add(new StatisticElement("recorder/status/current", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/nvrserver.isalive", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/recordingpath", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/recordingmode", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverping/last.start", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverping/last.stop", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverping/last.duration", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverheartbeat/last.start", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverheartbeat/last.stop", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/status/serverheartbeat/last.duration", statToNotifica, false, true));

                for (int i = 1; i <= m_ArchiveConfiguration.ArchiveProfiles.Count; i++)
                {
                    string st = "recorder/storage." + i;
                    elements.Add(new StatisticElement(st + "/basepath", statToNotifica, false, true));
                    elements.Add(new StatisticElement(st + "/threshold", statToNotifica, false, true));
                    elements.Add(new StatisticElement(st + "/size.current", statToNotifica, false, true));
                    elements.Add(new StatisticElement(st + "/size.max", statToNotifica, false, true));
                    elements.Add(new StatisticElement(st + "/size.percent", statToNotifica, false, true));
                    elements.Add(new StatisticElement(st + "/isfull", statToNotifica, false, true));
                }

                elements.Add(new StatisticElement("recorder/storage.total/size.current", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/storage.total/size.max", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/storage.total/size.percent", statToNotifica, false, true));
                elements.Add(new StatisticElement("recorder/storage.total/isfull", statToNotifica, false, true));

                lock (m_LockRecorderInputs)
                {
                    foreach (KeyValuePair<string, RecorderInput> input in m_RecorderInputsByVideoInput)
                    {
                        string st = "recorder/" + input.Key.Replace(':', '-');
                        elements.Add(new StatisticElement(st + "/isrecording", statToNotifica, false, true));
                        elements.Add(new StatisticElement(st + "/recordingmode", statToNotifica, false, true));
                        elements.Add(new StatisticElement(st + "/size.current", statToNotifica, false, true));

                        elements.Add(new StatisticElement(st + "/alarms", statToNotifica, false, true));
                    }
                }

                return elements;
            }
        }
        #endregion

        /// <summary>
        /// Start the recorder initialization thread and delete existing temporary folder containing temporary mp4 files.
        /// This operations is needed to handle the unplug or the switched off scenarii where media files
        /// are not properly deleted prior to shut down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("System/CheckStorageAtBootup")]
        public void OnCheckStorageAtBootup(object sender, string topicName, EventArgs e)
        {
            // Starts InitRec only when no such thread is running. Leftover conversion folders are
            // deleted whether or not the thread could be started.
            try
            {
                if (m_RecorderInitThreadId == -1)
                {
                    m_RecorderInitThreadId = m_ThreadManager.CreateThread("InitRec", InitializeRecorder, true, null);
                }
            }
            catch
            {
                IonLogger.GetInstance().Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Could not start recorder init thread");
            }
            finally
            {
                DeleteMp4ConversionFolder();
            }
        }

        /// <summary>
        /// An unset wearer id property is sent as an empty string.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
            UpdateWearerId(m_WearerIdPropertyDescription?.Value == null ? string.Empty : Convert.ToString(m_WearerIdPropertyDescription.Value));
        }

        /// <summary>
        /// Handle subscribed alarm events.  Module alarm events are queued up
        /// for async processing.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="topicName">topic name</param>
        /// <param name="e">event parameters</param>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Topics outside the alarm filters are ignored. The last event for each topic and
            // source is remembered so that SynchronizeEventStates can replay it; the recording
            // decision itself runs later on EventProcessingThread, in queue order.
            if (m_TopicFilters.Contains(topicName))
            {
                EventProcessingInfo eventReception = new EventProcessingInfo();
                eventReception.Method = new EventProcessingMethod(ProcessEventThread);
                eventReception.MethodParam = e;

                // Remember the last state of the alarm event
                lock (m_LockEventProcessingObject)
                {
                    EventManagerArgs args = e as EventManagerArgs;
                    m_EventStates[string.Format("{0}|{1}", args.TopicName, args.Source)] = args;
                }

                m_EventsToProcess.Enqueue(eventReception);
            }
        }

        /// <summary>
        /// Obtains the video and audio input services once all services are registered
        /// </summary>
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(object sender, string topicName, EventArgs e)
        {
            // Both services are read once all services are registered; until then the fields are
            // null.
            m_VideoService = m_SvcMgr.GetService("VideoInputManagerService") as VideoInputManagerService;
            m_AudioService = m_SvcMgr.GetService("AudioInputManagerService") as AudioInputManagerService;
        }


        /// <summary>
        /// Called when a video input service is registered and allows the recorder service
        /// to configure itself from applicable features available in the registered video inputs.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("VideoInput/RegisterVideoSource")]
        public void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
        {
            // If the native recorder does not exist yet, an error is logged and it is created
            // here.
            try
            {
                if (m_pIonRecorder == IntPtr.Zero)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder not initialised by the time video inputs are registered.");
                    CreateAndInitUnmanagedRecorder();
                }

                // Runs under a lock on the service object, step by step: find or create the
                // recorder input, register the video source, resolve the audio association,
                // configure retention for this input, set up pre-recording and refresh
                // record-on-alarm. Exceptions are logged as warnings.
                lock (this)
                {
                    IVideoInput videoInput = (IVideoInput)((EventManagerArgs)e)[EventArgsNames.VideoInput];
                    // BoardInput is 0-based on the video input, so input 1 on board 0 maps to the
                    // recorder input videoinput_2:0.
                    RecorderInput recorderInput = CreateRecorderInput(videoInput.BoardId, videoInput.BoardInput + 1);

                    RegisterVideoSource(videoInput);

                    // This function must be called after the RegisterVideoSource that may have just created
                    // RecorderInput, the media association must be updated for the IonRecorderSetMediaAssociationUnmanaged
                    UpdateMediaAssociation(videoInput);

                    ConfigureGroomer(false, true, recorderInput);

                    // Now that everything has been registered, make sure the recorder is up to date with
                    // the configuration
                    lock (m_LockRecorderInputs)
                    {
                        recorderInput.SetupPreRecording();
                    }
                    
                    recorderInput.UpdateRecordOnAlarm(recorderInput.InputRecordMode);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "OnRegisterVideoInput - " + ex.ToString());
            }
        }

        /// <summary>
        /// Called when a video input service is unregistered and allows the recorder service
        /// to disable the recording on that input.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("VideoInput/UnregisterVideoSource")]
        public void OnUnregisterVideoInput(object sender, string topicName, EventArgs e)
        {
            try
            {
                if (m_pIonRecorder == IntPtr.Zero)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder not initialised by the time video inputs are unregistered.");
                    CreateAndInitUnmanagedRecorder();
                }

                lock (this)
                {
                    // The video source is unregistered before the recorder input is removed. A
                    // true delete argument makes DeleteRecorderInput call RecorderInput.Remove,
                    // but only for external boards.
                    EventManagerArgs args = (EventManagerArgs)e;
                    IVideoInput videoInput = (IVideoInput)args[EventArgsNames.VideoInput];
                    bool deleted = false;

                    object val = args["delete"];
                    if (val != null)
                    {
                        deleted = Convert.ToBoolean(val);
                    }

                    UnregisterVideoSource(videoInput);
                    DeleteRecorderInput(videoInput.BoardId, videoInput.BoardInput + 1, deleted);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "OnUnregisterVideoInput - " + ex.ToString());
            }
        }

        /// <summary>
        /// Called when the API heartbeat with the NVR server is lost and the 
        /// configuration specifies that we should start local recording.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("System/NvrServerApiHeartbeatLost")]
        public void OnNvrApiHeartbeatLost(object sender, string topicName, EventArgs e)
        {
            // Only when a heartbeat method is configured and edge recording is possible does this
            // fire System/NvrServerConnectionStateChanged with disconnected; the method itself
            // starts no input.
            NvrServerDetectMethod method = (NvrServerDetectMethod)Enum.Parse(typeof(NvrServerDetectMethod), ServerDetectMethod);

            if (method == NvrServerDetectMethod.ServerApiHeartbeat || method == NvrServerDetectMethod.RtspServerApiHeartbeat)
            {
                if (EdgeRecordingState == true)
                {
                    EventManagerArgs args = new EventManagerArgs("Recorder");
                    args[EventArgsNames.State] = NvrConnectionState.disconnected.ToString();
                    EventManager.GetInstance().Fire(this, "System/NvrServerConnectionStateChanged", args);

                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Information, "NVR server heartbeat lost.  Local recording started.");
                }
            }
        }

        /// <summary>
        /// Called when the API heartbeat is restored with the NVR server and the 
        /// configuration specifies that we've been running locally and should
        /// stop recording.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("System/NvrServerApiHeartbeatRestored")]
        public void OnNvrApiHeartbeatRestored(object sender, string topicName, EventArgs e)
        {
            // Same conditions as OnNvrApiHeartbeatLost, firing connected instead.
            NvrServerDetectMethod method = (NvrServerDetectMethod)Enum.Parse(typeof(NvrServerDetectMethod), ServerDetectMethod);

            if (method == NvrServerDetectMethod.ServerApiHeartbeat || method == NvrServerDetectMethod.RtspServerApiHeartbeat)
            {
                if (EdgeRecordingState == true)
                {
                    EventManagerArgs args = new EventManagerArgs("Recorder");
                    args["state"] = NvrConnectionState.connected.ToString();
                    EventManager.GetInstance().Fire(this, "System/NvrServerConnectionStateChanged", args);

                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Information, "NVR server heartbeat restored.  Local recording stopped.");
                }
            }
        }

        /// <summary>
        /// Process configuration changes in recorder input device.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("System/RecorderInputConfigUpdated")]
        public void OnRecorderInputConfigUpdated(object sender, string topicName, EventArgs e)
        {
            try
            {
                // The event carries the changed RecorderInput, and only that input's retention is
                // reconfigured.
                RecorderInput input = (RecorderInput)((EventManagerArgs)e)["recorderinput"];
                ConfigureGroomer(false, true, input);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
            }
        }

        /// <summary>
        /// Process RecorderClipUpdated events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("System/RecorderClipUpdated", IsBackground = true)]
        public void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
        {
            // created and archived are re-published to this service's listeners at once. updated
            // goes onto m_RecorderEventQueue, so indexing stays in arrival order on the
            // ProcessRecorderEvents thread. In every case, Recorder/RecorderArchiveChanged then
            // reports the clip's drive root and the archive size under it.
            EventManagerArgs args = (EventManagerArgs)e;
            string file = args["clip"] as string;
            string action = args[EventArgsNames.ActionArchive] as string;

            // There are 3 different clip updates, created by the recorder, updated from recorder download and downloaded from client
            switch(action)
            {
                case "created":
                    RaiseOnEventFired(sender.ToString(), "System/RecorderClipUpdated", args);
                    break;
                case "archived":
                    RaiseOnEventFired(sender.ToString(), "System/RecorderClipUpdated", args);

                    break;
                case "updated":
                    // Queue received events to be processed in background according to order they
                    // were received
                    m_RecorderEventQueue.Enqueue(args);
                    break;
            }

            //
            // Handle a storage update that leads to switching to another archive profile
            //
            EventManagerArgs archiveArgs = new EventManagerArgs("recorder");
            FileInfo fileInfo = new FileInfo(file);
            string archiveBasePath = Path.Combine(IonDriveInfo.GetRootFolder(fileInfo.DirectoryName), ArchiveDirectoryName);

            archiveArgs["recordertype"] = RecorderType.Media;
            archiveArgs["archive"] = IonDriveInfo.GetRootFolder(fileInfo.DirectoryName);
            archiveArgs["size"] = GetArchiveSizeFromPath(archiveBasePath);

            RaiseOnEventFired("recorder", "Recorder/RecorderArchiveChanged", archiveArgs);
        }

        [EventSubscriber("System/RecorderEndOfVideoSession")]
        private void OnRecorderEndOfSession(object sender, string topicName, EventArgs e)
        {
            // Queued behind any earlier clip events, so the session is completed only after those
            // clips have been handled by the index.
            EventManagerArgs args = (EventManagerArgs)e;
            m_RecorderEventQueue.Enqueue(args);
        }

        [EventSubscriber("System/RecorderPreRecordFlushed")]
        private void OnRecorderPreRecordFlushed(object sender, string topicName, EventArgs e)
        {
            // Queued on the same ordered queue as clip updates and end-of-session events.
            EventManagerArgs args = (EventManagerArgs)e;
            m_RecorderEventQueue.Enqueue(args);
        }

        /// <summary>
        /// Handle subscribed ConfigurationChanged events.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="topicName">topic name</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs configurationUpdate = e as EventManagerArgs;

                // Walks each changed property and dispatches on the kind of instance: video inputs
                // (MediaAssociation, Enabled), audio inputs (Codec, Sampling), audio sources
                // (G711Law when the referenced input uses G.711), video sources (Enabled), devices
                // (name), the system service (DeviceName) and the body camera service (current
                // wearer id).
                if (configurationUpdate.Args.ContainsKey("ChangedList"))
                {
                    List<ConfigurationChangedInfo> changedList = configurationUpdate.Args["ChangedList"] as List<ConfigurationChangedInfo>;

                    if (changedList != null)
                    {
                        IVideoInput oneVideoInput = null;
                        IAudioInput audioInput = null;
                        bool prerecordingUpdate = false;

                        for (int i = 0; i < changedList.Count; i++)
                        {
                            oneVideoInput = changedList[i].Instance as IVideoInput;

                            if (oneVideoInput != null)
                            {
                                if (changedList[i].PropertyName.Equals("MediaAssociation"))
                                {
                                    UpdateMediaAssociation(oneVideoInput);
                                }

                                if (changedList[i].PropertyName.Equals("Enabled"))
                                {
                                    prerecordingUpdate = true;
                                }
                            }
                            else
                            {
                                audioInput = changedList[i].Instance as IAudioInput;

                                if (audioInput != null)
                                {
                                    // A codec or sampling change re-resolves the association of
                                    // every video input paired with this audio input in
                                    // m_VideoInputs.
                                    if (changedList[i].PropertyName.Equals("Codec") || changedList[i].PropertyName.Equals("Sampling"))
                                    {
                                        // An audio codec update impacts all video input that references it, update associated recorder if any
                                        lock (m_VideoInputs)
                                        {
                                            foreach (KeyValuePair<string, KeyValuePair<IVideoInput,IAudioInput>> item in m_VideoInputs)
                                            {
                                                if (item.Value.Value == audioInput)
                                                {
                                                    UpdateMediaAssociation(item.Value.Key);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (changedList[i].Instance is IAudioSource)
                                {
                                    IAudioSource audioSource = changedList[i].Instance as IAudioSource;
                                    if (changedList[i].PropertyName.Equals("G711Law"))
                                    {
                                        // A G.711 law update impacts all video input that references the audio input, update associated recorder if any
                                        audioInput = audioSource.ReferencedAudioInput();
                                        if (audioInput.Codec == AudioCodecType.G711)
                                        {
                                            lock (m_VideoInputs)
                                            {
                                                foreach (KeyValuePair<string, KeyValuePair<IVideoInput, IAudioInput>> item in m_VideoInputs)
                                                {
                                                    if (item.Value.Value == audioInput)
                                                    {
                                                        UpdateMediaAssociation(item.Value.Key);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (changedList[i].Instance is IVideoSource)
                                {
                                    if (changedList[i].PropertyName.Equals("Enabled"))
                                    {
                                        prerecordingUpdate = true;
                                    }
                                }
                                else if (changedList[i].Instance is IDevice)
                                {
                                    // A device rename updates the friendly name of every recorder
                                    // input on that board id.
                                    IDevice dev = changedList[i].Instance as IDevice;
                                    lock (m_LockRecorderInputs)
                                    {
                                        foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                                        {
                                            if (dev.Id == input.BoardId)
                                            {
                                                input.FriendlyName = dev.Name;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ISystemService sys = changedList[i].Instance as ISystemService;
                                    if (sys != null)
                                    {
                                        if (changedList[i].PropertyName.Equals("DeviceName"))
                                        {
                                            UpdateDeviceName(sys.DeviceName);
                                        }
                                    }
                                    else
                                    {
                                        IBodyCamService bodycam = changedList[i].Instance as IBodyCamService;
                                        if (bodycam != null && changedList[i].AttributeName.CompareTo("bodycamera.currentwearerid") == 0)
                                        {
                                            UpdateWearerId(m_WearerIdPropertyDescription.Value == null ? string.Empty : Convert.ToString(m_WearerIdPropertyDescription.Value));
                                        }
                                    }
                                }
                            }
                        }

                        // After the whole list is processed, an Enabled change on any video input
                        // or source, while edge recording is possible, re-evaluates every input.
                        // InputRecordMode is assigned to itself so its setter runs again, and then
                        // pre-recording starts or stops according to IsPreRecordingReady.
                        if (prerecordingUpdate && EdgeRecordingState)
                        {
                            lock (m_LockRecorderInputs)
                            {
                                foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                                {
                                    input.InputRecordMode = input.InputRecordMode;
                                    if (input.IsPreRecordingReady)
                                    {
                                        input.StartPreRecording();
                                    }
                                    else
                                    {
                                        input.StopPreRecording();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
            }
        }

        /// <summary>
        /// Process RecordingStateChanged_Internal events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="topicName">event topic</param>
        /// <param name="e">event parameters</param>
        [EventSubscriber("Recorder/RecordingStateChanged_Internal")]
        public void OnRecordingStateChangedInternal(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Source names arrive with '-' in place of ':', as in videoinput_1-0, and are
                // converted before the lookup. The input's started flag follows state on, and the
                // event is re-fired as Recorder/RecordingStateChanged from the converted sender.
                // Failures, such as an unknown source, are ignored silently.
                EventManagerArgs args = (EventManagerArgs)e;
                EventManagerArgs eventParams = (EventManagerArgs)e;

                eventParams["source"] = Convert.ToString(args["source"]).Replace('-', ':');
                string videoinput = Convert.ToString(sender).Replace('-', ':');
                bool state = (args["state"] as string == "on");

                lock (m_LockRecorderInputs)
                {
                    m_RecorderInputsByVideoInput[eventParams["source"] as string].InputRecordingStarted = state;
                }

                // Forward the recording state change
                EventManager.GetInstance().Fire(videoinput, "Recorder/RecordingStateChanged", eventParams);
            }
            catch
            { }
        }
        
        [EventSubscriber("Recorder/AsfFileWriterStalled")]
        public void OnWriterStalled(object sender, string topicName, EventArgs e)
        {
            // stalled arrives as text such as True and is parsed with Convert.ToBoolean. Recording
            // counts as fully stalled when the number of stalled sources equals the number of
            // recorder inputs: two inputs both stalled gives true, one of two gives false. An
            // event is raised only when this overall flag changes.
            EventManagerArgs args = e as EventManagerArgs;

            string source = args["source"] as string;
            bool stalled = Convert.ToBoolean(args["stalled"] as string);

            // Save new stall state for this input
            if (m_WriterStallStateList.ContainsKey(source))
            {
                m_WriterStallStateList[source] = stalled;
            }
            else
            {
                m_WriterStallStateList.Add(source, stalled);
            }

            // Verify if all inputs are stall
            int nbStalled = 0;
            foreach (bool state in m_WriterStallStateList.Values)
            {
                if (state) nbStalled += 1;
            }

            bool fullyStalled = (nbStalled == m_RecorderInputsByVideoInput.Count);
            if (fullyStalled != m_RecordingFullyStalled)
            {
                // Recording stall state is changing, update and notify
                m_RecordingFullyStalled = fullyStalled;
                string component = "recorder";
                args = new EventManagerArgs(component);
                args["stalled"] = fullyStalled.ToString();

                RaiseEvent(component, "Recorder/RecordingStalled", args);
            }
        }

        [EventSubscriber("VideoInput/VideoSource/VideoSourceType")]
        public void OnVideoSourceTypeChanged(object sender, string topicName, EventArgs e)
        {
            // Every recorder input is offered the changed input and source through UpdateEncoder.
            EventManagerArgs args = e as EventManagerArgs;

            if (args.Args.ContainsKey(EventArgsNames.VideoInput) && args.Args.ContainsKey(EventArgsNames.VideoSource))
            {
                var input = args.Args[EventArgsNames.VideoInput] as IVideoInput;
                var source = args.Args[EventArgsNames.VideoSource] as IVideoSource;

                lock (m_LockRecorderInputs)
                {
                    foreach (var recorderInput in m_RecorderInputs.Values)
                    {
                        recorderInput.UpdateEncoder(input, source);
                    }
                }
            }
        }
        
        [EventSubscriber("MediaInput/EndOfStream")]
        private void OnMediaEndOfStream(object sender, string topicName, EventArgs e)
        {
            try
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Information, "OnMediaEndOfStream");

                EventManagerArgs args = e as EventManagerArgs;
                if ( args.Args.ContainsKey("streamId") )
                {
                    // The stream id is hexadecimal text, so 2A parses as 42. The handler thread is
                    // created without starting, named with the id as eight hex digits, and then
                    // started with the id as its parameter.
                    uint streamId = Convert.ToUInt32((string)args.Args["streamId"], 16);

                    int threadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, string.Format("MediaEndOfStream.{0:X08}", streamId), ProcessEndOfStreamThread, false, null);
                    m_ThreadManager.StartThread(threadId, streamId);
                }
            }
            catch ( Exception ex )
            {
                m_Logger.Log(TraceModule.MODULE_VIDEO, TraceLevel.Average, "RecorderService:OnMediaEndOfStream() exception {0}", ex.ToString());
            }
        }
        
        [EventSubscriber("BodyCamera/OnPrivacyMode")]
        public void OnPrivacyMode(object sender, string topicName, EventArgs e)
        {
            try
            {
                // When privacy mode turns on, on-demand recording stops on every video input
                // instance with post-recording ignored. Turning privacy mode off does nothing
                // here.
                if (Convert.ToBoolean(((EventManagerArgs) e)["enabled"]))
                {
                    m_SvcMgr.GetPropertyInstanceNames("videoinput_", true).ForEach(x => StopOnDemandRecording(x, "127.0.0.1", true));
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_UTILITY, ex);
            }
        }

        #region Events

        /// <summary>
        /// Activates logging for the service for finer debugging.
        /// </summary>
        public void ActivateLogs(object sender, string topic, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            // Only requests whose module is recorder, in any case, are applied; enable must be a
            // boxed bool or the cast throws.
            if (String.Compare(args["module"] as string, "recorder", true) == 0)
            {
                m_LogActive = (bool)args["enable"];
                m_Logger.Log(TraceModule.MODULE_UTILITY, TraceLevel.Average, "RecorderService: Log Active set to {0}.", m_LogActive);
                m_Groomer.ActivateLogs(m_LogActive);
            }
        }

        /// <summary>
        /// Called when the security service is up.
        /// Sets the encryption key to a default value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topic"></param>
        /// <param name="e"></param>
        private void OnSecurityInitialized(object sender, string topic, EventArgs e)
        {
            // Applies the default media key from the security service, except for one OEM on
            // APX_NEXT boards. SetEncryptionKey ignores a blank default.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION);
            BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

            // Do not initialize a default encryption key for this OEM on this board type
            if (boardType != BoardInfoBoardType.APX_NEXT || oemId != BoardInfoOemId.BRIRENIA)
            {
                string defaultRecorderEncryptionKey = m_EncryptionSecurity.GetDefaultMediaEncryptionKey();
                SetEncryptionKey(defaultRecorderEncryptionKey);
            }
        }

        /*
        * Called when ION Shutdown message is received to end state 
        * machine execution and disable recorder service.
        */
        private void OnShutdown(object sender, string topicName, EventArgs e)
        {
            try
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Information, "Recorder.OnShutdown");
                // Reboot and shutdown both stop every recording mode on every input.
                StopRecorder(RecordMode.RecordOnAll);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_VIDEO, TraceLevel.Average, "RecorderService:OnMediaEndOfStream() exception {0}", ex.ToString());
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Verify if all media input associated to a single recorder input have stop sending its media stream. In this
        /// case we must stop the encoder and close the output file.
        /// </summary>
        /// <param name="threadParams">Thread param containing the stream id for which the c_EndOfStream event is received</param>
        void ProcessEndOfStreamThread(object threadParams)
        {
            // The stream id carries a board and a 0-based local instance, while BoardInput is
            // 1-based, hence the - 1: instance 0 on board 2 matches videoinput_1:2. The file is
            // closed only when the video input or its source is disabled; an ended stream on an
            // enabled input leaves the file open.
            uint endedStreamId = Convert.ToUInt32(threadParams);

            try
            {
                // Verify if the stream of any recorder input is terminated and do the cleanup
                BoardInfoBoard streamBoardId = StreamIdGenerator.GetBoardId(endedStreamId);
                uint streamLocalInstance = StreamIdGenerator.GetLocalInstance(endedStreamId);

                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in m_RecorderInputs.Values)
                    {
                        if (input.BoardId == (int)streamBoardId && input.BoardInput - 1 == streamLocalInstance)
                        {
                            if (input.VideoInput.Enabled == false || input.VideoSource.Enabled == false)
                            {
                                m_Logger.Log(TraceModule.MODULE_UTILITY, TraceLevel.Average, "Media stream x{0:X08} closed, encoder disabled.", endedStreamId);
                                input.TriggerFileClose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_VIDEO, TraceLevel.Average, "RecorderService:OnMediaEndOfStream() exception {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Runs on EventProcessingThread for each queued alarm event and does nothing unless edge
        /// recording is possible. For every input configured to record on this topic,
        /// AnalyseRecordingStateFromAlarm reports whether the event changes anything and fills in
        /// alarmOn, alarmOff, the mode to apply and the matching alarm. Locks are taken in the
        /// order m_LockRecorderInputs, m_LockEventProcessingObject, m_PostRecEndTimeLock, the same
        /// order UpdateEndPostRecord uses.
        /// </summary>
        private void ProcessEventThread(object threadParams)
        {
            EventManagerArgs args = threadParams as EventManagerArgs;
            if (EdgeRecordingState == false) return;

            // Retrieve recorder inputs targeted by the event topic
            List<RecorderInput> inputList = new List<RecorderInput>();

            // Browse al record input and start recording on input with corresponding record on alarm
            // Reception thread is in charge of managing the recording state and post-recording time
            lock (m_LockRecorderInputs)
            {
                foreach (RecorderInput input in m_RecorderInputs.Values)
                {
                    if (input.IsRecordingOnAlarmConfigured(args.TopicName))
                    {
                        // The list is reused for one input at a time, so the StartRecorder call
                        // below affects only the current input.
                        inputList.Clear();                               
                        bool alarmOn = false;
                        bool alarmOff = false;
                        bool recordingSwitch = false;
                        bool ignorePost = false;
                        RecordMode recordMode = input.InputRecordingMode;
                        RecordMode recordModeChange = RecordMode.NotRecorded;
                        RecorderInputAlarm inpAlarm = null;

                        // Post recording may be temporarily be disabled (when triggered through mobile blade or server)
                        if (args["ignorepost"] != null)
                        {
                            ignorePost = Convert.ToBoolean(args["ignorepost"]);
                        }

                        if (input.AnalyseRecordingStateFromAlarm(args, ref alarmOn, ref alarmOff, ref recordModeChange, ref inpAlarm, ref recordingSwitch) == true)
                        {
                            // Schedule for one of the processing queue upon event reception
                            lock (m_LockEventProcessingObject)
                            {
                                if (inpAlarm != null)
                                {
                                    // If we are already in a continuous recording, record on event is handled separately.
                                    if ((input.InputRecordingMode & RecordMode.RecordContinuous) != RecordMode.RecordContinuous)
                                    {
                                        // Determines if record mode should be changed
                                        lock (m_PostRecEndTimeLock)
                                        {
                                            // Alarm on: if none of the requested modes is already
                                            // active, the deadline becomes MaxValue (no end) and
                                            // recording starts for this input. Otherwise the same
                                            // MaxValue only cancels any pending post-recording.
                                            if (alarmOn)
                                            {
                                                // Record mode can change on an alarm if a manual or time record type is already on
                                                if ((recordModeChange & input.InputRecordingMode) == RecordMode.NotRecorded)
                                                {
                                                    m_PostRecEndTime[input.VideoInputId] = DateTime.MaxValue;
                                                    inputList.Add(input);
                                                    StartRecorder(recordModeChange, inputList);
                                                }
                                                else
                                                {
                                                    // Cancel any post-recording previously ongoing
                                                    m_PostRecEndTime[input.VideoInputId] = DateTime.MaxValue;
                                                }
                                            }
                                            else if (alarmOff)
                                            {
                                                // Alarm off: the stop deadline becomes now plus the
                                                // post duration, for example 30 seconds after the
                                                // alarm clears. With post-recording disabled or
                                                // ignorepost set, the deadline is now, and
                                                // PostRecordingWatchThread ends recording within
                                                // about half a second.
                                                uint postDuration = 0;
                                                // Invalidate post recording duration if it's been set to disabled in the UI or ignored because of a mobile blade or server triggered on demand record session
                                                if (input.EventRecordingPostDurationEnabled == true && ignorePost == false)
                                                    postDuration = input.EventRecordingPostDuration;

                                                // A value of 0 indicates an immediate stop.
                                                m_PostRecEndTime[input.VideoInputId] = DateTime.UtcNow.AddSeconds(postDuration);
                                            }
                                        }

                                        // The input is told about the alarm when the alarm turned
                                        // on or off, or when its recording mode changed during
                                        // this processing.
                                        if (alarmOn || alarmOff)
                                        {
                                            input.AlarmTriggered(inpAlarm.Alarm, args.Source, recordingSwitch, args.Timestamp);
                                        }
                                        else if (recordMode != input.InputRecordingMode)
                                        {
                                            input.AlarmTriggered(inpAlarm.Alarm, args.Source, recordingSwitch, args.Timestamp);
                                        }
                                    }
                                    else
                                    {
                                        // If the recorder is in continuous record and record mode on event is enable
                                        if (input.RecordAlarmModeOnContinuousRecording != RecordMode.NotRecorded)
                                        {
                                            // In continuous recording the deadlines are left
                                            // alone, and the alarm is passed on only when the
                                            // input records alarms on top of continuous recording.
                                            input.AlarmTriggered(inpAlarm.Alarm, args.Source, recordingSwitch, args.Timestamp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback on a thread to end a post-event recording
        /// </summary>
        /// <param name="threadParams">object array containing video input id as an object.</param>
        private void EndPostEventThread(object threadParams)
        {
            // The thread parameter is an array holding the input name as its only element. If edge
            // recording is not possible, nothing happens. Otherwise the deadline is cleared and
            // every mode the input currently records is stopped, not only the alarm mode.
            string videoinputId = (threadParams as object[])[0] as string;

            if (EdgeRecordingState == false) return;

            // Retrieve recorder inputs targeted by the event topic
            List<RecorderInput> inputList = new List<RecorderInput>();
            lock (m_PostRecEndTimeLock)
            {
                m_PostRecEndTime[videoinputId] = DateTime.MinValue;
            }
            RecorderInput input;
            if (m_RecorderInputsByVideoInput.TryGetValue(videoinputId, out input))
            {
                inputList.Add(input);
                StopRecorder(input.InputRecordingMode, inputList);
            }
        }
        #endregion

        /// <summary>
        /// Creates the native instance and gives it every alarm known to the alarm manager, keyed
        /// by alarm id: the unique id hash plus the name cut to 31 characters. The serialized list
        /// is released after the call, and the storage parameters are sent last.
        /// </summary>
        private void CreateAndInitUnmanagedRecorder()
        {
            // Instantiate and initialize unmanaged recorder interface
            m_pIonRecorder = LibWrap.IonRecorderCreateInstance();

            // Setup alarm definition in the recorder
            IAlarmManagerService alarmManager = m_SvcMgr.GetService("AlarmManagerService") as IAlarmManagerService;
            if (alarmManager != null)
            {
                IList<IAlarm> alarmList = alarmManager.GetAlarms();
                VariantList vlist = new VariantList();

                for (int i = 0; i < alarmList.Count; i++)
                {
                    IAlarm alarm = alarmList[i];
                    string alarmName = alarm.Name;

                    if (alarmName.Length > 31)
                        alarmName = alarmName.Substring(0, 31);

                    vlist.Insert(alarm.AlarmUniqueIdHash, (UInt32)(alarm.Id));
                    vlist.InsertAsciiString(alarmName, (UInt32) alarm.Id);
                }

                IntPtr pVList;
                vlist.SerializeToUnmanaged(out pVList);
                LibWrap.IonRecorderSetAlarmsDefinition(m_pIonRecorder, pVList);
                VariantList.VariantListReleaseStream(pVList);
            }

            UpdateRecorderParams();
        }
        
        /// <summary>
        /// A fresh event id is persisted before the storage parameters that carry it are sent. The
        /// event and post-recording threads exist before continuous recording starts, and past
        /// alarm states are then replayed into them; ping detection and grooming follow. The final
        /// state is Recording if some input records, otherwise Idle with pre-recording prepared on
        /// every input.
        /// </summary>
        private void EnableRecorder()
        {
            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Enabling recorder service.");

            // Generate a new event Id for this power on cycle
            IncrementNextRecorderEventId();

            // Set device parameters
            UpdateRecorderParams();
            UpdateSignatureFormat();
            UpdateEncryptionKey();

            // Start processing thread for event filtering
            //
            StartEventProcessingThread();

			// Start watch for post recording end
			//
            StartPostRecordingWatchThread();

            // Update recorder state
            StartRecorder(RecordMode.RecordContinuous);

            // Update state of all inputs according to the recorder state
            //
            SynchronizeEventStates(null);

            // Configure connection detection
            StartConnectionDetection();

            // Activate the groomer
            if (!m_Groomer.ActivateGrooming(RecorderType))
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Unable to start the groomer");
            }

            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Recorder service enabled.");

            if ((EdgeRecordingState) && (RecordingMode != RecordMode.NotRecorded))
            {
                RecorderState = RecorderStatus.Recording;
            }

            else
            {
                RecorderState = RecorderStatus.Idle;
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput recInput in m_RecorderInputsByVideoInput.Values)
                    {
                        recInput.SetupPreRecording();
                    }
                }
            }
        }

        /// <summary>
        /// Stops ping detection, every recording mode on every input and grooming, unregisters the
        /// pre-recorder video sources and ends in Disabled. The event-processing and post-recording
        /// threads keep running.
        /// </summary>
        private void DisableRecorder()
        {
            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Stopping recorder service.");

            // Stop connection detection
            StopConnectionDetection();

            // Stop device recording
            StopRecorder(RecordMode.RecordOnAll);

            // Deactivate the groomer
            m_Groomer.DeactivateGrooming(RecorderType);

            // Reset state of all inputs
            lock (m_LockRecorderInputs)
            {
                foreach (RecorderInput recInput in m_RecorderInputsByVideoInput.Values)
                {
                    recInput.UnregisterPreRecorderVideoSource();
                }
            }

            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Recorder service stopped.");

            RecorderState = RecorderStatus.Disabled;
        }

        private void StartRecorder(RecordMode recordMode)
        {
            StartRecorder(recordMode, null);
        }

        private void StartRecorder(RecordMode recordMode, List<RecorderInput> inputList)
        {
            // Nothing happens for NotRecorded or when edge recording is impossible.
            // recordingStarted is captured before any input changes, so
            // Recorder/RecorderStateChanged with on is raised only when the recorder goes from no
            // recording mode at all to some mode. The state becomes Recording or Idle unless it is
            // StorageNotAvailable. A null list means every input.
            if (recordMode == RecordMode.NotRecorded) return;
            if (EdgeRecordingState == false) return;

            bool recordingStarted = false;
            bool recording = false;

            if (RecordingMode == RecordMode.NotRecorded)
            {
                // Before changing the state, remember that the recorder started recording.
                recordingStarted = true;
            }

            if (inputList != null)
            {
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in inputList)
                    {
                        input.StartRecording(recordMode);
                        if (input.InputRecording == true)
                        {
                            recording = true;
                        }
                    }
                }
            }
            else
            {
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                    {
                        input.StartRecording(recordMode);
                        if (input.InputRecording == true)
                        {
                            recording = true;
                        }
                    }
                }
            }

            if (RecorderState != RecorderStatus.StorageNotAvailable)
            {
                if (recording == true)
                {
                    RecorderState = RecorderStatus.Recording;
                }
                else
                {
                    RecorderState = RecorderStatus.Idle;
                }
            }

            // Notify that the recorder started recording.
            if (recordingStarted)
            {
                string component = "recorder";
                EventManagerArgs commonParams = new EventManagerArgs(component);
                commonParams["source"] = component;
                commonParams["state"] = "on";

                RaiseEvent(component, "Recorder/RecorderStateChanged", commonParams);
            }
        }

        private void StopRecorder(RecordMode recordMode)
        {
            StopRecorder(recordMode, null);
        }

        private void StopRecorder(RecordMode recordMode, List<RecorderInput> inputList)
        {
            // The state drops to Idle before the inputs are stopped, unless it is
            // StorageNotAvailable. off is announced only when no input is left in any mode, so
            // stopping one of two recording inputs raises nothing.
            if (recordMode == RecordMode.NotRecorded) return;
            
            if (RecorderState != RecorderStatus.StorageNotAvailable) RecorderState = RecorderStatus.Idle;

            if (inputList != null)
            {
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in inputList)
                    {
                        input.StopRecording(recordMode);
                    }
                }
            }
            else
            {
                lock (m_LockRecorderInputs)
                {
                    foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                    {
                        input.StopRecording(recordMode);
                    }
                }
            }

            if (RecordingMode == RecordMode.NotRecorded)
            {
                // Notify that the recorder stopped recording.
                string component = "recorder";
                EventManagerArgs commonParams = new EventManagerArgs(component);
                commonParams["source"] = component;
                commonParams["state"] = "off";

                RaiseEvent(component, "Recorder/RecorderStateChanged", commonParams);
            }
        }

        private void UpdateRecorderParams()
        {
            try
            {
                // Sends the active archive path (null when no profile is active), the file
                // duration and size limits, the time flag and the current event id to the native
                // recorder. Failures are logged as fatal and swallowed, so setters that call this
                // still keep their stored value.
                LibWrap.IonRecorderSetStorageParams(m_pIonRecorder,
                                                             this.CurrentArchiveBasePath,
                                                             this.MinimumFileDuration,
                                                             this.MaximumFileDuration,
                                                             this.MaximumFileSize,
                                                             this.UseLocalTime,
                                                             RecorderEventId,
                                                             false);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Fatal, "UpdateRecorderParams - Unhandled recorder exception.");
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Fatal, ex.ToString());
            }
        }

        private void UpdateSignatureFormat()
        {
            // The stored string is matched exactly, with case, against the lookup; if nothing
            // matches, NONE is sent.
            LibWrap.SignatureFormat signatureFormat = LibWrap.SignatureFormat.NONE;
            string signatureFormatString = SignatureFormat;

            foreach (var kv in m_SignatureFormatLookup)
            {
                if (0 == string.Compare(kv.Value, signatureFormatString))
                {
                    signatureFormat = kv.Key;
                    break;
                }
            }

            LibWrap.IonRecorderSetSignatureFormat(m_pIonRecorder, signatureFormat);
        }

        private void UpdateEncryptionKey()
        {
            // An empty key or a LINUX_6455 board sends NONE. Otherwise APX_NEXT family boards and
            // TAG user-partition boards use Aes256, and every other board uses Twofish.
            BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily((BoardInfoBoard)BoardId);

            if (EncryptionKeyInternal.Length > 0 && boardFamily != BoardInfoBoardFamily.LINUX_6455)
            {
                if (boardFamily == BoardInfoBoardFamily.APX_NEXT || (BoardInfoBoardType.TAG == BoardInfoWrapper.GetBoardType(BoardInfoBoard.USER_PARTITION)))
                {
                    LibWrap.IonRecorderSetEncryptionKey(m_pIonRecorder, EncryptionKeyInternal, LibWrap.EncryptionType.Aes256);
                }
                else
                {
                    LibWrap.IonRecorderSetEncryptionKey(m_pIonRecorder, EncryptionKeyInternal, LibWrap.EncryptionType.Twofish);
                }
            }
            else
            {
                LibWrap.IonRecorderSetEncryptionKey(m_pIonRecorder, EncryptionKeyInternal, LibWrap.EncryptionType.NONE);
            }
        }

        private string GetVideoInputName(int board, int input)
        {
            // Input number before board: board 0, input 2 gives videoinput_2:0.
            return string.Format("videoinput_{0}:{1}", input, board);
        }

        private string GetVideoFullInputName(string unit, int board, int input)
        {
            // Adds the unit and lowercases the result, as in videoinput_2:0:<unit>; this is the
            // key the groomer uses for retention.
            return string.Format("videoinput_{0}:{1}:{2}", input, board, unit).ToLower();
        }

        /// <summary>
        /// Board ids from c_ExternalBoardMin upward read device:&lt;board&gt;.name. Local boards
        /// read videoinput_&lt;input+1&gt;:&lt;board&gt;.customname, because input is 0-based here.
        /// With convertToFileName, characters invalid in file names are removed and spaces become
        /// underscores, so Front/Door 1 becomes FrontDoor_1.
        /// </summary>
        private string GetVideoInputFriendlyName(int board, int input, bool convertToFileName)
        {
            string name = null;
            string key;

            if (board >= c_ExternalBoardMin)
            {
                key = string.Format("device:{0}.name", board);
            }
            else
            {
                key = string.Format("videoinput_{0}:{1}.customname", input + 1, board);
            }

            PropertyDescription pdesc = m_SvcMgr.GetPropertyDescription(key);
            
            if (pdesc != null)
            {
                name = pdesc.Value as string;
            }

            if (name != null && convertToFileName)
            {
                // Strip invalid characters for filename
                char[] invalidFilenameChars = System.IO.Path.GetInvalidFileNameChars();
                foreach (char c in invalidFilenameChars)
                {
                    name = name.Replace(c.ToString(), string.Empty);
                }

                name = name.Replace(' ', '_');
            }

            return name;
        }

        private RecorderInput CreateRecorderInput(int board, int boardInput)
        {
            RecorderInput recorderInput = null;
            string videoInputName = GetVideoInputName(board, boardInput);

            // One input per name: an existing input is returned unchanged. Otherwise a new input
            // built from the default configuration is added to both dictionaries under the lock.
            lock (m_LockRecorderInputs)
            {
                if (m_RecorderInputsByVideoInput.ContainsKey(videoInputName))
                {
                    recorderInput = m_RecorderInputsByVideoInput[videoInputName];
                    return recorderInput;
                }
                else
                {
                    recorderInput = new RecorderInput(this, board, boardInput, m_DefaultInputConfig);
                    m_RecorderInputsByVideoInput[videoInputName] = recorderInput;
                    m_RecorderInputs[recorderInput.Id] = recorderInput;
                }
            }

            return recorderInput;
        }

        private void DeleteRecorderInput(int board, int boardInput, bool deleted)
        {
            string videoInputName = GetVideoInputName(board, boardInput);

            // Removes the input from both dictionaries, calls Remove only for an external board
            // when the caller asked for deletion, and disposes it. Unknown names are ignored.
            lock (m_LockRecorderInputs)
            {
                if (m_RecorderInputsByVideoInput.ContainsKey(videoInputName))
                {
                    RecorderInput recorderInput = m_RecorderInputsByVideoInput[videoInputName];
                    m_RecorderInputsByVideoInput.Remove(videoInputName);
                    m_RecorderInputs.Remove(recorderInput.Id);

                    if (recorderInput.BoardId >= c_ExternalBoardMin & deleted)
                    {
                        recorderInput.Remove();
                    }

                    recorderInput?.Dispose();
                }
            }
        }

        private RecorderInput GetRecorderInput(string name)
        {
            RecorderInput recorderInput = null;

            lock (m_LockRecorderInputs)
            {
                // Lookup under the lock; returns null when the name is absent.
                if (m_RecorderInputsByVideoInput.ContainsKey(name))
                {
                    recorderInput = m_RecorderInputsByVideoInput[name];
                }
            }

            return recorderInput;
        }

        private void RegisterVideoSource(IVideoInput videoInput)
        {
            RecorderInput recorderInput;

            // A name already present is unregistered first, so registering again replaces the
            // entry instead of throwing on Add. The audio slot starts as null.
            lock (m_VideoInputs)
            {
                if (m_VideoInputs.ContainsKey(videoInput.ToString()))
                {
                    UnregisterVideoSource(m_VideoInputs[videoInput.ToString()].Key);
                }

                m_VideoInputs.Add(videoInput.ToString(), new KeyValuePair<IVideoInput,IAudioInput>(videoInput, null));
            }

            recorderInput = GetRecorderInput(videoInput.ToString());

            if (recorderInput != null)
            {
                lock (m_LockRecorderInputs)
                {
                    // The friendly name lookup takes the 0-based BoardInput, which
                    // GetVideoInputFriendlyName turns into the 1-based property name.
                    recorderInput.FriendlyName = GetVideoInputFriendlyName(videoInput.BoardId, videoInput.BoardInput, false);
                    recorderInput.RegisterVideoSource(videoInput);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "RegisterVideoSource({0}) - Recorder input not found", videoInput.ToString());
            }
        }

        private void UnregisterVideoSource(IVideoInput videoInput)
        {
            RecorderInput recorderInput;

            lock (m_VideoInputs)
            {
                // Only the dictionary entry is removed here; the recorder input itself stays until
                // DeleteRecorderInput runs.
                m_VideoInputs.Remove(videoInput.ToString());
            }

            recorderInput = GetRecorderInput(videoInput.ToString());

            if (recorderInput != null)
            {
                lock (m_LockRecorderInputs)
                {
                    recorderInput.UnregisterVideoSource();
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "UnregisterVideoSource({0}) - Recorder input not found", videoInput.ToString());
            }
        }

        private uint IncrementNextRecorderEventId()
        {
            // Returns the value before the increment and persists the new one at once, so each
            // call uses up one id even across reboots: 7 is returned and 8 is saved.
            uint value = Convert.ToUInt32(m_Configuration["NextRecorderEventId"]);
            m_Configuration["NextRecorderEventId"] = value + 1;
            PropertyNameList propertyNames = new PropertyNameList();
            propertyNames.AddPropertyName("NextRecorderEventId");
            m_Configuration.Persist();

            return value;
        }

        private void UpdateMediaAssociation(IVideoInput videoInput)
        {
            // A null video input throws. Only the first audioinput_ entry counts:
            // AudioInput_2:0,audioinput_3:0 selects audioinput_2:0 after lowercasing. No such
            // entry, or no audio service yet, passes null to the input.
            if (videoInput == null)
            {
                throw new ArgumentNullException();
            }

            IAudioInput audioReference = null;

            // Note that the MediaAssociation may contain several items, only the first audioinput_ reference is selected
            // as a valid MediaAssociation
            string assocatedAudioInut =
                videoInput.MediaAssociation.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Where(a => a.StartsWith("audioinput_")).FirstOrDefault();

            if (assocatedAudioInut != null)
            {
                audioReference = m_AudioService?.GetAudioInput(assocatedAudioInut);
            }

            RecorderInput recorderInput = GetRecorderInput(videoInput.ToString());

            if (recorderInput != null)
            {
                lock (m_LockRecorderInputs)
                {
                    recorderInput.UpdateMediaAssociation(audioReference);
                }
            }
            else
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "UpdateMediaAssociation({0}) - Recorder input not found", videoInput.ToString());
            }
        }

        private void UpdateDeviceName(string deviceName)
        {
            // Skipped while no native instance exists.
            if (IntPtr.Zero != m_pIonRecorder)
            {
                LibWrap.IonRecorderSetDeviceName(m_pIonRecorder, deviceName);
            }
        }

        /// <summary>
        /// Raise an event using the specified topic name and event manager arguments.
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="topicName">The event topic</param>
        /// <param name="args">The event arguments</param>
        internal void RaiseEvent(object sender, string topicName, EventArgs args)
        {
            // Publishes through the event manager and then to the base class listeners. sender is
            // cast to string, so it must be a string.
            EventManager.GetInstance().Fire((string) sender, topicName, args);
            base.RaiseOnEventFired((string)sender, topicName, args);
        }

        private void DeleteMp4ConversionFolder()
        {
            // Every directory named conversion, at any depth under each archive base path, is
            // deleted together with its contents. A delete failure is logged verbosely and ends
            // the loop for that profile.
            foreach (var archive in m_ArchiveConfiguration.ArchiveProfiles)
            {
                var divergentMp4Dirs = Directory.GetDirectories(archive.ArchiveBasePath, "conversion", SearchOption.AllDirectories);

                try
                {
                    foreach (var dir in divergentMp4Dirs.Where(dir => Directory.Exists(dir)))
                    {
                        Directory.Delete(dir, true);
                    }
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.MODULE_MEDIA, TraceLevel.Verbose,
                        $"Cannot delete the requested path. Exception: {ex}");
                }
            }
        }


        /// <summary>
        /// Profiles are separated by |, and each one is path+percent. Only well-formed entries with
        /// a larger integer percent are rewritten: with a maximum of 45, A+90|B+40 becomes
        /// A+45|B+40. Null, empty and Auto are returned unchanged.
        /// </summary>
        private static string ClampArchiveProfilesPercent(string archiveProfiles, int maxPercent)
        {
            if (string.IsNullOrEmpty(archiveProfiles) || archiveProfiles == "Auto")
                return archiveProfiles;

            string[] profiles = archiveProfiles.Split('|');
            for (int i = 0; i < profiles.Length; i++)
            {
                string[] profileSplit = profiles[i].Split('+');
                if (profileSplit.Length == 2)
                {
                    int percent;
                    if (int.TryParse(profileSplit[1], out percent))
                    {
                        if (percent > maxPercent)
                        {
                            profiles[i] = $"{profileSplit[0]}+{maxPercent}";
                        }
                    }
                }
            }

            return string.Join("|", profiles);
        }


        /// <summary>
        /// Registers the archive with the groomer (storage and retention of every input), then
        /// enables the recorder if it is enabled and the storage is usable, and tells the other
        /// services that the archive is ready. Runs on the InitRec thread started at
        /// System/CheckStorageAtBootup, and again after a storage change.
        /// </summary>
        private void InitializeRecorder()
        {
            try
            {
                // Storage and retention are given to the groomer before recording may be enabled.
                // On an error the exception is logged and the method returns without firing
                // ArchiveStorageInitialized; finally always marks InitRec as finished.
                ConfigureGroomer(true, true, null);
                UpdateRecorderEnableState();
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder initialization error: {0}", ex.ToString());
                return;
            }
            finally
            {
                m_RecorderInitThreadId = -1;
            }

            EventManager.GetInstance().Fire(this, "System/ArchiveStorageInitialized", null);
        }

        private void ConfigureGroomer(bool setStorageConfig, bool setRetentionConfig, RecorderInput recInput)
        {
            (m_Groomer as IRecordingStorageHandler).RegisterRecordingStorage(this);
            // Each call re-registers this storage, sets the grooming method parsed from
            // GroomingMethod and subscribes OnArchiveStorageFull. setStorageConfig only adds a log
            // line. With setRetentionConfig, retention is pushed for the given input or, when it
            // is null, for every input, keyed by the full input name.
            m_Groomer.SetGroomingMethod(RecorderType, (RecorderGroomingMethod)Enum.Parse(typeof(RecorderGroomingMethod), GroomingMethod));
            m_Groomer.RegisterStorageFullUpdate(RecorderType, this.OnArchiveStorageFull);
            
            if (setStorageConfig == true)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Grooming - Storage configuration reset.");
            }

            if (setRetentionConfig == true)
            {
                lock (m_LockRecorderInputs)
                {
                    if (recInput != null)
                    {
                        string fullInputName = GetVideoFullInputName(m_ArchiveIndex.DefaultArchiveUnit, recInput.BoardId, recInput.BoardInput);

                        m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Grooming - Video Input Retention: {0}, {1}, {2}", fullInputName, recInput.MaxRetentionTime, recInput.StrictRetentionTime);
                        m_Groomer.ConfigureRetention(RecorderType, fullInputName, recInput.MinRetentionTime, recInput.MaxRetentionTime, recInput.ComputeRetentionTime, recInput.StrictRetentionTime);
                    }
                    else
                    {
                        foreach (RecorderInput input in m_RecorderInputsByVideoInput.Values)
                        {
                            string fullInputName = GetVideoFullInputName(m_ArchiveIndex.DefaultArchiveUnit, input.BoardId, input.BoardInput);

                            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Grooming - Video Input Retention: {0}, {1}, {2}", fullInputName, input.MaxRetentionTime, input.StrictRetentionTime);
                            m_Groomer.ConfigureRetention(RecorderType, fullInputName, input.MinRetentionTime, input.MaxRetentionTime, input.ComputeRetentionTime, input.StrictRetentionTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle archive storage full notification, transition recorder state accordingly
        /// </summary>
        /// <param name="storageFull">Storage full is true</param>
        private void OnArchiveStorageFull(bool storageFull, string recommendedStorageBasePath)
        {
            // A recommended path that differs from the current one and is available becomes the
            // active profile, and the native recorder receives it, before the full state is
            // handled.
            if (recommendedStorageBasePath != null &&
                recommendedStorageBasePath != CurrentArchiveBasePath &&
                m_ArchiveConfiguration.IsSpecificArchiveAvailable(recommendedStorageBasePath))
            {
                m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.GetArchiveProfile(recommendedStorageBasePath);
                UpdateRecorderParams();
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Groomer recommended storage {0} has been set as active storage.",
                    recommendedStorageBasePath);
            }

            // Full: the event and health code are raised only when entering Full, then all
            // recording stops and the state is set to Full. StopRecorder sets Idle first, so Full
            // has to be assigned afterwards.
            if ( storageFull == true )
            {
                if (RecorderState != RecorderStatus.Full)
                {
                    // Raise event if we just transition to storage full
                    string component = "recorder";
                    EventManagerArgs storageArgs = new EventManagerArgs(component);
                    storageArgs["full"] = "true";
                    RaiseEvent(component, "Recorder/StorageStateChanged", storageArgs);
                    HealthCheckManager.GetInstance().AddErrorCode("RecorderService", HealthCheckErrorCode.storage_full);
                }

                StopRecorder(RecordMode.RecordOnAll);
                RecorderState = RecorderStatus.Full;
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "Recording storage is full.");
            }
            else
            {
                // Not full: the event is raised on every call, continuous recording restarts, and
                // the state follows whether any input records.
                string component = "recorder";
                EventManagerArgs storageArgs = new EventManagerArgs(component);
                storageArgs["full"] = "false";
                RaiseEvent(component, "Recorder/StorageStateChanged", storageArgs);
                HealthCheckManager.GetInstance().RemoveErrorCode("RecorderService", HealthCheckErrorCode.storage_full);

                StartRecorder(RecordMode.RecordContinuous);
                if ( EdgeRecordingState && (RecordingMode != RecordMode.NotRecorded))
                    RecorderState = RecorderStatus.Recording;
                else
                    RecorderState = RecorderStatus.Idle;
            }
        }

        private void UpdateWearerId(string wearerId)
        {
            // Every recorder input gets the same wearer id.
            foreach (var input in m_RecorderInputsByVideoInput.Values)
            {
                input.SetAssociatedWearerId(wearerId);
            }
        }

        private void StartConnectionDetection()
        {
            // A running ping thread is stopped first. Heartbeat methods leave no ping thread
            // running; PingServer starts one with the server assumed alive.
            if (m_ServerPingThreadId != -1) StopConnectionDetection();

            NvrServerDetectMethod method = (NvrServerDetectMethod)Enum.Parse(typeof(NvrServerDetectMethod), ServerDetectMethod);

            if (method == NvrServerDetectMethod.ServerApiHeartbeat || method == NvrServerDetectMethod.RtspServerApiHeartbeat)
            {
                return; // Heartbeat will be used for detection
            }

            if (m_ServerPingThreadId == -1)
            {
                m_ServerPingIsAlive = true;
                m_ServerPingThreadId = m_ThreadManager.CreateThread("ServerPingThread", ServerPingThread, true, null);
            }
        }

        private void StopConnectionDetection()
        {
            if (m_ServerPingThreadId != -1)
            {
                // Stopped with a zero wait.
                m_ThreadManager.StopThread(m_ServerPingThreadId, 0);
                m_ServerPingThreadId = -1;
            }
        }

        private void ResetConnectionDetection()
        {
            // Used by the detection setters so that a new method, address or timeout takes effect
            // at once.
            StopConnectionDetection();
            StartConnectionDetection();

            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "NVR server connection detection reset.  Local recording stopped.");
        }

        /// <summary>
        /// Periodically pings the configured server; connection state changes are reported
        /// through the OnPingUpdate callback
        /// </summary>
        private void ServerPingThread()
        {
            try
            {
                IonPinger.OnPingUpdate pingEvent = new IonPinger.OnPingUpdate(OnPingUpdate);
                string serverAddress = Convert.ToString(m_Configuration["ServerAddress"]);
                m_LastPingTime = Environment.TickCount;

                if (serverAddress != "0.0.0.0")
                {
                    IonPinger.PingHost(serverAddress, -1, (int)((this.ServerDetectTimeout * 1000) / 3), pingEvent);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
            }
        }

        /// <summary>
        /// OnPingUpdate update handler callback from the ServerPingThread
        /// </summary>
        /// <param name="update">Status information string</param>
        /// <param name="alive">True if connection is alive</param>
        /// <param name="fatal">True for a fatal error.  Connection will be closed upon return.</param>
        /// <returns></returns>
        private bool OnPingUpdate(string update, bool alive, bool fatal)
        {
            // A fatal update reports disconnected every time without touching m_ServerPingIsAlive.
            // An alive update reports connected only after a loss and restarts the silence clock.
            // Otherwise disconnected is reported once, when the seconds since the last good ping
            // reach the timeout; with 30, a failure at 31 s reports and later ones do not.
            // Returning false during shutdown lets the pinger stop.
            int maxSecondsToIgnore = Convert.ToInt32(m_Configuration["ServerDetectTimeout"]);
            int secondsSinceLastOkPing = (Environment.TickCount - m_LastPingTime) / 1000;

            if (fatal == true)
            {
                EventManagerArgs args = new EventManagerArgs("Recorder");
                args["state"] = NvrConnectionState.disconnected.ToString();
                args["server"] = Convert.ToString(m_Configuration["ServerAddress"]);
                EventManager.GetInstance().Fire(this, "System/NvrServerConnectionStateChanged", args);
            }
            else if (alive == true)
            {
                // Report the connection restored if it was previously lost
                if (m_ServerPingIsAlive == false)
                {
                    EventManagerArgs args = new EventManagerArgs("Recorder");
                    args["server"] = Convert.ToString(m_Configuration["ServerAddress"]);
                    args["state"] = "connected";

                    m_ServerPingIsAlive = true;
                    EventManager.GetInstance().Fire(this, "System/NvrServerConnectionStateChanged", args);
                }
                m_LastPingTime = Environment.TickCount;
            }
            else if (secondsSinceLastOkPing >= maxSecondsToIgnore && m_ServerPingIsAlive == true)
            {
                EventManagerArgs args = new EventManagerArgs("Recorder");
                args["server"] = Convert.ToString(m_Configuration["ServerAddress"]);
                args["state"] = NvrConnectionState.disconnected.ToString();
                m_ServerPingIsAlive = false;

                EventManager.GetInstance().Fire(this, "System/NvrServerConnectionStateChanged", args);
            }

            return !m_ShuttingDown;
        }

        private void StartPostRecordingWatchThread()
        {
            // Starts only when no watch thread exists. The running flag is set before the thread
            // is created so its loop does not exit at once.
            if (m_PostRecordingWatchThreadStopHandler == null)
            {
                m_PostRecordingWatchThreadStopHandler = PostRecordingWatchThreadStopHandler;
            }

            if (-1 == m_PostRecordingWatchThreadId)
            {
                m_PostRecordingWatchRunning = true;
                m_PostRecordingWatchThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "PostRecordingWatch", PostRecordingWatchThread, true, m_PostRecordingWatchThreadStopHandler);
            }
        }

        private void StopPostRecordingWatchThread()
        {
            // Clearing the flag first lets the loop exit and makes the stop handler treat the exit
            // as expected; StopThread then waits up to 2 seconds.
            if (m_PostRecordingWatchThreadId != -1)
            {
                m_PostRecordingWatchRunning = false;
                m_ThreadManager.StopThread(m_PostRecordingWatchThreadId, 2000);
                m_PostRecordingWatchThreadId = -1;
            }
        }

        private bool PostRecordingWatchThreadStopHandler(int threadId, Exception e)
        {
            // Returns true for an exit during a requested stop; any other exit is logged and
            // returns false.
            if (!m_PostRecordingWatchRunning)
                return true;
            m_Logger.Log(TraceModule.MODULE_SERVICE, "Unexpected error in the PostRecordingWatch thread.", e);
            return false;
        }

        private void PostRecordingWatchThread()
        {
            // Every 500 ms, each deadline that is a real time (not MinValue) and already past is
            // reset to MinValue, and an EndPostEventThread item is queued for that input. MaxValue
            // never passes, so inputs whose alarm is still on are skipped. Because the reset
            // happens under the lock before queuing, each deadline queues at most one item.
            List<string> queuedPostRecordInputs = new List<string>();
            while (m_PostRecordingWatchRunning)
            {
                try
                {
                    lock (m_PostRecEndTimeLock)
                    {
                        queuedPostRecordInputs.Clear();
                        // Generate list of inputs triggering end post record
                        foreach (KeyValuePair<string, DateTime> item in m_PostRecEndTime)
                        {
                            if (item.Value != DateTime.MinValue && item.Value < DateTime.UtcNow)
                                queuedPostRecordInputs.Add(item.Key);
                        }

                        foreach (string input in queuedPostRecordInputs)
                        {
                            m_PostRecEndTime[input] = DateTime.MinValue;
                            object[] stateInfo = { input };
                            EventProcessingInfo eventReception = new EventProcessingInfo();
                            eventReception.Method = new EventProcessingMethod(EndPostEventThread);
                            eventReception.MethodParam = stateInfo;
                            m_EventsToProcess.Enqueue(eventReception);
                        }
                    }
                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
                }
            }
        }

        private void StartEventProcessingThread()
        {
            if (m_EventProcessingThreadStopHandler == null)
            {
                m_EventProcessingThreadStopHandler = EventProcessingThreadStopHandler;
            }

            if (-1 == m_EventProcessingThreadId)
            {
                m_EventProcessingRunning = true;
                m_EventProcessingThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "EventProcessing", EventProcessingThread, true, m_EventProcessingThreadStopHandler);
            }
        }

        private void StopEventProcessingThread()
        {
            if (m_EventProcessingThreadId != -1)
            {
                m_EventProcessingRunning = false;
                m_ThreadManager.StopThread(m_EventProcessingThreadId, 2000);
                m_EventProcessingThreadId = -1;
            }
        }

        private bool EventProcessingThreadStopHandler(int threadId, Exception e)
        {
            if (!m_EventProcessingRunning)
                return true;
            m_Logger.Log(TraceModule.MODULE_SERVICE, "Unexpected error in the EventProcessing thread.", e);
            return false;
        }

        private void EventProcessingThread()
        {
            // Waits up to 200 ms for an item, so a stop request is noticed within about that time.
            // Each item's method runs with its parameter, and an exception is logged without
            // ending the loop.
            while (m_EventProcessingRunning)
            {
                try
                {
                    EventProcessingInfo eventInfo = null;
                    eventInfo = m_EventsToProcess.DequeueBlock(200);
                    if (eventInfo != null)
                        eventInfo.Method(eventInfo.MethodParam);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, ex);
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Same deadline test as PostRecordingWatchThread, but stops the input synchronously. Locks
        /// are taken in the order recorder inputs, then deadlines.
        /// </summary>
        private void UpdateEndPostRecord(string input)
        {
            // The thread must do this to take a record of the post record time to keep
            // the file index synchronized
            List<RecorderInput> inputList = new List<RecorderInput>();

            lock (m_LockRecorderInputs)
            {
                lock (m_PostRecEndTimeLock)
                {
                    DateTime postRecordingTime = DateTime.MinValue;
                    if (m_PostRecEndTime.TryGetValue(input, out postRecordingTime) && postRecordingTime < DateTime.UtcNow && postRecordingTime != DateTime.MinValue)
                    {
                        m_PostRecEndTime[input] = DateTime.MinValue;
                        RecorderInput recInput;
                        if (m_RecorderInputsByVideoInput.TryGetValue(input, out recInput))
                        {
                            inputList.Add(recInput);
                            this.StopRecorder(recInput.InputRecordingMode, inputList);
                        }
                    }
                }
            }
        }

        private void ProcessRecorderEvents()
        {
            // Handles one event at a time in queue order, dispatching on topic name. Each dequeue
            // waits at most a second, so the stop flag is checked at least that often.
            while (!m_StopProcessRecorderEvents)
            {
                try
                {
                    EventManagerArgs eventArgs = m_RecorderEventQueue.DequeueBlock(1000);
                    if (eventArgs != null)
                    {
                        switch (eventArgs.TopicName)
                        {
                            case "System/RecorderClipUpdated":
                                ProcessRecordedClip(eventArgs);
                                break;

                            case "System/RecorderPreRecordFlushed":
                                ProcessPreRecordFlushed(eventArgs);
                                break;

                            case "System/RecorderEndOfVideoSession":
                                ProcessEventsEndOfSession(eventArgs);
                                break;

                            default:
                                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "ProcessRecorderEvents: Unhandled topic: " + eventArgs.TopicName);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, $"ProcessRecorderEvents: Exception while processing RecorderEvent: {ex}");
                }
            }
        }

        private void ProcessEventsEndOfSession(EventManagerArgs args)
        {
            // The session id arrives as the 16 bytes of a Guid.
            Guid sessionId = new Guid(args[EventArgsNames.SessionId] as byte[]);
            MarkEndOfSessionReceived(sessionId);
        }

        private void ProcessPreRecordFlushed(EventManagerArgs args)
        {
            // An event without a session id is logged and dropped.
            byte[] rawSessionId = args[EventArgsNames.SessionId] as byte[];
            if (rawSessionId == null)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, "RecorderService::ProcessPreRecordFlushed: missing session id");
                return;
            }

            MarkPreRecordFlushed(new Guid(rawSessionId));
        }

        /// <summary>
        /// Creates or fills in the pending entry, records whether a pre-record flush must arrive,
        /// and then tries completion, since end-of-session may already have arrived.
        /// </summary>
        internal void RegisterArchiveSession(Guid sessionId, bool requiresPreRecordFlush)
        {
            lock (m_ArchiveSessionLock)
            {
                if (!m_PendingArchiveSessions.TryGetValue(sessionId, out var session))
                {
                    session = new PendingArchiveSession();
                    m_PendingArchiveSessions[sessionId] = session;
                }

                session.RequiresPreRecordFlush = requiresPreRecordFlush;
                session.Registered = true;
            }

            TryCompleteArchiveSession(sessionId);
        }

        /// <summary>
        /// Sets the end-of-session flag, creating a placeholder entry when needed, and then tries
        /// completion.
        /// </summary>
        private void MarkEndOfSessionReceived(Guid sessionId)
        {
            lock (m_ArchiveSessionLock)
            {
                // End-of-session may arrive before the session is registered, so a placeholder is
                // created and RegisterArchiveSession later fills it in, keeping this flag.
                if (!m_PendingArchiveSessions.TryGetValue(sessionId, out var session))
                {
                    session = new PendingArchiveSession();
                    m_PendingArchiveSessions.Add(sessionId, session);
                }

                session.EndOfSessionReceived = true;
            }

            TryCompleteArchiveSession(sessionId);
        }

        /// <summary>
        /// A flush for a session that has no pending entry is ignored rather than stored.
        /// </summary>
        private void MarkPreRecordFlushed(Guid sessionId)
        {
            lock (m_ArchiveSessionLock)
            {
                if (!m_PendingArchiveSessions.TryGetValue(sessionId, out var session))
                {
                    return;
                }

                session.PreRecordFlushed = true;
            }

            TryCompleteArchiveSession(sessionId);
        }

        /// <summary>
        /// A session completes only after it is registered, end-of-session has arrived and, if it was
        /// registered as needing one, the pre-record flush as well. CompletionStarted makes sure only one caller
        /// goes on to the index update.
        /// </summary>
        private void TryCompleteArchiveSession(Guid sessionId)
        {
            lock (m_ArchiveSessionLock)
            {
                if (!m_PendingArchiveSessions.TryGetValue(sessionId, out var session))
                {
                    return;
                }

                if (!session.EndOfSessionReceived || !session.Registered)
                {
                    return;
                }

                if (session.RequiresPreRecordFlush && !session.PreRecordFlushed)
                {
                    return;
                }

                if (session.CompletionStarted)
                {
                    return;
                }

                session.CompletionStarted = true;
            }

            // The index update runs outside the lock. A session the index does not know, or one
            // without an end time, is logged and skipped. Either way finally removes the pending
            // entry, so a later event for the same id starts a new placeholder.
            try
            {
                var sessionInfo = m_ArchiveIndex.GetRecordingSession(sessionId);
                if (sessionInfo == null || !sessionInfo.End.HasValue)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Warning, $"RecorderService::TryCompleteArchiveSession: session {sessionId} has no indexed clips, cannot complete it");
                    return;
                }

                m_ArchiveIndex.OnEndOfSession(sessionId, sessionInfo.End.Value);
            }
            finally
            {
                lock (m_ArchiveSessionLock)
                {
                    m_PendingArchiveSessions.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// These flags are read and written only while m_ArchiveSessionLock is held.
        /// </summary>
        private sealed class PendingArchiveSession
        {
            public bool RequiresPreRecordFlush;
            public bool Registered;
            public bool EndOfSessionReceived;
            public bool PreRecordFlushed;
            public bool CompletionStarted;
        }

        /// <summary>
        /// One queued work item: the method EventProcessingThread calls and its argument.
        /// </summary>
        private class EventProcessingInfo
        {
            public EventProcessingMethod Method;
            public object MethodParam;
        }

        private class PostEndRecordInfo
        {
            public RecordMode StartRecordMode;
            public RecordMode EndRecordMode;
        }

        /// <summary>
        /// Flushes pending disk writes and asks the index to add the clip, retrying while the
        /// counter is at most c_MaxFileProcessingCount, so up to six attempts with a pause after
        /// each failure. If the stop flag is raised, the retries end with the clip unprocessed. An
        /// unindexed clip is dropped: its index entry, if any, and the file are deleted, the
        /// deletion is logged to the user access log, and health becomes degraded with
        /// corrupt_archive.
        /// </summary>
        private void ProcessRecordedClip(EventManagerArgs args)
        {
            RecordedClipInfo info = GetRecordedClipInfo(args);

            int processRetryCount = 0;
            bool processed = false;

            while (processRetryCount <= c_MaxFileProcessingCount && !processed && !m_StopProcessRecorderEvents)
            {
                // We need to ensure that all pending I/O are completed on the folder since the recorder may have just created the file.
                // Flush operation is is now executed on a global scope instead of accross of a path for speed's sake
                try
                {
                    IonIO.FlushToDisk();
                    processed = m_ArchiveIndex.OnFileCreated(info.Clip, info.CreationTime, info.Duration, info.VideoDuration, info.LockState, info.HasAudio, info.HasBeenRepaired, info.EndOfSession);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, $"An exception occurred while processing the clip: {info.Clip}. Exception: {ex.Message}");
                }

                if (!processed)
                {
                    m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Information, "Unable to add file to index: {0}.", info.Clip);
                    Thread.Sleep(c_ExternalBoardMin);
                    processRetryCount++;
                }
            }

            // Drop the file if too many retries and log the issue.
            if (!processed)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Too many retries while adding file to index: {0}, file will be dropped.", info.Clip);
                ((IUserAccessLogger)m_Logger).Log(TraceModule.MODULE_MEDIA, UserAccessAction.FileDeleted, string.Format("Clip {0} deleted because it fails to be added to the index", info.Clip));

                try
                {
                    // Ignore if the entry is gone
                    DeleteClip(info);
                }
                catch { }

                // Unlink file since it is not in the index
                if (File.Exists(info.Clip))
                {
                    try
                    {
                        File.Delete(info.Clip);
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Fatal, "Unable to delete " + info.Clip + ": " + ex.ToString());
                    }
                }

                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.corrupt_archive);
            }
        }


        /// <summary>
        /// When the recorder service signals that a clip is updated, it may also supply meta-data to manage the index
        /// </summary>
        /// <param name="args">Event args containing the clip file name and other properties</param>
        /// <returns></returns>
        private RecordedClipInfo GetRecordedClipInfo(EventManagerArgs args)
        {
            // Each field is parsed on its own, with a logged default on failure, so one bad
            // argument does not lose the clip. Creation time is read with invariant culture as
            // UTC; durations are tick counts; lock state is a case-insensitive enum name;
            // has-audio and end-of-session are integers where nonzero means true. A missing video
            // duration copies the duration, and HasBeenRepaired is not set here, so it stays
            // false.
            var clipName = args["clip"] as string;
            var actionId = args[EventArgsNames.ActionArchive] as string;
            DateTime creationTime = DateTime.MinValue;
            TimeSpan duration = TimeSpan.Zero;
            TimeSpan videoDuration = TimeSpan.MinValue;
            LockState lockState = LockState.Unlocked;
            bool hasAudio = false;
            bool endOfSession = false;

            try
            {
                if (args[EventArgsNames.CreationTime] != null)
                {
                    creationTime = DateTime.Parse(args[EventArgsNames.CreationTime] as string, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid clip creation time {0}.", args[EventArgsNames.CreationTime]);
                creationTime = DateTime.MinValue;
            }
            try
            {
                if (args[EventArgsNames.Duration] != null)
                {
                    duration = TimeSpan.FromTicks(Convert.ToInt64(args[EventArgsNames.Duration]));
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid clip duration.");
                duration = new TimeSpan(0);
            }

            try
            {
                if (args[EventArgsNames.LockState] != null)
                {
                    lockState = (LockState)Enum.Parse(typeof(LockState), args[EventArgsNames.LockState] as string, true);
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid clip lock state.");
                lockState = LockState.Unlocked;
            }

            try
            {
                if (args[EventArgsNames.VideoDuration] != null)
                {
                    videoDuration = TimeSpan.FromTicks(Convert.ToInt64(args[EventArgsNames.VideoDuration]));
                }
                else
                {
                    videoDuration = duration;
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid clip video duration.");
                videoDuration = duration;
            }
            
            try 
            { 
                if (args[EventArgsNames.HasAudio] != null)
                {
                    hasAudio = Convert.ToInt32(args[EventArgsNames.HasAudio]) != 0 ? true : false;
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid as audio.");
                hasAudio = false;
            }
            
            try 
            { 
                if (args[EventArgsNames.EndOfSession] != null)
                {
                    endOfSession = Convert.ToInt32(args[EventArgsNames.EndOfSession]) != 0 ? true : false;
                }
            }
            catch
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "Recorder received an invalid end of session.");
                endOfSession = false;
            }

            return new RecordedClipInfo
            {
                Action = actionId,
                Clip = clipName,
                CreationTime = creationTime,
                Duration = duration,
                VideoDuration = videoDuration,
                LockState = lockState,
                HasAudio = hasAudio,
                EndOfSession = endOfSession
            };
        }

        /// <summary>
        /// Parsed form of one clip event, filled in by GetRecordedClipInfo and passed on to the
        /// index.
        /// </summary>
        private class RecordedClipInfo
        {
            public string Clip;
            public string Action;
            public DateTime CreationTime = DateTime.MinValue;
            public TimeSpan Duration = TimeSpan.MinValue;
            public TimeSpan VideoDuration = TimeSpan.MinValue;
            public LockState LockState;
            public bool HasAudio;
            public bool HasBeenRepaired;
            public bool EndOfSession;
        }

        /// <summary>
        /// Checks encryption status with the key at index 0, then clears only the in-use flag and
        /// leaves ChangingPassword as it is.
        /// </summary>
        private void ProcessFilesEncryptionVerification(object passwords)
        {
            Array x = (Array)passwords;
            FilesEncryptionVerification((string)x.GetValue(0));
            lock(m_EncryptionPasswordLock)
            {
                m_PasswordCurrentlyInUse = false;
            }
        }

        /// <summary>
        /// Errors from the index refresh are logged and never thrown.
        /// </summary>
        private void FilesEncryptionVerification(string password)
        {
            try
            {
                m_ArchiveIndex.RefreshEncryptionStatusOnAllArchive(password);
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Error, "error Processing the File Encryption Verification: {0}", e);
            }
        }
         
        /// <summary>
        /// Return a list of event subscriptions declared by the service through the EventSubscriber attributes.
        /// </summary>
        /// <returns>A list of EventSubscriberAttribute</returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Subscriptions are declared here together with their handlers, including topics that
            // have no EventSubscriber attribute in this class, such as Security/Initialized,
            // System/Shutdown and System/ActivateLog. Reboot and shutdown share OnShutdown.
            List<EventSubscriberAttribute> subscriptions = new List<EventSubscriberAttribute>()
            {
                // System events
                new EventSubscriberAttribute("System/CheckStorageAtBootup", OnCheckStorageAtBootup),
                new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered),
                new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnRegisterVideoInput),
                new EventSubscriberAttribute("VideoInput/UnregisterVideoSource", OnUnregisterVideoInput),
                new EventSubscriberAttribute("System/NvrServerApiHeartbeatLost", OnNvrApiHeartbeatLost),
                new EventSubscriberAttribute("System/NvrServerApiHeartbeatRestored", OnNvrApiHeartbeatRestored),

                // Service events
                new EventSubscriberAttribute("System/RecorderInputConfigUpdated", OnRecorderInputConfigUpdated),
                new EventSubscriberAttribute("System/RecorderClipUpdated", OnRecorderClipUpdated),
                new EventSubscriberAttribute("System/RecorderPreRecordFlushed", OnRecorderPreRecordFlushed),
                new EventSubscriberAttribute("System/RecorderEndOfVideoSession", OnRecorderEndOfSession),

                // Framework events
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChange),

                // Internal events
                new EventSubscriberAttribute("Recorder/RecordingStateChanged_Internal", OnRecordingStateChangedInternal),
                new EventSubscriberAttribute("Recorder/AsfFileWriterStalled", OnWriterStalled),

                // Event in source device
                new EventSubscriberAttribute("VideoInput/VideoSource/VideoSourceType", OnVideoSourceTypeChanged),
                new EventSubscriberAttribute("MediaInput/EndOfStream", OnMediaEndOfStream),

                // System events
                new EventSubscriberAttribute("System/RebootTriggered", OnShutdown),
                new EventSubscriberAttribute("System/Shutdown", OnShutdown),
                new EventSubscriberAttribute("BodyCamera/OnPrivacyMode", OnPrivacyMode),
                new EventSubscriberAttribute("System/ActivateLog", ActivateLogs),

                // Security events
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
            };

            return subscriptions.GetEnumerator();
        }
        /// <summary>
        /// Return a list of statistic providers declared by the service.
        /// </summary>
        /// <returns>A list of StatisticAttribute</returns>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            // Exposes RecorderStatistics under the recorder provider name.
            List<StatisticAttribute> providers = new List<StatisticAttribute>()
            {
                new StatisticAttribute("recorder", true, () => RecorderStatistics),
            };

            return providers.GetEnumerator();
        }

        #region IGroomingRecipient

        /// <summary>
        /// Every groomer call in this class identifies the recorder by this value.
        /// </summary>
        public RecorderType RecorderType { get { return RecorderType.Media; } }
        public ArchiveConfiguration ArchiveConfiguration { get { return m_ArchiveConfiguration; } }
        /// <summary>
        /// Reads the archive index singleton on each access rather than using m_ArchiveIndex.
        /// </summary>
        public IArchiveIndex ArchiveIndexer { get { return VideoArchiveIndex.GetInstance(); } }

        public void UpdateArchiveConfiguration(List<ArchiveProfile> archiveProfiles)
        {
            // With the asset archiver feature, each profile threshold above half the default is
            // lowered to that half, and the caller's profile objects are modified in place,
            // matching the clamp in InitializeDatabase. The profiles are stored as one string
            // inside a transaction. Then any running InitRec thread is stopped, waiting up to 5 s,
            // and a new one runs DataStoreUpdated.
            if (ProductManager.GetInstance().IsFeatureSupported(FeatureNameIds.ProviderAssetArchiverServices).Value)
            {
                int autoPercentThreshold = ArchiveConfiguration.DefaultArchiveThreshold(RecorderType.Media) / 2;

                foreach (var profile in archiveProfiles)
                {
                    if (profile.ArchiveThreshold > autoPercentThreshold)
                        profile.ArchiveThreshold = autoPercentThreshold;
                }
            }

            m_ArchiveConfiguration.UpdateProfiles(archiveProfiles);

            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                lock (m_LockService)
                {
                    m_Configuration["ArchiveProfiles"] = m_ArchiveConfiguration.ToString();
                }

                scope.Complete();
            }

            int threadId = m_RecorderInitThreadId;
            if (threadId != -1)
            {
                m_ThreadManager.StopThread(threadId, 5000);
            }

            m_RecorderInitThreadId = m_ThreadManager.CreateThread("InitRec", DataStoreUpdated, true, null);
        }

        public int DefaultArchiveThreshold
        {
            get
            {
                return ArchiveConfiguration.DefaultArchiveThreshold(RecorderType);
            }
        }

        public string ArchiveDirectoryName { get { return EnvironmentInfo.IonVideoArchive; } }

        public string RecordingDirectoryName
        {
            get
            {
                // Build the full archive path
                BoardInfoString boardSerial = new BoardInfoString();
		        // The archive directory name joined with the lowercased board serial, the same
		        // unit name the index uses by default.
		        BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.USER_PARTITION, ref boardSerial);

                return Path.Combine(ArchiveDirectoryName, boardSerial.ToString().ToLower());
            }
        }

        public long TotalArchiveSize
        {
            get
            {
                return m_ArchiveIndex.GetTotalArchiveSize();
            }
        }

        public long CurrentArchiveSize
        {
            get
            {
                // Size of the archive under the active path.
                return m_ArchiveIndex.GetArchiveSizeFromPath(CurrentArchiveBasePath);
            }
        }

        /// <summary>
        /// Invoke the archive index to obtain the current archive size from the given path. The method lock the archive index while
        /// computing the size.
        /// </summary>
        /// <param name="path">Path to an archive subfolder: unitname, input, license, *.ini, index file, etc.</param>
        /// <returns>Recursive folder content size</returns>
        public long GetArchiveSizeFromPath(string path)
        {
            // Returns 0 before Initialize has set the index, so an early caller such as
            // GetRecordingTimeRemaining sees an empty archive.
            if (m_ArchiveIndex != null)
            {
                return m_ArchiveIndex.GetArchiveSizeFromPath(path);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Obtain the list of monitored storage
        /// </summary>
        IEnumerable<string> IStorageObserver.StoragePaths
        {
            get
            {
                // The watched paths are the base paths of all archive profiles.
                return m_ArchiveConfiguration.ArchiveProfiles.Select(profile => profile.ArchiveBasePath);
            }
        }

        /// <summary>
        /// This method is called in response to an indication that the root folder used to store archivepassed when the unit boot has been actually moved 
        /// (detected by path change and file found in the new folder).
        /// The method must update the current configuration accordingly.
        /// </summary>
        /// <param name="oldRootPath"></param>
        /// <param name="newRootPath"></param>
        public void StorageRebase(string oldRootPath, string newRootPath)
        {
            // Archive folders are the root paths joined with ArchiveDirectoryName. When the stored
            // profile string contains the old path, or is Auto, every occurrence is replaced and
            // persisted inside a transaction and the live configuration is rebased; otherwise
            // nothing changes.
            string oldArchivePath = Path.Combine(oldRootPath, ArchiveDirectoryName);
            string newArchivePath = Path.Combine(newRootPath, ArchiveDirectoryName);

            string archiveProfiles = m_Configuration["ArchiveProfiles"] as string;

            m_Logger.Log(TraceModule.MODULE_MEDIA, TraceLevel.Average, "Recorder rebase {0} -> {1}", oldArchivePath, newArchivePath);

            if (archiveProfiles.Contains(oldArchivePath) || archiveProfiles == "Auto")
            {
                // Obtain all archive profiles, check if the old archive path is uses an update the profile
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    m_Configuration["ArchiveProfiles"] = archiveProfiles.Replace(oldArchivePath, newArchivePath);
                    m_Configuration.Persist();

                    scope.Complete();
                }
                m_ArchiveConfiguration.RebaseArchive(oldArchivePath, newArchivePath);
            }
        }

        /// <summary>
        /// This method is requested by the service manager when a new storage unit is configured.
        /// The method must update the archive configuration and adjust the active structure accordingly
        /// when active archive is no longer available
        /// </summary>
        public void DataStoreUpdated()
        {
            // Conversion folders are cleaned even during shutdown, but nothing else runs then. If
            // some archive is available and the active one is not, the next profile becomes
            // active; if none is available, there is no active profile. Recording is then disabled
            // and initialised again, which repeats the grooming setup and the enable decision and
            // fires ArchiveStorageInitialized.
            DeleteMp4ConversionFolder();

            if (m_ShuttingDown) return;

            if (m_ArchiveConfiguration.IsArchiveAvailable)
            {
                if (!m_ArchiveConfiguration.IsActiveArchiveAvailable)
                {
                    m_ArchiveConfiguration.ActiveArchiveProfile = m_ArchiveConfiguration.NextArchiveProfile;
                }
            }
            else
            {
                m_ArchiveConfiguration.ActiveArchiveProfile = null;
            }

            DisableRecorder();
            InitializeRecorder();
        }

        /// <summary>
        /// Suspending storage disables recording. ResumeStorage reinitialises only from Disabled,
        /// so a resume while the state is anything else does nothing.
        /// </summary>
        public void SuspendStorage()
        {
            DisableRecorder();
        }

        public void ResumeStorage()
        {
            if (this.RecorderState == RecorderStatus.Disabled)
            {
                InitializeRecorder();
            }
        }
        #endregion

        /// <summary>
        /// The helper receives the wanted state (enabled and not suspended), the configuration and
        /// the state by reference, and the enable and disable callbacks. Because it can write the
        /// field directly, a changed state is assigned again through RecorderState so the health
        /// codes and the status event follow.
        /// </summary>
        private void UpdateRecorderEnableState()
        {
            RecorderStatus oldValue = m_RecorderState;
            RecorderHelper.UpdateStorageStatus(Enabled && !m_RecordedSuspended, ref m_ArchiveConfiguration, ref m_RecorderState, EnableRecorder, DisableRecorder);
            if (oldValue != m_RecorderState)
                RecorderState = m_RecorderState;
        }
    }
}
