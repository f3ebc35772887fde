/*
 * Runs the body-cam side of a recorder service: deciding when video recording may start or stop,
 * reacting to recorder and dock events, sending snapshot events, and applying settings scanned
 * from QR codes. Start and stop requests from triggers and handlers land in one
 * pending-instruction slot under a lock, and a single worker thread takes the newest request and
 * makes the recorder's start and stop calls. A generation counter marks each request, so anything
 * queued before a later invalidation is dropped, both before and after the recorder call. Dock
 * state, privacy mode, the QR reader, initial setup and wearer-ID rules feed one blocking check
 * that every start path consults. Service references come in stages: board identity and core
 * singletons in the constructor, system and LED services in Initialize, then media, snapshot, GPS,
 * RTSP and event services in the CPU-start handlers. Recording calls need the worker thread
 * started, and snapshot calls need OnCpuStart to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;
using Ion.Services.Core.Haptics;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios;
using Ion.Services.Core.PerceptServices.QrCodeHelper;
using Ion.Services.Core.PerceptServices.QrCodeHelper.Interfaces;
using Ion.Services.Media.Common;
using Action = System.Action;

namespace Ion.Services.Core.PerceptServices.Common
{
    /// <summary>
    /// Subclasses supply product behaviour through the abstract members (support flags, silent
    /// mode, screens, function-key scenarios) and by overriding the virtual dock, privacy and
    /// wearer properties that the shared logic below reads.
    /// </summary>
    internal abstract class BaseBodyCamService : BaseService, IBodyCamService
    {
        protected const int WEARERID_MAXLENGTH = 24;
        /// <summary>
        /// Name of the audio-input mute property, read both to mirror the mute state onto the LEDs
        /// and to toggle muting.
        /// </summary>
        protected const string MUTE_AUDIO_PROPERTY_NAME = "audioinput_1:0.mute";

        protected readonly IServiceManager m_ServiceManager;
        protected readonly IProductManager m_ProductManager;
        protected readonly CmdSystemManager m_CmdSystemManager;

        /// <summary>
        /// Board identity is read once at construction. Only the OEM value is used here, to choose
        /// the QR parser set.
        /// </summary>
        protected readonly BoardInfoOemId m_OemId;
        protected readonly BoardInfoBoardType m_BoardType;
        protected readonly BoardInfoProductId m_ProductId;

        /// <summary>
        /// Wakes the instruction worker. Because it is auto-reset, several Set calls made before
        /// the worker wakes collapse into a single wake, and the worker then takes only the newest
        /// instruction.
        /// </summary>
        private readonly AutoResetEvent m_RecordingInstructionEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guards m_LatestRecState, the pending instruction slot, m_RecordingGeneration and
        /// m_PendingEventStopGeneration. It is a Monitor lock, so the nested helper calls made
        /// while it is already held re-enter it without blocking.
        /// </summary>
        protected readonly object m_RecordingStateLock = new object();
        /// <summary>
        /// Thread-manager id of the instruction worker. -1 means no worker is running, and
        /// StopRecordingInstructionProcessing treats that as nothing to stop.
        /// </summary>
        protected int m_RecordingInstructionThreadId = -1;
        /// <summary>
        /// Read by the worker loop at least every 250 ms, so setting it ends the loop within one
        /// wait timeout or at once when the event is also set.
        /// </summary>
        protected bool m_StopRecordingInstructionProcessing;

        /// <summary>
        /// Last recording state this class has set. Read it under m_RecordingStateLock, either
        /// directly or through CurrentRecordingState.
        /// </summary>
        private PerceptRecordingState m_LatestRecState;
        /// <summary>
        /// Holds at most one instruction. A newer request overwrites any older one the worker has
        /// not yet taken, so only the most recent intent is carried out.
        /// </summary>
        private PerceptHelper.RecordingInstruction m_PendingRecordingInstruction;
        /// <summary>
        /// Backing value for IsPrivacyModeEnabled. It is written only by ApplyPrivacyMode.
        /// </summary>
        private bool m_PrivacyEnabled;
        /// <summary>
        /// Incremented whenever earlier pending work should become stale: forced replacement,
        /// event-recording start and invalidation. An instruction runs only while its Generation
        /// still equals this value.
        /// </summary>
        private int m_RecordingGeneration;
        /// <summary>
        /// Generation of an event-recording start still waiting for the recorder to report "on". -1
        /// means no such start is pending. While it equals the current generation, the matching
        /// stop is deferred until CompleteEventRecordingStart.
        /// </summary>
        private int m_PendingEventStopGeneration = -1;

        public abstract bool IsSilentModeSupported { get; }
        public abstract bool IsPrivacyModeSupported { get; }
        public abstract bool IsMuteModeSupported { get; }
        public abstract bool IsPreRecordingAllowed { get; }
        public abstract bool Silent { get; set; }
        public abstract bool IsContinuousRecordingEnabled { get; }

        protected abstract void OnCurrentRecordingStateChanged();
        protected abstract void OnRecorderNotReady();
        public abstract void RefreshDisplayScreenInformation();

        protected abstract void ShowRecordingInstructionScreen();

        public abstract void OnFKScenario(PerceptFKScenarios fkScenario);
        public abstract bool ForceOffload();
        public abstract void BatteryTransportModeOn();

        protected QrCodeHelper.QrCodeHelper QrCodeHelperInst { get; private set; }
        protected IMediaProvider MediaProvider { get; private set; }
        protected IEventManager EventManagerInst { get; private set; }
        protected ISnapshotRecorder SnapshotRecorder { get; private set; }
        protected IGpsManager GpsManagerInst { get; private set; }
        protected ISystemService SystemService { get; private set; }
        protected ILedManager LedManagerInst { get; private set; }
        protected IRtspServer RtspServerInst { get; private set; }
        protected IService AudioInputManager { get; private set; }
        protected bool ApplyQRCodeInProgress { get; set; }
        protected FunctionKeysWorkflow FunctionKeysWorkflow { get; private set; }

        /// <summary>
        /// Acquires singletons and board identity. The QR parser set depends on the OEM: that OEM
        /// also gets the extra parser, and every other board gets only the Altetix parser. Any
        /// missing dependency throws, so a constructed instance always has all four.
        /// </summary>
        protected BaseBodyCamService(string componentName, bool registerProperties) : base(componentName, registerProperties)
        {
            m_ServiceManager = Ion.Framework.Core.ServiceManager.GetInstance();
            m_ProductManager = ProductManager.GetInstance();
            m_OemId = BoardInfoWrapper.GetOemId();
            m_BoardType = BoardInfoWrapper.GetBoardType();
            m_ProductId = BoardInfoWrapper.GetProductId();
            m_CmdSystemManager = new CmdSystemManager();

            if (m_OemId == BoardInfoOemId.Velrolor)
            {
                QrCodeHelperInst = QrCodeHelper.QrCodeHelper.CreateInstance(new List<IQrCodeParser>
                {
                    new GarsavikQrCodeParser(m_Logger),
                    new AltetixQrCodeParser(m_Logger, m_ServiceManager)
                });
            }
            else
            {
                QrCodeHelperInst = QrCodeHelper.QrCodeHelper.CreateInstance(new List<IQrCodeParser>
                {
                    new AltetixQrCodeParser(m_Logger, m_ServiceManager)
                });
            }

            if (QrCodeHelperInst == null)
            {
                throw new InvalidOperationException("Failed to create QR Code Helper instance.");
            }

            if (m_ServiceManager == null)
            {
                throw new InvalidOperationException("Failed to acquire ServiceManager instance.");
            }

            if (m_ProductManager == null)
            {
                throw new InvalidOperationException("Failed to acquire ProductManager instance.");
            }

            if (m_CmdSystemManager == null)
            {
                throw new InvalidOperationException("Failed to acquire CmdSystemManager instance.");
            }
        }

        /// <summary>
        /// Turns dev mode on or off through the debug facade, then runs a device shell script. Any
        /// failure is logged and swallowed, so callers never see an exception from here.
        /// </summary>
        protected void ConfigureDevMode(bool enable, IDebugFacade debugFacade)
        {
            try
            {
                if (debugFacade == null)
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Error, "Cannot configure devmode: debug control is unavailable.");
                    return;
                }

                debugFacade.EnableDevMode(enable);
                string stdout = string.Empty;
                string stderr = string.Empty;
                // A non-zero exit code is only logged, together with the captured stdout and
                // stderr. Dev mode has already been changed on the facade by this point and stays
                // changed.
                int result = LinuxHelper.ExecuteLinuxCommandEx("/system/bin/sh /data/local/tmp/altetix/scripts/AndroidAdbCtrl.sh", ref stdout, ref stderr);
                
                if (result != 0)
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Error, "AndroidAdbCtrl.sh failed with result {0}. stdout: {1}, stderr: {2}", result, stdout, stderr);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Error, "ConfigureDevMode exception: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Base default is undocked. Every dock check below (ShouldBlockRecording, UpdateWearerId,
        /// OnDockingStateChanged, CanSetWearerId) goes through this property, so subclasses must
        /// override it to report the real dock state.
        /// </summary>
        public virtual bool IsDocked => false;

        /// <summary>
        /// Base default refuses recording while docked, and the setter discards the value. A
        /// subclass must override both accessors to make the setting persist.
        /// </summary>
        public virtual bool AllowRecordWhenDocked
        {
            get => false;
            set { }
        }

        public PerceptRecordingState CurrentRecordingState
        {
            get
            {
                lock (m_RecordingStateLock)
                {
                    return m_LatestRecState;
                }
            }

            // The lock covers only the field write. The callback runs after the lock is released
            // here, but most callers in this class already hold m_RecordingStateLock, so in those
            // paths OnCurrentRecordingStateChanged runs with the lock held.
            protected set
            {
                lock (m_RecordingStateLock)
                {
                    m_LatestRecState = value;
                }

                OnCurrentRecordingStateChanged();
            }
        }

        public virtual bool IsPrivacyModeEnabled => m_PrivacyEnabled;

        public virtual bool WearerIdRequired { get; set; }
        public virtual bool WearerIdResetWhenCharging { get; set; }
        public virtual string CurrentWearerId { get; set; }

        public virtual bool AlwaysRecord { get; set; }
        public virtual string CurrentWearerLanguage { get; set; }

        /// <summary>
        /// Handles the event-recording key. When the recorder is not ready, the subclass's
        /// OnRecorderNotReady is called. Wearer-ID and blocking checks apply only to starts, so a
        /// stop always gets through once the recorder is ready.
        /// </summary>
        public void EventRecordingTriggered(bool stop = false)
        {
            if (!RecorderReady())
            {
                OnRecorderNotReady();
                return;
            }

            if (!stop && ShouldValidateWearerIdBeforeRecording && !IsWearerIdSatisfied())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "EventRecordingTriggered: Recording start blocked - WearerId required but not set.");
                return;
            }

            if (!stop && ShouldBlockRecording())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "EventRecordingTriggered: Recording blocked (Docked/QR/Privacy active).");
                return;
            }

            if (stop)
            {
                // A stop is queued with CRecording as the state whatever kind of recording is
                // running, so the worker passes the continuous flag as true to
                // StopOnDemandRecording. Nothing is queued when already idle.
                if (CurrentRecordingState != PerceptRecordingState.None)
                {
                    SetPendingRecordingInstruction(PerceptRecordingState.CRecording, false, true, true);
                }
            }

            else
            {
                if (CurrentRecordingState == PerceptRecordingState.CRecording)
                {
                    // During continuous recording an event press changes nothing: the worker sees
                    // the state is already CRecording, skips the recorder call and only sends the
                    // snapshot event. Example: state CRecording, press, and a "crecording"
                    // snapshot goes out with no new recording.
                    SetPendingRecordingInstruction(PerceptRecordingState.CRecording, true, true, true);
                }

                else if (CurrentRecordingState == PerceptRecordingState.ERecording)
                {
                    // A second press during event recording asks for the stop. If the recorder has
                    // not yet confirmed the start, ScheduleEventRecordingStop does nothing and the
                    // stop is queued once the start is confirmed.
                    ScheduleEventRecordingStop();
                }

                else
                {
                    // From idle this begins an event cycle: it queues a start and records which
                    // generation must later be stopped.
                    SetPendingEventRecordingStart();
                }
            }
        }

        /// <summary>
        /// External continuous triggers are ignored while AlwaysRecord is set. Internal callers
        /// such as StopRecordingIfActive and ResumeAlwaysRecordIfAllowed call
        /// ContinuousRecordingTriggerInternal directly and so bypass this check.
        /// </summary>
        public virtual void ContinuousRecordingTriggered(bool stop, bool sendEvent)
        {
            if (AlwaysRecord)
            {
                return;
            }

            ContinuousRecordingTriggerInternal(stop, sendEvent);
        }

        protected Ion.Services.Core.Haptics.HapticFacade HapticFacade { get; set; }
        protected string DefaultWearerLanguage { get; set; }

        /// <summary>
        /// Subclasses may return false to let recordings start without a wearer ID.
        /// </summary>
        protected virtual bool ShouldValidateWearerIdBeforeRecording => true;

        /// <summary>
        /// Optional hook invoked by the worker, before ShowRecordingInstructionScreen, after a
        /// start instruction has actually changed the state.
        /// </summary>
        protected virtual Action RecordingInstructionRefreshAction => null;
        protected IMediaRecorder MediaRecorderInst { get; set; }

        /// <summary>
        /// Captures one JPEG from the main video input, writes it to file through the snapshot
        /// recorder and fires a snapshot event with the current GPS fix. It needs OnCpuStart to
        /// have supplied SnapshotRecorder, MediaProvider and GpsManagerInst, and does nothing when
        /// snapshots are disabled for that input.
        /// </summary>
        public void SendRecordSnapshot(string token, string topic)
        {
            if (!SnapshotRecorder.IsSnapshotEnabled("videoinput_1:0"))
            {
                return;
            }

            bool burstMode = SnapshotRecorder.IsBurstModeEnabled("videoinput_1:0");
            // Burst mode applies only to the function-key snapshot topic. The
            // recording-instruction worker uses the continuous-recording topic, so its snapshots
            // are always single.
            if (burstMode && topic == "BCFunctionKey/Snapshot")
            {
                StartBurstMode(token, topic);
                return;
            }

            MemoryStream ms = null; 

            ms = new MemoryStream();
            MediaProvider.RequestJpegToStream("videoinput_1:0", ms);

            // Rewinds the stream so the snapshot recorder reads the JPEG from its first byte.
            ms.Position = 0;
            IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Verbose, "Snapshot file recording STARTED");

            DateTime snapshotQueuedTime = default;

            SnapshotRecorder.SnapshotRecordToFile("videoinput_1:0", ms, snapshotQueuedTime);

            // The same stream is passed on. SendSnapshotEvent rewinds it again and copies its
            // bytes into the event.
            SendSnapshotEvent(ms, GpsManagerInst.GpsPosition, topic, token);
        }
        #region IBodyCam

        /// <summary>
        /// Returns an empty list before InitializeFunctionKeysWorkflow has run. Otherwise it
        /// returns a new read-only copy, so later changes to the workflow's scenarios do not show
        /// through a list a caller already holds.
        /// </summary>
        public IReadOnlyList<IFKScenarioDescription> FKScenarios
        {
            get
            {
                if (FunctionKeysWorkflow == null)
                {
                    return Array.Empty<IFKScenarioDescription>();
                }

                return FunctionKeysWorkflow.Scenarios.Cast<IFKScenarioDescription>().ToList().AsReadOnly();
            }
        }

        public void IoRemap(int io1, int io2)
        {
            FunctionKeysWorkflow.IoRemap(io1, io2);
        }

        /// <summary>
        /// Does nothing while no haptic facade is set, including after Shutdown.
        /// </summary>
        public void SendHapticsFeedback(PredifinedHapticsPattern pattern)
        {
            HapticFacade?.StartHapticsPattern(pattern);
        }
        /// <summary>
        /// Every failure path marks this component critical with an internal-error code in the
        /// health-check manager before returning false, so a false result is always reflected in
        /// health state.
        /// </summary>
        public override bool Initialize()
        {
            if (!base.Initialize())
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }

            // The system service is looked up by name and cast. A missing service and a service of
            // the wrong type both leave it null and fail initialization.
            SystemService = m_ServiceManager.GetService("SystemService") as ISystemService;
            LedManagerInst = LedManager.GetInstance();


            if (SystemService == null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Fatal, "BaseBodyCamService: SystemService instance not acquired.");

                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }

            if (LedManagerInst == null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Fatal, "BaseBodyCamService: LedManager instance not acquired.");

                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Event-handler signature. It resolves the RTSP server and event manager once the CPU
        /// reports post-start, and throws when either is missing instead of continuing with a
        /// partial set.
        /// </summary>
        protected virtual void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            RtspServerInst = m_ServiceManager.GetService("RtspServerService") as IRtspServer;
            EventManagerInst = Ion.Framework.Core.EventManager.GetInstance();

            if (RtspServerInst == null)
            {
                throw new InvalidOperationException("Failed to acquire RTSP Server instance.");
            }

            if (EventManagerInst == null)
            {
                throw new InvalidOperationException("Failed to acquire EventManager instance.");
            }
        }

        /// <summary>
        /// The workflow is built with whatever HapticFacade is set at this moment, so a subclass
        /// must assign HapticFacade before calling this.
        /// </summary>
        protected bool InitializeFunctionKeysWorkflow(bool hapticsOnButtonPressed)
        {
            FunctionKeysWorkflow = new FunctionKeysWorkflow(HapticFacade, hapticsOnButtonPressed);

            return FunctionKeysWorkflow != null;
        }

        /// <summary>
        /// Stops the always-record resume thread with a 2000 ms timeout, then disposes the
        /// function-key workflow, the QR helper and the haptic facade, and clears each reference
        /// before handing off to the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            if (m_ResumeAlwaysRecordThreadId != -1)
            {
                // The flag is set before StopThread so that WaitAndResumeAlwaysRecord leaves its
                // polling loop and skips its start trigger.
                m_StopResumeAlwaysRecord = true;
                Ion.Framework.Helpers.ThreadManager.GetInstance().StopThread(m_ResumeAlwaysRecordThreadId, 2000);
                m_ResumeAlwaysRecordThreadId = -1;
            }

            FunctionKeysWorkflow?.Dispose();
            FunctionKeysWorkflow = null;

            QrCodeHelperInst.Dispose();
            QrCodeHelperInst = null;

            HapticFacade?.Dispose();
            HapticFacade = null;

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Resolves the snapshot recorder, video provider, recorder and GPS manager when the CPU
        /// starts. Until this has run, the worker's recorder calls are skipped through the
        /// null-conditional operator and snapshot calls would fail.
        /// </summary>
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            SnapshotRecorder = m_ServiceManager.GetService("SnapshotRecorderService") as ISnapshotRecorder;
            MediaProvider = m_ServiceManager.GetService("VideoInputManagerService") as IMediaProvider;
            MediaRecorderInst = m_ServiceManager.GetService("RecorderService") as IMediaRecorder;
            GpsManagerInst = GpsManager.GetInstance();

            if (SnapshotRecorder == null)
            {
                throw new InvalidOperationException("Failed to acquire SnapshotRecorder instance.");
            }
            
            if (MediaProvider == null)
            {
                throw new InvalidOperationException("Failed to acquire MediaProvider instance.");
            }
            if (MediaRecorderInst == null)
            {
                throw new InvalidOperationException("Failed to acquire MediaRecorder instance.");
            }
            if (GpsManagerInst == null)
            {
                throw new InvalidOperationException("Failed to acquire GpsManager instance.");
            }

        }

        /// <summary>
        /// Starts the single worker that consumes recording instructions. Leftover pending work is
        /// cleared first so an instruction from a previous run is not executed.
        /// </summary>
        protected void StartRecordingInstructionProcessing(string threadName)
        {
            lock (m_RecordingStateLock)
            {
                m_PendingRecordingInstruction = null;
                m_PendingEventStopGeneration = -1;
            }

            m_StopRecordingInstructionProcessing = false;
            IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
            // The pool thread runs ProcessRecordingInstructions until
            // m_StopRecordingInstructionProcessing is set.
            m_RecordingInstructionThreadId = threadManager.GetPoolThread(
                threadManager.SystemThreadPoolId,
                threadName,
                new System.Threading.ThreadStart(ProcessRecordingInstructions),
                true,
                null);
        }

        /// <summary>
        /// Does nothing when no worker is running. Otherwise it sets the stop flag, drops any
        /// pending instruction and wakes the worker so it sees the flag without waiting for the 250
        /// ms timeout, then gives StopThread 1000 ms.
        /// </summary>
        protected void StopRecordingInstructionProcessing(IThreadManager threadManager)
        {
            if (m_RecordingInstructionThreadId == -1)
            {
                return;
            }

            m_StopRecordingInstructionProcessing = true;
            lock (m_RecordingStateLock)
            {
                m_PendingRecordingInstruction = null;
                m_PendingEventStopGeneration = -1;
            }
            m_RecordingInstructionEvent.Set();
            threadManager.StopThread(m_RecordingInstructionThreadId, 1000);
            m_RecordingInstructionThreadId = -1;
        }

        /// <summary>
        /// Continuous-recording path shared by external triggers, blocking workflows and
        /// always-record resume. Unlike EventRecordingTriggered, it returns silently when the
        /// recorder is not ready.
        /// </summary>
        protected virtual void ContinuousRecordingTriggerInternal(bool stop, bool sendEvent)
        {
            if (!RecorderReady())
            {
                return;
            }

            if (!stop && ShouldValidateWearerIdBeforeRecording && !IsWearerIdSatisfied())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "ContinuousRecordingTriggerInternal: Recording start blocked - WearerId required but not set.");
                return;
            }

            if (!stop && ShouldBlockRecording())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "ContinuousRecordingTriggerInternal: Recording blocked (Docked/QR/Privacy active).");
                return;
            }

            if (stop)
            {
                // A stop is queued only when some recording state is set. The sendEvent flag
                // controls whether the worker also fires a snapshot event after stopping.
                if (CurrentRecordingState != PerceptRecordingState.None)
                {
                    SetPendingRecordingInstruction(PerceptRecordingState.CRecording, false, sendEvent, true);
                }

                return;
            }

            // Every continuous start replaces the pending event cycle, so a continuous request
            // cancels a deferred event stop that has not been queued yet.
            SetPendingRecordingInstruction(PerceptRecordingState.CRecording, true, sendEvent, true);
        }

        /// <summary>
        /// Writes the single pending slot and wakes the worker. The instruction is stamped with the
        /// generation current after any increment, so it stays valid until something bumps the
        /// generation again.
        /// </summary>
        private void SetPendingRecordingInstruction(PerceptRecordingState state, bool startRecording, bool sendSnapshotEvent, bool replacePendingEventCycle = false)
        {
            lock (m_RecordingStateLock)
            {
                // Replacing the cycle bumps the generation, which makes every instruction already
                // handed to or held by the worker stale, and clears any deferred event stop.
                if (replacePendingEventCycle)
                {
                    m_PendingEventStopGeneration = -1;
                    m_RecordingGeneration++;
                }

                m_PendingRecordingInstruction = new PerceptHelper.RecordingInstruction
                {
                    BCRecState = state,
                    StartRecording = startRecording,
                    SendSnapshotEvent = sendSnapshotEvent,
                    Generation = m_RecordingGeneration
                };

                // Signalled inside the lock, so the worker cannot take the slot between the write
                // and the wake.
                m_RecordingInstructionEvent.Set();
            }
        }

        /// <summary>
        /// Example: generation 3 becomes 4, the pending event-stop generation becomes 4, and an
        /// ERecording start stamped 4 is queued. The nested SetPendingRecordingInstruction call
        /// re-enters the lock already held here.
        /// </summary>
        private void SetPendingEventRecordingStart()
        {
            lock (m_RecordingStateLock)
            {
                m_RecordingGeneration++;
                m_PendingEventStopGeneration = m_RecordingGeneration;
                SetPendingRecordingInstruction(PerceptRecordingState.ERecording, true, true);
            }
        }

        /// <summary>
        /// Called when the recorder confirms an event start. It queues the deferred ERecording stop
        /// only if that start's generation is still current, so a start that was superseded or
        /// invalidated gets no stop.
        /// </summary>
        protected void CompleteEventRecordingStart()
        {
            lock (m_RecordingStateLock)
            {
                if (m_PendingEventStopGeneration == -1 || m_PendingEventStopGeneration != m_RecordingGeneration)
                {
                    return;
                }

                // The stop keeps the same generation, because replacement is not requested, and
                // then the deferred marker is cleared so this stop is queued only once.
                SetPendingRecordingInstruction(PerceptRecordingState.ERecording, false, true);
                m_PendingEventStopGeneration = -1;
            }
        }

        /// <summary>
        /// Queues the ERecording stop right away unless an event start is still waiting for
        /// confirmation. In that case the stop is left to CompleteEventRecordingStart.
        /// </summary>
        private void ScheduleEventRecordingStop()
        {
            lock (m_RecordingStateLock)
            {
                if (m_PendingEventStopGeneration != -1)
                {
                    return;
                }

                SetPendingRecordingInstruction(PerceptRecordingState.ERecording, false, true);
            }
        }

        /// <summary>
        /// Drops the pending instruction and any deferred event stop, and bumps the generation so
        /// an instruction the worker has already taken is discarded at its next generation check.
        /// </summary>
        private void InvalidatePendingRecordingInstruction()
        {
            lock (m_RecordingStateLock)
            {
                m_RecordingGeneration++;
                m_PendingEventStopGeneration = -1;
                m_PendingRecordingInstruction = null;
            }
        }

        /// <summary>
        /// Worker loop. Exceptions from a single instruction are logged and the loop keeps running,
        /// so one failed instruction does not stop later ones from being processed.
        /// </summary>
        private void ProcessRecordingInstructions()
        {
            while (!m_StopRecordingInstructionProcessing)
            {
                try
                {
                    // The 250 ms timeout lets the loop re-check the stop flag even when nothing
                    // signals the event.
                    if (!m_RecordingInstructionEvent.WaitOne(250))
                    {
                        continue;
                    }

                    PerceptHelper.RecordingInstruction instruction;

                    // Takes and clears the slot under the lock, so an instruction is processed at
                    // most once and a request arriving afterwards fills the now empty slot.
                    lock (m_RecordingStateLock)
                    {
                        instruction = m_PendingRecordingInstruction;
                        m_PendingRecordingInstruction = null;
                    }

                    if (instruction != null)
                    {
                        ProcessRecordingInstruction(instruction);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Runs in three phases. Under the lock it validates the instruction and updates the state;
        /// outside the lock it calls the recorder; under the lock again it rechecks validity before
        /// any screen refresh or snapshot event.
        /// </summary>
        private void ProcessRecordingInstruction(PerceptHelper.RecordingInstruction instruction)
        {
            bool shouldDispatchRecordingAction = false;
            bool stateChanged = false;
            bool shouldSendSnapshotEvent;

            lock (m_RecordingStateLock)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Verbose, $"ProcessRecordingInstruction: {instruction.BCRecState} : {instruction.StartRecording} - latest: {m_LatestRecState}");

                // Any generation bump since the instruction was queued, from a later request, a
                // recorder report or invalidation, causes it to be skipped completely.
                if (instruction.Generation != m_RecordingGeneration)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Verbose, $"Ignoring stale recording instruction: {instruction}");
                    return;
                }

                if (instruction.StartRecording)
                {
                    // Starting into the state already held makes no recorder call and no state
                    // change, though a requested snapshot event is still sent.
                    if (m_LatestRecState != instruction.BCRecState)
                    {
                        CurrentRecordingState = instruction.BCRecState;
                        shouldDispatchRecordingAction = true;
                        stateChanged = true;
                    }
                }
                else
                {
                    // Stops dispatch only while a recording state is set. A stop arriving when
                    // already idle returns early and sends no snapshot event.
                    if (m_LatestRecState != PerceptRecordingState.None)
                    {
                        shouldDispatchRecordingAction = true;
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Verbose, $"Ignoring stale recording stop instruction: {instruction.BCRecState}");
                        return;
                    }
                }

                shouldSendSnapshotEvent = instruction.SendSnapshotEvent;
            }

            // The recorder is called outside the lock, so recorder notifications handled on other
            // threads can take m_RecordingStateLock during the call.
            if (shouldDispatchRecordingAction)
            {
                if (instruction.StartRecording)
                {
                    MediaRecorderInst?.StartOnDemandRecording("videoinput_1:0", "127.0.0.1");
                }
                else
                {
                    // The final argument is true only for CRecording instructions, which separates
                    // a continuous stop from an event stop.
                    MediaRecorderInst?.StopOnDemandRecording("videoinput_1:0", "127.0.0.1", instruction.BCRecState == PerceptRecordingState.CRecording);
                }
            }

            // Recorder handlers may have invalidated this instruction while the recorder call ran,
            // for example because the recorder reported "off". In that case the screen and
            // snapshot follow-ups are skipped.
            lock (m_RecordingStateLock)
            {
                if (instruction.Generation != m_RecordingGeneration)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Verbose, $"Recording instruction invalidated during dispatch: {instruction}");
                    return;
                }
            }

            // Screen updates happen only when a start actually changed the state, not for stops or
            // repeated starts.
            if (stateChanged)
            {
                RecordingInstructionRefreshAction?.Invoke();
                ShowRecordingInstructionScreen();
            }

            if (shouldSendSnapshotEvent)
            {
                // The token names the kind of recording the instruction was about: "crecording"
                // for continuous, "erecording" otherwise.
                string token = instruction.BCRecState == PerceptRecordingState.CRecording
                    ? "crecording"
                    : "erecording";
                SendRecordSnapshot(token, "BCFunctionKey/ContinuousRecording");
            }
        }

        /// <summary>
        /// Reacts to on-demand recording notifications from the recorder. Only an "on" from a
        /// client other than the local one this class uses for its own calls has any effect.
        /// </summary>
        protected void HandleRecorderOnDemandRecording(EventManagerArgs notification)
        {
            // The local client string is the one this class passes to Start and
            // StopOnDemandRecording, so the service's own requests count as internal.
            bool isClientExternal = string.Equals(Convert.ToString(notification["client"]), "127.0.0.1") == false;
            bool isClientStarting = (string.Equals(Convert.ToString(notification["state"]), "on") && isClientExternal) ? true : false;
            lock (m_RecordingStateLock)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose,
                    $"Recorder_OnDemandRecording: {notification["state"]} - CurrentRecordingState: {m_LatestRecState} - client: {notification["client"]}");

                if (isClientStarting)
                {
                    // An external start takes over. Pending instructions and any deferred event
                    // stop are discarded, so the recording is not stopped by this class's event
                    // cycle.
                    InvalidatePendingRecordingInstruction();
                    if (m_LatestRecState == PerceptRecordingState.ERecording)
                    {
                        // A running event recording is relabelled as continuous, which makes a
                        // later stop pass the continuous flag to the recorder.
                        CurrentRecordingState = PerceptRecordingState.CRecording;
                    }
                }

                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose,
                    $"Recorder_OnDemandRecording 2: {notification["state"]} - CurrentRecordingState: {m_LatestRecState}");
            }
        }

        /// <summary>
        /// Mirrors the recorder's actual recording state. State changes happen under the lock,
        /// while LED updates and subclass callbacks run after it is released.
        /// </summary>
        protected void HandleVideoInputRecordingStateChanged(EventManagerArgs notification)
        {
            bool recStarted = string.Equals(Convert.ToString(notification["state"]), "on");
            bool shouldStart = false;

            lock (m_RecordingStateLock)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose,
                    $"VideoInput_RecordingStateChanged 1: {notification["state"]} - CurrentRecordingState: {m_LatestRecState}");

                if (recStarted)
                {
                    if (ShouldBlockRecording())
                    {
                        m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, $"Recording started while blocked by Docked/QR/Privacy. Force-stopping.");
                        // The state is set to CRecording first so the queued stop passes the
                        // worker's not-idle check and is sent as a continuous stop. The forced
                        // replacement also discards any pending start.
                        CurrentRecordingState = PerceptRecordingState.CRecording;
                        SetPendingRecordingInstruction(PerceptRecordingState.CRecording, false, false, true);
                    }
                    else
                    { 
                        // A state already set by the worker (ERecording or CRecording) is kept.
                        // Only a recording that started without a request from this class, while
                        // idle, is labelled continuous.
                        shouldStart = true;
                        if (m_LatestRecState == PerceptRecordingState.None)
                        {
                            CurrentRecordingState = PerceptRecordingState.CRecording;
                        }

                        // Confirms a pending event start. That queues the deferred ERecording stop
                        // for this generation.
                        if (m_PendingEventStopGeneration == m_RecordingGeneration)
                        {
                            CompleteEventRecordingStart();
                        }
                    }
                }
                else
                {
                    // When the recorder reports "off", every pending instruction and deferred stop
                    // is discarded and the state becomes None, whatever was queued.
                    InvalidatePendingRecordingInstruction();
                    CurrentRecordingState = PerceptRecordingState.None;
                }

                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose,
                    $"VideoInput_RecordingStateChanged 2: {notification["state"]} - CurrentRecordingState: {m_LatestRecState}");
            }

            // A blocked "on" that was force-stopped matches neither branch, so the LEDs and the
            // recording callbacks are left unchanged for it.
            if (shouldStart)
            {
                LedManagerInst.StartRecording();
            }
            else if (!recStarted)
            {
                LedManagerInst.StopRecording();
            }
            
            if (shouldStart)
            {
                OnRecordingStateChanged(true);
            }
            else if (!recStarted)
            {
                // After recording ends, the wearer-ID scan is re-evaluated and always-record may
                // immediately queue a new continuous start.
                UpdateWearerId();
                OnRecordingStateChanged(false);
                ResumeAlwaysRecordIfAllowed();
            }
        }

        /// <summary>
        /// Hook for subclasses. The base class does nothing, and it runs outside
        /// m_RecordingStateLock.
        /// </summary>
        protected virtual void OnRecordingStateChanged(bool recordingStarted)
        {
        }

        /// <summary>
        /// A QR helper that is null, as after Shutdown, counts as a reader that is not running.
        /// </summary>
        protected bool ShouldBlockRecording()
        {
            // Blocks recording if the device is docked (and docking isn't explicitly allowed),
            // if the initial setup is still needed, if a QR code scan is in progress, or if privacy mode is enabled.
            if ((!IsDocked || AllowRecordWhenDocked)
                && !InitialSetupNeeded
                && !(QrCodeHelperInst?.QrCodeReaderStarted ?? false))
            {
                return IsPrivacyModeEnabled;
            }

            return true;
        }

        /// <summary>
        /// Stops through the internal continuous path with no snapshot event, so it works even
        /// while AlwaysRecord is on.
        /// </summary>
        protected void StopRecordingIfActive()
        {
            if (CurrentRecordingState != PerceptRecordingState.None)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Info, "Recording stopped by blocking workflow");
                ContinuousRecordingTriggerInternal(true, false);
            }
        }

        /// <summary>
        /// Queues a continuous start with a snapshot event when always-record is on and nothing is
        /// blocking. The recorder readiness check happens inside
        /// ContinuousRecordingTriggerInternal.
        /// </summary>
        protected void ResumeAlwaysRecordIfAllowed()
        {
            if (AlwaysRecord && !ShouldBlockRecording())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Info, "Resuming AlwaysRecord");
                ContinuousRecordingTriggerInternal(false, true);
            }
        }

        /// <summary>
        /// Only stores the flag. Subclasses override this to apply the mode to the hardware.
        /// </summary>
        protected virtual void ApplyPrivacyMode(bool enable)
        {
            m_PrivacyEnabled = enable;
        }

        /// <summary>
        /// A request is ignored when the product has no silent mode.
        /// </summary>
        protected virtual void ApplyQrCodeSilentMode(bool silentModeEnabled)
        {
            if (IsSilentModeSupported)
            {
                Silent = silentModeEnabled;
            }
        }

        public virtual void PrivacyTriggered(bool enable)
        {
            // The flag is re-read through IsPrivacyModeEnabled after applying, so an override that
            // refuses the change decides which branch runs.
            ApplyPrivacyMode(enable);
            if (IsPrivacyModeEnabled)
            {
                StopRecordingIfActive();
            }
            else
            {
                // When privacy is turned off, AlwaysRecord guarantees to restore to recording state immediately
                ResumeAlwaysRecordIfAllowed();
            }
        }

        /// <summary>
        /// Fires asynchronously on the pre-recording permission topic, with the given text in the
        /// "reason" argument.
        /// </summary>
        protected void ForcePreRecordingEvaluation(string reason)
        {
            EventManagerArgs args = new EventManagerArgs(m_ComponentName);
            args["reason"] = reason;
            Ion.Framework.Core.EventManager.GetInstance().FireAsync(
                m_ComponentName,
                "System/ForcePreRecordingPermissionEvaluation",
                args);
        }

        /// <summary>
        /// Returns false when the readiness property is not registered. Otherwise it converts the
        /// property's value with Convert.ToBoolean.
        /// </summary>
        protected bool RecorderReady()
        {
            bool ready = false;

            PropertyDescription prop = m_ServiceManager.GetPropertyDescription("videoinput_1:0.recording.isready");

            if (prop != null)
            {
                ready = Convert.ToBoolean(prop.Value);
            }

            return ready;
        }

        /// <summary>
        /// Volatile because it is written by dock handling and Shutdown and read by the polling
        /// resume thread.
        /// </summary>
        protected volatile bool m_StopResumeAlwaysRecord;
        /// <summary>
        /// Thread-manager id of the resume thread. -1 means none is running.
        /// </summary>
        protected int m_ResumeAlwaysRecordThreadId = -1;

        /// <summary>
        /// Runs on a pool thread. It polls recorder readiness every 500 ms, then starts continuous
        /// recording unless it was cancelled or recording is blocked by then.
        /// </summary>
        protected void WaitAndResumeAlwaysRecord()
        {
            while (!m_StopResumeAlwaysRecord)
            {
                bool isRecorderReady = RecorderReady();

                if (isRecorderReady)
                {
                    break;
                }

                Thread.Sleep(500);
            }

            // Blocking is checked again after the wait, because dock, privacy or QR state may have
            // changed while the thread was polling.
            if (m_StopResumeAlwaysRecord || ShouldBlockRecording())
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Info, "WaitAndResumeAlwaysRecord: Recording blocked (Docked/QR/Privacy active).");
                return;
            }

            ContinuousRecordingTriggerInternal(false, true);
        }

        /// <summary>
        /// Only matters while always-record is on. Docking cancels a pending resume; undocking with
        /// nothing blocking starts a resume thread that waits for the recorder.
        /// </summary>
        protected void HandleAlwaysRecordDockingStateChanged()
        {
            if (!AlwaysRecord)
            {
                return;
            }

            IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();

            if (IsDocked)
            {
                // The flag is set even when no thread id is recorded, so a resume thread that is
                // still winding down still skips its start.
                m_StopResumeAlwaysRecord = true;
                if (m_ResumeAlwaysRecordThreadId != -1)
                {
                    threadManager.StopThread(m_ResumeAlwaysRecordThreadId, 1000);
                    m_ResumeAlwaysRecordThreadId = -1;
                }
            }
            else if (!ShouldBlockRecording())
            {
                // The flag is cleared before the thread starts, otherwise the new thread would
                // return at once.
                m_StopResumeAlwaysRecord = false;
                m_ResumeAlwaysRecordThreadId = threadManager.GetPoolThread(
                    threadManager.SystemThreadPoolId,
                    "BodyCamServiceResumeAlwaysRecord",
                    new System.Threading.ThreadStart(WaitAndResumeAlwaysRecord),
                    true,
                    null);
            }
        }

        /// <summary>
        /// Copies the current mute property onto the LED state. Nothing changes when the property
        /// is not registered.
        /// </summary>
        protected void UpdateMuteAudioMode()
        {
            PropertyDescription muteAudioModeProp = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            if (muteAudioModeProp != null)
            {
                bool muteAudioModeEnabled = Convert.ToBoolean(muteAudioModeProp.Value);
                LedManagerInst.SetMuteAudioMode(muteAudioModeEnabled);
            }
        }

        /// <summary>
        /// Flips the audio-input mute property by reading the current value and setting its
        /// negation on the audio-input service.
        /// </summary>
        protected void ToggleMuteAudio()
        {
            if (AudioInputManager == null)
            {
                // The audio-input service is resolved on first use and kept.
                AudioInputManager = m_ServiceManager.GetService("AudioInputManagerService");
            }

            // Get service property
            PropertyDescription muteAudioModeProp = m_ServiceManager.GetPropertyDescription(MUTE_AUDIO_PROPERTY_NAME);
            if (muteAudioModeProp != null)
            {
                // Toggle property value
                bool muteEnabled = Convert.ToBoolean(muteAudioModeProp.Value);
                bool newMuteEnabled = !muteEnabled;
                // The new property reuses the existing property's name and alternate name, so it
                // addresses the same setting.
                var propertyToSet = new PropertyDescription(new PropertyName(muteAudioModeProp.Name, muteAudioModeProp.AlternateName), newMuteEnabled);

                // Set property
                AudioInputManager.SetProperties(new List<PropertyDescription> { propertyToSet });
            }
        }

        /// <summary>
        /// Resolves the RTSP server on first use when OnPostCpuStart has not already done so, then
        /// switches stream audio off or on.
        /// </summary>
        protected void MuteRtspAudio(bool mute)
        {
            if (RtspServerInst == null)
            {
                RtspServerInst = m_ServiceManager.GetService("RtspServerService") as IRtspServer;
            }

            if (mute)
            {
                RtspServerInst.DisableAudio();
            }
            else
            {
                RtspServerInst.EnableAudio();
            }
        }

        /// <summary>
        /// An unknown answer (null) from the product manager counts as unsupported.
        /// </summary>
        protected bool IsAutoShutdownSupported()
        {
            return m_ProductManager.IsFeatureSupported("autoshutdown") ?? false;
        }

        /// <summary>
        /// Fires a snapshot event from the "bcservice" source. A null stream leaves "data" unset,
        /// and a null GPS position leaves all GPS fields at their defaults.
        /// </summary>
        protected static void SendSnapshotEvent(MemoryStream ms, IGpsPosition gpsPosition, string topic, string token)
        {
            EventManagerArgs args = new EventManagerArgs(DateTime.UtcNow, "bcservice");
            if (ms != null)
            {
                ms.Position = 0;
                // ToArray copies the whole buffer whatever the position, so the event gets the
                // full JPEG.
                args["data"] = ms.ToArray();
            }

            args.TopicName = topic;
            args["token"] = token;
            // Defaults are written first so every event carries the same GPS keys. Without a fix,
            // the status is NoSatellites and every number is 0.
            args["gps.ticks"] = 0;
            args["gps.status"] = GpsStatus.NoSatellites.ToString();
            args["gps.acc"] = 0;
            args["gps.speed"] = 0;
            args["gps.latitude"] = 0;
            args["gps.longitude"] = 0;
            args["gps.heading"] = 0;
            args["gps.accuracy"] = 0;

            if (gpsPosition != null)
            {
                args["gps.ticks"] = gpsPosition.Timestamp.Ticks;
                args["gps.status"] = gpsPosition.Status.ToString();
                args["gps.acc"] = gpsPosition.Acceleration;
                args["gps.speed"] = gpsPosition.Speed;
                args["gps.latitude"] = gpsPosition.Latitude;
                args["gps.longitude"] = gpsPosition.Longitude;
                args["gps.heading"] = gpsPosition.Heading;
                args["gps.accuracy"] = gpsPosition.Accuracy;
            }

            Ion.Framework.Core.EventManager.GetInstance().Fire(
                "bcservice", topic, args);
        }

        #endregion


        /// <summary>
        /// Initial setup counts as needed until the access-control service reports security as
        /// initialized. While that holds, recording is blocked and the QR reader is not stopped.
        /// </summary>
        protected static bool InitialSetupNeeded => !AccessControlService.IsSecurityInitialized;

        /// <summary>
        /// Re-evaluates the wearer-ID QR scan when undocked, and in every case asks for a new
        /// pre-recording evaluation.
        /// </summary>
        protected void UpdateWearerId()
        {
            if (!IsDocked)
            {
                // A missing or blank wearer ID that is required starts the scan.
                // StartQrCodePublicInfo also stops recording and disables privacy mode.
                if (!IsWearerIdSatisfied())
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose, $"Starting or updating Wearer ID scan mode! WearerIdRequired={WearerIdRequired}. QRCodeStarted={QrCodeHelperInst.QrCodeReaderStarted}. CurrentWearerId Empty? {string.IsNullOrWhiteSpace(CurrentWearerId)}");
                    StartQrCodePublicInfo();
                }
                else if (QrCodeHelperInst.QrCodeReaderStarted 
                    && QrCodeHelperInst.CurrentScanMode.HasFlag(QrCodeScanMode.WearerIdRequired) 
                    && !ApplyQRCodeInProgress)
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose, "Wearer ID is No longer Required, stopping the Wearer ID scan QR mode");
                    // The reader is stopped only when its mode includes the wearer-ID flag and no
                    // QR configuration is being applied. A reader started for other purposes, or
                    // one whose result is still being applied, keeps running.
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
            }
            // Fired whether docked or not, so pre-recording permission is re-evaluated after every
            // wearer-ID check.
            ForcePreRecordingEvaluation(@"WearerIdChanged");
        }
        protected void OnDockingStateChanged()
        {
            // When docked: recording stops unless docked recording is allowed, the wearer ID is
            // erased if reset-on-charge is set, and any QR scan is stopped. When undocked, the
            // scan need is re-evaluated instead.
            if (IsDocked)
            {
                if (!AllowRecordWhenDocked)
                {
                    StopRecordingIfActive();
                }

                if (WearerIdResetWhenCharging)
                {
                    // Clearing, saving and notifying happen only when an ID actually exists, so
                    // docking with a blank ID sends no configuration event.
                    if (!string.IsNullOrWhiteSpace(CurrentWearerId))
                    {
                        m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose, "Erasing Wearer ID!");
                        CurrentWearerId = string.Empty;
                        SaveProperties();
                        SendWearerIdUpdateEvent();
                    }
                }

                if (QrCodeHelperInst.QrCodeReaderStarted)
                {
                    StopQrCodePublicInfo(QrCodeStopReason.UserDemand);
                }
            }
            else
            {
                UpdateWearerId();
            }
        }

        /// <summary>
        /// Whitespace counts as no ID. Example: required with "  " gives false; not required gives
        /// true for any value.
        /// </summary>
        protected bool IsWearerIdSatisfied()
        {
            return !WearerIdRequired || !string.IsNullOrWhiteSpace(CurrentWearerId);
        }

        /// <summary>
        /// Clearing (null or empty) is always allowed. A non-empty value, even whitespace only, is
        /// refused while docked with reset-on-charge on, since docking would erase it.
        /// </summary>
        protected bool CanSetWearerId(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (IsDocked && WearerIdResetWhenCharging)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "Cannot set WearerId while docked with WearerIdResetWhenCharging enabled.");
                return false;
            }

            return true;
        }
        
        protected void SendWearerIdUpdateEvent()
        {
            var propertyList = new List<Ion.Framework.Helpers.ConfigurationChangedInfo>();
            // Describes the changed wearer-ID property by reflection and by
            // "<component>.currentwearerid", in the form the configuration-changed topic carries.
            var changed = new Ion.Framework.Helpers.ConfigurationChangedInfo()
            {
                Instance = this,
                PropInfo = GetType().GetProperty(nameof(CurrentWearerId)),
                AttributeName = $"{ComponentName}.currentwearerid",
                PropertyName = nameof(CurrentWearerId)
            };

            propertyList.Add(changed);

            EventManagerArgs args = new EventManagerArgs(m_ComponentName);
            args["ChangedList"] = propertyList;
            Ion.Framework.Core.EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", args);
        }

        protected virtual void StartQrCodePublicInfo()
        {
            // Qr Code has to be presented to the user. Privacy mode should not be enabled
            // (QR code should be visible) and any in progress recording should be stopped
            if (IsPrivacyModeEnabled)
            {
                m_Logger.Log(TraceModule.BodyCam, TraceLevel.Info, "QR scan starting: disabling privacy mode");
                ApplyPrivacyMode(false);
            }

            StopRecordingIfActive();

            // Example: a required, missing wearer ID before security setup gives WearerIdRequired
            // | InitialSetup. A satisfied ID after setup gives None.
            QrCodeScanMode scanMode = IsWearerIdSatisfied() ? QrCodeScanMode.None : QrCodeScanMode.WearerIdRequired;
            if (InitialSetupNeeded)
            {
                scanMode |= QrCodeScanMode.InitialSetup;
            }

            // Once the reader is running, ShouldBlockRecording reports true, so starts are refused
            // until the scan stops.
            QrCodeHelperInst.StartQrCodeReader(scanMode);
            ForcePreRecordingEvaluation("QR scan started"); 
        }

        /// <summary>
        /// While initial setup is needed the reader keeps running whatever the reason, since setup
        /// itself comes in by QR code.
        /// </summary>
        protected virtual void StopQrCodePublicInfo(QrCodeStopReason reason)
        {
            if (!InitialSetupNeeded)
            {
                QrCodeHelperInst.StopQrCodeReader(reason);
            }
        }

        /// <summary>
        /// Guards BurstModeCurrentlyRunning so only one burst capture runs at a time.
        /// </summary>
        private readonly object m_LockBurstMode = new object();
        protected bool BurstModeCurrentlyRunning { get; private set; } = false;

        protected void StartBurstMode(string token, string topic)
        {
            lock (m_LockBurstMode)
            {
                // A request made while a burst is running is logged and dropped, not queued.
                if (!BurstModeCurrentlyRunning)
                {
                    BurstModeCurrentlyRunning = true;
                    IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
                    threadManager.GetPoolThread(
                        threadManager.SystemThreadPoolId,
                        "BodyCamServiceHandleSnapshotBurstMode",
                        () =>
                        {
                            HandleSnapshotBurstMode(token, topic);
                            return;
                        },
                        true,
                        null);
                }
                else
                {
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Verbose, "Snapshot Burst recording already running, skipping new request");
                }
            }
        }

        private void HandleSnapshotBurstMode(string token, string topic)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                MemoryStream msSecond = new MemoryStream();
            
                // GPS is sampled before and after the blocking burst capture, so each of the two
                // images carries the fix nearest its own capture.
                var gpsPosition = GpsManagerInst.GpsPosition;
                IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Verbose, "Snapshot Burst recording STARTED");
                SnapshotRecorder.BurstModeSnapshotBlock("videoinput_1:0", ms, msSecond, MediaProvider);
                var secondGpsPosition = GpsManagerInst.GpsPosition;

                ms.Position = 0;
                msSecond.Position = 0;
                SendSnapshotEvent(ms, gpsPosition, topic, token);
                SendSnapshotEvent(msSecond, secondGpsPosition, topic, token);
                IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Verbose, "Snapshot Burst recording ENDED");
            }
            finally
            {
                // The flag is cleared after both events are sent, and also if an earlier line
                // throws, so a later burst can start.
                lock (m_LockBurstMode)
                {
                    BurstModeCurrentlyRunning = false;
                }
            }
        }

        /// <summary>
        /// Carries the main admin user name and new password in the form ChangePassword expects.
        /// </summary>
        private sealed class PasswordChangeInfo : IAccessControlPasswordChangeInfo
        {
            public string UserName { get; set; }
            public string NewPassword { get; set; }
        }

        /// <summary>
        /// Applies QR-scanned settings in fixed stages: language, Wi-Fi, cloud provider, device and
        /// wearer settings, admin password, APN, then saving. Each stage runs only while every
        /// earlier stage succeeded. A failure sets SaveParamsFailed and may leave earlier stages
        /// applied but unsaved.
        /// </summary>
        protected void ApplyAltetixQrCodeConfiguration(AltetixQrCodeConfiguration config)
        {
            bool success = true;
            bool wearerChanged = false;

            // Held true for the whole call and cleared in finally. UpdateWearerId reads it and
            // leaves the wearer-ID scan running meanwhile.
            ApplyQRCodeInProgress = true;

            try
            {
                IService omniCloud = m_ServiceManager.GetService("OmniCloudService");
                IService talraNex = m_ServiceManager.GetService("TalraNexService");

                List<PropertyDescription> setProperties = new List<PropertyDescription>();

                // Language
                if (success && config.Language != null)
                {
                    try
                    {
                        // The language becomes the default wearer language, which the
                        // wearer-language step below uses when the code gives none.
                        DefaultWearerLanguage = config.Language;
                    }
                    catch
                    {
                        success = false;
                    }
                }

                // Wifi
                if (success && (config.WifiSsid != null || config.WifiPasskey != null))
                {
                    // SSID and passkey are added only when present. DHCP, interface enable and
                    // WPA2-Personal AES authentication are added whenever either one is present.
                    try
                    {
                        // To establish a network correctly over DHCP, enable the following properties
                        if (config.WifiSsid != null)
                        {
                            PropertyDescription proTmp = new PropertyDescription("SSID", "system.networkinterface_1.ssid", AttributeStatus.none);
                            proTmp.Value = config.WifiSsid;
                            setProperties.Add(proTmp);
                        }

                        if (config.WifiPasskey != null)
                        {
                            PropertyDescription proTmp = new PropertyDescription("PassKey", "system.networkinterface_1.passkey", AttributeStatus.none);
                            proTmp.Value = config.WifiPasskey;
                            setProperties.Add(proTmp);
                        }

                        PropertyDescription propEnableDHCP = new PropertyDescription("DHCPv4Enabled", "system.networkinterface_1.dhcpv4enabled", AttributeStatus.none);
                        propEnableDHCP.Value = true;
                        setProperties.Add(propEnableDHCP);
                        m_Logger.Log(TraceModule.System, TraceLevel.Info, "BodyCamService: Forcing WiFi IPv4 mode to DHCP upon successful network QR code scan.");

                        PropertyDescription propEnable = new PropertyDescription("Enabled", "system.networkinterface_1.enabled", AttributeStatus.none);
                        propEnable.Value = true;
                        setProperties.Add(propEnable);
                        m_Logger.Log(TraceModule.System, TraceLevel.Info, "BodyCamService: Enabling WiFi upon successful network QR code scan.");

                        PropertyDescription propAuth = new PropertyDescription("Authentication", "system.networkinterface_1.authentication", AttributeStatus.none);
                        propAuth.Value = IonNetInterface.GetAuthenticationModeString(IonNetInterface.AuthenticationMode.WPA2Personal_AES);
                        setProperties.Add(propAuth);
                        m_Logger.Log(TraceModule.System, TraceLevel.Info, "BodyCamService: Forcing WiFi Auth Mode to WPA2Personal_AES upon successful network QR code scan.");

                        // The stage succeeds only when every property in the list reports the
                        // reboot-required status after being set.
                        SystemService.SetProperties(setProperties);
                        success &= setProperties.All(prop => prop.Status == AttributeStatus.rebootrequired || prop.Status == AttributeStatus.rebootrequired);
                    }
                    catch
                    {
                        success = false;
                    }
                }

                // CloudProvider
                if (success && config.CloudProvider != null)
                {
                    // The enabled flag is true only for the chosen provider, and each of the two
                    // cloud services is set only if it is registered.
                    try
                    {
                        if (omniCloud != null)
                        {
                            PropertyDescription propOmniCloud = new PropertyDescription("Enabled", "omnicloud.enabled", AttributeStatus.none);
                            propOmniCloud.Value = config.CloudProvider == QrCodeCloudProviders.OmniCloud;
                            setProperties.Add(propOmniCloud);

                            omniCloud.SetProperties(setProperties);
                            success &= propOmniCloud.Status == AttributeStatus.rebootrequired || propOmniCloud.Status == AttributeStatus.rebootrequired;
                        }

                        if (talraNex != null)
                        {
                            PropertyDescription propTalraNex = new PropertyDescription("Enabled", "talranex.enabled", AttributeStatus.none);
                            propTalraNex.Value = config.CloudProvider == QrCodeCloudProviders.TalraNex;
                            setProperties.Add(propTalraNex);

                            talraNex.SetProperties(setProperties);
                            success &= propTalraNex.Status == AttributeStatus.rebootrequired || propTalraNex.Status == AttributeStatus.rebootrequired;
                        }
                    }
                    catch
                    {
                        success = false;
                    }
                }

                if (success)
                {
                    try
                    {
                        // Wearer settings and silent mode are assigned through their properties,
                        // and then SetProperties is called with the accumulated property list.
                        if (config.SilentMode.HasValue)
                        {
                            ApplyQrCodeSilentMode(config.SilentMode.Value);
                        }

                        if (config.WearerIdRequired != null)
                        {
                            WearerIdRequired = config.WearerIdRequired.Value;
                        }

                        if (config.WearerIdResetWhenCharging != null)
                        {
                            WearerIdResetWhenCharging = config.WearerIdResetWhenCharging.Value;
                        }

                        if (config.WearerId != null)
                        {
                            // The change is compared ordinally against the previous ID and later
                            // decides whether a configuration event is sent.
                            string currentWid = CurrentWearerId;
                            CurrentWearerId = config.WearerId;
                            wearerChanged = !string.Equals(currentWid, CurrentWearerId, StringComparison.Ordinal);
                        }

                        // Example: an empty wearer language falls back to DefaultWearerLanguage,
                        // which may have just come from config.Language above.
                        if (string.IsNullOrEmpty(config.WearerLanguage))
                        {
                            CurrentWearerLanguage = DefaultWearerLanguage;
                        }
                        else
                        {
                            CurrentWearerLanguage = config.WearerLanguage;
                        }

                        SetProperties(setProperties);
                        success &= setProperties.All(prop => prop.Status == AttributeStatus.rebootrequired || prop.Status == AttributeStatus.rebootrequired);
                    }
                    catch
                    {
                        success = false;
                    }
                }

                if (success && config.AdminPassword != null)
                {
                    try
                    {
                        // The password of the main admin user is changed. A missing access-control
                        // service counts as a failed stage.
                        IAccessControlService accessControl = m_ServiceManager.GetService("AccessControlService") as IAccessControlService;
                        if (accessControl != null)
                        {
                            List<IAccessControlPasswordChangeInfo> userList = new List<IAccessControlPasswordChangeInfo>()
                            {
                                new PasswordChangeInfo()
                                {
                                    UserName = AccessControlService.GetMainAdminUser(),
                                    NewPassword = config.AdminPassword
                                }
                            };

                            accessControl.ChangePassword(userList);
                        }
                        else
                        {
                            success = false;
                        }
                    }
                    catch
                    {
                        success = false;
                    }
                }

                if (success && config.AddApn != null)
                {
                    try
                    {
                        string moduleName = config.AddApnModule;
                        // Positions 0 and 1 give name and APN, and 4 and 5 give username and
                        // password when the array is long enough. Example: length 5 sets the
                        // username but no password.
                        Cellular.AddApnInfo apn = new Cellular.AddApnInfo { Name = config.AddApn[0], Apn = config.AddApn[1] };
                        if (config.AddApn.Length > 4)
                            apn.Username = config.AddApn[4];
                        if (config.AddApn.Length > 5)
                            apn.Password = config.AddApn[5];
                        SystemService.AddApn(moduleName, apn);
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                }

                // Settings are saved to the system service, each registered cloud service and this
                // service, in that order. The wearer-ID event is sent only after every save
                // succeeded.
                if (success)
                {
                    try
                    {
                        SystemService.SaveProperties();
                        if (omniCloud != null)
                        {
                            omniCloud.SaveProperties();
                        }
                        if (talraNex != null)
                        {
                            talraNex.SaveProperties();
                        }
                        SaveProperties();
                        if (wearerChanged)
                        {
                            SendWearerIdUpdateEvent();
                        }
                    }
                    catch
                    {
                        config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                        success = false;
                    }
                }

                if (success)
                {
                    System.Text.StringBuilder messageBuilder = new System.Text.StringBuilder();
                    messageBuilder.AppendLine("QR code configuration applied:");

                    // Secrets are logged as asterisks. Every other applied value is logged as it
                    // is.
                    if (config.AdminPassword != null) messageBuilder.AppendLine(@"Admin Password: ********");
                    if (config.Language != null) messageBuilder.AppendLine(@"Language: " + config.Language);
                    if (config.WifiSsid != null) messageBuilder.AppendLine(@"Wifi SSID: " + config.WifiSsid);
                    if (config.WifiPasskey != null) messageBuilder.AppendLine(@"Wifi Password: ********");
                    if (config.CloudProvider.HasValue) messageBuilder.AppendLine($"Cloud Provider: {config.CloudProvider}");
                    if (config.SilentMode.HasValue) messageBuilder.AppendLine($"Silent Mode: {config.SilentMode}");
                    if (config.WearerIdRequired.HasValue) messageBuilder.AppendLine($"Wearer ID Required: {config.WearerIdRequired}");
                    if (config.WearerIdResetWhenCharging.HasValue) messageBuilder.AppendLine($"Wearer ID Reset When Charging: {config.WearerIdResetWhenCharging}");
                    if (config.WearerId != null) messageBuilder.AppendLine(@"Current Wearer ID: " + config.WearerId);
                    if (config.WearerLanguage != null) messageBuilder.AppendLine(@"Current Wearer Language: " + config.WearerLanguage);

                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, messageBuilder.ToString());
                }
                else
                {
                    // The error code is set on the passed config, so the caller learns of a
                    // failure through the object it supplied.
                    config.ErrorCode = QrCodeErrors.SaveParamsFailed;
                    m_Logger.Log(TraceModule.BodyCam, TraceLevel.Warning, "QR code configuration was invalid, may be partially applied.");
                }
            }
            finally
            {
                ApplyQRCodeInProgress = false;
            }
        }
    }
}
