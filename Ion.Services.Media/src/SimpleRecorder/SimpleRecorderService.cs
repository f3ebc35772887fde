/*
 * Records registered video inputs into an archive folder on a storage mount, through a native
 * recorder handle. Initialize creates the handle and queues InitialiseRecorder on a pool thread.
 * That thread checks that the mount is present, prepares the archive folder, pushes storage
 * parameters and settles the status. Video inputs arrive through event subscriptions and are
 * tracked by their ToString keys together with their native registration ids. StartRecording and
 * StopRecording share a reference count, so inputs are activated on the first start and
 * deactivated when the count returns to zero or a forced stop occurs. Activating an input starts
 * native recording and requests its video stream and any associated audio stream; deactivating
 * releases them. Writer stall reports are combined into one fully-stalled flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Recorder;
using Ion.Services.Media.Video;
using Ion.Services.Ports;
using LibWrap = Ion.Services.Media.Recorder.LibWrap;
using StorageMonitor = Ion.Framework.Helpers.StorageMonitor;

namespace Ion.Services.Media.SimpleRecorder
{
    /// <summary>
    /// The health check attribute starts the service's entry as healthy; InitializeDatabase and
    /// Initialize later move a healthy entry to initializing, and failures set it to critical.
    /// </summary>
    [DisplayName("Simple Recorder Service"), Description("Simple Recorder service")]
    [ServiceIdentifier("SimpleRecorderService")]
    [Ion.Framework.ServiceCategory("A9727246-98DF-4d03-84E7-2E3C916D7D42")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.SimpleRecorderServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("SimpleRecorderService", "SimpleRecorder", "internalservice", "Internal Services", HealthCheckState.healthy)]
    public class SimpleRecorderService : BaseService, ISimpleRecorder, IEventSubscribers
    {
        /// <summary>
        /// Lower-cased board serial read in Initialize; it is passed to every native video-source
        /// registration.
        /// </summary>
        string m_DeviceSerial = String.Empty;
        /// <summary>
        /// The mount path must appear exactly, by ordinal comparison, in the storage monitor's
        /// drive list for recording to be possible; it is also the root of BaseRecordingPath.
        /// </summary>
        string m_DefaultRecordingPath = "/mnt/mc";
        /// <summary>
        /// The same source index is used when registering the source natively and when requesting
        /// and releasing its stream, so the recorded stream id and the requested stream match.
        /// </summary>
        uint m_DefaultRecordingVideoSourceIndex = 1;
        string m_BaseRecordingPath = String.Empty;

        /// <summary>
        /// Created in Initialize, or by the register/unregister handlers if it is still zero, and
        /// deleted in Shutdown after all inputs have been stopped.
        /// </summary>
        IntPtr m_pIonRecorder = IntPtr.Zero;

        /// <summary>
        /// Both manager references are set only in OnServicesRegistered; code that requests or
        /// releases streams dereferences them.
        /// </summary>
        AudioInputManagerService m_AudioService;
        VideoInputManagerService m_VideoService;
        IStorageMonitor m_StorageMonitor;
        ISimpleMediaIndex m_MediaIndex;
        /// <summary>
        /// Stays null until InitialiseRecorder finds the mount, and while it is null
        /// RecordingEnabled reads false.
        /// </summary>
        String m_CurrentRecordingPath;
        /// <summary>
        /// Counts StartRecording calls that have not been matched by a stop; a forced stop resets
        /// it to zero.
        /// </summary>
        int m_RecordingRefCount;
        /// <summary>
        /// True only while every registered input's writer reports a stall; see OnWriterStalled.
        /// </summary>
        bool m_RecordingFullyStalled;

        /// <summary>
        /// Guards m_VideoInputs during registration and during the activate/deactivate loops.
        /// </summary>
        object m_MediaLock = new object();

        /// <summary>
        /// Keyed by the input's ToString, so a second input with the same string replaces the
        /// first.
        /// </summary>
        Dictionary<string, IVideoInput> m_VideoInputs = new Dictionary<string, IVideoInput>();

        /// <summary>
        /// Keyed by the input object itself, and holds the audio input whose stream was requested
        /// for that video input.
        /// </summary>
        Dictionary<IVideoInput, IAudioInput> m_AssocitedAudioInputs = new Dictionary<IVideoInput, IAudioInput>();

        /// <summary>
        /// Id of the pool thread running InitialiseRecorder; -1 when none is running, because every
        /// exit path of InitialiseRecorder resets it.
        /// </summary>
        int m_RecorderInitThreadId = -1;

        private SimpleRecorderStatus m_RecorderState = SimpleRecorderStatus.Unknown;

        /// <summary>
        /// Serializes per-input activation and deactivation, which touch the native recorder, the
        /// LEDs and stream requests.
        /// </summary>
        private object m_LockObject = new object();

        public SimpleRecorderService()
            : base()
        {
            m_Logger = IonLogger.GetInstance();
        }

        /// <summary>
        /// When the reset flags include All, the previous configuration is read before the database
        /// is recreated from resource defaults. It is then merged into the new configuration, with
        /// NextRecorderEventId in the preserve list handed to Merge.
        /// </summary>
        public override bool InitializeDatabase()
        {
            var resetSettingsFlags = ServiceManager.GetInstance().ResetSettingsFlags;
            bool hasFlag = resetSettingsFlags.HasFlag(ResetSettingsFlags.All);

            try
            {
                Configuration oldConfig = null;
                if (hasFlag)
                    oldConfig = Configuration.Retrieve("SimpleRecorderService", this.GetType().Name, typeof(SimpleRecorderConfiguration), true);

                string[] files = { "SimpleRecorderConfiguration.xml" };
                string[] strings = { "SimpleRecorderConfiguration" };
                this.CreateDatabase(files, strings, Ion.Services.Media.Resource.ResourceManager);
                //Create Configuration
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve("SimpleRecorderService", this.GetType().Name, typeof(SimpleRecorderConfiguration), false);

                if (hasFlag)
                {
                    StringCollection preserveList = new StringCollection();
                    preserveList.Add("NextRecorderEventId");
                    Ion.Framework.Service.Configuration.Merge(oldConfig, m_Configuration, preserveList);
                }

                // On a C3H board type the recording flag is forced on in configuration, whatever
                // the defaults or the merge left there.
                if ((BoardInfoWrapper.GetBoardType(BoardInfoBoard.CSB)) == BoardInfoBoardType.C3H)
                {
                    m_Configuration["RecordingState"] = true;
                }
            }
            catch (Exception e)
            {
                // Any failure above marks the health entry critical with invalid_data_format and
                // reports failure to the caller.
                m_Logger.Log(TraceModule.DATABASE, e);
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }
            // Errors while updating the health state are swallowed, so a successful database setup
            // still returns true.
            try
            {
                if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.healthy)
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.initializing;
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Sets up the handle, the device name, the storage-full subscription and the storage
        /// monitor, and then hands the drive check to a background thread. The recorder status
        /// stays Disabled until that thread finishes.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                base.Initialize();

                m_RecorderState = SimpleRecorderStatus.Disabled;

                BoardInfoString boardSerial = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.CSB, ref boardSerial);
                m_DeviceSerial = boardSerial.value.ToLower();

                // The handle must exist before the device name is set on it and before any video
                // input registers.
                m_pIonRecorder = LibWrap.IonRecorderCreateInstance();

                IServiceManager svcMgr = ServiceManager.GetInstance();
                Ion.Services.Core.Common.ISystemService sysSvc =
                    svcMgr.GetService("SystemService") as Ion.Services.Core.Common.ISystemService;
                // The device name is pushed only when it is not "Unknown", compared
                // case-insensitively; later changes arrive through OnConfigurationChange.
                if (String.Compare(sysSvc.DeviceName, "Unknown", true) != 0)
                {
                    LibWrap.IonRecorderSetDeviceName(
                        m_pIonRecorder,
                        sysSvc.DeviceName);
                }

                m_MediaIndex = svcMgr.GetService("SimpleMediaIndexService") as ISimpleMediaIndex;
                // Storage-full notifications are wired only if the media index service exists;
                // Shutdown detaches the same handler.
                if (m_MediaIndex != null)
                {
                    m_MediaIndex.OnStorageFull += new SimpleMediaIndex_StorageFullDelegate(OnStorageFull);
                }

                m_StorageMonitor = StorageMonitor.GetInstance();

                // The id is kept so Shutdown can stop the init thread if it is still running.
                m_RecorderInitThreadId = ThreadManager.GetInstance().GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, "InitRec", InitialiseRecorder);
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(this.Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.SERVICES, "Initialization error", e);
                return false;
            }
            if (HealthCheckManager.GetInstance()[Description.Identifier] == HealthCheckState.healthy)
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.initializing;
            return true;
        }

        /// <summary>
        /// The order matters: the init thread is stopped first, then DisableRecorder force-stops
        /// every input while the native handle is still valid, and only then is the handle deleted
        /// and zeroed.
        /// </summary>
        public override void Shutdown()
        {
            if (m_MediaIndex != null)
            {
                m_MediaIndex.OnStorageFull -= new SimpleMediaIndex_StorageFullDelegate(OnStorageFull);
            }

            if (m_RecorderInitThreadId != -1)
            {
                // Waits with a timeout value of 5000 passed to the thread manager.
                ThreadManager.GetInstance().StopThread(m_RecorderInitThreadId, 5000);
                m_RecorderInitThreadId = -1;
            }

            DisableRecorder();

            LibWrap.IonRecorderDeleteInstance(m_pIonRecorder);
            m_pIonRecorder = IntPtr.Zero;

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }
        
        /// <summary>
        /// Starts on-demand recording.
        /// </summary>
        public void StartRecording()
        {
            // Each call while enabled adds one to the reference count; only the first call that
            // moves the status into Recording actually activates the inputs.
            if (this.RecordingEnabled)
            {
                this.StartRecorder();
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "On-demand recording started.");
            }
            else
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "Recorder disabled.  Cannot start on-demand recording.");
            }
        }

        /// <summary>
        /// Stops on-demand recording.
        /// </summary>
        public void StopRecording()
        {
            // Uses a non-forced stop, so recording continues until every earlier StartRecording
            // has been matched.
            if (this.RecordingEnabled)
            {
                this.StopRecorder(false);
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "On-demand recording stopped.");
            }
            else
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "Recorder disabled.  Cannot stop on-demand recording.");
            }
        }

        /// <summary>
        /// Reads the board serial on each access and combines mount, "VideoArchive" and the
        /// lower-cased ToString of the serial value; if that string is "AB12", the result is
        /// /mnt/mc/VideoArchive/ab12.
        /// </summary>
        public string BaseRecordingPath
        {
            get
            {
                BoardInfoString boardSerial = new BoardInfoString();
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.CSB, ref boardSerial);
                return Path.Combine(m_DefaultRecordingPath, Path.Combine("VideoArchive", boardSerial.ToString().ToLower()));
            }
        }

        public bool RecordingEnabled
        {
            get
            {
                // False whenever no recording mount was found, even if configuration says
                // recording is on.
                if (m_CurrentRecordingPath == null)
                    return false;
                return Convert.ToBoolean(m_Configuration["RecordingState"]);
            }
            // Compares the effective state, meaning the config flag and a found mount, with the
            // requested value. Enabling without a mount stores false and throws 507. Enabling with
            // a mount only stores true and does not start recording. Disabling an enabled recorder
            // stores false and force-stops it. Requests matching the effective state do nothing.
            set
            {
                bool recordingEnabled = Convert.ToBoolean(m_Configuration["RecordingState"]);

                if (m_CurrentRecordingPath == null)
                    recordingEnabled = false;

                if (!recordingEnabled &&
                    value)
                {
                    if (m_CurrentRecordingPath == null)
                    {
                        m_Configuration["RecordingState"] = false;
                        throw new IonException("E_INSUFFICIENT_STORAGE", 507);
                    }
                    else
                    {
                        m_Configuration["RecordingState"] = value;
                    }
                }
                else if (
                    recordingEnabled &&
                    !value)
                {
                    m_Configuration["RecordingState"] = value;
                    DisableRecorder();
                }
            }
        }
        public SimpleRecorderStatus RecorderState
        {
            get
            {
                return m_RecorderState;
            }
        }

        public bool RecordingStalled
        {
            get
            {
                return m_RecordingFullyStalled;
            }
        }

        /// <summary>
        /// After EnableRecorder has run, this is the already-incremented value that was passed to
        /// the native recorder.
        /// </summary>
        public uint RecorderEventId
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["NextRecorderEventId"]);
            }
        }

        internal IntPtr UnmanagedRecorder
        {
            get
            {
                return m_pIonRecorder;
            }
        }

        internal AudioInputManagerService AudioInputService
        {
            get
            {
                return m_AudioService;
            }
        }

        internal VideoInputManagerService VideoInputService
        {
            get
            {
                return m_VideoService;
            }
        }

        #region Event Subscribers

        /// <summary>
        /// Until this event fires, the audio and video manager fields are null.
        /// </summary>
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(Object sender, string topicName, EventArgs e)
        {
            m_VideoService = ServiceManager.GetInstance().GetService("VideoInputManagerService") as VideoInputManagerService;
            m_AudioService = ServiceManager.GetInstance().GetService("AudioInputManagerService") as AudioInputManagerService;
        }  

        [EventSubscriber("VideoInput/RegisterVideoSource")]
        public void OnRegisterVideoInput(Object sender, string topicName, EventArgs e)
        {
            try
            {
                // If an input registers before Initialize has created the handle, a handle is
                // created here so registration has one to use.
                if (m_pIonRecorder == IntPtr.Zero)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.WARNING, "Recorder not initialised by the time video inputs are registered.");
                    m_pIonRecorder = LibWrap.IonRecorderCreateInstance();
                }

                // Registration and association run as one unit under the instance lock;
                // RegisterVideoSource also takes m_MediaLock inside it.
                lock (this)
                {
                    // The event carries the input under the "videoinput" key; a missing or
                    // mistyped value throws and is logged at INFO below.
                    IVideoInput videoInput = (IVideoInput)((EventManagerArgs)e)["videoinput"];
                    this.RegisterVideoSource(videoInput);
                    this.UpdateMediaAssociation(videoInput);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "OnRegisterVideoInput - " + ex.ToString());
            }
        }

        [EventSubscriber("VideoInput/UnregisterVideoSource")]
        public void OnUnregisterVideoInput(Object sender, string topicName, EventArgs e)
        {
            try
            {
                if (m_pIonRecorder == IntPtr.Zero)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.WARNING, "Recorder not initialised by the time video inputs are unregistered.");
                    m_pIonRecorder = LibWrap.IonRecorderCreateInstance();
                }

                lock (this)
                {
                    IVideoInput videoInput = (IVideoInput)((EventManagerArgs)e)["videoinput"];
                    // Under the instance lock, so it cannot interleave with OnRegisterVideoInput.
                    this.UnregisterVideoSource(videoInput);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "OnUnregisterVideoInput - " + ex.ToString());
            }
        }

        /// <summary>
        /// Reacts only to two kinds of change in the ChangedList. A MediaAssociation change on a
        /// video input re-links its audio stream, and a DeviceName change on the system service is
        /// pushed to the native recorder. Other entries are ignored.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = e as EventManagerArgs;
                if (args.Args.ContainsKey("ChangedList"))
                {
                    List<ConfigurationChangedInfo> PropList = args.Args["ChangedList"] as List<ConfigurationChangedInfo>;

                    if (PropList != null)
                    {
                        for (int i = 0; i < PropList.Count; i++)
                        {
                            IVideoInput input = PropList[i].Instance as IVideoInput;

                            if (input != null)
                            {
                                if (PropList[i].PropertyName.Equals("MediaAssociation"))
                                {
                                    this.UpdateMediaAssociation(input);
                                }
                            }
                            else
                            {
                                ISystemService systemService = PropList[i].Instance as ISystemService;
                                if (systemService != null &&
                                    PropList[i].PropertyName.Equals("DeviceName"))
                                {
                                    this.UpdateDeviceName(systemService.DeviceName);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICES, ex);
            }
        }

        /// <summary>
        /// Only logs and queues ProcessDataStoreMove on a pool thread, so the event handler returns
        /// without waiting on storage work.
        /// </summary>
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = e as EventManagerArgs;
                m_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "OnStorageUpdate drive {0} {1}",
                    args["drive"], args["action"]);

                var tm = ThreadManager.GetInstance();
                tm.GetPoolThread(tm.SystemThreadPoolId, "OnStorageUpdate", ProcessDataStoreMove);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICES, ex);
            }
        }

        /// <summary>
        /// A forced stop resets the reference count and status. Re-running initialisation then
        /// re-checks the mount and sets the status to InitialisationComplete, Disabled or Error.
        /// Recording is not restarted, so clients must call StartRecording again.
        /// </summary>
        void ProcessDataStoreMove()
        {
            DisableRecorder();
            InitialiseRecorder();
        }

        /// <summary>
        /// Records the latest stall flag per writer source and counts how many are stalled. The
        /// recording counts as fully stalled when that count equals the number of registered video
        /// inputs. An event is raised only when this combined flag changes. With two inputs, one
        /// stalled gives 1 of 2 and stays false; the second stall makes it true and raises the
        /// event once.
        /// </summary>
        [EventSubscriber("Recorder/AsfFileWriterStalled")]
        public void OnWriterStalled(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            String source = args["source"] as String;
            // The flag arrives as text and is parsed with Convert.ToBoolean, so "True" or "true"
            // means stalled.
            bool stalled = Convert.ToBoolean(args["stalled"] as String);

            if(m_WriterStallStateList.ContainsKey(source))
            {
                m_WriterStallStateList[source] = stalled;
            }
            else
            {
                m_WriterStallStateList.Add(source, stalled);
            }

            int stalledCount = 0;
            foreach(bool state in m_WriterStallStateList.Values)
            {
                if(state)
                    stalledCount++;
            }

            bool fullyStalled = stalledCount == m_VideoInputs.Count;
            if(fullyStalled != m_RecordingFullyStalled)
            {
                m_RecordingFullyStalled = fullyStalled;
                String reason = "recorder";
                args = new EventManagerArgs(reason);
                // Published as bool.ToString, so subscribers see "True" or "False".
                args["stalled"] = fullyStalled.ToString();
                RaiseEvent(reason, "Recorder/RecordingStalled", args);
            }
        }

        /// <summary>
        /// Lists the same six topic/handler pairs that the EventSubscriber attributes declare on
        /// the handlers.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered),
                new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnRegisterVideoInput),
                new EventSubscriberAttribute("VideoInput/UnregisterVideoSource", OnUnregisterVideoInput),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChange),
                new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate),
                new EventSubscriberAttribute("Recorder/AsfFileWriterStalled", OnWriterStalled)
		    }.GetEnumerator();       
        }

        #endregion

        #region Recorder Operation
        /// <summary>
        /// The transition test is taken before the status is overwritten, so inputs are activated
        /// only on entry into Recording. Two calls give a count of 2 and one activation per input.
        /// </summary>
        private void StartRecorder()
        {
            bool mutatesActiveState = m_RecorderState != SimpleRecorderStatus.Recording ? true : false;

            m_RecordingRefCount++;
            m_RecorderState = SimpleRecorderStatus.Recording;

            if (mutatesActiveState)
            {
                lock (m_MediaLock)
                {
                    foreach (var input in m_VideoInputs.Values)
                    {
                        this.ActivateRecordingForInput(input);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless recording, so extra stops leave the count untouched. With a count of
        /// 2, one normal stop leaves 1 and keeps recording; reaching 0, or a forced stop, resets
        /// the count, deactivates every input and sets InitialisationComplete.
        /// </summary>
        private void StopRecorder(bool Force)
        {
            if (m_RecorderState != SimpleRecorderStatus.Recording)
                return;

            m_RecordingRefCount--;
            if (m_RecordingRefCount == 0 || Force == true)
            {
                m_RecordingRefCount = 0;
                m_RecorderState = SimpleRecorderStatus.InitialisationComplete;
                lock (m_MediaLock)
                {
                    foreach (var input in m_VideoInputs.Values)
                    {
                        this.DeactivateRecordingForInput(input);
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates all inputs if recording, and then sets InitialisationComplete in every case,
        /// including when the status was Disabled or Error.
        /// </summary>
        private void OnStorageFull(String Drive)
        {
            if (m_RecorderState == SimpleRecorderStatus.Recording)
            {
                lock (m_MediaLock)
                {
                    foreach (var input in m_VideoInputs.Values)
                    {
                        this.DeactivateRecordingForInput(input);
                    }
                }
            }

            m_RecorderState = SimpleRecorderStatus.InitialisationComplete;
        }

        /// <summary>
        /// Runs on a pool thread. The status and path are reset first, so RecordingEnabled reads
        /// false while the check runs. It then checks for the mount, creates the archive folder if
        /// needed, enables the recorder when configured, and announces that archive storage is
        /// ready.
        /// </summary>
        private void InitialiseRecorder()
        {
            m_RecorderState = SimpleRecorderStatus.Unknown;
            m_CurrentRecordingPath = null;

            List<String> driveList = GetCurrentDriveList();

            bool recordingDriveDetected = false;
            // Exact ordinal match against the mount path, so a listed path that differs in any
            // character, such as a trailing slash, does not count.
            for (int drive = 0; drive < driveList.Count; drive++)
            {
                if (String.Compare(driveList[drive], m_DefaultRecordingPath) == 0)
                {
                    recordingDriveDetected = true;
                }
            }

            // Without the mount the status becomes Error, the LED shows no drive, and the
            // ArchiveStorageInitialized event is not fired.
            if (!recordingDriveDetected)
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.NOTICE,
                    "Recorder storage not detected.");
                m_RecorderState = SimpleRecorderStatus.Error;
                m_RecorderInitThreadId = -1;
                LedManager.GetInstance().RecordingDriveDetected(false);
                return;
            }

            m_CurrentRecordingPath = m_DefaultRecordingPath;
            LedManager.GetInstance().RecordingDriveDetected(true);

            DirectoryInfo recordingPathDirectoryInfo = new DirectoryInfo(this.BaseRecordingPath);

            if (!recordingPathDirectoryInfo.Exists)
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "Creating recorder archive: " + recordingPathDirectoryInfo.FullName);
                // A failed folder creation leaves status Error and skips the storage-ready event,
                // although the drive LED has already been set to detected.
                try
                {
                    recordingPathDirectoryInfo.Create();
                }
                catch (Exception)
                {
                    m_Logger.Log(
                        TraceModule.SERVICES,
                        TraceLevel.WARNING,
                        "Unable to create recorder archive.");

                    m_RecorderState = SimpleRecorderStatus.Error;
                    m_RecorderInitThreadId = -1;
                    return;
                }
            }
            else
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.INFO,
                    "Using recorder archive: " + recordingPathDirectoryInfo.FullName);
            }

            // EnableRecorder bumps the persisted event id and pushes storage parameters to the
            // native recorder before recording can start.
            if (this.RecordingEnabled)
            {
                this.EnableRecorder();
            }
            else
            {
                m_Logger.Log(
                    TraceModule.SERVICES,
                    TraceLevel.NOTICE,
                    "Recorder service status: disabled.");
                m_RecorderState = SimpleRecorderStatus.Disabled;
            }

            Troubleshooting.SetRecorderStorageCheck(true);

            // The status is settled again here from RecordingEnabled, replacing whatever the
            // branches above set.
            if (this.RecordingEnabled)
            {
                m_RecorderState = SimpleRecorderStatus.InitialisationComplete;
            }
            else
            {
                m_RecorderState = SimpleRecorderStatus.Disabled;
            }

            // Alert any event subscribers that services relying on archive storage may start.
            EventManager.GetInstance().Fire(
                "RecorderService",
                "System/ArchiveStorageInitialized",
                null);

            m_RecorderInitThreadId = -1;
        }

        /// <summary>
        /// Passes the archive path, the literal values shown and the current event id to the native
        /// recorder; failures are only logged, so initialisation continues.
        /// </summary>
        private void UpdateRecorderParams()
        {
            try
            {
                LibWrap.IonRecorderSetStorageParams(
                    m_pIonRecorder,
                    this.BaseRecordingPath,
                    5,
                    1200,
                    300,
                    false,
                    RecorderEventId,
                    true
                    );
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, "UpdateRecorderParams - Unhandled recorder exception.");
                m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, e.ToString());
            }
        }

        /// <summary>
        /// The id is incremented before the parameters are pushed. For example, a stored 7 is
        /// persisted as 8, and 8 is what RecorderEventId hands to the recorder; the returned 7 is
        /// unused here.
        /// </summary>
        private void EnableRecorder()
        {
            m_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "Enabling recorder service.");

            IncrementNextRecorderEventId();

            UpdateRecorderParams();

            m_Logger.Log(TraceModule.SERVICES, TraceLevel.NOTICE, "Recorder service enabled.");

            m_RecorderState = SimpleRecorderStatus.InitialisationComplete;            
        }

        /// <summary>
        /// The forced stop sets InitialisationComplete when it was recording, and this then
        /// overrides the status to Disabled.
        /// </summary>
        private void DisableRecorder()
        {
            m_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "Stopping recorder service.");
            this.StopRecorder(true);
            m_Logger.Log(TraceModule.SERVICES, TraceLevel.NOTICE, "Recorder service stopped.");

            m_RecorderState = SimpleRecorderStatus.Disabled;
        }

        /// <summary>
        /// A duplicate key first goes through UnregisterVideoSource, which stops and natively
        /// unregisters the old entry, and the input is then added. If native registration throws,
        /// the input stays in the map without an id, so GetRecordInputId returns -1 for it. Inputs
        /// registered while recording are activated at once.
        /// </summary>
        private void RegisterVideoSource(IVideoInput videoInput)
        {
            lock (m_MediaLock)
            {
                if (m_VideoInputs.ContainsKey(videoInput.ToString()))
                {
                    UnregisterVideoSource(m_VideoInputs[videoInput.ToString()]);
                }

                m_VideoInputs.Add(videoInput.ToString(), videoInput);

                try
                {
                    IVideoSource videoSource = videoInput.Base.GetVideoSource(m_DefaultRecordingVideoSourceIndex);
                    m_RecordInputId = LibWrap.IonRecorderRegisterVideoSource(
                        this.UnmanagedRecorder,
                        m_DeviceSerial,
                        videoInput.BoardId,
                        videoInput.BoardInput,
                        (int)videoSource.StreamManagerStreamId,
                        null,
                        0);
                    // The per-input id is what start, stop and unregister use later.
                    m_RecordInputIds[videoInput.ToString()] = m_RecordInputId;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, "StartRecorder - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, e.ToString());
                }

                if (m_RecorderState == SimpleRecorderStatus.Recording)
                    this.ActivateRecordingForInput(videoInput);
            }
        }

        /// <summary>
        /// Deactivates the input if recording, unregisters it natively using its stored id (-1 if
        /// none), and removes it from the input and id maps even if the native call failed.
        /// </summary>
        private void UnregisterVideoSource(IVideoInput videoInput)
        {
            lock (m_MediaLock)
            {
                if (m_RecorderState == SimpleRecorderStatus.Recording)
                    this.DeactivateRecordingForInput(videoInput);

                try
                {
                    LibWrap.IonRecorderUnregisterVideoSource(
                        this.UnmanagedRecorder,
                        GetRecordInputId(videoInput));
                    m_RecordInputId = -1;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, "StopRecorder - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, e.ToString());
                }

                m_VideoInputs.Remove(videoInput.ToString());
                m_RecordInputIds.Remove(videoInput.ToString());
            }
        }

        /// <summary>
        /// Reads, stores the value plus one, persists just that property, and returns the value
        /// from before the increment.
        /// </summary>
        private uint IncrementNextRecorderEventId()
        {
            uint recorderEventId = Convert.ToUInt32(m_Configuration["NextRecorderEventId"]);
            m_Configuration["NextRecorderEventId"] = recorderEventId + 1;
            PropertyNameList propNames = new PropertyNameList();
            propNames.AddPropertyName("NextRecorderEventId");
            m_Configuration.Persist(propNames);
            return recorderEventId;
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Projects the storage monitor's current drives to their path strings for the exact-match
        /// check in InitialiseRecorder.
        /// </summary>
        private List<String> GetCurrentDriveList()
        {
            return m_StorageMonitor.GetCurrentDrives().Select(x => x.Path).ToList<String>();
        }

        /// <summary>
        /// "none" means no audio. The current and requested audio inputs are compared by reference.
        /// On a change from A to B, A's stream is released, B is stored and B's stream requested.
        /// Changing to "none" releases A and stores null. Runs on registration too, so the audio
        /// stream is requested whether or not recording is active.
        /// </summary>
        private void UpdateMediaAssociation(IVideoInput videoInput)
        {
            if (videoInput == null)
                throw new ArgumentNullException();

            IAudioInput currentAudioInput = null;
            m_AssocitedAudioInputs.TryGetValue(videoInput, out currentAudioInput);
            IAudioInput requestedAudioInput = null;

            if (videoInput.MediaAssociation != "none")
            {
                requestedAudioInput = m_AudioService.GetAudioInput(videoInput.MediaAssociation);
            }

            if (currentAudioInput != null &&
                currentAudioInput != requestedAudioInput)
            {
                AudioInputService.ReleaseStream(currentAudioInput.ToString());
            }

            if (currentAudioInput != requestedAudioInput)
            {
                m_AssocitedAudioInputs[videoInput] = requestedAudioInput;
                if (requestedAudioInput != null)
                    AudioInputService.RequestStream(requestedAudioInput.ToString());
            }
        }

        /// <summary>
        /// Skipped while no native handle exists; the name set in Initialize then stands.
        /// </summary>
        private void UpdateDeviceName(string DeviceName)
        {
            if (IntPtr.Zero != m_pIonRecorder)
            {
                LibWrap.IonRecorderSetDeviceName(m_pIonRecorder, DeviceName);
            }
        }

        /// <summary>
        /// Lights the recording LED, starts native recording by the stored id, and requests the
        /// high-bandwidth video stream at the recording source index. A native start failure is
        /// logged and the stream requests still happen.
        /// </summary>
        private void ActivateRecordingForInput(IVideoInput Input)
        {
            Console.WriteLine("ActivateRecordingForInput {0}", Input.ToString());
            lock (m_LockObject)
            {
                LedManager.GetInstance().StartRecording();

                try
                {
                    LibWrap.IonRecorderStart(this.UnmanagedRecorder, GetRecordInputId(Input));
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, "StartRecorder - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, e.ToString());
                }

                VideoInputService.RequestStream(Input.ToString(), VideoSourceType.HighBandwidthVideo, m_DefaultRecordingVideoSourceIndex);

                String MediaAssociation = "none";

                if (Input.MediaAssociation != "none")
                {
                    MediaAssociation = Input.MediaAssociation;
                }
                
                IAudioInput audioSource = null;
                if (MediaAssociation != "none")
                {
                    audioSource = m_AudioService.GetAudioInput(MediaAssociation);
                }

                // The map entry recorded here is what DeactivateRecordingForInput uses to release
                // the matching audio stream.
                if (audioSource != null)
                {
                    m_AssocitedAudioInputs[Input] = audioSource;
                    AudioInputService.RequestStream(audioSource.ToString());
                }
            }
        }

        /// <summary>
        /// Stops native recording, releases the associated audio stream and then the video stream,
        /// and turns the LED off. Only VideoInputException from the releases is caught, since an
        /// input that was removed may no longer accept a release; other exception types propagate.
        /// </summary>
        private void DeactivateRecordingForInput(IVideoInput Input)
        {
            lock (m_LockObject)
            {
                try
                {
                    LibWrap.IonRecorderStop(this.UnmanagedRecorder, GetRecordInputId(Input));
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, "StopRecorder - Unhandled recorder exception.");
                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.ERROR, e.ToString());
                }

                try
                {
                    IAudioInput audioSource = null;
                    if (m_AssocitedAudioInputs.TryGetValue(Input, out audioSource))
                    {
                        AudioInputService.ReleaseStream(audioSource.ToString());
                    }
                }
                catch (VideoInputException ve)
                {
                    m_Logger.Log(
                        TraceModule.SERVICES,
                        TraceLevel.INFO,
                        "DeactivateRecording: Cannot release recorded stream(s), input may have been forcibly removed.");

                    m_Logger.Log(
                        TraceModule.SERVICES,
                        TraceLevel.VERBOSE,
                        ve.ToString());
                }

                try
                {
                    VideoInputService.ReleaseStream(Input.ToString(), VideoSourceType.HighBandwidthVideo, m_DefaultRecordingVideoSourceIndex);
                }
                catch (VideoInputException ve)
                {
                    m_Logger.Log(
                        TraceModule.SERVICES,
                        TraceLevel.INFO,
                        "DeactivateRecording: Cannot release recorded stream(s), input may have been forcibly removed.");

                    m_Logger.Log(TraceModule.SERVICES, TraceLevel.VERBOSE, ve.ToString());
                }

                LedManager.GetInstance().StopRecording();
            }
        }

        #endregion

        /// <summary>
        /// Keyed by the "source" string of each stall event, not by video input key.
        /// </summary>
        private Dictionary<string, bool> m_WriterStallStateList = new Dictionary<string, bool>();
        /// <summary>
        /// This holds the id returned by the most recent native registration, and -1 after an
        /// unregister. Start and stop use the id stored for the input they are called for.
        /// </summary>
        private int m_RecordInputId = -1;

        /// <summary>
        /// Native registration ids keyed by the input's ToString; written on successful
        /// registration and removed on unregister.
        /// </summary>
        private Dictionary<string, int> m_RecordInputIds = new Dictionary<string, int>();

        /// <summary>
        /// Returns -1 for inputs that have no recorded id, and that value is passed to the native
        /// calls unchanged.
        /// </summary>
        private int GetRecordInputId(IVideoInput input)
        {
            int id;
            return m_RecordInputIds.TryGetValue(input.ToString(), out id) ? id : -1;
        }
    }
}
