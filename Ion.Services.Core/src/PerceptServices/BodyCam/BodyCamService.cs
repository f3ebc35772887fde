/*
 * Runs the body-worn camera service: it registers configuration-backed properties, owns a
 * docking-station helper, and turns system events into OLED screens, LED and haptic feedback,
 * shutdown timers and recording actions. A wildcard subscription sends every event to
 * ProcessEvents, which only enqueues it; the pool thread started in Initialize drains that queue
 * one event at a time and updates the shared m_Warning bit set, which RefreshMainDisplayToDefault
 * reads to pick the warning text that wins. Initialize must run before events are handled, because
 * it creates the display screens, worker threads and timers that the handlers use. Shutdown stops
 * the worker threads before it disposes the display, the docking station and the facades. Two more
 * threads periodically flush the Linux page cache and run a battery transport mode, which moves
 * the battery into a target band and then waits for the cable to be unplugged.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Ion.Services.Core.DebugControl;
using Ion.Services.Core.Haptics;
using Ion.Services.Core.Oled;
using Ion.Services.Core.PerceptServices.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Core.PowerControl;
using Ion.Services.Media.Common;
using PowerSupplyType = Ion.Services.Core.PerceptServices.Common.PowerSupplyType;

#endregion

namespace Ion.Services.Core.PerceptServices.BodyCam
{
    /// <summary>
    /// These attributes give the service its identity, category, version and health-check entry;
    /// the health state starts as unknown, and InitializeDatabase or Initialize later set it to
    /// critical or healthy.
    /// </summary>
    [DisplayName("Body Camera Service")]
    [Description("Body Camera Service")]
    [ServiceIdentifier("BodyCamService")]
    [ServiceCategory("8CA45392-D3E3-4A90-BC36-EB9E8300F9BC")]
    [ServiceVersion("1.0")]
    [HealthCheck("BodyCamService", "Body Camera", "internalservice", "Internal Services", HealthCheckState.unknown)]
    internal class BodyCamService : BaseBodyCamService, IEventSubscribers, IDataTransferWatcher
    {
        #region Constructors and Destructors

        /// <summary>
        /// The "bodycamera" name passed to the base matches the prefix of the literal keys used
        /// below, such as "bodycamera.hysteresislevel" in SetProperties and
        /// "bodycamera.autoshutdowntime" in the configuration-change handling.
        /// </summary>
        public BodyCamService() : base("bodycamera", true)
        {
            // The haptic facade is created here, before any event can arrive; every later use goes
            // through a null-conditional call, so a null facade just means no vibration feedback.
            HapticFacade = HapticFacade.CreateInstance(ProductManager.GetInstance(), ConfigurationSettings.GetInstance(), m_Logger);

            // Each name registered here matches a property declared further down in this class,
            // and the list covers all of the configuration-backed and read-only USB diagnostic
            // properties.
            AddPropertyRegInfo("WearerIdRequired");
            AddPropertyRegInfo("WearerIdResetWhenCharging");
            AddPropertyRegInfo("CurrentWearerId");
            AddPropertyRegInfo("CurrentWearerLanguage");
            AddPropertyRegInfo("IsSilentModeSupported");
            AddPropertyRegInfo("IsPrivacyModeSupported");
            AddPropertyRegInfo("IsMuteModeSupported");
            AddPropertyRegInfo("Silent");
            AddPropertyRegInfo("DefaultDisplayLanguage");
            AddPropertyRegInfo("OffloadMinLevel");
            AddPropertyRegInfo("HysteresisLevel");
            AddPropertyRegInfo("TricklingTime");
            AddPropertyRegInfo("ChargeTime");
            AddPropertyRegInfo("OffloadPresent");
            AddPropertyRegInfo("AllowRtspStream");
            AddPropertyRegInfo("AllowPlaybackAndDownload");
            AddPropertyRegInfo("PreventPlaybackOverWireless");
            AddPropertyRegInfo("AllowPrivacyMode");
            AddPropertyRegInfo("IsDocked");
            AddPropertyRegInfo("IsPrivacyModeEnabled");
            AddPropertyRegInfo("AutoAccessPoint");
            AddPropertyRegInfo("UsbType");
            AddPropertyRegInfo("MaxCurrent");
            AddPropertyRegInfo("NowCurrent");
            AddPropertyRegInfo("NowVoltage");
            AddPropertyRegInfo("RecordOnBoot");
            AddPropertyRegInfo("AlwaysRecord");
            AddPropertyRegInfo("DisableShutdown");
            // IsAutoShutdownSupported is passed as a method group rather than as a value, so it is
            // the base registration code that decides when to call it; the AutoShutdownEnabled
            // getter also checks it on every read.
            AddPropertyRegInfo("AutoShutdownEnabled", IsAutoShutdownSupported);
            AddPropertyRegInfo("AutoShutdownTime", IsAutoShutdownSupported);
            AddPropertyRegInfo("PowerOffShutdownEnabled");
            AddPropertyRegInfo("PowerOffShutdownTime");
            AddPropertyRegInfo("AllowRecordWhenDocked");
            AddPropertyRegInfo("IsPreRecordingAllowed");

            // The power control and debug facades are built in the constructor, so they exist even
            // when Initialize later fails; Shutdown disposes both and sets the fields to null.
            m_PowerControlFacade = PowerControlFacade.CreateInstance(
                ConfigurationSettings.GetInstance(), m_Logger);

            m_DebugFacade = DebugFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);

            // The docking station gets FireDockingStationStateBroadcast as its state callback.
            // Because it is created here, before InitializeDatabase, that method and the
            // docking-related property setters can pass values to it right away.
            m_DockingStation = new BodyCamDockingStation(FireDockingStationStateBroadcast, false);
        }

        #endregion

        #region IService Members

        /// <summary>
        /// Creates the service database from the embedded configuration resource, loads the stored
        /// configuration, and hands it to the docking station so it starts from the stored values.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new[] { "BodyCamServiceConfiguration.xml" }, new[] { "BodyCamServiceConfiguration" }, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve("BodyCamService", GetType().Name, typeof(BodyCamServiceConfiguration), false);
         
                m_DockingStation?.InitializeDatabaseValue(m_Configuration);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cross-checks OffloadMinLevel and HysteresisLevel before the base applies the batch.
        /// GroupBy followed by Last keeps only the final entry when the same key is sent twice, so
        /// ToDictionary cannot fail on a duplicate key.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Update properties needed for HysteresisLevel
            var propertiesDict = properties.Where(param => string.Compare(param.AlternateName, "bodycamera.offloadminlevel") == 0 ||
                    string.Compare(param.AlternateName, "bodycamera.hysteresislevel") == 0)
                .GroupBy(x => x.AlternateName)
                .Select(group => group.Last())
                .ToDictionary(x => x.AlternateName);

            if (propertiesDict.Count > 0)
            {
                // The stored values are the starting point, so a batch that changes only one of
                // the two settings is still checked against the other, already stored one.
                int hysteresisValue = HysteresisLevel;
                int minLevelValue = OffloadMinLevel;

                if (propertiesDict.TryGetValue("bodycamera.hysteresislevel", out var hysteresisDescription))
                {
                    // A value that Convert.ToInt32 cannot parse leaves the stored value in place
                    // for this check; the unparsable entry itself still goes on to the base.
                    try
                    {
                        hysteresisValue = Convert.ToInt32(hysteresisDescription.Value);
                    }
                    catch
                    {
                        //Nothing to do, just try to get the old value
                    }
                }

                if (propertiesDict.TryGetValue("bodycamera.offloadminlevel", out var minLevelDescription))
                {
                    try
                    {
                        minLevelValue = Convert.ToInt32(minLevelDescription.Value);
                    }
                    catch
                    {
                        //Nothing to do, just try to get the old value
                    }
                }

                // The sum of the two levels must stay at or below 80. For example, an incoming
                // offload level of 60 with a stored hysteresis of 25 gives 85, so whichever of the
                // two descriptions is in the batch is marked invalid.
                if (minLevelValue + hysteresisValue > 80)
                {
                    // TryGetValue leaves an out variable null when its key is absent, so only
                    // descriptions that are actually in this batch get flagged; the whole list,
                    // with those statuses, still goes to base.SetProperties.
                    if (hysteresisDescription != null)
                        hysteresisDescription.Status = AttributeStatus.invalid;

                    if (minLevelDescription != null)
                        minLevelDescription.Status = AttributeStatus.invalid;
                }
            }

           

            // This matches on Name, not on AlternateName. The wearer-id update event is sent
            // before base.SetProperties applies the batch, and the break makes sure it is sent
            // only once even if the id appears several times.
            foreach (PropertyDescription prop in properties)
            {
                if (prop.Name == "CurrentWearerId")
                {
                    SendWearerIdUpdateEvent();
                    break;
                }
            }

            return base.SetProperties(properties);
        }

        /// <summary>
        /// Runs the base setup and the function-key workflow first; if either returns false,
        /// Initialize returns false without touching the health state.
        /// </summary>
        public override bool Initialize()
        {
            try
            {
                if (!base.Initialize())
                    return false;

                if(!InitializeFunctionKeysWorkflow(true))
                    return false;

                // DefaultWearerLanguage is seeded from the stored default display language; the
                // DefaultDisplayLanguage setter keeps the two in step afterwards.
                DefaultWearerLanguage = DefaultDisplayLanguage;
                m_DisplayScreens = PerceptDisplayScreens.GetInstance();
                // UpdateOledLanguage dereferences m_DisplayScreens, so it must come after the
                // assignment above.
                UpdateOledLanguage();

                //Setup the base functionality for the service
                IThreadManager threadManager = ThreadManager.GetInstance();
                // This pool thread runs ProcessNotificationQueued until
                // m_StopProcessNotificationQueued is set. Events enqueued by ProcessEvents before
                // this point wait in the queue until the thread starts.
                m_ThreadId = threadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId,
                    "BodyCamServiceProcessEvents", ProcessNotificationQueued, true, null);

                // Starts the recording-instruction worker by name; Shutdown stops it with
                // StopRecordingInstructionProcessing.
                StartRecordingInstructionProcessing("BodyCamServiceProcessRecordingInstructions");

                // Both shutdown timers are only created here. RefreshAutoShutdownTimer and
                // RefreshPowerOffShutdownTimer arm or cancel them later, from the event thread.
                m_AutoShutdownTimer = new IonTimer("BodyCamServiceAutoShutdownTimer");
                m_AutoShutdownTimer.ExpirationCallback += OnAutoShutdownTimerExpired;

                m_PowerOffShutdownTimer = new IonTimer("BodyCamServicePowerOffShutdownTimer");
                m_PowerOffShutdownTimer.ExpirationCallback += OnPowerOffShutdownTimerExpired;

                // Pushes the stored DisableShutdown value to power control at startup; later
                // changes arrive as a bodycamera.disableshutdown configuration change.
                UpdateBtnShutdownDisableState();

                // If the sensor property exists and reads false, the OrientationNotCalibrated bit
                // is set; it stays set until a configuration change reports the sensor as
                // calibrated. A missing property sets nothing.
                var orientationIsCalibratedProperty = m_ServiceManager.GetPropertyDescription("system.orientationsensor.iscalibrated");
                if (orientationIsCalibratedProperty != null && !Convert.ToBoolean(orientationIsCalibratedProperty.Value))
                {
                    m_Warning |= PerceptWarning.OrientationNotCalibrated;
                }
                // The cache-clean thread writes to /proc, so it is started only when not running
                // in the emulator; Shutdown checks its id for -1 before stopping it.
                if (!ConfigurationSettings.GetInstance().IsEmulator)
                {
                    m_CacheCleanShellThreadId = threadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId,
                        "CacheCleanShellThread", CacheCleanShellThread, true, null);
                }
                // The network screen state starts with every link marked down and LTE undefined;
                // this object is what later calls to PerceptHelper.UpdateNetworkScreens receive.
                m_NetScreenInfo = new PerceptHelper.UpdateNetworkScreensInfo(m_ServiceManager, SystemService, m_DisplayScreens, QrCodeHelperInst)
                {
                    EthConnected = false,
                    WifiConnected = false,
                    VpnConnected = false,
                    VpnEnable = false,
                    LteState = PerceptHelper.LteState.Undefined
                };


                // RefreshQrDisplayTimer arms this timer for QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC;
                // on expiry TimerQrRefreshDisplay clears the QR message and redraws the main
                // screen.
                m_QrRefreshDisplayTimer = new IonTimer("QR Refresh Main Display");
                m_QrRefreshDisplayTimer.ExpirationCallback += TimerQrRefreshDisplay;
            }
            catch (Exception e)
            {
                // Any exception during setup marks the service critical with an initialization
                // error, logs it, and makes Initialize return false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, "BodyCamService initialization error:", e);
                return false;
            }

            // The service is reported healthy only after every step above has completed.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Runs after base post-initialization. It pushes the stored wearer id to the command
        /// system manager, evaluates the docking state once so screens and recording match the
        /// current dock, then re-evaluates the wearer id and the OLED language.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            m_CmdSystemManager.SetWearerId(CurrentWearerId);
           
            OnDockingStateChanged();
            UpdateWearerId();
            UpdateOledLanguage();
        }

        /// <summary>
        /// Shutdown signals and stops the three worker threads, waiting up to 1000 ms for each,
        /// before it disposes the OLED manager, docking station, display screens and facades.
        /// </summary>
        public override void Shutdown()
        {
            IThreadManager threadManager = ThreadManager.GetInstance();

            if (-1 != m_CacheCleanShellThreadId)
            {
                // Setting the reset event wakes CacheCleanShellThread from its WaitOne at once, so
                // the loop exits instead of sleeping for up to 30 minutes.
                m_CacheCleanShellReset.Set();
                threadManager.StopThread(m_CacheCleanShellThreadId, 1000);
            }

            if (-1 != m_TransportModeThreadId)
            {
                // Clearing the flag and setting the event both end the transport loop; with the
                // flag cleared, BatteryTransportModeOn would also be allowed to start transport
                // mode again.
                m_TransportModeOn = false;
                m_TransportModeReset.Set();
                threadManager.StopThread(m_TransportModeThreadId, 1000);
            }
            if (m_ThreadId != -1)
            {
                // The event loop checks this flag between dequeues. Because DequeueBlock gives up
                // after m_ProcessQueueTimeout (250 ms), an idle loop sees the flag well within the
                // 1000 ms stop wait.
                m_StopProcessNotificationQueued = true;
                threadManager.StopThread(m_ThreadId, 1000);
                m_ThreadId = -1;
            }

            OledManager.GetInstance().Dispose();


            StopRecordingInstructionProcessing(threadManager);

            // With the docking station set to null, the docking-related setters do nothing,
            // IsDocked returns false and ForceOffload returns false.
            m_DockingStation?.Shutdown();
            m_DockingStation = null;

            m_DisplayScreens?.Dispose();
            m_DisplayScreens = null;

            m_PowerControlFacade?.Dispose();
            m_PowerControlFacade = null;

            m_DebugFacade?.Dispose();
            m_DebugFacade = null;

            // The callback is unhooked before the timer is cancelled, so an expiry that fires
            // during shutdown no longer reaches RefreshMainDisplayToDefault.
            m_QrRefreshDisplayTimer.ExpirationCallback -= TimerQrRefreshDisplay;
            m_QrRefreshDisplayTimer.CancelTimer();

            base.Shutdown();
        }

        /// <summary>
        /// Runs "sync" and then writes "1" to /proc/sys/vm/drop_caches, which tells the Linux
        /// kernel to drop its page cache. The first pass runs at once because period starts at 0.
        /// </summary>
        private void CacheCleanShellThread()
        {
            int period = 0;
            int count = 0;

            while (!m_CacheCleanShellReset.WaitOne(period))
            {
                try
                {
                    var res = LinuxHelper.ExecuteLinuxCommand("sync");
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                        "CacheCleanShellThread: Sync done {0}", res);
                    File.WriteAllText("/proc/sys/vm/drop_caches", "1");
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                        "CacheCleanShellThread: Clean Cache done.");

                    // Tracing count: passes run at 0, 30, 60 and 90 s, moving count from 0 to 4
                    // with a 30 s period. The pass at 120 s finds count == 4, moves it to 5 and
                    // sets 30 minutes. After that neither branch matches, so the period stays at
                    // 30 minutes.
                    if (4 > count)
                    {
                        count++;
                        period = 30000; // 30s
                        m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                            "CacheCleanShellThread: Using the period at {0} ms. Count={1}", period, count);
                    }
                    else if (4 == count)
                    {
                        count++;
                        period = 30000 * 60; // 30m
                        m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                            "CacheCleanShellThread: Setting the period at {0} ms", period);
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR,
                        "CacheCleanShellThread exception: " + e.ToString());
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read by users, written by administrators. The setter validates, stores the value, then
        /// calls UpdateWearerId so the wearer-id requirement is re-evaluated at once.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridrequired",
            HttpServiceName = "system",
            ServiceName = "BodyCamService",
            IsExportable = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Administrator)]
        public override bool WearerIdRequired
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["WearerIdRequired"]);
            }
            set
            {
                // Validation runs before the value is written to m_Configuration, so a value it
                // rejects by throwing is never stored. The same order is used by the other
                // validated setters in this class.
                string componentKey = ToString() + ".weareridrequired";
                AttributeValidation.Validate(this, componentKey, value);
                m_Configuration["WearerIdRequired"] = value;
                UpdateWearerId();
            }
        }

        /// <summary>
        /// Only stored here. The setter does not trigger any immediate action the way
        /// WearerIdRequired does.
        /// </summary>
        [Property(ComponentAttributeName = "#.weareridresetwhencharging",
            HttpServiceName = "system",
            ServiceName = "BodyCamService",
            IsExportable = true,
            ReadAccess = IonRole.User,
            WriteAccess = IonRole.Administrator)]
        public override bool WearerIdResetWhenCharging
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["WearerIdResetWhenCharging"]);
            }
            set
            {
                string componentKey = ToString() + ".weareridresetwhencharging";
                AttributeValidation.Validate(this, componentKey, value);
                m_Configuration["WearerIdResetWhenCharging"] = value;
            }
        }

        /// <summary>
        /// Limited to 24 characters and not exportable. The setter first asks CanSetWearerId and
        /// returns quietly when it refuses, so nothing is validated, stored, logged or pushed in
        /// that case.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerid", HttpServiceName = "system", ServiceName = "BodyCamService", IsExportable = false, ReadAccess = IonRole.Superuser ,ReadOnly = false, MaxSize = 24)]
        public override string CurrentWearerId
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerId"]);
            }
            set
            {
                if (!CanSetWearerId(value))
                    return;

                string componentKey = ToString() + ".currentwearerid";
                AttributeValidation.Validate(this, componentKey, value);
                m_Configuration["CurrentWearerId"] = value;

                // m_CmdSystemManager may still be null early in startup; PostInitialize pushes the
                // stored id to it again once it exists.
                if (m_CmdSystemManager != null)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION, "CurrentWearerId setting {0}", value);
                    m_CmdSystemManager.SetWearerId(value);
                }

                // An empty or whitespace id means the wearer was cleared, so the wearer language
                // falls back to DefaultDisplayLanguage. With the id now empty, UpdateOledLanguage
                // shows the default language either way.
                if (string.IsNullOrWhiteSpace(value))
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACEMODULE_PERCEPT, UserAccessAction.DELETE, "DELETED");
                    CurrentWearerLanguage = DefaultDisplayLanguage;
                }
                else
                {
                    ((IUserAccessLogger)m_Logger).Log(TraceModule.TRACEMODULE_PERCEPT, UserAccessAction.DELETE, value);
                }

                // Called last, after the stored id, the command system and the language have all
                // been updated, so it works from the new id.
                UpdateWearerId();
            }
        }

        /// <summary>
        /// Only "en" and "fr" are listed as possible values. UpdateOledLanguage shows this language
        /// only while CurrentWearerId is non-empty.
        /// </summary>
        [Property(ComponentAttributeName = "#.currentwearerlanguage", HttpServiceName = "system", ServiceName = "BodyCamService", IsExportable = false, ReadAccess = IonRole.Superuser ,ReadOnly = false, PossibleValues = "en,fr")]
        public override string CurrentWearerLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["CurrentWearerLanguage"]);
            }
            set
            {
                string componentKey = ToString() + ".currentwearerlanguage";
                AttributeValidation.Validate(this, componentKey, value);
                m_Configuration["CurrentWearerLanguage"] = value;
                UpdateOledLanguage();
            }
        }
        #endregion

        #region DockingStation Service Management

        /// <summary>
        /// Supplies RefreshMainDisplayToDefault as the refresh action for recording instructions,
        /// so they are redrawn through the same warning-priority logic as everything else.
        /// </summary>
        protected override System.Action RecordingInstructionRefreshAction => RefreshMainDisplayToDefault;

        /// <summary>
        /// Does nothing here; screen updates for recording changes happen in
        /// OnRecordingStateChanged instead.
        /// </summary>
        protected override void OnCurrentRecordingStateChanged()
        {
            return;
        }

        /// <summary>
        /// RecorderNotReady is a one-shot warning: RefreshMainDisplayToDefault clears the bit once
        /// its text has been shown, which happens only when no warning earlier in the priority
        /// chain is set.
        /// </summary>
        protected override void OnRecorderNotReady()
        {
            m_Warning |= PerceptWarning.RecorderNotReady;
            RefreshDisplayScreenInformation();
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        protected override void ShowRecordingInstructionScreen()
        {
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        /// <summary>
        /// recordingStarted is not used; the main screen is redrawn from CurrentRecordingState
        /// either way.
        /// </summary>
        protected override void OnRecordingStateChanged(bool recordingStarted)
        {
            RefreshMainDisplayToDefault();
            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
        }

        /// <summary>
        /// Returns INVALID_STATE whenever there is no docking station, for example after Shutdown.
        /// </summary>
        public DockerState CurrentDockingState => m_DockingStation?.State ?? DockerState.INVALID_STATE;

        #endregion

        #region Specified Properties

        /// <summary>
        /// Validated with a literal key rather than ToString(). The setter refreshes the OLED
        /// language before it updates DefaultWearerLanguage, and the OLED shows this value only
        /// when no wearer id is set.
        /// </summary>
        [Property(ComponentAttributeName = "#.defaultdisplaylanguage",
            HttpServiceName = "system",
            ServiceName = "BodyCamService",
            IsExportable = false,
            IsRebootRequired = false,
            ReadAccess = IonRole.Superuser,
            PossibleValues = "en,fr")]
        public string DefaultDisplayLanguage
        {
            get
            {
                return Convert.ToString(m_Configuration["DefaultDisplayLanguage"]);
            }
            set
            {
                AttributeValidation.Validate(this, "bodycamera.defaultdisplaylanguage", value);
                m_Configuration["DefaultDisplayLanguage"] = value;
                UpdateOledLanguage();
                DefaultWearerLanguage = value;
            }
        }

        /// <summary>
        /// The setter stores the value without validation and then applies it through
        /// ManageSilentMode. The QR scan handling calls ManageSilentMode directly, which changes
        /// the hardware without changing this stored value.
        /// </summary>
        [Property(ComponentAttributeName = "#.silent", HttpServiceName = "system", ServiceName = "BodyCamService",
            IsExportable = false, ReadAccess = IonRole.Superuser)]
        public override bool Silent
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["Silent"]);
            }
            set
            {
                m_Configuration["Silent"] = value;
                ManageSilentMode(value);
            }
        }

        /// <summary>
        /// These three capability flags are constants: silent and privacy modes are reported as
        /// supported, mute mode is not.
        /// </summary>
        [Property(ComponentAttributeName = "#.issilentmodesupported", ReadAccess = IonRole.Superuser,
            HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true)]
        public override bool IsSilentModeSupported => true;

        [Property(ComponentAttributeName = "#.isprivacymodesupported", ReadAccess = IonRole.Superuser,
            HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true)]
        public override bool IsPrivacyModeSupported => true;

        [Property(ComponentAttributeName = "#.ismutemodesupported", ReadAccess = IonRole.Superuser,
            HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true)]
        public override bool IsMuteModeSupported => false;

        /// <summary>
        /// Range 20 to 50 percent. Like the other docking settings below, the setter does nothing
        /// at all, not even validation, while m_DockingStation is null.
        /// </summary>
        [Property(ComponentAttributeName = "#.offloadminlevel", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.Superuser, MinValue = 20, MaxValue = 50, MeasuringUnit = "%")]
        public int OffloadMinLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["OffloadMinLevel"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".offloadminlevel", value);
                    m_Configuration["OffloadMinLevel"] = value;
                    m_DockingStation.OffloadMinLevel = value;
                }
            }
        }

        /// <summary>
        /// Range 10 to 30 percent. SetProperties also requires OffloadMinLevel plus this value to
        /// be at most 80 when either arrives in a batch.
        /// </summary>
        [Property(ComponentAttributeName = "#.hysteresislevel", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.Superuser, MinValue = 10, MaxValue = 30, MeasuringUnit = "%")]
        public int HysteresisLevel
        {
            get
            {
                return Convert.ToInt32(m_Configuration["HysteresisLevel"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".hysteresislevel", value);
                    m_Configuration["HysteresisLevel"] = value;
                    m_DockingStation.BatteryHysteresisLevel = value;
                }
            }
        }

        /// <summary>
        /// Range 120 to 600 seconds. The value is stored and forwarded to the docking station.
        /// </summary>
        [Property(ComponentAttributeName = "#.tricklingtime", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.Superuser, MinValue = 120, MaxValue = 600, MeasuringUnit = "sec")]
        public int TricklingTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["TricklingTime"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".tricklingtime", value);
                    m_Configuration["TricklingTime"] = value;
                    m_DockingStation.TricklingTime = value;
                }
            }
        }

        /// <summary>
        /// Range 600 to 2700 seconds, that is 10 to 45 minutes.
        /// </summary>
        [Property(ComponentAttributeName = "#.chargetime", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.Superuser, MinValue = 600, MaxValue = 2700, MeasuringUnit = "sec")]
        public int ChargeTime
        {
            get
            {
                return Convert.ToInt32(m_Configuration["ChargeTime"]);
            }
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".chargetime", value);
                    m_Configuration["ChargeTime"] = value;
                    m_DockingStation.ChargeTime = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.offloadpresent", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser)]
        public bool OffloadPresent
        {
            get => Convert.ToBoolean(m_Configuration["OffloadPresent"]);
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".offloadpresent", value);
                    m_Configuration["OffloadPresent"] = value;
                    m_DockingStation.OffloadPresent = value;
                }
            }
        }

        /// <summary>
        /// Stored and forwarded to the docking station. ManageRtspLiveStreamAudio reads this value,
        /// but the setter does not call it; it runs on the next docking broadcast or privacy
        /// change.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowrtspstream", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser)]
        public bool AllowRtspStream
        {
            get => Convert.ToBoolean(m_Configuration["AllowRtspStream"]);
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".allowrtspstream", value);
                    m_Configuration["AllowRtspStream"] = value;
                    m_DockingStation.AllowRtspStream = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.allowplaybackanddownload", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.Superuser)]
        public bool AllowPlaybackAndDownload
        {
            get => Convert.ToBoolean(m_Configuration["AllowPlaybackAndDownload"]);
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".allowplaybackanddownload", value);
                    m_Configuration["AllowPlaybackAndDownload"] = value;
                    m_DockingStation.AllowPlaybackAndDownload = value;
                }
            }
        }

        [Property(ComponentAttributeName = "#.preventplaybackoverwireless", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser)]
        public bool PreventPlaybackOverWireless
        {
            get => Convert.ToBoolean(m_Configuration["PreventPlaybackOverWireless"]);
            set
            {
                if (m_DockingStation != null)
                {
                    AttributeValidation.Validate(this, ToString() + ".preventplaybackoverwireless", value);
                    m_Configuration["PreventPlaybackOverWireless"] = value;
                    m_DockingStation.PreventPlaybackOverWireless = value;
                }
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it back apart from the getter.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowprivacymode",
            HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadAccess = IonRole.User)]
        public bool AllowPrivacyMode
        {
            get => Convert.ToBoolean(m_Configuration["AllowPrivacyMode"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowprivacymode", value);
                m_Configuration["AllowPrivacyMode"] = value;
            }
        }

        /// <summary>
        /// Only stored here. The change reaches power control when a bodycamera.disableshutdown
        /// configuration change goes through the event loop to UpdateBtnShutdownDisableState.
        /// </summary>
        [Property(ComponentAttributeName = "#.disableshutdown", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.User)]
        public bool DisableShutdown
        {
            get => Convert.ToBoolean(m_Configuration["DisableShutdown"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".disableshutdown", value);
                m_Configuration["DisableShutdown"] = value;
            }
        }
        /// <summary>
        /// Re-exposes the base privacy state as a read-only property so it gets its own attribute
        /// name and access level.
        /// </summary>
        [Property(ComponentAttributeName = "#.isprivacymodeenabled", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadOnly = true, ReadAccess = IonRole.Superuser)]
        public override bool IsPrivacyModeEnabled => base.IsPrivacyModeEnabled;

        /// <summary>
        /// Returns false, after logging a warning, while there is no docking station. Otherwise it
        /// returns DockerFound, which OnDockingStationStateChange sets from
        /// System/DockingDetection.
        /// </summary>
        [Property(ComponentAttributeName = "#.isdocked", HttpServiceName = "system", ServiceName = "BodyCamService", ReadOnly = true,
            ReadAccess = IonRole.Superuser)]
        public override bool IsDocked
        {
            get
            {
                if (m_DockingStation == null)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING, "IsDocked property called but DockingStation is null");
                    return false;
                }
                return m_DockingStation?.DockerFound ?? false;
            }
        }
        /// <summary>
        /// When true, every System/ResourcesChanged event runs UpdateAccessPointMode after the
        /// battery data has been parsed.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoaccesspoint", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser)]
        public bool AutoAccessPoint
        {
            get => Convert.ToBoolean(m_Configuration["AutoAccessPoint"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoaccesspoint", value);
                m_Configuration["AutoAccessPoint"] = value;
            }
        }
        /// <summary>
        /// Reads false whenever IsAutoShutdownSupported returns false, whatever value is stored.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdownenabled", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser)]
        public bool AutoShutdownEnabled
        {
            get => IsAutoShutdownSupported() && Convert.ToBoolean(m_Configuration["AutoShutdownEnabled"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdownenabled", value);
                m_Configuration["AutoShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Range 5 to 300 minutes. RefreshAutoShutdownTimer multiplies it by 60, so 15 schedules
        /// the timer for 900 seconds.
        /// </summary>
        [Property(ComponentAttributeName = "#.autoshutdowntime", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Superuser, MinValue = 5, MaxValue = 300, MeasuringUnit = "min")]
        public int AutoShutdownTime
        {
            get => Convert.ToInt32(m_Configuration["AutoShutdownTime"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".autoshutdowntime", value);
                m_Configuration["AutoShutdownTime"] = value;
            }
        }

        /// <summary>
        /// The USB diagnostics below are read live from UsbHelper on every access and are never
        /// stored in the configuration.
        /// </summary>
        [Property(ComponentAttributeName = "#.usb.type", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Administrator, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public Common.PowerSupplyType UsbType => Common.UsbHelper.SupplyType;

        [Property(ComponentAttributeName = "#.usb.currentmax", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Administrator, ReadOnly = true, IsPublic = false, MeasuringUnit = "uA")]
        public int MaxCurrent => Common.UsbHelper.MaxCurrent;

        [Property(ComponentAttributeName = "#.usb.currentnow", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Administrator, ReadOnly = true, IsPublic = false, MeasuringUnit = "uV")]
        public int NowCurrent => Common.UsbHelper.NowCurrent;

        [Property(ComponentAttributeName = "#.usb.voltagenow", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.Administrator, ReadOnly = true, IsPublic = false)]
        public int NowVoltage => Common.UsbHelper.NowVoltage;

        /// <summary>
        /// OnPostCpuStart starts recording at boot when this is true or when a System/RecordOnBoot
        /// event has set m_RecordOnBootup.
        /// </summary>
        [Property(ComponentAttributeName = "#.recordonboot", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "BodyCamService", WriteAccess=IonRole.Administrator)]
        public bool RecordOnBoot
        {
            get => Convert.ToBoolean(m_Configuration["RecordOnBoot"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".recordonboot", value);
                m_Configuration["RecordOnBoot"] = value;
            }
        }

        /// <summary>
        /// A change to this setting is acted on in the event loop, which calls
        /// ContinuousRecordingTriggerInternal with the negated new value.
        /// </summary>
        [Property(ComponentAttributeName = "#.alwaysrecord", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "BodyCamService", WriteAccess = IonRole.Administrator)]
        public override bool AlwaysRecord
        {
            get => Convert.ToBoolean(m_Configuration["AlwaysRecord"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".alwaysrecord", value);
                m_Configuration["AlwaysRecord"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.poweroffshutdownenabled", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "BodyCamService", WriteAccess = IonRole.Administrator)]
        public bool PowerOffShutdownEnabled
        {
            get => Convert.ToBoolean(m_Configuration["PowerOffShutdownEnabled"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".poweroffshutdownenabled", value);
                m_Configuration["PowerOffShutdownEnabled"] = value;
            }
        }

        /// <summary>
        /// Range 1 to 720 minutes. Values outside it throw InvalidRangeException before validation
        /// runs, so 0 or 721 never reach the store.
        /// </summary>
        [Property(ComponentAttributeName = "#.poweroffshutdowntime", ReadAccess = IonRole.User, ServiceName = "BodyCamService", WriteAccess = IonRole.Administrator, MinValue = 1, MaxValue = 720, MeasuringUnit = "min")]
        public int PowerOffShutdownTime
        {
            get => Convert.ToInt32(m_Configuration["PowerOffShutdownTime"]);
            set
            {
                if (value < 1 || value > 720)
                {
                    throw new InvalidRangeException();
                }
                AttributeValidation.Validate(this, ToString() + ".poweroffshutdowntime", value);
                m_Configuration["PowerOffShutdownTime"] = value;
            }
        }

        /// <summary>
        /// IsPreRecordingAllowed depends on this value, so after storing it the setter fires an
        /// asynchronous event asking for the pre-recording permission to be evaluated again.
        /// </summary>
        [Property(ComponentAttributeName = "#.allowrecordwhendocked", HttpServiceName = "system", ServiceName = "BodyCamService", ReadAccess = IonRole.User, WriteAccess = IonRole.Administrator)]
        public override bool AllowRecordWhenDocked
        {
            get => Convert.ToBoolean(m_Configuration["AllowRecordWhenDocked"]);
            set
            {
                AttributeValidation.Validate(this, ToString() + ".allowrecordwhendocked", value);
                m_Configuration["AllowRecordWhenDocked"] = value;

                EventManagerArgs args = new EventManagerArgs("BodyCamService");
                args["reason"] = "AllowRecordWhenDockedChanged";
                EventManager.GetInstance().FireAsync("BodyCamService", "System/ForcePreRecordingPermissionEvaluation", args);
            }
        }

        /// <summary>
        /// First gate: allowed to record when docked or not docked, privacy off, and no QR scan
        /// running. Then docked with recording allowed is enough; otherwise the wearer id must be
        /// satisfied. For example, undocked and not in privacy mode, the result equals
        /// IsWearerIdSatisfied(); docked with AllowRecordWhenDocked false, it is always false.
        /// </summary>
        [Property(ComponentAttributeName = "#.isprerecordingallowed", HttpServiceName = "system", ServiceName = "BodyCamService",
            ReadOnly = true, ReadAccess = IonRole.Superuser)]
        public override bool IsPreRecordingAllowed
        {
            get
            {
                if ((AllowRecordWhenDocked || !IsDocked) &&
                    !IsPrivacyModeEnabled &&
                    !(QrCodeHelperInst?.QrCodeReaderStarted ?? false))
                {
                    return AllowRecordWhenDocked && IsDocked || IsWearerIdSatisfied();
                }
                return false;
            }
        }

        public override bool IsContinuousRecordingEnabled => m_ContinuousRecEnabled;

        #endregion

        /// <summary>
        /// Docking-station callback. PerceptHelper updates screens, function keys and LEDs, records
        /// the state in m_DockerOldState through ref, and says whether docking should be
        /// re-evaluated. RTSP audio is re-checked on every broadcast because it depends on the dock
        /// state.
        /// </summary>
        public void FireDockingStationStateBroadcast(DockerState state)
        {
            bool shouldEvaluateDocking = PerceptHelper.FireDockingStationStateBroadcast(state, ref m_DockerOldState,
                m_DisplayScreens, FunctionKeysWorkflow,
                LedManagerInst, RefreshMainDisplayToDefault,
                RaiseEvent, false);
            ManageRtspLiveStreamAudio();

            if (shouldEvaluateDocking)
                OnDockingStateChanged();
        }

        /// <summary>
        /// Storage is checked first so that its warning bits are current before
        /// RefreshMainDisplayToDefault picks a warning. This method dereferences m_DockingStation
        /// without a null check, so it assumes the docking station still exists.
        /// </summary>
        public override void RefreshDisplayScreenInformation()
        {
            UpdateStorageScreen();
            RefreshMainDisplayToDefault();
            PerceptHelper.RefreshDockingStationStatus(
                m_DockingStation.State,
                m_DisplayScreens,
                FunctionKeysWorkflow,
                LedManagerInst);
            PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, false);
            ForceUpdateGpsStatus();
        }

        /// <summary>
        /// Dispatches a function-key scenario; scenarios not listed here are ignored.
        /// </summary>
        public override void OnFKScenario(PerceptFKScenarios fkScenario)
        {
            switch (fkScenario)
            {
                case PerceptFKScenarios.Snapshot:
                    // Acts only when a snapshot recorder exists and snapshots are enabled for
                    // "videoinput_1:0". The Snapshot warning is one-shot and is cleared once it
                    // has been displayed.
                    if (SnapshotRecorder != null &&
                        SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
                    {
                        m_Warning |= PerceptWarning.Snapshot;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    break;
                case PerceptFKScenarios.DockingMode:
                    // Moves the docking station to its next state mode; nothing happens if there
                    // is no docking station.
                    m_DockingStation?.SetNextDockerStateMode();
                    break;
                case PerceptFKScenarios.ToggleMuteAudio:
                    ToggleMuteAudio();
                    break;
                case PerceptFKScenarios.ToggleEventRecording:
                    ToggleEventRecording();
                    break;
                case PerceptFKScenarios.ResetConfig:
                    // Shows the load-default text and reloads the LED settings, then fires
                    // System/ResetConfigurationTriggered asynchronously with network set to true
                    // and userdata set to false; the reset itself is left to that event's
                    // subscribers.
                    m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("loaddefault"));
                    m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    IonLogger.GetInstance().Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                        "Run scenario reset config");
                    LedManagerInst.HardwareReloadSettings();
                    var args = new EventManagerArgs("BodyCamService");
                    args["network"] = true;
                    args["userdata"] = false;
                    args["info"] = "Bodycam button scenario";
                    EventManager.GetInstance().FireAsync("BodyCamService", "System/ResetConfigurationTriggered", args);
                    break;
                case PerceptFKScenarios.ApnQrCode:
                    // Press on QR Scan button to stop it 
                    if (QrCodeHelperInst.QrCodeReaderStarted)
                    {
                        StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                    }
                    else
                    {
                        StartQrCodePublicInfo();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false when there is no docking station; otherwise returns the docking station's
        /// own result.
        /// </summary>
        public override bool ForceOffload()
        {
            return m_DockingStation?.ForceOffload() ?? false;
        }

        /// <summary>
        /// Starts transport mode only when it is not already on and the battery is charging or at
        /// 95 percent or more; for example, 80 percent while not charging does nothing. The first
        /// battery read is only for the log line.
        /// </summary>
        public override void BatteryTransportModeOn()
        {
            m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_INFORMATION,
                "BatteryTransportModeOn triggered: is charging: {0}, transport on: {1}",
                this.SystemService?.GetBatteryFacade()?.GetBatteryStatus()?.isCharging ?? false, m_TransportModeOn);
            var batteryFacade = this.SystemService?.GetBatteryFacade();
            if (batteryFacade != null && !m_TransportModeOn)
            {
                BatteryStatus status = batteryFacade.GetBatteryStatus();
                if (status != null && (status.isCharging || status.batteryPct >= 95))
                {
                    StartTransportMode();
                }
            }
        }

        /// <summary>
        /// The flags and the reset event are cleared before the thread starts, so an earlier Set,
        /// from Shutdown or a previous run, cannot end the new loop at once.
        /// </summary>
        private void StartTransportMode()
        {
            m_TransportModeOn = true;
            m_TransportModeBatLevelPhaseDone = false;
            m_TransportModeReset.Reset();
            IThreadManager threadManager = ThreadManager.GetInstance();

            m_TransportModeThreadId = threadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId,
                "BatteryTransport", BatteryTransportThread, true);
        }


        /// <summary>
        /// The base applies the change first. The event then reports IsPrivacyModeEnabled as read
        /// after that call, rather than the requested enable value.
        /// </summary>
        protected override void ApplyPrivacyMode(bool enable)
        {
            base.ApplyPrivacyMode(enable);
            EventManagerArgs eventManagerArgs = new EventManagerArgs("BodyCamService");
            eventManagerArgs["enabled"] = IsPrivacyModeEnabled;
            EventManager.GetInstance().Fire("BodyCamService", "BodyCamera/OnPrivacyMode", eventManagerArgs);
            if (!IsPrivacyModeEnabled)
            {
                // Leaving privacy mode restores status LED 2 to 100 and clears the Privacy
                // warning; entering it dims the LED to 25 and sets the warning.
                LedManagerInst.SetPrivacyMode(false);
                LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, 100);
                m_Warning &= ~PerceptWarning.Privacy;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
            }
            else
            {
                LedManagerInst.SetPrivacyMode(true);
                LedManagerInst.SetIntensity(LedId.LED_ID_STATUS_2, 25);
                m_Warning |= PerceptWarning.Privacy;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
            }

            // Privacy mode forces RTSP audio muted, and it is also one of the gates in
            // IsPreRecordingAllowed, so both are re-evaluated after every change.
            ManageRtspLiveStreamAudio();
            ForcePreRecordingEvaluation("PrivacyModeChanged");
        }

        /// <summary>
        /// Fires System/TransportDischargeMode synchronously with the enable flag, using this args
        /// object's Source as the publisher.
        /// </summary>
        private void FireDischargeEvent(bool on)
        {
            var args = new EventManagerArgs("BodyCamService");
            args.Args.Add("enable",on);
            EventManager.GetInstance().Fire(args.Source, "System/TransportDischargeMode", args);
        }
        /// <summary>
        /// Phase one moves the battery into the 28 to 30 percent band, then phase two watches the
        /// cable. Starting at 60 percent it discharges until a reading of 30, 29 or 28; starting at
        /// 20 it charges until it reaches 28.
        /// </summary>
        public void BatteryTransportThread()
        {
            try
            {
                var batteryFacade = this.SystemService?.GetBatteryFacade();
                uint batteryLevel = batteryFacade?.GetBatteryStatus()?.batteryPct ?? 0u;
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                    "Entering Transport Mode, battery level {0}%",
                    batteryLevel);
                // The first reading decides the direction: above 30 percent selects the discharge
                // setup, 30 or below selects the charge setup. A missing battery facade reads as 0
                // and takes the charge branch.
                if (batteryLevel > 30)
                {
                    //Set Discharge mode and instructions
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                        "Transport Mode Discharging");
                    // SetChargingMode(true, true) is the call used for the discharge phase, and it
                    // is paired with the discharge event and LED mode.
                    batteryFacade.SetChargingMode(true, true);
                    FireDischargeEvent(true);
                    LedManagerInst.SetTransportDischargeMode(true);
                    m_Warning |= PerceptWarning.TransportDischarge;
                    m_Warning &= ~(PerceptWarning.TransportCharge | PerceptWarning.TransportCharge);
                }
                else
                {
                    //Set charge mode and instructions
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                        "Transport Mode Charging");
                    // A null battery facade throws on this call; the catch below logs the
                    // exception and the thread ends with transport mode off.
                    batteryFacade.SetChargingMode(false, false);
                    LedManagerInst.SetTransportChargeMode(true);
                    m_Warning |= PerceptWarning.TransportCharge;
                    m_Warning &= ~(PerceptWarning.TransportDischarge | PerceptWarning.TransportCharge);
                }

                //Refresh display
                m_DisplayScreens.DisplayTimeout = -1;
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;

                // The loop polls every 250 ms and ends when m_TransportModeOn is cleared or the
                // reset event is set.
                while (m_TransportModeOn && !m_TransportModeReset.WaitOne(250))
                {
                    var batteryStatus = batteryFacade?.GetBatteryStatus();
                    if (!m_TransportModeBatLevelPhaseDone)
                    {

                        batteryLevel = batteryStatus?.batteryPct ?? 0;
                        // Reaching the band ends phase one: the discharge event is turned off, the
                        // LEDs show transport ready, SetChargingMode(true, false) is applied and
                        // the warning becomes TransportCharge.
                        if (batteryLevel >= 28 && batteryLevel <= 30)
                        {
                            m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                                "Entering Transport Mode, battery level ok ({0}%)",
                                batteryLevel);
                            //Set transport ready and charge mode instructions
                            FireDischargeEvent(false);
                            LedManagerInst.SetTransportReady(true);
                            LedManagerInst.SetTransportChargeMode(false);
                            LedManagerInst.SetTransportDischargeMode(false);
                            m_TransportModeBatLevelPhaseDone = true;
                            batteryFacade.SetChargingMode(true, false);
                            m_Warning &= ~(PerceptWarning.TransportDischarge | PerceptWarning.TransportCharge);
                            m_Warning |= PerceptWarning.TransportCharge;
                            RefreshMainDisplayToDefault();
                            m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            // This 5-second sleep blocks the loop, so a stop request made during
                            // it is only seen afterwards.
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        //Check that cable is still connected, if not shutdown
                        if (batteryStatus != null && !batteryStatus.isPlugged)
                        {
                            //Shutdown as cable has been disconnected
                            m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                                "Entering Transport Mode, Disconnected shutting down");
                            m_TransportModeOn = false;
                            SystemReboot.Reboot(true);
                        }
                    }
                }


            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                    "BatteryTransportThread exception: {0}", e.ToString());
            }

            // Runs on every exit path, normal or after an exception, so the next
            // BatteryTransportModeOn call can start transport mode again.
            m_TransportModeOn = false;
        }

        /// <summary>
        /// The "*" subscription sends every topic to ProcessEvents for the queue. Topics listed
        /// below are also handled directly by their own method; for example,
        /// System/NetworkConnectionStatusChanged updates the docking station here and the network
        /// screens in the queue. System/BoardStarted has two handlers, OnCpuStart and
        /// OnPostCpuStart.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                //We want to subscribe to all events to be able to record them
                new EventSubscriberAttribute("*", ProcessEvents),
                //General events
                new EventSubscriberAttribute("System/BoardStarted",
                    OnCpuStart, OnPostCpuStart),
                new EventSubscriberAttribute("Security/Initialized", OnSecurityInitialized),
                new EventSubscriberAttribute("System/DockingDetection", OnDockingStationStateChange),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/NetworkConnectionStatusChanged", NetworkConnectionStatusChanged),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", NetworkActiveInterfaceChange),
                new EventSubscriberAttribute("System/CheckStorageAtBootup", OnStorageReady),
                new EventSubscriberAttribute("System/UploadingOnClearance", OnUploadingOnClearance),
                new EventSubscriberAttribute("System/FirmwareUpgradeResumed", OnFirmwareUpgradeResumed),
                new EventSubscriberAttribute("System/EnableDevMode", OnEnableDevMode)
            }.GetEnumerator();
        }

        /// <summary>
        /// Forwards the "enable" flag and the debug facade to ConfigureDevMode; an args object that
        /// is not EventManagerArgs throws here.
        /// </summary>
        private void OnEnableDevMode(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = e as EventManagerArgs;
            ConfigureDevMode(Convert.ToBoolean(eventArgs["enable"]), m_DebugFacade);
        }

        /// <summary>
        /// Stops the QR reader as a success once security is initialized, unless a QR configuration
        /// is still being applied.
        /// </summary>
        public void OnSecurityInitialized(object sender, string topicName, EventArgs e)
        {
            if (!ApplyQRCodeInProgress)
            {
                QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
            }
        }
        /// <summary>
        /// Runs after the base board-start handling: it starts the initial-setup QR scan if one is
        /// needed, then the function keys, then the docking station with the RTSP server.
        /// </summary>
        protected override void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            base.OnPostCpuStart(sender, topicName, e);

            if (InitialSetupNeeded)
                QrCodeHelperInst.StartQrCodeReader(QrCodeScanMode.InitialSetup);

            FunctionKeysWorkflow.Start();
            m_DockingStation?.Initialize(RtspServerInst);

            // Every board except BDRFK52 with product E40 takes this branch. Inside it, the
            // BDRFK52 check below therefore only matches BDRFK52 boards with another product.
            if (m_BoardType != BoardInfoBoardType.BDRFK52 || m_ProductId != BoardInfoProductId.E40)
            {
                // Force some values
                ManageSilentMode(Silent);
                PerceptHelper.EnableOnDemandRecording(m_ServiceManager);

                // m_RecordOnBootup is set by a queued System/RecordOnBoot event, and RecordOnBoot
                // is the stored setting; either one starts recording for every recording scenario.
                if (m_RecordOnBootup || RecordOnBoot)
                {
                    IEnumerable<FKBwcRecordingScenario> recordingScenarios = FunctionKeysWorkflow.Scenarios.OfType<FKBwcRecordingScenario>();
                    foreach (FKBwcRecordingScenario recordingScenario in recordingScenarios)
                    {
                        recordingScenario.StartRecordingOnBootup();
                    }
                }

                if (m_BoardType == BoardInfoBoardType.BDRFK52)
                {
                    ResumeAlwaysRecordIfAllowed();
                }
            }
            else if (!InitialSetupNeeded)
            {
                StartTransportMode();
            }
        }

        [EventSubscriber("System/DockingDetection")]
        public void OnDockingStationStateChange(object sender, string topicName, EventArgs e)
        {
            // stationState is required in the args; a missing value converts to false and is
            // treated as undocked.
            bool stationState = Convert.ToBoolean((e as EventManagerArgs).Args["stationState"]);

            if (m_DockingStation != null)
            {
                m_DockingStation.DockerFound = stationState;
                // A BLUB1 board with any product other than P30 switches to the Ethernet screen
                // only on docking. BDRFK52 boards run always-record handling on both docking and
                // undocking.
                if (stationState && m_BoardType == BoardInfoBoardType.BLUB1 && m_ProductId != BoardInfoProductId.P30)
                {
                    m_DisplayScreens.ActivateEthernetScreen();
                }
                else if (m_BoardType == BoardInfoBoardType.BDRFK52)
                {
                    HandleAlwaysRecordDockingStateChanged();
                }
            }
        }

        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            // The module name is compared without regard to case. The direct casts of "enable" and
            // "level" throw if those values are missing or of another type.
            if (string.Compare(args["module"] as string, "bodycam", true) == 0)
            {
                m_LogActive = (bool)args["enable"];
                m_LogLevel = (int)args["level"];
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION, "BodyCamService: Log Active set to {0} at level {1}.", m_LogActive, m_LogLevel);
                FunctionKeysWorkflow.OnActivateLog(m_LogActive, m_LogLevel);
                m_DockingStation?.OnActivateLog(m_LogActive);
            }
        }

        [EventSubscriber("System/NetworkActiveInterfaceChanged")]
        public void NetworkActiveInterfaceChange(object sender, string topicName, EventArgs e)
        {
            // The active interface name is passed straight to the docking station; nothing happens
            // when there is none.
            string activeInterface = (string)((EventManagerArgs)e)["activeInterface"];
            if (m_DockingStation != null)
            {
                m_DockingStation.ActiveInterface = activeInterface;
            }
        }

        [EventSubscriber("System/NetworkConnectionStatusChanged")]
        public void NetworkConnectionStatusChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            string type = Convert.ToString(args["type"]);
            string status = Convert.ToString(args["status"]);

            // Only ethernet reports change the docking station's EthernetConnected flag, and only
            // the "connected" status, compared without regard to case, counts as true.
            if (m_DockingStation != null && string.Equals(type, "ethernet", StringComparison.OrdinalIgnoreCase))
            {
                m_DockingStation.EthernetConnected = string.Equals(status, "connected", StringComparison.OrdinalIgnoreCase);
            }
        }

        [EventSubscriber("System/UploadingOnClearance")]
        public void OnUploadingOnClearance(object sender, string topicName, EventArgs e)
        {
            try
            {
                EventManagerArgs args = e as EventManagerArgs;
                // While m_ClearanceIsUploading is true, RefreshMainDisplayToDefault leaves the
                // normal warning layout, so this progress text is not overwritten.
                m_ClearanceIsUploading = (bool)args["enabled"];
                int currentEvidence = (int)args["currentevidence"];
                int totalEvidence = (int)args["totalevidence"];
                // Progress is shown as current/total, for example "Upload: 3/10 ", with the screen
                // kept on. When uploading stops or the total is 0, the default timeout returns and
                // the detail text is cleared.
                if (m_ClearanceIsUploading && totalEvidence > 0)
                {
                    m_DisplayScreens.DisplayTimeout = -1;
                    m_DisplayScreens.RefreshMainDetail(string.Format("Upload: {0}/{1} ", currentEvidence, totalEvidence));
                    m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                }
                else
                {
                    m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                    m_DisplayScreens.RefreshMainDetail("");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR, ex.ToString());
            }
        }

        [EventSubscriber("System/FirmwareUpgradeResumed")]
        public void OnFirmwareUpgradeResumed(object sender, string topicName, EventArgs e)
        {
            try
            {
                // Writes directly to the OLED manager instead of going through the Percept display
                // screens, placing the text at position (0, 1) and keeping the display on for
                // 60000 ms.
                var screen = new DisplayScreen(true);
                var line = new DisplayTextItem("Firm.Update...");
                screen.Add(0, 1, line);
                OledManager.GetInstance().DisplayOnTimeout = 60000;
                OledManager.GetInstance().Screen = screen;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR, ex.ToString());
            }
        }

        /// <summary>
        /// Privacy mode always mutes. Otherwise the two conditions below are complements of each
        /// other, so exactly one call is made: unmuted when undocked or when streaming is allowed
        /// in the dock, muted when docked without AllowRtspStream.
        /// </summary>
        private void ManageRtspLiveStreamAudio()
        {
            m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                $"ManageRtspLiveStreamAudio: IsPrivacyModeEnabled={IsPrivacyModeEnabled}, IsDocked={IsDocked}, AllowRtspStream={AllowRtspStream}");
            if (IsPrivacyModeEnabled)
            {
                MuteRtspAudio(true);
                return;
            }

            if (!IsDocked || (IsDocked && AllowRtspStream))
            {
                MuteRtspAudio(false);
            }

            if (IsDocked && !AllowRtspStream)
                MuteRtspAudio(true);
        }

        /// <summary>
        /// The timer is armed only when auto shutdown is enabled, the time is positive, no firmware
        /// upgrade is running, no media sink is registered and the cable is not known to be
        /// connected. Any other case cancels it.
        /// </summary>
        private void RefreshAutoShutdownTimer()
        {
            if (AutoShutdownEnabled && AutoShutdownTime > 0 && !m_FirmwareUpgradeStarted && m_RegistredStream < 1)
            {
                // A null m_UsbCableConnected, meaning no battery report has arrived yet, counts as
                // unplugged. AutoShutdownTime is in minutes, so 30 schedules 1800 seconds.
                if (!m_UsbCableConnected.HasValue || m_UsbCableConnected.Value == false)
                {
                    m_AutoShutdownTimer.ScheduleTaskInSeconds(AutoShutdownTime * 60);
                    return;
                }
            }
            m_AutoShutdownTimer.CancelTimer();
        }

        /// <summary>
        /// Works like RefreshAutoShutdownTimer but ignores registered streams.
        /// m_PowerOffShutdownScheduled exists only so the cancel message is logged once after a
        /// timer was started.
        /// </summary>
        private void RefreshPowerOffShutdownTimer()
        {
            if (PowerOffShutdownEnabled && PowerOffShutdownTime > 0 && !m_FirmwareUpgradeStarted)
            {
                if (!m_UsbCableConnected.HasValue || m_UsbCableConnected.Value == false)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                        $"PowerOffShutdown event: Shutdown timer started, after {PowerOffShutdownTime} minute(s) the device will shutdown.");
                    m_PowerOffShutdownScheduled = true;
                    m_PowerOffShutdownTimer.ScheduleTaskInSeconds(PowerOffShutdownTime * 60);
                    return;
                }
            }
            if (m_PowerOffShutdownScheduled)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_INFORMATION,
                    $"PowerOffShutdown event: Shutdown timer was canceled.");
                m_PowerOffShutdownScheduled = false;
            }
            m_PowerOffShutdownTimer.CancelTimer();
        }

        /// <summary>
        /// Both expiry handlers shut the device down with reason LowBattery; if the resulting
        /// System/RebootTriggered event carries that reason, the queue handler shows
        /// ShutdownLowBattery instead of Shutdown.
        /// </summary>
        private void OnAutoShutdownTimerExpired(object context, TimerEventArgs args)
        {
            SystemReboot.Reboot(true, RebootInfo.LowBattery);
        }

        private void OnPowerOffShutdownTimerExpired(object context, TimerEventArgs args)
        {
            m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_WARNING,
                $"PowerOffShutdown Triggered: Device received no power for {PowerOffShutdownTime} minute(s) and was shut down.");
            SystemReboot.Reboot(true, RebootInfo.LowBattery);
        }

        #region Private Methods

        /// <summary>
        /// Runs on whatever thread published the event. Args that are not EventManagerArgs are
        /// enqueued as null and skipped by the loop.
        /// </summary>
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Just enqueue for now
            m_EventQueue.Enqueue(e as EventManagerArgs);
        }

        /// <summary>
        /// The single consumer of m_EventQueue, so queued events are handled one at a time in
        /// arrival order. Each event is handled inside its own try, so one failing handler is
        /// logged and the loop carries on.
        /// </summary>
        private void ProcessNotificationQueued()
        {
            while (!m_StopProcessNotificationQueued)
            {
                try
                {
                    // Wait for next event
                    EventManagerArgs args = m_EventQueue.DequeueBlock(m_ProcessQueueTimeout);

                    // A null result, from a timeout or a non-EventManagerArgs event, just loops
                    // back so the stop flag is checked again.
                    if (args == null)
                        continue;

                    // Board start is the first point where mute mode is applied and the
                    // auto-shutdown timer is evaluated from the event thread.
                    if (args.TopicName == "System/BoardStarted")
                    {
                        UpdateMuteAudioMode();
                        RefreshAutoShutdownTimer();
                    }
                    else if (args.TopicName == "BCFunctionKey/StateChange")
                    {
                        if (FunctionKeysWorkflow != null)
                        {
                            // Any function-key change ends a running identify pattern and restores
                            // the default display timeout before the keys are evaluated.
                            if (m_IdentifyHaptics != null)
                            {
                                m_IdentifyHaptics.Stop();
                                m_IdentifyHaptics = null;
                                m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            }
                            FunctionKeysWorkflow.Evaluate();
                        }
                    }
                    else if (args.TopicName == "VideoInput/RecordingStateChanged")
                    {
                        HandleVideoInputRecordingStateChanged(args);
                    }
                    else if (args.TopicName == "Recorder/OnDemandRecording")
                    {
                        HandleRecorderOnDemandRecording(args);
                    }
                    else if (args.TopicName == "System/ResourcesChanged")
                    {
                        // The XML is parsed first, and that parse updates m_UsbCableConnected, so
                        // UpdateAccessPointMode then works from the latest cable state.
                        var indoxml = args["infoxml"] as XElement;
                        if (indoxml != null)
                        {
                            ManageSystemResourcesChanged(indoxml);
                        }

                        if (AutoAccessPoint)
                            UpdateAccessPointMode();
                    }
                    else if (args.TopicName == "System/Shutdown")
                    {
                        // Shutdown is the first check in both branches of
                        // RefreshMainDisplayToDefault, so its text wins over every other warning;
                        // the display stays on for 60000 ms.
                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                        m_DisplayScreens.DisplayTimeout = 60000;
                        m_Warning |= PerceptWarning.Shutdown;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (args.TopicName == "System/MicroCBooted")
                    {
                        // Assigns the current screen to itself, so the CurrentScreen setter runs
                        // again with the same value, and refreshes the LEDs after the
                        // microcontroller has booted.
                        m_DisplayScreens.CurrentScreen = m_DisplayScreens.CurrentScreen;
                        LedManagerInst.Refresh();
                    }
                    else if (args.TopicName == "System/RebootTriggered")
                    {
                        bool shutdown = Convert.ToBoolean(args["shutdown"]);
                        // The reason is parsed without regard to case; an unknown name throws, and
                        // the loop's catch logs it with no warning set.
                        RebootInfo info = (RebootInfo)Enum.Parse(typeof(RebootInfo), Convert.ToString(args["info"]), true);

                        // A low-battery shutdown sets ShutdownLowBattery, any other shutdown sets
                        // Shutdown, and a reboot sets Reboot.
                        if (shutdown && info == RebootInfo.LowBattery)
                        {
                            m_Warning |= PerceptWarning.ShutdownLowBattery;
                        }
                        else
                        {
                            if (shutdown)
                            {
                                m_Warning |= PerceptWarning.Shutdown;
                            }
                            else
                            {
                                m_Warning |= PerceptWarning.Reboot;
                            }
                        }

                        m_DisplayScreens.DisplayTimeout = 60000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (args.TopicName == "System/FirmwareUpgradeStarted")
                    {
                        // The display stays on for 600000 ms (10 minutes).
                        // m_FirmwareUpgradeStarted makes both refresh calls below cancel their
                        // shutdown timers for the length of the upgrade.
                        m_DisplayScreens.DisplayTimeout = 600000;
                        m_Warning |= PerceptWarning.FirmwareUpdate;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                        m_FirmwareUpgradeStarted = true;
                        RefreshAutoShutdownTimer();
                        RefreshPowerOffShutdownTimer();
                    }
                    else if (args.TopicName == "System/FirmwareUpgradeFailed")
                    {
                        // FirmwareUpdate is replaced by FirmwareUpdateFailed, a one-shot warning
                        // that RefreshMainDisplayToDefault clears after showing it once. The
                        // shutdown timers are then re-armed if their conditions hold.
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                        m_Warning &= ~PerceptWarning.FirmwareUpdate;
                        m_Warning |= PerceptWarning.FirmwareUpdateFailed;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                        m_FirmwareUpgradeStarted = false;
                        RefreshAutoShutdownTimer();
                        RefreshPowerOffShutdownTimer();
                    }
                    else if (args.TopicName == "System/ResetConfigurationInitiated")
                    {
                        m_DisplayScreens.DisplayTimeout = 60000;
                        m_Warning |= PerceptWarning.ResetConfiguration;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStarted")
                    {
                        // Clears any leftover QR message so the reader's own screen shows, and
                        // keeps the display on for 600000 ms while scanning.
                        m_QRCodeScanError = null;

                        m_DisplayScreens.DisplayTimeout = 600000;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;

                        LedManager.GetInstance().QRCodeMode(true);
                    }
                    else if (args.TopicName == "BodyCam/QrCodeReaderStopped")
                    {
                        // After a scan the wearer id, always-record and pre-recording permission
                        // are re-evaluated, because the QR reader state gates recording and a scan
                        // may have changed the configuration.
                        m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                        RefreshMainDisplayToDefault();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;

                        LedManager.GetInstance().QRCodeMode(false);
                        UpdateWearerId();
                        ResumeAlwaysRecordIfAllowed();
                        ForcePreRecordingEvaluation("QR scan stopped");

                        // On the BDRFK52 E40, transport mode starts after a QR reader stop unless it is already on.
                        if (m_BoardType == BoardInfoBoardType.BDRFK52 && m_ProductId == BoardInfoProductId.E40 && !m_TransportModeOn)
                        {
                            // Automatically start transport mode after first login
                            StartTransportMode();
                        }
                    }
                    else if (args.TopicName == "BodyCam/QrCodeConfigScanned")
                    {
                        // A scan counts as acceptable only when it is valid and the configuration
                        // is of the expected configuration type.
                        m_QRCodeScanError = null;

                        var isValid = Convert.ToBoolean(args["isValid"]);
                        var config = (IQrCodeConfiguration)args["config"];
                        AltetixQrCodeConfiguration ionCfg = config as AltetixQrCodeConfiguration;
                        bool qrCodeAcceptable = isValid && ionCfg != null;
                        var failureReason = (QrCodeFailureReason)Convert.ToInt32(args["failureReason"]);
                        // silent holds the stored setting from before the configuration is
                        // applied; that value alone decides whether silent hardware is restored at
                        // the end of this branch.
                        var silent = Silent;
                        if (silent)
                            ManageSilentMode(false);

                        m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_VERBOSE,
                            "QrCodeConfigScanned IsValid: {0} / qrCodeAcceptable: {1} / Type: {2}",
                            isValid, qrCodeAcceptable, config?.QrCodeType);
                        
                        // Sets m_QRCodeScanError to a failure or information text when one
                        // applies, and then shows it for QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC.
                        ManageScannedQRCode(isValid, qrCodeAcceptable, failureReason, ionCfg != null? ionCfg.InfoCode : QrCodeInfos.None);

                        if (isValid && qrCodeAcceptable)
                        {
                            ApplyAltetixQrCodeConfiguration(ionCfg);

                            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);

                            // After a good scan the reader is stopped unless initial setup is
                            // still needed; boards whose OEM id is ION_R stop it in either case.
                            if (!InitialSetupNeeded || BoardInfoWrapper.GetOemId() == BoardInfoOemId.ION_R)
                            {
                                QrCodeHelperInst.StopQrCodeReader(QrCodeStopReason.Sucess);
                            }
                        }
                        else
                        {
                            HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Short);
                            // A failed scan applies non-silent behaviour without changing the
                            // stored Silent setting. The ManageSilentMode(true) below turns the
                            // hardware silent again when it was on before the scan.
                            ManageSilentMode(false);

                            // A failed scan during the initial-setup scan stops the public-info
                            // scan with reason Sucess.
                            if (QrCodeHelperInst.QrCodeReaderStarted && QrCodeHelperInst.CurrentScanMode == QrCodeScanMode.InitialSetup)
                            {
                                StopQrCodePublicInfo(QrCodeStopReason.Sucess);
                            }
                        }
                        if (silent)
                            ManageSilentMode(true);
                    }
                    else if (args.TopicName == "System/RecordOnBoot")
                    {
                        // Only recorded here; OnPostCpuStart reads this flag together with
                        // RecordOnBoot.
                        m_RecordOnBootup = Convert.ToBoolean(args["active"]);
                        m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                            $"Event: {args.TopicName} ( active:{m_RecordOnBootup} )");
                    }
                    else if (args.TopicName == "Recorder/StorageStateChanged")
                    {
                        bool memoryFull = false;
                        // An event without a "full" value changes nothing. Each "full" event plays
                        // the error haptic, but the display is redrawn only when the ArchiveFull
                        // bit actually changes.
                        if (args["full"] != null)
                        {
                            memoryFull = Convert.ToBoolean(args["full"]);
                            var warningState = m_Warning;
                            if (memoryFull)
                            {
                                m_Warning |= PerceptWarning.ArchiveFull;
                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                            }
                            else
                            {
                                m_Warning &= ~PerceptWarning.ArchiveFull;
                            }
                            if (warningState != m_Warning)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            }
                        }
                        m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                            $"Event: {args.TopicName} ( full:{memoryFull} )");
                    }
                    else if (args.TopicName == "System/DriveListChanged")
                    {
                        if (args["action"] != null)
                        {
                            string action = Convert.ToString(args["action"]);
                            bool refreshDisplay = false;
                            m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                                "Event: System/DriveListChanged ( " + action + " )");
                            // "removed" sets StorageRemoved once and redraws. "ready" clears all
                            // four storage bits and redraws if any was set. "added" clears them
                            // with no redraw or haptic. Any other action does nothing.
                            if (action == "removed")
                            {
                                if (!m_Warning.HasFlag(PerceptWarning.StorageRemoved))
                                {
                                    m_Warning |= PerceptWarning.StorageRemoved;
                                    refreshDisplay = true;
                                }
                            }
                            else if (action == "ready")
                            {
                                if (m_Warning.HasFlag(PerceptWarning.StorageFull) ||
                                    m_Warning.HasFlag(PerceptWarning.StorageRemoved) ||
                                    m_Warning.HasFlag(PerceptWarning.ArchiveFull) ||
                                    m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
                                {
                                    m_Warning &= ~PerceptWarning.UnformattedStorage;
                                    m_Warning &= ~PerceptWarning.StorageRemoved;
                                    m_Warning &= ~PerceptWarning.StorageFull;
                                    m_Warning &= ~PerceptWarning.ArchiveFull;
                                    refreshDisplay = true;
                                }
                            }
                            else if (action == "added")
                            {
                                m_Warning &= ~PerceptWarning.UnformattedStorage;
                                m_Warning &= ~PerceptWarning.StorageRemoved;
                                m_Warning &= ~PerceptWarning.StorageFull;
                                m_Warning &= ~PerceptWarning.ArchiveFull;
                                refreshDisplay = false;
                            }

                            // The same error haptic marks both a removal and a recovery that
                            // changed the warnings.
                            if (refreshDisplay)
                            {
                                RefreshMainDisplayToDefault();
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                                HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.QRCodeError);
                            }
                        }
                    }
                    else if (args.TopicName == "System/GpsStatusChanged")
                    {
                        if (args["status"] != null)
                        {
                            // The status string is parsed without regard to case, and only Online
                            // counts as connected. The cached value lets ForceUpdateGpsStatus
                            // redraw the same state later.
                            bool hasGPS = ((GpsStatus)Enum.Parse(typeof(GpsStatus), (string)args["status"], true)) == GpsStatus.Online;
                            if (hasGPS)
                            {
                                m_DisplayScreens.RefreshGPSStatus(true);
                            }
                            else
                            {
                                m_DisplayScreens.RefreshGPSStatus(false);
                            }
                            m_GpsConnected = hasGPS;
                            m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                                $"Event: {args.TopicName} ( status:{args["status"]} )");
                        }
                    }
                    else if (args.TopicName == "System/NetworkConnectionStatusChanged")
                    {
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, false);
                    }
                    else if (args.TopicName == "System/NetworkActiveInterfaceChanged")
                    {
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, false);
                    }
                    else if (args.TopicName == "System/IpChange")
                    {
                        PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, false);
                    }
                    else if (args.TopicName == "System/Identify")
                    {
                        if (args["state"] != null)
                        {
                            // Identify lasts 30 seconds unless a duration is given; for example,
                            // 45 keeps the display on for 45000 ms. "on" restarts the pattern, any
                            // other state stops it and restores the default timeout.
                            int durationInSeconds = 30;
                            if (args["duration"] != null)
                            {
                                durationInSeconds = Convert.ToInt32(args["duration"]);
                            }

                            if (Convert.ToString(args["state"]) == "on")
                            {
                                m_IdentifyHaptics?.Stop();
                                m_IdentifyHaptics = HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Identify);

                                m_DisplayScreens.DisplayTimeout = durationInSeconds * 1000;
                                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                            }
                            else
                            {
                                if (m_IdentifyHaptics != null)
                                {
                                    m_IdentifyHaptics.Stop();
                                    m_IdentifyHaptics = null;
                                }

                                m_DisplayScreens.DisplayTimeout = m_DefaultDisplayTimeout;
                            }
                        }
                    }
                    else if (args.TopicName == "Configuration/ConfigurationChanged")
                    {
                        // Each changed attribute is matched by its full lower-case name with
                        // CompareTo, and several entries in one event are handled in turn.
                        List<ConfigurationChangedInfo> changedList = args["ChangedList"] as List<ConfigurationChangedInfo>;
                        if (changedList != null)
                        {
                            foreach (ConfigurationChangedInfo changedInfo in changedList)
                            {
                                if (changedInfo.AttributeName.CompareTo("system.orientationsensor.iscalibrated") == 0)
                                {
                                    PropertyDescription orientationIsCalibratedProperty =
                                        m_ServiceManager.GetPropertyDescription("system.orientationsensor.iscalibrated");
                                    // This path only clears OrientationNotCalibrated, when the
                                    // sensor now reads calibrated; it never sets the bit.
                                    if (orientationIsCalibratedProperty != null &&
                                        Convert.ToBoolean(orientationIsCalibratedProperty.Value))
                                    {
                                        m_Warning &= ~PerceptWarning.OrientationNotCalibrated;
                                        HapticFacade?.StartHapticsPattern(PredifinedHapticsPattern.Long);
                                        RefreshMainDisplayToDefault();
                                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                                    }
                                }
                                else if (changedInfo.AttributeName.CompareTo("system.cellular.type") == 0)
                                {
                                    PerceptHelper.UpdateNetworkScreens(m_NetScreenInfo, false);
                                }
                                else if (changedInfo.AttributeName.CompareTo(MUTE_AUDIO_PROPERTY_NAME) == 0)
                                {
                                    UpdateMuteAudioMode();
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.autoshutdownenabled") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.autoshutdowntime") == 0)
                                {
                                    RefreshAutoShutdownTimer();
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.disableshutdown") == 0)
                                {
                                    UpdateBtnShutdownDisableState();
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.alwaysrecord") == 0)
                                {
                                    //If alwaysRecord is active I want to turn it off
                                    //If disable I want to turn it on
                                    ContinuousRecordingTriggerInternal(!AlwaysRecord, true);
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.poweroffshutdownenabled") == 0)
                                {
                                    RefreshPowerOffShutdownTimer();
                                }
                                else if (changedInfo.AttributeName.CompareTo("bodycamera.poweroffshutdowntime") == 0)
                                {
                                    RefreshPowerOffShutdownTimer();
                                }
                            }
                        }
                    }
                    else if (args.TopicName == "Web/ServerReady")
                    {
                        RefreshDisplayScreenInformation();
                        m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                    }
                    else if (args.TopicName == "StreamManager/RegisterSink" ||
                             args.TopicName == "StreamManager/UnregisterSink")
                    {
                        // Only sinks whose Id starts with Rtp, MediaBufferCallback or
                        // MediaFileWriter are counted. For example, an RTP sink plus a file writer
                        // gives 2, and unregistering one leaves 1, so auto shutdown stays
                        // cancelled.
                        var id = args["Id"] as string;
                        if (id != null && (id.StartsWith("Rtp") || id.StartsWith("MediaBufferCallback") ||
                                                 id.StartsWith("MediaFileWriter")))
                        {
                            m_RegistredStream += (args.TopicName == "StreamManager/RegisterSink" ? 1 : -1);
                            RefreshAutoShutdownTimer();
                        }
                    }
                    else if (args.TopicName == "InputPin/StateChange")
                    {
                        // A change on an input pin re-runs the auto-shutdown checks.
                        RefreshAutoShutdownTimer();
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR,
                        "ProcessNotificationQueued exception {0}", ex);
                }

            }
        }



        /// <summary>
        /// Reads the current access-point setting and works out whether it should be up from the
        /// USB state, then writes and saves the property only when the two differ.
        /// </summary>
        private void UpdateAccessPointMode()
        {
            var accessPointProperty = m_ServiceManager.GetPropertyDescription("system.networkinterface_1.accesspoint");
            if (accessPointProperty != null)
            {
                var accessPointValue = Convert.ToBoolean(accessPointProperty.Value);
                var accessPointShouldBeUp = false;

                // On BLUB1 boards with OEM id ION_P, the access point also stays up when the USB
                // supply type is float, in addition to when the cable is unknown or unplugged.
                if (m_BoardType == BoardInfoBoardType.BLUB1 && m_OemId == BoardInfoOemId.ION_P)
                {
                    if (m_UsbCableConnected == null ||
                        m_UsbCableConnected.Value == false ||
                        Common.UsbHelper.SupplyType == PowerSupplyType.POWER_SUPPLY_TYPE_USB_FLOAT)
                    {
                        accessPointShouldBeUp = true;
                    }
                }
                // On is USB is unplug (Up)
                // Off if USB is plug (Down)
                else if (m_UsbCableConnected == null || m_UsbCableConnected.Value == false)
                {
                    accessPointShouldBeUp = true;
                }

                if (accessPointValue != accessPointShouldBeUp)
                {
                    var accessPointDescription = new PropertyDescription(
                        new PropertyName(accessPointProperty.Name, accessPointProperty.AlternateName),
                        accessPointShouldBeUp);
                    SystemService.SetProperties(new List<PropertyDescription> { accessPointDescription });
                    SystemService.SaveProperties(null);
                }
            }
        }

        /// <summary>
        /// Any recording state other than None counts as recording, and that flag is what
        /// EventRecordingTriggered receives.
        /// </summary>
        private void ToggleEventRecording()
        {
            bool isRecording = CurrentRecordingState != PerceptRecordingState.None;
            EventRecordingTriggered(isRecording);
        }

        private void UpdateStorageScreen()
        {
            List<StorageProfileInfo> listInfo = StorageManager.GetInstance().StorageProfileList();
            // An empty storage list raises StorageRemoved only after System/CheckStorageAtBootup
            // has set m_IsStorageReady; before that nothing is flagged.
            if (listInfo.Count == 0)
            {
                // Middleware reset or unformatted
                if (m_IsStorageReady)
                {
                    m_Warning |= PerceptWarning.StorageRemoved;
                    m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                }
                else
                {
                    // Not ready yet.. maybe hotplug, it's too early to up the flag.
                }
            }
            else
            {
                m_Warning &= ~PerceptWarning.StorageRemoved;

                bool unformatted = false;
                bool isFull = false;

                listInfo.ForEach(x =>
                {
                    // A volume named "Unformatted", compared without regard to case, marks the
                    // storage unformatted, and any full volume marks it full.
                    if (String.Compare(x.VolumeName, "Unformatted", true) == 0)
                    {
                        unformatted = true;
                    }
                    if (x.IsFull)
                    {
                        isFull = true;
                    }
                });

                if (unformatted)
                {
                    m_DisplayScreens.RefreshStorageStatus(true, false, true, 0);
                    m_Warning |= PerceptWarning.UnformattedStorage;
                }
                else
                {
                    m_Warning &= ~PerceptWarning.UnformattedStorage;
                }


                // When storage is both unformatted and full, this full-status refresh comes last
                // and is what the storage screen shows. With neither, no storage status is drawn
                // here; the level comes from ManageSystemResourcesChanged.
                if (isFull)
                {
                    m_DisplayScreens.RefreshStorageStatus(true, true, false, 0);
                    m_Warning |= PerceptWarning.StorageFull;
                }
                else
                {
                    m_Warning &= ~PerceptWarning.StorageFull;
                }
            }
        }

        private void ManageScannedQRCode(bool isValid,
            bool qrCodeAcceptable,
            QrCodeFailureReason failureReason, QrCodeInfos infoCode)
        {
            // Each failure reason maps to its own text key; BadId and BadWearerInfo share one
            // message, and reasons not listed fall back to the generic one.
            if (!isValid || !qrCodeAcceptable)
            {
                switch (failureReason)
                {
                    case QrCodeFailureReason.BadPassword:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidadminpassword");
                        break;
                    case QrCodeFailureReason.BadCloud:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidcloud");
                        break;
                    case QrCodeFailureReason.BadLanguage:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidlanguage");
                        break;
                    case QrCodeFailureReason.BadOemId:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidoemid");
                        break;
                    case QrCodeFailureReason.BadSilentMode:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidsilentmode");
                        break;
                    case QrCodeFailureReason.BadWifi:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifi");
                        break;
                    case QrCodeFailureReason.BadWifiPassword:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwifipassword");
                        break;
                    case QrCodeFailureReason.BadApn:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidaddnetwork");
                        break;
                    case QrCodeFailureReason.BadFormat:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidqrcode");
                        break;
                    case QrCodeFailureReason.SaveParamsFailed:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsaveparams");
                        break;
                    case QrCodeFailureReason.SetParamsFailed:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorsetparams");
                        break;
                    case QrCodeFailureReason.UnsupportedParam:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknownparams");
                        break;
                    case QrCodeFailureReason.BadId:
                    case QrCodeFailureReason.BadWearerInfo:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorinvalidwearerinfo");
                        break;
                    default:
                        m_QRCodeScanError = m_DisplayScreens.GetString("qrerrorunknown");
                        break;
                }
            }
            else if (infoCode == QrCodeInfos.ApnFound)
            {
                m_QRCodeScanError = m_DisplayScreens.GetString("qrapnfound");
            }
            else if (infoCode == QrCodeInfos.NoWifi)
            {
                m_QRCodeScanError = m_DisplayScreens.GetString("qrnoWifi");
            }
            // A non-null message puts RefreshMainDisplayToDefault into its QR layout, where the
            // text shows until the 5-second timer clears it.
            if (m_QRCodeScanError != null)
            {
                RefreshMainDisplayToDefault();
                m_DisplayScreens.CurrentScreen = PerceptScreens.Main;
                RefreshQrDisplayTimer();
            }
        }

        private void ManageSystemResourcesChanged(XElement root)
        {
            // Reads the memory resource's current value as a percentage. A missing or unparsable
            // value leaves memUsage at 0, so the memory reboot check below cannot trigger.
            string param = root.Elements("resource")
                .FirstOrDefault(x => x.Attribute("name").Value == "memory")?
                .Attribute("current")?.Value;

            int memUsage = 0;
            if (!string.IsNullOrWhiteSpace(param))
            {
                int.TryParse(param, out memUsage);
            }


            // A resource element without a name attribute throws in these lookups, and the event
            // loop's catch logs it.
            var resourceElement = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");
            if (resourceElement != null)
            {
                double invBatteryLevel = Convert.ToDouble(resourceElement.Attribute("level").Value);
                string batteryState = Convert.ToString(resourceElement.Attribute("status").Value);
                bool isPlugged = false;

                m_DisplayScreens.RefreshBatteryStatus(batteryState, invBatteryLevel);

                if (m_DockingStation != null)
                {
                    m_DockingStation.CurrentLevel = invBatteryLevel;
                    m_DockingStation.BatteryLevelAvailable = true;
                }

                try
                {
                    switch (batteryState)
                    {
                        case "Charging":
                        case "Plugged":
                            {
                                // The battery LED shows full from 99 percent while charging or
                                // plugged.
                                LedManagerInst.BatteryStatus(true, invBatteryLevel >= 99);
                                isPlugged = true;

                                bool skipMediumMemoryReboot = m_BoardType == BoardInfoBoardType.BLUB1 && m_OemId == BoardInfoOemId.ION_P;
                                // The reboot needs a battery above 95 percent and high memory use:
                                // over 85 percent normally, 95 percent or more on BLUB1 with OEM
                                // id ION_P. For example, 90 percent memory reboots other boards
                                // but not that one.
                                if (invBatteryLevel > 95 && (!skipMediumMemoryReboot && memUsage > 85 || memUsage >= 95))
                                {
                                    m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_FATAL,
                                    $"BodyCamService Memory too low ({memUsage}%), rebooting");
                                    SystemReboot.Reboot(false);
                                }
                                break;
                            }
                        case "Discharging":
                            {
                                LedManagerInst.BatteryStatus(false, false);
                                // While discharging, a docked device still counts as plugged for
                                // the shutdown timers and access point. An unsupported status
                                // leaves isPlugged false.
                                isPlugged = IsDocked;
                                break;
                            }
                        default:
                            {
                                m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_WARNING,
                                    "BodyCamService ignoring unsupported battery status '" + batteryState +
                                    "'.");
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_VERBOSE,
                        "ManageSystemResourcesChanged Exception ", ex);
                }

                // The first battery report always updates, since the field starts null; after that
                // the timers are refreshed only when the plugged state changes.
                if (m_UsbCableConnected == null || isPlugged != m_UsbCableConnected.Value)
                {
                    m_UsbCableConnected = isPlugged;
                    RefreshAutoShutdownTimer();
                    RefreshPowerOffShutdownTimer();
                }
            }

            // Storage level is drawn only when no storage warning is active, so a warning screen
            // is not overwritten by a level.
            if (!m_Warning.HasFlag(PerceptWarning.StorageFull) &&
                !m_Warning.HasFlag(PerceptWarning.StorageRemoved) &&
                !m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
            {
                var storageElement = root.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "storage");
                if (storageElement != null && storageElement.Attribute("totalphysic") != null)
                {
                    // Storage level changed
                    // formula
                    // drive level = (((totalphysic -availablephysic)/totalphysic)*100)

                    string[] storageInfo = storageElement.Attribute("totalphysic").Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (storageInfo.Length > 3)
                    {
                        var available = Convert.ToDouble(storageInfo[1]);
                        var total = Convert.ToDouble(storageInfo[2]);
                        if (total == 0)
                        {
                            m_DisplayScreens.RefreshStorageStatus(false, false, false, 0);
                            m_Warning |= PerceptWarning.StorageRemoved;
                        }
                        else
                        {
                            var storageLevel = Math.Round(((total - available) / total) * 100);
                            m_DisplayScreens.RefreshStorageStatus(true, false, false, (int)storageLevel);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Applies DisableShutdown to the power control; both a refused call and a missing facade
        /// are only logged.
        /// </summary>
        private void UpdateBtnShutdownDisableState()
        {
            if (m_PowerControlFacade != null)
            {
                if (!m_PowerControlFacade.SetShutdownDisable(DisableShutdown))
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR,
                        "BodyCamService::UpdateBtnShutdownDisableState - Error changing the state of the Shutdown functionality");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.TRACEMODULE_PERCEPT, TraceLevel.TRACELEVEL_ERROR,
                    "BodyCamService::UpdateBtnShutdownDisableState - Failed to get reference to the PowerControl.");
            }
        }

        /// <summary>
        /// Marks storage as ready, which lets UpdateStorageScreen raise StorageRemoved when the
        /// storage list is empty.
        /// </summary>
        [EventSubscriber("System/CheckStorageAtBootup")]
        private void OnStorageReady(object sender, string topicName, EventArgs e)
        {
            m_IsStorageReady = true;
        }

        /// <summary>
        /// Applies silent mode to the command system, LEDs, haptics and display without writing the
        /// stored Silent setting, then fires BCSilentMode/StateChange synchronously with "on" or
        /// "off".
        /// </summary>
        private void ManageSilentMode(bool active)
        {
            m_CmdSystemManager?.SetSilentMode(active);
            LedManager.GetInstance().SetSilentMode(active);
            HapticFacade?.SetDisable(active);
            m_DisplayScreens.RefreshSilentModeStatus(active);

            // Fire event for recorder
            EventManagerArgs eventManagerArgs = new EventManagerArgs("bcservice");
            eventManagerArgs["state"] = active ? "on" : "off";
            EventManager.GetInstance().Fire("bcservice", "BCSilentMode/StateChange", eventManagerArgs);
        }

        /// <summary>
        /// Runs on the timer's thread when the QR message period ends; clearing the message lets
        /// RefreshMainDisplayToDefault go back to its normal layout.
        /// </summary>
        private void TimerQrRefreshDisplay(object context, TimerEventArgs args)
        {
            m_QRCodeScanError = null;
            RefreshMainDisplayToDefault();
        }

        /// <summary>
        /// Each call schedules the timer again for QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC seconds.
        /// </summary>
        public void RefreshQrDisplayTimer()
        {
            m_QrRefreshDisplayTimer.ScheduleTaskInSeconds(QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC);
        }

        /// <summary>
        /// With no wearer id the display uses DefaultDisplayLanguage; with one, it uses
        /// CurrentWearerLanguage.
        /// </summary>
        private void UpdateOledLanguage()
        {
            if (string.IsNullOrWhiteSpace(CurrentWearerId))
            {
                // Oled should display default.
                m_DisplayScreens.Language = DefaultDisplayLanguage;
            }
            else
            {
                // Oled should display the wearer language since the wearer exists
                m_DisplayScreens.Language = CurrentWearerLanguage;
            }

            m_Logger.Log(TraceModule.TRACEMODULE_BODYCAM, TraceLevel.TRACELEVEL_INFORMATION,
                "UpdateOledLanguage: The OLED Language is set to {0}", m_DisplayScreens.Language.ToString());
        }

        #region OLED

        /// <summary>
        /// The normal layout is used only when no QR scan is running, no clearance upload is in
        /// progress and there is no QR message; otherwise the QR layout in the else branch below is
        /// drawn.
        /// </summary>
        private void RefreshMainDisplayToDefault()
        {
            if (!QrCodeHelperInst.QrCodeReaderStarted && !m_ClearanceIsUploading && string.IsNullOrEmpty(m_QRCodeScanError))
            {
                // With no warnings it shows the recording status under m_RecordingStateLock:
                // continuous recording, event recording, or not recording.
                if (m_Warning == PerceptWarning.None)
                {
                    lock (m_RecordingStateLock)
                    {
                        m_DisplayScreens.RefreshWarningStatus(null);

                        if (CurrentRecordingState == PerceptRecordingState.CRecording)
                        {
                            m_DisplayScreens.RefreshRecordingStatus(true, false);
                        }
                        else if (CurrentRecordingState == PerceptRecordingState.ERecording)
                        {
                            m_DisplayScreens.RefreshRecordingStatus(true, true);
                        }
                        else
                        {
                            m_DisplayScreens.RefreshRecordingStatus(false, false);
                        }
                    }
                }
                else
                {
                    // ShutdownLowBattery is drawn first but is overwritten if Shutdown is also
                    // set; the rest follow the else-if chain, so only the first matching warning
                    // is shown.
                    if (m_Warning.HasFlag(PerceptWarning.ShutdownLowBattery))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdownlowbat"));
                    }

                    if (m_Warning.HasFlag(PerceptWarning.Shutdown))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.Privacy))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("privacy"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportDischarge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdischarge"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportCharge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportcharge"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.TransportCharge))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("transportdisconnect"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.QrWifiConnecting))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("qrconnectingwifi"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.ResetConfiguration))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.StorageFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.ArchiveFull))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragefull"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.StorageRemoved))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("enostorage"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.UnformattedStorage))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("estoragenotinit"));
                    }
                    // REBOOT
                    else if (m_Warning.HasFlag(PerceptWarning.Reboot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("reboot"));
                    }
                    // FIRM_UP_FAIL
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdateFailed))
                    {
                        // FirmwareUpdateFailed, Snapshot and RecorderNotReady are cleared once
                        // shown, but only when no warning earlier in the chain is set. For
                        // example, with Snapshot and StorageFull both set, storage full is shown
                        // and the Snapshot bit remains.
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdatefailed"));
                        m_Warning &= ~PerceptWarning.FirmwareUpdateFailed;
                    }
                    // SNAPSHOT
                    else if (m_Warning.HasFlag(PerceptWarning.Snapshot))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("snapshot"));
                        m_Warning &= ~PerceptWarning.Snapshot;
                    }
                    // IMU_UNCALIBRATED
                    else if (m_Warning.HasFlag(PerceptWarning.OrientationNotCalibrated))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("uncalibratedMagnetometer"));
                    }
                    // Recorder is not ready
                    else if (m_Warning.HasFlag(PerceptWarning.RecorderNotReady))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("recordernotready"));
                        m_Warning &= ~PerceptWarning.RecorderNotReady;
                    }
                }
            }
            else
            {
                // QR code reader screen
                if (!String.IsNullOrEmpty(m_QRCodeScanError))
                { 
                    m_DisplayScreens.RefreshMainDetail(m_QRCodeScanError);
                    return;
                }

                // Priority screens
                if (m_Warning.HasFlag(PerceptWarning.Shutdown) ||
                    m_Warning.HasFlag(PerceptWarning.ResetConfiguration) || m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                {
                    if (m_Warning.HasFlag(PerceptWarning.Shutdown))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("shutdown"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.FirmwareUpdate))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("firmwareupdate"));
                    }
                    else if (m_Warning.HasFlag(PerceptWarning.ResetConfiguration))
                    {
                        m_DisplayScreens.RefreshWarningStatus(m_DisplayScreens.GetString("loaddefault"));
                    }
                }
                // QR code
                else
                {
                    // A user-started scan shows its prompt; otherwise the initial-setup prompt is
                    // shown while setup is still needed.
                    if (QrCodeHelperInst.QrCodeReaderStarted && !QrCodeHelperInst.CurrentScanMode.HasFlag(QrCodeScanMode.InitialSetup))
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qruseronlystarted"));
                        return;
                    }

                    if (InitialSetupNeeded)
                    {
                        m_DisplayScreens.RefreshMainDetail(m_DisplayScreens.GetString("qrinitialstarted"));
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the GPS indicator from the state cached by the last System/GpsStatusChanged
        /// event.
        /// </summary>
        private void ForceUpdateGpsStatus()
        {
            m_DisplayScreens.RefreshGPSStatus(m_GpsConnected);
        }

        #endregion

        /// <summary>
        /// Data-transfer watcher registration is delegated to the docking station through its
        /// IDataTransferWatcher implementation, and the id it returns goes back to the caller.
        /// </summary>
        public string Register(IDataTransferStatus client)
        {
            return ((IDataTransferWatcher)m_DockingStation).Register(client);
        }

        public void Unregister(string id)
        {
            ((IDataTransferWatcher)m_DockingStation).Unregister(id);
        }

        #endregion

        #region Vars

        /// <summary>
        /// How long, in seconds, a QR scan message stays on screen before TimerQrRefreshDisplay
        /// clears it.
        /// </summary>
        private const int QR_REFRESH_DISPLAY_TIMER_INTERVAL_SEC = 5;
        
        /// <summary>
        /// Filled by ProcessEvents from any publishing thread and drained only by the
        /// ProcessNotificationQueued thread.
        /// </summary>
        private readonly SampleBlockingQueue<EventManagerArgs> m_EventQueue =
            new SampleBlockingQueue<EventManagerArgs>();

        /// <summary>
        /// Dequeue timeout in milliseconds; it limits how long an idle event loop takes to see the
        /// stop flag.
        /// </summary>
        private readonly int m_ProcessQueueTimeout = 250;
        private bool m_StopProcessNotificationQueued;
        /// <summary>
        /// Pool thread id of the event loop; -1 means not started or already stopped.
        /// </summary>
        private int m_ThreadId = -1;

        private IPerceptDisplayScreens m_DisplayScreens;
        private PowerControlFacade m_PowerControlFacade;
        private DebugFacade m_DebugFacade;
        /// <summary>
        /// Display timeout in milliseconds that is restored after uploads, QR scans, identify and a
        /// failed firmware upgrade.
        /// </summary>
        private readonly int m_DefaultDisplayTimeout = 10000;
        /// <summary>
        /// Handle of the running identify haptic pattern; it is stopped by a function-key change or
        /// by an identify "off".
        /// </summary>
        private IHapticsActionInstance m_IdentifyHaptics;
        /// <summary>
        /// A non-null value switches RefreshMainDisplayToDefault to the QR layout and is shown as
        /// the main detail text.
        /// </summary>
        private string m_QRCodeScanError = null;
        /// <summary>
        /// Last docking state, passed by ref so PerceptHelper can compare it with each new
        /// broadcast.
        /// </summary>
        private DockerState m_DockerOldState = DockerState.INVALID_STATE;

        private bool m_RecordOnBootup;
        private bool m_GpsConnected;
        /// <summary>
        /// Bit set of active warnings, changed by the event loop, the transport thread and several
        /// handlers; RefreshMainDisplayToDefault reads it to choose what the screen shows.
        /// </summary>
        private PerceptWarning m_Warning = PerceptWarning.None;
        private IonTimer m_AutoShutdownTimer;
        private IonTimer m_PowerOffShutdownTimer;
        private bool m_PowerOffShutdownScheduled;
        /// <summary>
        /// While true, both refresh methods cancel their shutdown timers.
        /// </summary>
        private bool m_FirmwareUpgradeStarted;
        /// <summary>
        /// Number of counted media sinks currently registered; any value of 1 or more cancels auto
        /// shutdown.
        /// </summary>
        private int m_RegistredStream = 0;

        private BodyCamDockingStation m_DockingStation;
        private bool m_LogActive;
        private int m_LogLevel;
      

        /// <summary>
        /// True from StartTransportMode until the transport thread exits or Shutdown clears it;
        /// BatteryTransportModeOn refuses to start again while it is set.
        /// </summary>
        private bool m_TransportModeOn = false;
        /// <summary>
        /// False during the move into the 28 to 30 percent band; true once the thread is only
        /// watching the cable.
        /// </summary>
        private bool m_TransportModeBatLevelPhaseDone = false;
        private readonly bool m_ContinuousRecEnabled;
        /// <summary>
        /// Set by Shutdown to end the transport loop's 250 ms wait; StartTransportMode resets it
        /// before each run.
        /// </summary>
        private readonly ManualResetEvent m_TransportModeReset = new ManualResetEvent(false);
        private int m_TransportModeThreadId = -1;

        private bool m_IsStorageReady;
        /// <summary>
        /// Null until the first battery report; the shutdown timers and access-point logic treat
        /// null as unplugged.
        /// </summary>
        private bool? m_UsbCableConnected;
        private PerceptHelper.UpdateNetworkScreensInfo m_NetScreenInfo;
        private bool m_ClearanceIsUploading;
        /// <summary>
        /// Set by Shutdown so CacheCleanShellThread's wait returns and its loop ends.
        /// </summary>
        private readonly ManualResetEvent m_CacheCleanShellReset = new ManualResetEvent(false);
        private int m_CacheCleanShellThreadId = -1;
        private IonTimer m_QrRefreshDisplayTimer;

        #endregion
    }
}
