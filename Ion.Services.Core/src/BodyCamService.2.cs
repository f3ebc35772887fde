/*
 * Implements the body camera service: settings properties, topic handlers that turn docking,
 * recording-completion, monitoring and QR-code events into AppState changes and display updates,
 * and a QR-code configuration pipeline. Scanned text reaches ProcessEvents, whose ManageQRCode
 * runs ParseQrCode (typed, length-prefixed sections split into lines for per-section parsers),
 * then ApplyQrCodeConfiguration, which pushes each present section into AppState and
 * AccessService, then arms a reused timer whose expiry requests a full screen refresh. Methods
 * share state through AppState and the WorkingBuffer display buffer. The worker loops end when
 * StopRequested, or for barcode polling mBarcodeStop, becomes true.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Comm;
using Ion.Framework.Config;
using Ion.Framework.Core;
using Ion.Framework.Power;
using Ion.Framework.Security;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Framework.Web;
using Ion.Media.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ion.Services.Core
{
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCamService", "Body Camera", "internalservice", "Internal Services", HealthCheckState.healthy)]
    [DisplayName("Body Camera Service")]
    [Description("Body Camera Service")]
    [ServiceIdentifier("BodyCamService")]
    public partial class BodyCamService : BaseService, IBodyCamService, IQrCodeConfiguration, IEventSubscribers
    {
        #region Constructor
        /// <summary>
        /// Service constructor
        /// Service name is provided by derived class
        /// </summary>
        public BodyCamService() { }

        /// <summary>
        /// Called after construction to perform any one time initialization such as initializing database tables.
        /// This method is provided so services can be installed (e.g. database) even though they are not running.
        /// If tables are already populated, this method will detect this and do nothing.  
        /// To reset to the default values use the resetConfiguration flag. 
        /// If resetConfiguration is true and toDefault is true, then set the parameters to the default. Otherwise, drop the tables and then start again
        /// </summary>
        /// <param name="resetConfiguration">Flag indicating the initialization is a reset of configuration data</param>
        /// <param name="toDefault">Flag to drop the content of the parameter means set table to default</param>
        /// <returns>true if initialization ok</returns>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Reports success without touching any table, so both flags have no effect here and a
            // reset request always succeeds.
            return true;
        }

        /// <summary>
        /// SetProperties
        /// This method called when a configuration that defines dynamic properties is loaded.
        /// Dynamic properties are properties in the database with a scope of "device".
        /// The additional constraints are defined in the database and defines the following:
        /// - Default value
        /// - Type of Property (Boolean, Int, String)
        /// </summary>
        /// <param name="properties">List of properties</param>
        /// <returns>True for Success.</returns>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Returns null whatever list is passed in, so callers get no property descriptions
            // back from this service.
            return null;
        }
        #endregion Constructor

        #region pure virtual functions
        /// <summary>
        /// pure virtual function that is invoked before the service is started. If this function returns false,
        /// the service is not started. The configuration file for the device is provided as an argument so
        /// configuration and initialization parameters can be obtained from it.
        /// </summary>
        /// <returns>True to indicate success</returns>
        public override bool Initialize()
        {
            // Always reports success, so the service start is never blocked by this step.
            return true;
        }

        /// <summary>
        /// pure virtual function that is invoked before the service is shutdown.
        /// </summary>
        public override void Shutdown()
        {
        }

        /// <summary>
        /// virtual function that is invoked after the service is shutdown during the dispose process.
        /// the service is not started. The configuration file for the device is provided as an argument so
        /// configuration and initialization parameters can be obtained from it.
        /// </summary>
        /// <returns>True to indicate success</returns>
        public override bool Validate()
        {
            // Validation always passes; nothing in the service state is checked.
            return true;
        }
        #endregion

        #region IBodyCamService

        /// <summary>
        /// indicate if a first setup is required
        /// </summary>
        public bool InitialSetupNeeded => true;

        /// <summary>
        /// Returns true if the wearer Id is required
        /// </summary>
        [Property(ReadAccess = AccessRole.Monitor, WriteAccess = AccessRole.Setup, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.weareridrequired", IsExportable = true)]
        public bool WearerIdRequired
        {
            // The getter is a constant true, so every branch that tests WearerIdRequired, such as
            // the wearer check in ApplyQrCodeConfiguration, takes its required path.
            get => true;
            // Written values are discarded, so a Setup-role write through the property interface
            // does not change what the getter returns.
            set { }
        }

        /// <summary>
        /// Returns true if the wearer Id must reset when charging
        /// </summary>
        [Property(ReadAccess = AccessRole.Monitor, WriteAccess = AccessRole.Setup, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.weareridresetwhencharging", IsExportable = true)]
        public bool WearerIdResetWhenCharging
        {
            // Constant true, so ContinuousRecordingTriggered clears the wearer identity every time
            // the recording trigger turns off.
            get => true;
            // Written values are discarded; the getter keeps returning true.
            set { }
        }

        /// <summary>
        /// Current wearer id. This field is set only when the admin has stopped the recording (a:stop-rec). 
        ///                    In normal operation it is empty.
        /// </summary>
        [Property(ReadAccess = AccessRole.User, ReadOnly = true, IsCodeDefined = true, IsExportable = false, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.currentwearerid", MaxSize = 16)]
        public string CurrentWearerId { get; private set; }

        /// <summary>
        /// Current wearer language. This field is set only when the admin has stopped the recording (a:stop-rec). 
        ///                          In normal operation it is empty.
        /// </summary>
        [Property(ReadAccess = AccessRole.User, ReadOnly = true, IsCodeDefined = true, IsExportable = false, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.currentwearerlanguage", PossibleValues = "en,fr,es")]
        public string CurrentWearerLanguage { get; private set; }


        /// <summary>
        /// Mirrors mScannerStarted, which StartQrCodeListenerThread sets and
        /// StopQrCodeListenerThread or the end of QrCodeListenerThread clears.
        /// </summary>
        public bool QrCodeReaderStarted => mScannerStarted;

        /// <summary>
        /// Start QR code reader manually. Used mainly for testing
        /// </summary>
        /// <returns></returns>
        public bool StartQrCodeReader()
        {
            // Registers the key-press scan request; the result is true whether or not the listener
            // accepted it.
            StartQrCodeListenerThread();
            return true;
        }

        /// <summary>
        /// Stop QR code reader manually. Used mainly for testing
        /// </summary>
        /// <returns></returns>
        public bool StopQrCodeReader()
        {
            // Does nothing if no request was started, yet still returns true.
            StopQrCodeListenerThread();
            return true;
        }

        /// <summary>
        /// Current recording state
        /// </summary>
        public BCRecordingState CurrentRecordingState => AppState.RecordingState;

        /// <summary>
        /// Current docking state
        /// </summary>
        public DockerState currentDockingState => AppState.DockerState;

        /// <summary>
        /// This value indicates the default display language: can be fr, en, es
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, IsExportable = false, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.defaultdisplaylanguage", IsRebootRequired = true, PossibleValues = "en,fr")]
        public string DefaultDisplayLanguage { get; set; }

        /// <summary>
        /// Indicates the buzzer is silent or not
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, IsExportable = false, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.silent")]
        public bool Silent { get; set; }

        /// <summary>
        /// Minimum level to allow manual offload
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.offloadminlevel", MinValue = 20, MaxValue = 60)]
        public int OffloadMinLevel { get; set; }

        /// <summary>
        /// Minimum hysteresis
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.hysteresislevel", MinValue = 10, MaxValue = 40)]
        public int HysteresisLevel { get; set; }

        /// <summary>
        /// Trickling time in second
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.tricklingtime", MinValue = 120, MaxValue = 600)]
        public int TricklingTime { get; set; }

        /// <summary>
        /// Charge time in second
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.chargetime", MinValue = 600, MaxValue = 2700)]
        public int ChargeTime { get; set; }

        /// <summary>
        /// True if an offload function was integrated
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.offloadpresent")]
        public bool OffloadPresent { get; set; }

        /// <summary>
        /// Allow RTSP stream from network
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.allowrtspstream")]
        public bool AllowRtspStream { get; set; }

        /// <summary>
        /// Allow playback and download
        /// </summary>
        [Property(ReadAccess = AccessRole.User, IsCodeDefined = true, ServiceName = "BodyCamService", HttpServiceName = "system", ComponentAttributeName = "#.allowplaybackanddownload")]
        public bool AllowPlaybackAndDownload { get; set; }
        #endregion 

        #region IBodyCamService
        /// <summary>
        /// Returns a list of Ids of available scenario plugins
        /// 'known' scenarios: Offload
        /// </summary>
        /// <returns>word array of scenario Ids</returns>
        public List<string> GetFKScenarioIds()
        {
            return null;
        }

        /// <summary>
        /// Returns the FK scenario Description from its Id
        /// </summary>
        /// <param name="identifier">Scenario Id</param>
        /// <returns>FK scenario type of Description</returns>
        public IFKScenarioDescription GetFKScenarioDescription(string identifier)
        {
            return null;
        }



        /// <summary>
        /// Generate a QR Code scanned event when from pipe or MPE
        /// </summary>
        public void GenerateValidQrCodeScanEvent()
        {
            // XPath for event parsing
            const string xp = "//IonTopicInfo/TopicName";
            // The base topic is the publish target; the "/Ok" suffix below is both the reply topic
            // handed to PublishToGroup and the name the wait loop compares against.
            const string qrcodeUpdate = "/System/QRCodeUpdate";
            const string validTopic = qrcodeUpdate + "/Ok";
            // Building QR Code query
            var evt = new XElement("QrCode");
            // Fixed payload placed in the "encoded" attribute of the QrCode element; it is sent as
            // is and not parsed in this method.
            var encoded = "01234,567                                                Valid";
            evt.SetAttributeValue("encoded", encoded);
            // Publish
            var response = QueueManager.PublishToGroup(Guid.Empty, this, qrcodeUpdate, validTopic, null, evt, false, false, out var numsent, null, Topic);
            if (!response.IsSuccess)
            {
                // A failed publish ends the method before the local event is raised and before any
                // waiting, so the caller returns at once.
                return;
            }
            var eventArgs = new EventArgs();
            // Raises the Ok topic locally as well, so in-process subscribers see the scan result
            // even before the queue reply arrives.
            eventArgs.SendEvent(this, validTopic);
            // acquiring "evt" event 
            var passgood = false;
            // Each wait lasts up to 200 ms and the loop has no iteration limit, so the caller
            // stays blocked until a matching trigger arrives; results other than TriggerSet simply
            // loop again.
            while (!passgood)
            {
                switch (Current.WaitForTopic(Topic, TimeSpan.FromMilliseconds(200), out var sender, out var topicName, out var eventData))
                {
                    case WaitResponse.TriggerSet:
                        bool killThread;
                        if (eventData is XmlDocument xmlDocument)
                        {
                            var node = xmlDocument.SelectSingleNode(xp);
                            // The reply ends the wait only when its TopicInfo/TopicName text
                            // equals the Ok topic; other XML replies keep the loop going.
                            killThread = node != null && ("/System/QRCodeUpdate/Ok" ?? "").Equals(node.InnerText ?? "");
                        }
                        else
                        {
                            BaseThread.Sleep(0);
                            // Any payload that is not an XmlDocument ends the wait unconditionally
                            // after yielding the thread once.
                            killThread = true;
                        }
                        if (killThread)
                        {
                            passgood = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only raises the flag in AppState; consumers of EventRecordingTrigger act on it
        /// elsewhere.
        /// </summary>
        public void EventRecordingTriggered()
        {
            AppState.EventRecordingTrigger = true;
        }

        public void ContinuousRecordingTriggered(bool start, bool sendEvent)
        {
            // Logs ON or OFF, adding "Switch" when the IO layer lists the physical switch among
            // its input sources.
            mLog.Info("ContinuousRecordingTriggered", ($"[{(start ? "ON" : "OFF")}] {(this.mBodyCamIo.InputSources.Contains(BCIoInputSource.Switch) ? "Switch" : "")}"));
            // Send trigger event; will continue only if not muted.
            if (sendEvent)
            {
                // The button event is sent before the trigger flag changes, so listeners see the
                // request ahead of the new AppState value.
                SendButtonTriggerEvent("Record", start);
            }
            // The trigger is stored even when no event was sent; ProcessRecordingInstructions and
            // the TopicCompleted branch read it to decide whether to restart recording.
            AppState.ContinuousRecordingTrigger = start;
            // If both physical and logical triggers are off, stop
            if (!AppState.ContinuousRecordingTrigger)
            {
                // Reset wearer ID if configured to
                if (WearerIdResetWhenCharging)
                {
                    // Because WearerIdResetWhenCharging is constant true, turning the trigger off
                    // always reaches this reset path.
                    mLog.Info("ContinuousRecordingTriggered", $"WearerIdResetWhenCharging ");
                    // Pauses half a second before clearing the wearer fields and redrawing the
                    // user display.
                    BaseThread.Sleep(500);
                    CurrentWearerId = "";
                    CurrentWearerLanguage = "";
                    // Restores the application default language, so a language chosen by a wearer
                    // QR code lasts only until the trigger goes off.
                    AppState.DisplayLanguage = AppState.defaultapplanguage;
                    refreshfulluserdisplay();
                }
            }
        }

        public void SendRecordSnapshot(string token, string topic)
        {
            // Walks every storage profile but acts only on the internal space whose profile is the
            // record profile; the token and topic arguments are not used in the check.
            foreach (var entry in mStorageControl.ProfileInformation)
            {
                // Only care about Internal storage
                if (!(BCSettings.SpaceTypeInternal.Equals(entry.Key)))
                {
                    continue;
                }
                // Handle only record path
                if (!(BCSettings.ProfileNameRecord.Equals(entry.Value.ProfileName)))
                {
                    continue;
                }
                // Skips the capacity check when no below-threshold directory is known for this
                // profile.
                if (entry.Value.LessThanStopThresholdDirPath != null)
                {
                    // Checks the directory against the profile's stop threshold and uses the
                    // record-start notification topic for any resulting notice.
                    BCStorageAndCameraCapacityChecker.CheckStorageCapacity(entry.Value.LessThanStopThresholdDirPath, entry.Value.TargetStopThresholdInKb, entry.Key, BCSettings.BC_RECORD_START_NOTIFICATION_TOPIC, taskstate: null);
                }
            }
        }

        public void FireModeDockerModeChange(DockerState state)
        {
            // Deduplicates on mLastState, so repeated calls with the same state send no further
            // event; for example two ForceOffload calls in a row send only one Docked event.
            if (!(mLastState == state))
            {
                // Configure state, fire event
                mLastState = state;
                // The second argument carries true only for Docked, which the offload logic in the
                // status manager uses as its trigger.
                var dsArg = new DetectionServiceContentArgs(true, state == DockerState.Docked, null);
                dsArg.SendEvent(this, BCSettings.ModeChangeAgentEvent);
            }
        }

        public void RefreshDisplayScreenInformation()
        {
            // Takes one local reference to AppState so the same container is filled and handed to
            // the display refresh.
            var lAppState = AppState;
            // Update data container with current wearer info
            lAppState.CurrentWearerId = CurrentWearerId != null ? CurrentWearerId.Trim(' ') : string.Empty;
            lAppState.CurrentWearerLanguage = CurrentWearerLanguage != null ? CurrentWearerLanguage.Trim(' ') : string.Empty;
            mBodyCamDisplay.RefreshScreen(ScreenType.SystemMonitoringScreen, lAppState);
        }

        public void OnFKScenario(BCFKScenarios fkScenario)
        {
            // Only AutomaticOffload is handled; any other scenario value is ignored.
            switch (fkScenario)
            {
                case BCFKScenarios.AutomaticOffload:
                    FireModeDockerModeChange(DockerState.Docked); // will trigger file offload function in status manager
                    break;
            }
        }

        public void IoRemap(int io1, int io2)
        {
        }

        public bool ForceOffload()
        {
            // Same path as a docking event, so if mLastState is already Docked no event is sent,
            // yet true is still returned.
            FireModeDockerModeChange(DockerState.Docked); // will trigger file offload function in status manager
            return true;
        }

        public void BatteryTransportModeOn()
        {
            // Toggles rather than only switching on: the first call enables transport mode, the
            // next call disables it.
            var evt = new XElement("BatteryTransport");
            var validTopic = "/System/BatteryTransport" + "/Ok";
            if (!AppState.BatteryTransportMode)
            {   // switch to on
                // The flag is set before publishing, so a failed publish leaves transport mode on
                // without a worker thread.
                AppState.BatteryTransportMode = true;
                var response = QueueManager.PublishToGroup(Guid.Empty, this, "/System/BatteryTransport", validTopic, null, evt, false, false, out var numsent, null, Topic);
                if (!response.IsSuccess)
                {
                    return;
                }
                // Start thread for battery management
                StartThread("BatteryTransportWorker");
                var eventArgs = new EventArgs();
                // Raises the Ok topic locally after the worker starts, mirroring the reply topic
                // given to the queue.
                eventArgs.SendEvent(this, validTopic);
            }
            else
            {  // switch to off
                // Clearing the flag is all that happens here; the running battery worker switches
                // to its off branch on its next pass.
                AppState.BatteryTransportMode = false;
            }
        }

        public void StartApnQrMode()
        {
            // Re-entry guard: while APN QR mode is already active the call neither restarts
            // scanning nor resets the timeout.
            if (AppState.APNQrMode)
            {
                return;
            }
            AppState.APNQrMode = true;
            ScanningStateChange("Scanning");
            // Setting up timeout
            if (mTimerApnQr == null)
            {
                // The timer is created once and reused; its delay is the scanning timeout in
                // minutes multiplied by 60, for example a 5-minute setting gives 300.
                mTimerApnQr = TimerManager.Create(TopicName, "StopApnQrModeTimer", BCSettings.QrScanningTimeoutInMins * 60, null, new TimerExpiredHandler(StopApnQrModeTimer));
            }
            // Stops a pending instance first so the Start below restarts the countdown from the
            // full delay.
            if (mTimerApnQr.Contains())
            {
                mTimerApnQr.Stop(out _);
            }
            mTimerApnQr.Start();
        }

        private void StopApnQrModeTimer(object context, TimerEventArgs arg)
        {
            // Expiry only reports "Stopping"; APNQrMode itself stays true until StopApnQrMode
            // runs, for example via StopTimerQrRefreshDisplay.
            ScanningStateChange("Stopping");
        }

        public void StopApnQrMode()
        {
            // Clears the mode flag before reporting OFF, so StartApnQrMode can be entered again.
            AppState.APNQrMode = false;
            ScanningStateChange("OFF");
        }

        private void FireDischargeEvent(bool on)
        {
            // Configure state, fire event
            var dsArg = new DetectionServiceContentArgs(true, on, null);
            // The flag travels in the same argument slot used for the docked state in
            // FireModeDockerModeChange, but on the discharge topic.
            dsArg.SendEvent(this, BCSettings.ModeChangeDischargeEvent);
        }

        public void BatteryTransportThread()
        {
            // Each pass re-reads BatteryTransportMode, so a toggle takes effect at the start of
            // the next pass.
            while (!StopRequested)
            {
                if (AppState.BatteryTransportMode)
                {   // On
                    // Transport mode on sends discharge false and reports "BOn" before waiting.
                    FireDischargeEvent(false);
                    ScanningStateChange("BOn");
                    mLog.Debug("BatteryTransportThread", "Collecting garbage");
                    var i = 0;
                    // Waits BURST_DURATION iterations of SLEEP_DURATION each, checking
                    // StopRequested between sleeps so shutdown waits at most one sleep.
                    while (i < BCSettings.DISCHARGE_UNTIL_UNPLUG_BURST_DURATION && !StopRequested)
                    {
                        Sleep(BCSettings.DISCHARGE_UNTIL_UNPLUG_SLEEP_DURATION);
                        i++;
                    }
                }
                else
                {   // Off
                    // Transport mode off sends discharge true and reports "BOff".
                    FireDischargeEvent(true);
                    mLog.Debug("BatteryTransportThread", "Sleeping until next collection");
                    ScanningStateChange("BOff");
                    var i = 0;
                    // Here the roles swap: SLEEP_DURATION iterations of BURST_DURATION each, again
                    // checking StopRequested after every sleep.
                    while (i < BCSettings.DISCHARGE_UNTIL_UNPLUG_SLEEP_DURATION && !StopRequested)
                    {
                        Sleep(BCSettings.DISCHARGE_UNTIL_UNPLUG_BURST_DURATION);
                        i++;
                    }
                }
            }
            // On shutdown the discharge event is always sent false, whichever mode was active.
            FireDischargeEvent(false);
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Built from the runtime type, so subscriber attributes declared on this class, such
            // as those on the handlers below, are part of the enumeration.
            return new IEnumeratorWrapper<EventSubscriberAttribute>(GetType());
        }

        /// <summary>
        /// Security manager has initialized:
        /// - We can start using security
        /// - Wait until CPU starts to handle invalid user
        /// 
        /// All security init should be done in this function
        /// </summary>
        /// <param name="sender">Sender</param>
		/// <param name="topicName">Topic name</param>
		/// <param name="e">Event args</param>
        public void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// CPU has started:
        /// - At this point we can start network and preview
        /// - content manager is available
        /// </summary>
        /// <param name="sender">Sender</param>
		/// <param name="topicName">Topic name</param>
		/// <param name="e">Event args</param>
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Post CPU has started:
        /// - Handle not complete screens
        /// </summary>
        /// <param name="sender">Sender</param>
		/// <param name="topicName">Topic name</param>
		/// <param name="e">Event args</param>
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        #endregion

        #region Event handler 
        // ------------ topic: "System/DockingDetection"
        [EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
        {
            // Returns at once; the sender, topic and arguments are packed into one EventArgs and
            // handled on a worker started under the name ProcessEvents.
            StartThread("ProcessEvents", new EventArgs<object, string, EventArgs>(sender, topicName, e));
        }

        // ------------ topic: "System/ActivateLog"
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {

            #region Local Function
            // Runs on the worker thread; only an EventArgs<bool> payload changes log activation,
            // anything else is ignored.
            void ManageLogThread(EventArgs eve)
            {
                if (eve is EventArgs<bool> args)
                {
                    mLog.SetActivation(args.Value1);
                }
            }
            #endregion 
            // The local function is passed as the worker callback, so the log toggle happens off
            // the publishing thread.
            StartThread("LogThread", new EventArgs<object, string, EventArgs>(sender, topicName, e), ManageLogThread);
        }
        #endregion 

        #region Private Method
        /// <summary>
        /// Polls at the IO idle interval; undocked passes do nothing.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            while (!StopRequested)
            {
                Sleep(mBodyCamIo.IdleTimerDurationMs);
                // Continue until in charge
                if (AppState.DockerState != DockerState.Docked)
                {
                    continue;
                }
                // If early quit to stop, restart recording
                if ((AppState.RecordingState == BCRecordingState.Completed) && (AppState.ContinuousRecordingTrigger))
                {
                    ContinuousRecordingTriggered(true, false);
                }
            }
        }

        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            #region Local functions
            // Steps run in order validity, parse, apply, timer; any failure reports its code and
            // returns null, so the timer is armed only after a successful apply.
            QrCodeConfiguration ManageQRCode(string content, bool isValid, string errorCode, string infoCode)
            {
                // Check valid
                if (!isValid)
                {   // Raise error
                    // The caller's error code is reported as is; for a received scan it is the
                    // scanning error prefix followed by "01".
                    ScanningStateChange(errorCode);
                    return null;
                }
                // Check parsed 
                if (!ParseQrCode(content, out var qrCfg))
                {   // Raise error
                    // Parse and apply failures report the fixed codes "QrcParsing" and
                    // "QrcApplying".
                    ScanningStateChange("QrcParsing");
                    return null;
                }
                // Check applied
                if (!ApplyQrCodeConfiguration(qrCfg))
                {   // Raise error
                    ScanningStateChange("QrcApplying");
                    return null;
                }
                // The timer is registered under this service's topic name.
                var topic = TopicName;
                // Setting up no connection timeout
                if (mTimerQR == null)
                {
                    // Created once and reused across scans; the creation delay is replaced below
                    // before every start.
                    mTimerQR = TimerManager.Create(topic, "StopTimerQrRefreshDisplay", BCSettings.QrScanningTimeoutInMins * 60, null, new TimerExpiredHandler(StopTimerQrRefreshDisplay));
                }
                // Adjust timer delay in case of just config  
                var qrTimerDelay = qrCfg != null ? BCSettings.QrConfigTimeInMins * 60 : BCSettings.QrScanningTimeoutInMins * 60;
                // A running timer is stopped first, then stopped again unconditionally before the
                // new delay is set and the countdown restarts.
                if (mTimerQR.Contains())
                {
                    mTimerQR.Stop(out _);
                }
                mTimerQR.Stop();
                mTimerQR.Delay = qrTimerDelay;
                mTimerQR.Start();
                // The info code is reported only after the timer is running again.
                ScanningStateChange(infoCode);
                return qrCfg;
            }
            #endregion 
            // One worker method serves several topics; the branch is chosen by the topic name,
            // then by the runtime type of the arguments.
            switch (topicName)
            {
                case SystemMonitoringTopicName:
                    switch (e)
                    {
                        // Storage device is pulled out while USB transfer is ongoing,
                        case DeviceStorageRemoved args:
                            // A removed storage device only matters when its label is among the
                            // parties of the current offload; then the USB offload detector is
                            // switched off.
                            if (AppState.OffloadCurrentParty.Contains(args.Label))
                            {
                                mBodyCamIo.UpdateDetectorSource(false, BCIoDetectorSource.OffloadUsb);
                            }
                            break;
                        // Will update ip addresses and interfaces on display
                        case ProcessInformation args:   
                            // Process information events only refresh the network screen; the
                            // payload itself is not read.
                            UpdateNetworkScreens();
                            break;
                        // Will update storage, ignoring PhyscialSpaceChanged, it is always triggered in unmount which is not interesting
                        //  LogicalSpaceChanged is triggered by the filesystems
                        case EventArgs<string, IntPtr> pArg:
                            {
                                // Only events whose first value is the primary mount point,
                                // compared without case, refresh the storage screen.
                                if ((PrimaryMountPoint.Equals(pArg.Value1, StringComparison.OrdinalIgnoreCase)))
                                {
                                    UpdateStorageScreen();
                                }
                                break;
                            }
                    }
                    break;
                case TopicQrCodeReceived:
                    switch (e)
                    {
                        case EventArgs<object, string, EventArgs> args:
                            // The queue payload is nested as the third value of the wrapper; other
                            // payload types are ignored.
                            if (args.Value3 is QueueArg queueArg)
                            {
                                // A message without an EventStringValue node ends processing
                                // silently, with no scanning state reported.
                                var node = queueArg.Content.SelectSingleNode("/IonTopicInfo/TopicData/EventStringValue");
                                if (node is null)
                                {
                                    return;
                                }
                                // Surrounding spaces are trimmed, so a value of only spaces counts
                                // as invalid.
                                var content = node.InnerText.Trim(' ');
                                // Deal with invalid
                                var isValid = !string.IsNullOrEmpty(content);
                                // Parse content and settings 
                                var scannedConfig = ManageQRCode(content, isValid, BCSettings.QrScanningErrorPrefix + "01", BCSettings.ScanningValidMsg);
                                // ScanningFinalResult receives null whenever any step failed or
                                // the code held no known section.
                                ScanningFinalResult(scannedConfig);

                            }
                            break;
                    }
                    break;
                case TopicCompleted:
                    {
                        if (e is BCRecordingCompletedArgs eventArgs)
                        {
                            mLog.Debug(TopicName, $"Received completion event: Recording stopped at {eventArgs.DateTimeStopped.ToString()}");
                            // If docked, just restart; otherwise, stop the door recording state, no longer mandatory  
                            if (AppState.DockerState != DockerState.Docked)
                            {
                                // Undocked: the recording state is set to Stopped and nothing is
                                // restarted.
                                AppState.RecordingState = BCRecordingState.Stopped;
                            }
                            else if (AppState.ContinuousRecordingTrigger)
                            {
                                // Docked with the trigger still set: recording restarts without a
                                // new button event.
                                ContinuousRecordingTriggered(true, false);
                            }
                        }
                        break;
                    }
            }
        }

        private void ProcessNotificationQueued()
        {
        }

        private void UpdateStorageScreen()
        {
            // If we're in the middle of a refresh, just wait till the next one
            if (AppState.DisplayBusy)
            {
                // While the display is busy this update is dropped, not queued; the next storage
                // event supplies fresh numbers.
                return;
            }
            // Setting up common state variables 
            double totalfree = 0;
            double total = 0;
            // Only the record space type contributes, so with one such entry both sums come from a
            // single profile.
            foreach (var spaceType in mStorageControl.ProfileInformation)
            {
                // We only check the record space type: we don't show common (the total space) and internal has the same data than record anyway 
                if (!spaceType.Key.Equals(BCSettings.SpaceTypeRecord))
                {
                    continue;
                }
                var spaceTypeInfo = spaceType.Value;
                // 3 caps for 0%, 20%, 26% respectively to stop, pause, resume regular recording; cap for 0% also prevents offload
                // Anyway, in Inactive mode, display 0, as the recording is not allowed  
                if (IonConfig.IsModePorHardwareSecurity() &&
                    (AppState.CameraOperationalMode == CameraOperationalMode.Inactive))
                {
                    // In inactive PoR hardware-security mode the free share is forced to zero
                    // instead of accumulated, so the display shows no usable recording space.
                    totalfree = 0;
                }
                else
                {
                    // Free share above the stop threshold: with TotalSizeInKb 1000, UsedSizeInKb
                    // 400 and a stop threshold of 100 KB this adds (1000-400-100)/(1000-100) =
                    // 0.5556.
                    totalfree += (spaceTypeInfo.TotalSizeInKb - spaceTypeInfo.UsedSizeInKb - BCSettings.BC_RECORD_STOP_THRESHOLD_IN_KB) / (double)(spaceTypeInfo.TotalSizeInKb - BCSettings.BC_RECORD_STOP_THRESHOLD_IN_KB);
                }
                // Plain free percentage, in the same example (1000-400)*100/1000 = 60.
                total += (spaceTypeInfo.TotalSizeInKb - spaceTypeInfo.UsedSizeInKb) * 100 / (double)spaceTypeInfo.TotalSizeInKb;
            }
            // Halves the plain percentage, so the example's 60 becomes 30.
            total /= 2;
            if (totalfree < 0)
            {
                // A negative share (used space already beyond the threshold) is shown as zero
                // rather than negative.
                totalfree = 0;
            }
            else
            {
                // Turns the fraction into a percentage, so 0.5556 becomes 55.56.
                totalfree *= 100;
            }
            // The shared lock keeps the stored percentage and the display buffer consistent with
            // other users of AppState.sLocker.
            lock (AppState.sLocker)
            {
                AppState.displayStorageBaseStationCurrentPercentage = totalfree;
                // Update Display buffer 
                WorkingBuffer.CurrentStorage.StorageBaseStation = AppState.displayStorageBaseStationCurrentPercentage;
                // Update Display buffer
                var totalStr = total.ToString("0.00", BCSettings.NumFormatInfo);
                WorkingBuffer.CurrentStorage.InternalPercent = totalStr;
                WorkingBuffer.CurrentStorage.TotalPercent = totalStr;
            }
            // Refresh display if on storage screen 
            if (MiscUtility.IsScreenActive(BCSettings.ScreenActiveDurationInMins * 60 * 1000, mLastStorageRequestTime, mBodyCamDisplay.CurrentScreen, ScreenType.StorageStatusScreen))
            {
                // Only flags a one-time refresh when the storage screen is current and was
                // requested within the configured active window, converted from minutes to
                // milliseconds.
                AppState.OneTimeStorageScreenRefresh = true;
            }
        }

        private void UpdateNetworkScreens()
        {
            // Skipped entirely while a station is connected or the display is busy.
            if (BCUtility.IsStationConnected() || AppState.DisplayBusy)
            {
                return;
            }
            // Display the ip address
            var ipaddress = DnsResolver.GetNetworkIpv4Address(InterfaceType.Wlan);
            if (ipaddress != null)
            {
                WorkingBuffer.CurrentNetwork.InterfaceWifiIp = ipaddress;
            }
            // Display the high level interface status
            if (IonConfig.IsModePorHardwareSecurity())
            {
                var strongState = AppState.StrongInterfaceState;
                // In PoR hardware-security mode the line reads offline when the strong interface
                // is Offline or Terminated, or when the camera is inactive.
                var isOfflinePoR = (strongState == BCDataContainer.NetworkCameraState.Offline)
                                   || (strongState == BCDataContainer.NetworkCameraState.Terminated);
                var isInactive = AppState.CameraOperationalMode == CameraOperationalMode.Inactive;
                WorkingBuffer.CurrentState.StateLineFrench = (isOfflinePoR || isInactive) ? "Hors ligne" : "En ligne";
                WorkingBuffer.CurrentState.StateLineEnglish = (isOfflinePoR || isInactive) ? "Offline" : "Online";
            }
            else
            {
                var activeInterface = AppState.ActiveInterface;
                if (activeInterface == null)
                {
                    WorkingBuffer.CurrentState.StateLineFrench = "Hors ligne";
                    WorkingBuffer.CurrentState.StateLineEnglish = "";
                    WorkingBuffer.CurrentState.StateLineFrench = "Offline";
                    WorkingBuffer.CurrentState.StateLineEnglish = "";
                }
                // Reads the system entry of the active interface map; a null map or missing key
                // yields null, which shows as offline.
                var value = activeInterface != null && activeInterface.TryGetValue(BCSettings.BC_SYSTEM, out var activeValue) ? activeValue : null;
                if ((value == null) || (value.Equals("Offline")) || (value.Equals("Terminated")))
                {
                    WorkingBuffer.CurrentState.StateLineFrench = "Hors ligne";
                    WorkingBuffer.CurrentState.StateLineEnglish = "Offline";
                }
                else
                {
                    WorkingBuffer.CurrentState.StateLineFrench = "En ligne";
                    WorkingBuffer.CurrentState.StateLineEnglish = "Online";
                }
            }
            // Display all the playback ip addresses
            var playbackips = DnsResolver.GetIpAddresses(AccessRole.Guest);
            // The network buffer is reset before the playback addresses are written, and stays
            // reset when no addresses are returned.
            WorkingBuffer.ResetCurrentNetwork();
            if (playbackips == null)
            {
                return;
            }
            var entriesip = playbackips.GetEnumerator();
            for (var i = 0; entriesip.MoveNext(); i++)
            {
                // At most ten addresses are shown, at indices 0 to 9; later ones are dropped.
                if ((i > 9))
                {
                    break;
                }
                WorkingBuffer.CurrentNetwork.SetCurrentIp(i, entriesip.Current);
            }
        }

        /// <summary>
        /// QR Code result processing
        /// </summary>
        /// <param name="isValid"></param>
        /// <param name="errorCode"></param>
        /// <param name="infoCode"></param>
        private void ManageScannedQRCode(bool isValid, string errorCode, string infoCode)
        {
            // Deal with invalid
            if (!isValid)
            {
                // Same validity, parse and apply sequence as ManageQRCode, with no configuration
                // returned to the caller.
                ScanningStateChange(errorCode);
                return;
            }
            // Parse content and settings
            if (!ParseQrCode(content, out var qrCfg))
            {
                ScanningStateChange("QrcParsing");
                return;
            }
            // Apply configuration
            if (!ApplyQrCodeConfiguration(qrCfg))
            {
                ScanningStateChange("QrcApplying");
                return;
            }
            var topic = TopicName;
            // Setting up no connection timeout
            if (mTimerQR == null)
            {
                mTimerQR = TimerManager.Create(topic, "StopTimerQrRefreshDisplay", BCSettings.QrScanningTimeoutInMins * 60, null, new TimerExpiredHandler(StopTimerQrRefreshDisplay));
            }
            // Adjust timer delay in case of just config  
            var qrTimerDelay = qrCfg != null ? BCSettings.QrConfigTimeInMins * 60 : BCSettings.QrScanningTimeoutInMins * 60;
            // Unlike ManageQRCode, the delay changes only when the timer was already running, so a
            // freshly created timer keeps its creation delay.
            if (mTimerQR.Contains())
            {
                mTimerQR.Stop(out _);
                mTimerQR.Delay = qrTimerDelay;
            }
            mTimerQR.Start();
            ScanningStateChange(infoCode);
        }
        // -------
        private void StopTimerQrRefreshDisplay(object context, TimerEventArgs args)
        {
            // Stop APN QR Scanning
            if ((AppState.APNQrMode))
            {
                // Ends APN QR mode if it is still on before requesting the refresh.
                StopApnQrMode();
            }
            // trigger a FE Screen Refresh to revert screen to Adopt or PoR
            AppState.FullRefreshOfActiveScreen = true;
        }

        /// <summary>
        /// Manages SystemResourcesChanged be it SilentMode or any other one 
        /// </summary>
        /// <param name="root"></param>
        private void ManageSystemResourcesChanged(XElement root)
        {
            // Collects every descendant Parameter element whose Name attribute is exactly
            // SystemResourcesChanged; elements without the attribute are excluded before the value
            // is read.
            List<XElement> SystemResourcesChangedChilds = (from child in root.Descendants()
                                                           where child.Name == "Parameter" && child.Attribute("Name") != null && child.Attribute("Name").Value == "SystemResourcesChanged"
                                                           select child).ToList();
            if (SystemResourcesChangedChilds.Count == 0)
            {
                // No matching parameter means no change at all.
                return;
            }

            // Set silent mode mgt
            foreach (var silentNode in from reportChild in SystemResourcesChangedChilds
                                       from child in reportChild.Descendants()
                                       where child.Name == "SilentMode"
                                       select child)
            {
                // Text that does not parse as a bool is skipped; with several SilentMode nodes
                // each is applied in turn, so the last one decides.
                if (bool.TryParse(silentNode.Value, out var targetItem))
                {
                    ManageSilentMode(targetItem);
                }
            }
        }

        /// <summary>
        /// Manages silent mode and inits/restore trigger states and buzzer
        /// </summary>
        /// <param name="active"></param>
        private void ManageSilentMode(bool active)
        {
            // Active silent mode is treated as docked and inactive; inactive silent mode returns
            // to undocked and idle.
            AppState.DockerState = active ? DockerState.Docked : DockerState.Undocked;
            AppState.RecordingState = active ? BCRecordingState.Inactive : BCRecordingState.Idle;

            // The Silent property always wins and keeps the buzzer off; otherwise the buzzer is on
            // only in the docked state set just above.
            if (Silent)
            {
                AppState.BuzzerEnabled = false;
            }
            else
            {
                AppState.BuzzerEnabled = AppState.DockerState == DockerState.Docked;
            }
        }
        // -------
        private void StartQrCodeListenerThread()
        {
            // Reports "Started" before the listener request is made.
            ScanningStateChange("Started");

            // No thread is created here; the key-press listener is given a request with half the
            // minimum time between scans, the value 60, the call-out setting and OnScan as
            // callback.
            mDeviceKeyPressListener.UpdateRequest(new DeviceKeyPressListenerRequest(DeviceKeyPressListener.MINIMUM_TIME_BETWEEN_SCANS_MS / 2, 60, BCSettings.BC_CALL_OUT, OnScan));
            mAsyncStarted = true;
            mScannerStarted = true;
        }

        private void StopQrCodeListenerThread()
        {
            // Guard so a stop without a prior start changes nothing and reports nothing.
            if (!mAsyncStarted)
            {
                return;
            }
            // Stops all scanning for the scan call handle rather than only the request made above.
            mDeviceKeyPressListener.UpdateRequest(DeviceKeyPressListenerRequest.CreateNewRequestToStopAllScanning(DeviceRequest.SCAN_CALL_HANDLE));
            mAsyncStarted = false;

            ScanningStateChange("Stopped");
            mScannerStarted = false;
        }

        private void QrCodeListenerThread()
        {
            // Reports "Started" first; a null scanner or failed Start then returns without
            // reporting Stopped.
            ScanningStateChange("Started");

            if (mScanner == null)
            {
                return;
            }
            // Starting scanning
            if (!mScanner.Start())
            {
                return;
            }
            // Scanning thread
            mLog.Info(TopicName, "Barcode scanner ready ");
            // Polls the stop flag every half second; the scanner stays running until mBarcodeStop
            // is set elsewhere.
            while (!mBarcodeStop)
            {
                BaseThread.Sleep(500);
            }
            mScanner.Stop();
            // Notify stopping
            ScanningStateChange("Stopped");
            mScannerStarted = false;
        }

        // ---- Returns true if QR Code is valid and we were able to parse it
        private bool ParseQrCode(string content, out QrCodeConfiguration config)
        {
            try
            {
                // config stays null until a known section arrives, so content without one returns
                // true with a null configuration.
                config = null;
                // Parsing content
                for (var i = 0; i < content.Length; i++)
                {
                    var infoChar = string.Concat(content[i]);
                    // Each character is read as a section type; characters that match no case are
                    // stepped over one by one.
                    switch (FieldConverter.ToInt32(infoChar))
                    {
                        // Network config
                        case 0:
                            // Settings are coming 
                            try
                            {
                                // Section layout is type digit, four-digit length, then that many
                                // characters of semicolon-separated lines; for "800061Alice" the
                                // type is 8 and the length is 6.
                                var buff = content.Substring(i + 1, 4);
                                // A length that does not parse becomes 0, giving an empty section
                                // whose single empty line the line parser rejects.
                                int.TryParse(buff, out var nbChars);
                                // Move pointer
                                i += (4 + 1);
                                // Parse section
                                var sectionContent = content.Substring(i, nbChars);
                                var lines = sectionContent.Split(";".ToCharArray());
                                if (lines != null)
                                {
                                    // Moving pointer index
                                    i += (nbChars + 1);
                                    // Initiate config
                                    config = config ?? new QrCodeConfiguration();
                                    foreach (var line in lines)
                                    {
                                        ParseNetworkQrCodeLine(line, ref config);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A bad section is logged and the loop continues; the outer method
                                // still returns true.
                                mLog.Warn(TopicName, "Error when processing network infomation within QR Code", ex);
                            }
                            break;

                        // APN config information
                        case 6:
                            // Settings are coming 
                            try
                            {
                                var buff = content.Substring(i + 1, 4);
                                int.TryParse(buff, out var nbChars);
                                // Move pointer
                                i += (4 + 1);
                                // Parse section
                                var sectionContent = content.Substring(i, nbChars);
                                var lines = sectionContent.Split(";".ToCharArray());
                                if (lines != null)
                                {
                                    // Moving pointer index
                                    i += (nbChars + 1);
                                    // Initiate config
                                    config = config ?? new QrCodeConfiguration();
                                    foreach (var line in lines)
                                    {
                                        // Each line is applied to the APN part of the shared
                                        // configuration.
                                        ParseApnQrCodeLine(line, ref config);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                mLog.Warn(TopicName, "Error when processing APN infomation within QR Code", ex);
                            }
                            break;

                        // Initial Config
                        case 7:
                            // Settings are coming 
                            try
                            {
                                var buff = content.Substring(i + 1, 4);
                                int.TryParse(buff, out var nbChars);
                                // Move pointer
                                i += (4 + 1);
                                // Parse section
                                var sectionContent = content.Substring(i, nbChars);
                                var lines = sectionContent.Split(";".ToCharArray());
                                if (lines != null)
                                {
                                    // Moving pointer index
                                    i += (nbChars + 1);
                                    // Initiate config
                                    config = config ?? new QrCodeConfiguration();
                                    foreach (var line in lines)
                                    {
                                        // The initial-config parser also copies router, server and
                                        // port into AppState while parsing, before
                                        // ApplyQrCodeConfiguration runs.
                                        ParseInitialConfigQrCode(line, ref config);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                mLog.Warn(TopicName, "Error when processing APN infomation within QR Code", ex);
                            }
                            break;

                        // Wearer ID control
                        case 8:
                            // Settings are coming 
                            try
                            {
                                var buff = content.Substring(i + 1, 4);
                                int.TryParse(buff, out var nbChars);
                                // Move pointer
                                i += (4 + 1);
                                // Parse section
                                var sectionContent = content.Substring(i, nbChars);
                                var lines = sectionContent.Split(";".ToCharArray());
                                if (lines != null)
                                {
                                    // Moving pointer index
                                    i += (nbChars + 1);
                                    // Initiate config
                                    config = config ?? new QrCodeConfiguration();
                                    foreach (var line in lines)
                                    {
                                        // For "800061Alice" this passes "1Alice", which sets the
                                        // wearer identity to "Alice".
                                        ParseWearerIdQrCode(line, ref config);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                mLog.Warn(TopicName, "Error when processing Wearer ID infomation within QR Code", ex);
                            }
                            break;

                        default:
                            // No specific handling
                            break;

                    }

                }
                // OK
                return true;
            }
            catch (Exception ex)
            {
                // Only failures outside the per-section handlers reach here; the configuration is
                // discarded and false returned.
                mLog.Warn(TopicName, "Error when parsing content of scanned QR code", ex);
            }
            config = null;
            return false;
        }
        // --- 
        private void ParseNetworkQrCodeLine(string line, ref QrCodeConfiguration config)
        {
            try
            {
                // Check param 
                if ((line == null) || (line.Length < 2))
                {
                    return;
                }
                // Splitting key and value
                string[] parts = { line.Substring(0, 1), line.Substring(1, line.Length - 1) };
                if (parts.Length != 2)
                {
                    return;
                }
                // Parsing 	
                switch (FieldConverter.ToInt32(parts[0]))
                {
                    case 0:
                        config.configNetwork.SSID = parts[1];
                        break;

                    case 1:
                        // Encoded BCD
                        if (parts[1].Length < 16)
                        {   // Pad string for conversion of just a week
                            // A two-character value is a week only: "14" becomes the current year,
                            // "14" and "000000", i.e. midnight starting week 14.
                            if (parts[1].Length == 2)
                            {
                                parts[1] = DateTime.Now.Year.ToString("0000") + parts[1] + "000000";
                            }
                            else
                            {   // Pad, we fill the left side, if any remaining spot, we pad the right one
                                // Shorter values are padded on the left to twelve digits, so
                                // fields are right-aligned and the week is filled from the end;
                                // values of 16 or more characters keep their own leading year.
                                parts[1] = DateTime.Now.Year.ToString("0000") + parts[1].PadLeft(12, '0');
                            }
                        }
                        // This trick was the only way to handle this buggy WeekOfYear conversion for leap year datetime
                        var yearDate = new DateTime(int.Parse(parts[1].Substring(0, 4)), 1, 12);
                        // Subtracting DayOfWeek (Sunday = 0) and adding 1 moves to a Monday near
                        // that day; each week after the first adds seven days, then hours, minutes
                        // and seconds come from positions 6, 8 and 10.
                        var dateTime = yearDate.AddDays(((int.Parse(parts[1].Substring(4, 2)) - 1) * 7) - ((int)yearDate.DayOfWeek) + 1)
                            .AddHours(int.Parse(parts[1].Substring(6, 2)))
                            .AddMinutes(int.Parse(parts[1].Substring(8, 2)))
                            .AddSeconds(int.Parse(parts[1].Substring(10, 2)));
                        config.configNetwork.DateUtc = dateTime;
                        break;

                    case 2:
                        config.configNetwork.Ipv4StaticAddress = parts[1];
                        break;

                    case 3:
                        config.configNetwork.Ipv4NetMask = parts[1];
                        break;

                    case 4:
                        config.configNetwork.Ipv4Gateway = parts[1];
                        break;

                    case 5:
                        config.configNetwork.Ipv4Nameserver = parts[1];
                        break;

                    case 6:
                        // Accepts 1, Y, Yes or any text bool.TryParse reads as true; everything
                        // else disables DHCP.
                        var boolVal = (int.TryParse(parts[1], out var intVal1) && intVal1 == 1) || ("Y").Equals(parts[1]) || ("Yes").Equals(parts[1]) || (bool.TryParse(parts[1], out var parsedBool) && parsedBool);
                        config.configNetwork.DHCPEnabled = boolVal;
                        break;

                    case 7:
                        // "WAP2" is rewritten to "WPA2" before the enum parse.
                        if (("WAP2").Equals(parts[1]))
                        {
                            parts[1] = "WPA2";
                        }
                        if (FieldConverter.TryParse(parts[1], out WifiPacketSecurityMode packetSecurityMode))
                        {
                            config.configNetwork.WifiPacketSecurityMode = packetSecurityMode;
                        }
                        else
                        {
                            mLog.Warn(TopicName, $"security mode might be invalid: {line} | trying to apply {WifiPacketSecurityMode.WPA2}");
                            // An unparsable mode is logged and WPA2 is applied instead.
                            config.configNetwork.WifiPacketSecurityMode = WifiPacketSecurityMode.WPA2;
                            if (FieldConverter.TryParse(parts[1], out packetSecurityMode))
                            {
                                config.configNetwork.WifiPacketSecurityMode = packetSecurityMode;
                            }
                        }
                        break;

                    case 8:
                        config.configNetwork.WifiPassword = parts[1];
                        break;

                    case 9:
                        config.configNetwork.WifiRetryCount = FieldConverter.ToInt32(parts[1]);
                        break;

                    case 10:
                        config.configNetwork.WifiRetryTimeoutSec = FieldConverter.ToInt32(parts[1]);
                        break;
                    default:
                        // Unknown keys are logged with the whole line and otherwise ignored.
                        mLog.Warn(TopicName, $"Unknown network parameter: {line}");
                        break;
                }
            }
            catch (Exception ex2)
            {
                // Exceptions, for example from a missing sub-object, are logged per line so the
                // remaining lines still run.
                mLog.Warn(TopicName, $"QR Code network configuration parsing error on line:{line}", ex2);
            }
        }

        private void ParseApnQrCodeLine(string line, ref QrCodeConfiguration config)
        {
            try
            {
                // Check param 
                if ((line == null) || (line.Length < 2))
                {
                    return;
                }
                // Splitting key and value
                string[] parts = { line.Substring(0, 1), line.Substring(1, line.Length - 1) };
                if (parts.Length != 2)
                {
                    return;
                }
                // Parsing 	
                switch (FieldConverter.ToInt32(parts[0]))
                {
                    case 1:
                        config.configApn.ApnName = parts[1];
                        break;

                    case 2:
                        config.configApn.ApnLogin = parts[1];
                        break;

                    case 3:
                        config.configApn.ApnPassword = parts[1];
                        break;

                    default:
                        mLog.Warn(TopicName, $"Unknown APN parameter: {line}");
                        break;
                }
            }
            catch (Exception ex2)
            {
                mLog.Warn(TopicName, $"QR Code APN configuration parsing error on line:{line}", ex2);
            }
        }

        private bool ParseInitialConfigQrCode(string content, ref QrCodeConfiguration config)
        {
            try
            {
                // Check param 
                if ((content == null) || (content.Length < 2))
                {
                    return false;
                }
                // Splitting key and value
                string[] parts = { content.Substring(0, 1), content.Substring(1, content.Length - 1) };
                if (parts.Length != 2)
                {
                    return false;
                }
                // Parsing 	
                switch (FieldConverter.ToInt32(parts[0]))
                {
                    case 1:
                        config.configInitial.Router = parts[1];
                        // Export network address 
                        AppState.networkRouter = parts[1];
                        break;

                    case 2:
                        config.configInitial.Server = parts[1];
                        // Export network address
                        AppState.networkServer = parts[1];
                        break;

                    case 3:
                        // The port is stored as an integer in the configuration but as the raw
                        // text in AppState.
                        config.configInitial.ProtocolPort = FieldConverter.ToInt32(parts[1]);
                        // Export network address
                        AppState.networkProtocolPort = parts[1];
                        break;

                    default:
                        mLog.Warn(TopicName, $"Unknown network initial parameter: {content}");
                        break;
                }
                // Unknown keys are logged but still count as success.
                return true;
            }
            catch (Exception ex2)
            {
                mLog.Warn(TopicName, $"QR Code network initial configuration parsing error on line:{content}", ex2);
            }
            return false;
        }

        private bool ParseWearerIdQrCode(string content, ref QrCodeConfiguration config)
        {
            try
            {
                // Check param 
                if ((content == null) || (content.Length < 2))
                {
                    return false;
                }
                // Splitting key and value
                string[] parts = { content.Substring(0, 1), content.Substring(1, content.Length - 1) };
                if (parts.Length != 2)
                {
                    return false;
                }
                // Parsing 	
                switch (FieldConverter.ToInt32(parts[0]))
                {
                    case 1:
                        config.configWearerId.WearerIdentity = parts[1];
                        break;

                    case 2:
                        config.configWearerId.WearerLanguage = parts[1];
                        break;

                    case 3:
                        // Wearer controls are on for the value 1, "Y" or "Yes".
                        config.configWearerId.WearerControlsOn = FieldConverter.ToInt32(parts[1]) == 1 || ("Y").Equals(parts[1]) || ("Yes").Equals(parts[1]);
                        break;

                    default:
                        mLog.Warn(TopicName, $"Unknown wearer ID parameter: {content}");
                        break;
                }
                // Returns true after any handled or unknown key; only exceptions and short lines
                // give false.
                return true;
            }
            catch (Exception ex2)
            {
                mLog.Warn(TopicName, $"QR Code wearer Id parsing error on line:{content}", ex2);
            }
            return false;
        }

        private bool ParseNetworkQrCode(string content, ref QrCodeConfiguration config)
        {
            try
            {
                // Check param 
                if ((content == null) || (content.Length < 2))
                {
                    return false;
                }
                // Splitting key and value
                var parts = content.Split(new[] { '=' });
                if (parts.Length != 2)
                {
                    return false;
                }

                // Parsing 	
                switch ((parts[0] ?? "").Trim().ToUpper())
                {
                    case "SSID":
                        config.configNetwork.SSID = parts[1];
                        break;

                    case "DATE":
                        // A date that DateTime.TryParse cannot read leaves DateUtc unchanged.
                        if (DateTime.TryParse(parts[1], out var date))
                        {
                            config.configNetwork.DateUtc = date;
                        }
                        break;

                    case "IP":
                        config.configNetwork.Ipv4StaticAddress = parts[1];
                        break;

                    case "NETMASK":
                        config.configNetwork.Ipv4NetMask = parts[1];
                        break;

                    case "GATEWAY":
                        config.configNetwork.Ipv4Gateway = parts[1];
                        break;

                    case "NS":
                        config.configNetwork.Ipv4Nameserver = parts[1];
                        break;

                    case "DHCP":
                        config.configNetwork.DHCPEnabled = ("1").Equals(parts[1]) || ("Y").Equals(parts[1]) || ("Yes").Equals(parts[1]) || (bool.TryParse(parts[1], out var dhcp) && dhcp);
                        break;

                    case "WSM":
                        // Patch because the camera may have WAP2 security mode offline, so allow passing here
                        if (("WAP2").Equals(parts[1]))
                        {
                            parts[1] = "WPA2";
                        }
                        if (FieldConverter.TryParse(parts[1], out WifiPacketSecurityMode packetSecurityMode))
                        {
                            config.configNetwork.WifiPacketSecurityMode = packetSecurityMode;
                        }
                        else
                        {
                            mLog.Warn(TopicName, $"Unknown security mode: {content} | trying to apply {WifiPacketSecurityMode.WPA2}");
                            config.configNetwork.WifiPacketSecurityMode = WifiPacketSecurityMode.WPA2;
                            if (FieldConverter.TryParse(parts[1], out packetSecurityMode))
                            {
                                config.configNetwork.WifiPacketSecurityMode = packetSecurityMode;
                            }
                        }
                        break;

                    case "WPWD":
                        config.configNetwork.WifiPassword = parts[1];
                        break;

                    case "WRC":
                        // Non-numeric retry values become 0 because the TryParse result is
                        // ignored.
                        int.TryParse(parts[1], out var wrc);
                        config.configNetwork.WifiRetryCount = wrc;
                        break;

                    case "WRT":
                        int.TryParse(parts[1], out var wrt);
                        config.configNetwork.WifiRetryTimeoutSec = wrt;
                        break;

                    default:
                        mLog.Warn(TopicName, $"Unknown network parameter: {content}");
                        break;
                }
                return true;
            }
            catch (Exception ex2)
            {
                mLog.Warn(TopicName, $"QR Code network configuration parsing error on line:{content}", ex2);
            }
            return false;
        }

        // Returns true if scanned QRCode configuration is well 
        private bool ApplyQrCodeConfiguration(QrCodeConfiguration config)
        {

            // A null configuration means a scan with no known section and counts as success.
            if (config == null)
            {
                // This is only a scan for APN only mode.
                return true;
            }
            // Each present section is applied in turn and the results are ORed, so one successful
            // section makes the whole apply succeed.
            var retCfgApply = false;
            if (config.configNetwork != null)
            {
                // The Wi-Fi password is masked in the log; other network values are logged in
                // clear.
                mLog.Info(TopicName, $"QR Code network configuration: \nSSID={config.configNetwork.SSID} | " +
                    $"Date={config.configNetwork.DateUtc} | " +
                    $"IP={config.configNetwork.Ipv4StaticAddress} | " +
                    $"NetMask={config.configNetwork.Ipv4NetMask} | " +
                    $"Gateway={config.configNetwork.Ipv4Gateway} | " +
                    $"NS={config.configNetwork.Ipv4Nameserver} | " +
                    $"DHCP={config.configNetwork.DHCPEnabled} | " +
                    $"WSM={config.configNetwork.WifiPacketSecurityMode} | " +
                    $"WPWD=***** | " +
                    $"WRC={config.configNetwork.WifiRetryCount} | " +
                    $"WRT={config.configNetwork.WifiRetryTimeoutSec}");
                // Network date configuration
                var success = SystemDateTimeHelper.SetNetworkDate(TopicName, config.configNetwork.DateUtc);
                if (!success)
                {
                    mLog.Warn(TopicName, "Failed to set network date in qr code config...");
                }
                try
                {
                    // Export data container
                    var lAppState = AppState;
                    if (IonConfig.IsModePorHardwareSecurity())
                    {
                        // PoR mode records the SSID with CONNECTED or AUTHENTICATION_NEEDED
                        // depending on current authentication; otherwise the active interface map
                        // is replaced by a single system entry.
                        lAppState.SetPorSystemNetwork(new Tuple<string, BCDataContainer.PrivacyOnRequestInterfaceState>(config.configNetwork.SSID, AppState.IsAuthenticated ? BCDataContainer.PrivacyOnRequestInterfaceState.CONNECTED : BCDataContainer.PrivacyOnRequestInterfaceState.AUTHENTICATION_NEEDED));
                    }
                    else
                    {
                        lAppState.ActiveInterface.Clear();
                        lAppState.ActiveInterface.Add(BCSettings.BC_SYSTEM, config.configNetwork.SSID);
                    }
                    // Applying applying network configuration
                    retCfgApply = AccessService.ApplyQRCodeConfiguration(BaseFtpServerFactory.DefaultIsReady, AppState, BaseFtpServerFactory.DefaultConnector, this, config, QueueManager, Settings);
                }
                catch (Exception)
                {
                    // Ignored
                }
            }

            if (config.configApn != null)
            {
                mLog.Info(TopicName, $"QR Code APN configuration: \nAPN Name={config.configApn.ApnName} | " +
                    $"APN Login={config.configApn.ApnLogin} | " +
                    $"APN Password=*****");
                try
                {
                    // APN values are copied into AppState before AccessService is called, so they
                    // persist even if applying fails.
                    AppState.APNName = config.configApn.ApnName;
                    AppState.APNLogin = config.configApn.ApnLogin;
                    AppState.APNPassword = config.configApn.ApnPassword;
                    // Try to apply configuration
                    retCfgApply = AccessService.ApplyQRCodeConfiguration(BaseFtpServerFactory.DefaultIsReady, AppState, BaseFtpServerFactory.DefaultConnector, this, config, QueueManager, Settings) || retCfgApply;
                }
                catch (Exception)
                {
                    // Ignored
                }
            }

            if (config.configInitial != null)
            {
                mLog.Info(TopicName, $"QR Code initial configuration: \nRouter={config.configInitial.Router} | " +
                    $"Server={config.configInitial.Server} | " +
                    $"Port={config.configInitial.ProtocolPort}");
                // Try to apply the config
                retCfgApply = AccessService.ApplyQRCodeConfiguration(BaseFtpServerFactory.DefaultIsReady, AppState, BaseFtpServerFactory.DefaultConnector, this, config, QueueManager, Settings) || retCfgApply;
            }

            // Forcing base station
            AppState.StationForceSearch = false;
            AppState.StationForceAssociate = false;

            if (config.configWearerId != null)
            {
                var wearerCfg = config.configWearerId;
                mLog.Info(TopicName, $"QR Code wearer Id configuration: \n{wearerCfg}");
                try
                {
                    var confCheck = true;
                    // Init
                    CurrentWearerId = null;
                    CurrentWearerLanguage = null;
                    if (WearerIdRequired)
                    {
                        if (wearerCfg.WearerIdentity != null)
                        {
                            if (wearerCfg.WearerIdentity.Length > BCSettings.BC_MAX_WEARERID_LENGTH)
                            {
                                mLog.Warn(TopicName, $"The wearer identity [{wearerCfg.WearerIdentity}] is too long (max = {BCSettings.BC_MAX_WEARERID_LENGTH})!");
                                // Over-long identities are cut to the maximum length, for example
                                // "ABCDEFGHIJ" with a limit of 8 becomes "ABCDEFGH".
                                CurrentWearerId = wearerCfg.WearerIdentity.Substring(0, BCSettings.BC_MAX_WEARERID_LENGTH);
                            }
                            else
                            {
                                CurrentWearerId = wearerCfg.WearerIdentity;
                            }
                        }
                        else
                        {
                            // A required but absent identity records the missing-wearer error in
                            // confErr and blocks the AppState update below.
                            confErr = BCSettings.BC_WEARER_ID_MISSING; // Wearer id is required but null
                            confCheck = false;
                        }
                    }
                    if (wearerCfg.WearerLanguage != null)
                    {
                        if (!wearerCfg.WearerLanguage.Equals(BCSettings.BC_WEARER_DEFAULT_DISPLAY_LANGUAGE))
                        {
                            mLog.Warn(TopicName, $"Unsupported language={wearerCfg.WearerLanguage} requested - forcing BC default language");
                        }
                        // The requested language is stored even when it differs from the default;
                        // only a warning is logged.
                        CurrentWearerLanguage = wearerCfg.WearerLanguage;
                    }
                    if (CurrentWearerId != null && confCheck)
                    {
                        AppState.CurrentWearerId = CurrentWearerId.Trim(' ');
                        AppState.CurrentWearerLanguage = CurrentWearerLanguage != null ? CurrentWearerLanguage.Trim(' ') : string.Empty;
                        // An empty or absent wearer language makes the display fall back to the
                        // default wearer language.
                        AppState.DisplayLanguage = (AppState.CurrentWearerLanguage == null || AppState.CurrentWearerLanguage.Length == 0) ? BCSettings.BC_WEARER_DEFAULT_DISPLAY_LANGUAGE : AppState.CurrentWearerLanguage;
                        // Success here overrides earlier results rather than ORing with them.
                        retCfgApply = true;
                    }
                }
                catch (Exception)
                {
                    // Ignored
                }
            }
            // For staging functions
            if ((((IonConfig.Variant == Variant.Professional) || (IonConfig.Variant == Variant.Direct))) &&
                (config.configWifiStaging != null))
            {
                mLog.Info(TopicName, $"QR Code network staging configuration: \nSSID={config.configWifiStaging.SSID} | " +
                    $"Wifi Security Mode Type={config.configWifiStaging.WifiStagingSM} | " +
                    $"Passphrase=*****");
                try
                {
                    var lAppState = AppState;
                    // Set wifi staging policy
                    lAppState.BCStagingSsid = config.configWifiStaging.SSID;
                    lAppState.BCStagingSmt = config.configWifiStaging.WifiStagingSM;
                    lAppState.BCStagingPwd = config.configWifiStaging.WifiStagingPass;
                    // Try to apply the config
                    retCfgApply = AccessService.ApplyQRCodeConfiguration(BaseFtpServerFactory.DefaultIsReady, AppState, BaseFtpServerFactory.DefaultConnector, this, config, QueueManager, Settings) || retCfgApply;
                    // Start staging procedure
                    if (retCfgApply)
                    {
                        // Staging authentication is requested only when some section of this apply
                        // succeeded.
                        lAppState.BCStagingAuth = BCDataContainer.WifiInterfaceState.REQUESTING;
                        mLog.Info(TopicName, "Starting authentication on wifi staging for the purpose of certificate retrieval ");
                    }
                    // Force staging policy immediately
                    StationProfile policyStation = lAppState.BCStagingSmt switch
                    {
                        WifiPacketSecurityMode.WEP => StationProfile.Direct_WEP,
                        WifiPacketSecurityMode.WPA_WPA2_PSK => StationProfile.Direct_WPA_WPA2,
                        WifiPacketSecurityMode.WPA_TKIP => StationProfile.Direct_WPA,
                        WifiPacketSecurityMode.WPA2_CCMP => StationProfile.Direct_WPA2,
                        WifiPacketSecurityMode.OPENSYSTEM => StationProfile.Direct_OPEN,
                        _ => StationProfile.Direct_WPA2
                    };
                    var stationInterface = lAppState.StationInterface;
                    // Don't update network table if no change  
                    if (!(policyStation == stationInterface.Profile))
                    {
                        stationInterface.Profile = policyStation;
                        stationInterface.SSID = lAppState.BCStagingSsid;
                        lAppState.BCSmtPolicyStation = policyStation;
                        mBodyCamWifi.UpdateAllowedCurrentNetwork(policyStation);
                    }
                    mBodyCamWifi.StationForceInterface();
                }
                catch (Exception)
                {
                    // Ignored
                }
            }

            // False means no section succeeded, which ManageQRCode reports as "QrcApplying".
            return retCfgApply;
        }
        // For consistency
        private void RefreshMainDisplayToDefault()
        {
            // Sets the full-refresh flag before redrawing the monitoring screen.
            AppState.FullRefreshOfActiveScreen = true;
            mBodyCamDisplay.RefreshScreen(ScreenType.SystemMonitoringScreen, AppState);
        }
        #endregion 

        /// <summary>
        /// Holds the fields of a password change request behind the access-control interface; it
        /// has no logic of its own.
        /// </summary>
        private class PasswordChangeInfo : IAccessControlPasswordChangeInfo
        {
            public string UserName { get; set; }

            public string NewPassword { get; set; }

            public string OldPassword { get; set; }

            public bool ValidOldPassword { get; set; }

            public bool ChangeOsAdmin { get; set; }
        }

        /// <summary>
        /// Declares no members, so it carries no data.
        /// </summary>
        private class RecordingInstruction
        {
        }
    }
}
