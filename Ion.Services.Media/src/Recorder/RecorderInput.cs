/*
 * Manages one recorder input, picked out by a board number and an input number on that board, and
 * exposes its recording settings as attributes stored in a persisted configuration. The
 * constructor loads or seeds that configuration and then builds three collaborators: a sources
 * object that binds video, audio and pre-recording sources, a recording object that starts and
 * stops recording modes, and an alarms object that maps alarms to record modes. Setters write the
 * configuration first and then push the change into the matching collaborator. Many of them do
 * this under the service's RecorderInputListLock and then synchronize event states or fire a
 * config-updated event. RecorderService drives recording, source registration and alarm analysis
 * through the public methods, and device connection events start or stop continuous recording.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;

using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;


namespace Ion.Services.Media.Recorder
{
    #region class RecorderInput
    /// <summary>
    /// Adapter between the DataObject attribute system and the recorder components. It owns a
    /// sources, a recording and an alarms collaborator, and routes each attribute read or write to
    /// the one that holds the live state.
    /// </summary>
    public class RecorderInput : DataObject
    {
        #region Private Members

        // Services
        private readonly RecorderService m_Recorder;

        // Components
        private readonly RecorderInputSources m_Sources;
        /// <summary>
        /// Maps alarms to record modes and owns retention settings; it is persisted and removed
        /// together with this object.
        /// </summary>
        private readonly RecorderInputAlarms m_Alarms;
        /// <summary>
        /// Tracks which record modes are active and starts or stops them; it shares m_Sources with
        /// m_Alarms.
        /// </summary>
        private readonly RecorderInputRecording m_Recording;
        /// <summary>
        /// Read once in the constructor and never changed. It selects the configuration template,
        /// the forced settings and the reduced mode and post-duration lists.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType;
        #endregion

        #region Constructors
        /// <summary>
        /// The order of steps matters. Sources must exist before recording and alarms, which both
        /// take it. ForceConfiguration runs before registration and InitializeFromConfiguration so
        /// that forced values are the ones pushed into the collaborators. Pre-recording setup and
        /// alarm creation come last, once every setting is applied.
        /// </summary>
        public RecorderInput(RecorderService service, int board, int boardInput, RecorderInputConfiguration defaultInputConfig)
        {
            // Configuration key for this input, e.g. board 2 and input 3 give 2*16+3 = 35. Pairs
            // map to distinct keys as long as boardInput stays below 16.
            int id = board * 16 + boardInput;

            m_Recorder = service;
            // Board type lookup used later to pick the configuration template, the forced settings
            // and the allowed value ranges.
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardIpCamera);

            // Try to retrieve our configuration
            m_Configuration = (RecorderInputConfiguration)Configuration.Retrieve(id.ToString(), "RecorderInput",
                typeof(RecorderInputConfiguration), false);

            // If null, initialize default values
            if (m_Configuration == null)
            {
                // Reached only when no stored configuration exists. For a virtual camera the
                // configuration is built from a memory template, otherwise a new regular
                // configuration is created.
                if (m_BoardType == BoardInfoBoardType.BoardVirtualCamera)
                {
                    // The result is cast with "as", so any result that is not a
                    // MemoryConfiguration leaves m_Configuration null.
                    m_Configuration = MemoryConfiguration.CreateNewFromTemplate(id.ToString(), "-1", "RecorderInput", typeof(RecorderInputConfiguration)) as MemoryConfiguration;
                }
                else
                {
                    m_Configuration = (RecorderInputConfiguration)Configuration.CreateNew(id.ToString(), "RecorderInput", typeof(RecorderInputConfiguration));
                }
               
                // Board and input are recorded so that the BoardInput getter and board-scoped
                // lookups can read them back later.
                m_Configuration["BoardId"] = board;
                m_Configuration["BoardInput"] = boardInput;

                // Every remaining setting is copied from the service-wide defaults. This happens
                // only when the configuration is first created, so existing configurations keep
                // their stored values even if the defaults change.
                m_Configuration["InputRecordMode"] = defaultInputConfig["InputRecordMode"];
                m_Configuration["EncoderRecorded"] = defaultInputConfig["EncoderRecorded"];
                m_Configuration["RetentionTime"] = defaultInputConfig["RetentionTime"];
                m_Configuration["StrictRetentionTime"] = defaultInputConfig["StrictRetentionTime"];
                m_Configuration["IOInputSource"] = defaultInputConfig["IOInputSource"];
                m_Configuration["IOInputState"] = defaultInputConfig["IOInputState"];
                m_Configuration["MuteAudio"] = defaultInputConfig["MuteAudio"];
                m_Configuration["EventRecordingPostDurationEnabled"] = defaultInputConfig["EventRecordingPostDurationEnabled"];
                m_Configuration["EventRecordingPreDurationEnabled"] = defaultInputConfig["EventRecordingPreDurationEnabled"];
                m_Configuration["EventRecordingPostDuration"] = defaultInputConfig["EventRecordingPostDuration"];
                m_Configuration["EventRecordingPreDuration"] = defaultInputConfig["EventRecordingPreDuration"];
                m_Configuration["UseGlobalRetentionTime"] = defaultInputConfig["UseGlobalRetentionTime"];
                m_Configuration["RecordAlarmModeOnContinuousRecording"] = defaultInputConfig["RecordAlarmModeOnContinuousRecording"];
                m_Configuration["VideoSourceIndex"] = defaultInputConfig["VideoSourceIndex"];
                m_Configuration["EventRecordingPreVideoSourceIndex"] = defaultInputConfig["EventRecordingPreVideoSourceIndex"];
                m_Configuration["AssociatedMetadata"] = defaultInputConfig["AssociatedMetadata"];
                // A single persist after all keys are set stores the seeded configuration in one
                // step.
                m_Configuration.Persist();
            }

            // Create RecorderInputSources
            m_Sources = new RecorderInputSources(m_Recorder);

            // Create RecorderInputRecording
            m_Recording = new RecorderInputRecording(m_Sources, m_Recorder, m_SvcMgr, BoardId, BoardInput);

            // Create RecorderInputAlarm
            m_Alarms = new RecorderInputAlarms(m_Sources, m_Recorder, Id, BoardId, BoardInput);

            // Make sure to reset any configured property for unsupported features
            ForceConfiguration();

            // Register our properties and events
            RegisterDataObject();

            // Initialize logic from configuration
            InitializeFromConfiguration();

            // Setup and manage pre-recording
            SetupPreRecording();
            
            // Runs after pre-recording setup, so alarm creation sees the final sources, modes and
            // retention settings.
            m_Alarms.CreateRecorderInputAlarm();
        }
    
        /// <summary>
        /// Pushes stored values straight into the collaborators instead of going through this
        /// class's setters. That avoids the stop/start, lock, synchronization and notification side
        /// effects the setters would trigger during construction.
        /// </summary>
        private void InitializeFromConfiguration()
        {
            // sources
            m_Sources.VideoSourceIndex = VideoSourceIndex;
            // The pre-recording source index, enable flag and duration are set before
            // SetupPreRecording registers the pre-recorder source.
            m_Sources.PreVideoSourceIndex = EventRecordingPreVideoSourceIndex;
            // Sets only the flag. Registration of the pre-recorder source is left to
            // SetupPreRecording, which the constructor calls afterwards.
            m_Sources.PreRecordingEnabled = EventRecordingPreDurationEnabled;
            // Value in seconds, taken from the same key the EventRecordingPreDuration attribute
            // reads.
            m_Sources.PreRecordingDuration = EventRecordingPreDuration;
            // Mute state goes through UpdateMuteAudio rather than a plain assignment, the same
            // call the MuteAudio setter uses.
            m_Sources.UpdateMuteAudio(MuteAudio);
            // Only assigns the metadata. The AssociatedMetadata setter additionally calls
            // UpdateMetadata.
            m_Sources.AssociatedMetadata = AssociatedMetadata;
            
            // input record mode
            m_Sources.InputRecordMode = InputRecordMode;
            
            // alarms
            m_Alarms.RetentionTime = RetentionTime;
            // Retention settings are pushed only to the alarms collaborator, which also owns the
            // minimum and maximum retention values.
            m_Alarms.UseGlobalRetentionTime = UseGlobalRetentionTime;
        }

        /// <summary>
        /// Overrides stored settings for board types that cannot use them. It runs on every
        /// construction, so any values for these keys that a user saved earlier are replaced again
        /// at each startup.
        /// </summary>
        private void ForceConfiguration()
        {
            // On this board type pre- and post-event recording are turned off and the record mode
            // is forced to continuous.
            if (m_BoardType == BoardInfoBoardType.BoardIpCameraServer)
            {
                //set default IpCamera values if the server is an IpCamera
                m_Configuration["EventRecordingPreDurationEnabled"] = false;
                // Values are written directly to the configuration, so no recording is started or
                // stopped here; InitializeFromConfiguration later pushes them into the
                // collaborators.
                m_Configuration["EventRecordingPostDurationEnabled"] = false;
                // Stored as the enum name, the same form the InputRecordMode getter parses back.
                m_Configuration["InputRecordMode"] = RecordMode.RecordContinuous.ToString();
                // Persisted immediately so the forced values survive a restart even if nothing
                // else changes.
                m_Configuration.Persist();
            }
        }

        /// <summary>
        /// Binds this object to its configuration, exposes its attributes, and subscribes to system
        /// and device events.
        /// </summary>
        private void RegisterDataObject()
        {
            // DataObject configuration
            base.DataConfiguration = m_Configuration;
            // The component name comes from ToString(), e.g. "videoinput_3:2.recording".
            base.ComponentName = ToString();
            base.IncludeBoardId = true;

            // Expose properties
            base.AddPropertyRegInfo("EncoderRecorded", IsAttributeActive);
            base.AddPropertyRegInfo("InputRecordMode", IsAttributeActive);
            base.AddPropertyRegInfo("InputRecordingStarted", IsAttributeActive);
            base.AddPropertyRegInfo("InputRecordingMode", IsAttributeActive);
            base.AddPropertyRegInfo("IsReady", IsAttributeActive);
            base.AddPropertyRegInfo("IOInputSource", IsAttributeActive);
            base.AddPropertyRegInfo("IOInputState", IsAttributeActive);
            base.AddPropertyRegInfo("RetentionTime", IsAttributeActive);
            base.AddPropertyRegInfo("StrictRetentionTime", IsAttributeActive);
            base.AddPropertyRegInfo("MuteAudio", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPostDurationEnabled", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPreDurationEnabled", IsAttributeActive);
            base.AddPropertyRegInfo("IsEventRecordingPreActive", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPostDuration", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPreDuration", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPreVideoSourceIndex", IsAttributeActive);
            base.AddPropertyRegInfo("EventRecordingPreEncoderRecorded", IsAttributeActive);
            base.AddPropertyRegInfo("UseGlobalRetentionTime", IsAttributeActive);
            base.AddPropertyRegInfo("RecordAlarmModeOnContinuousRecording", IsAttributeActive);
            base.AddPropertyRegInfo("VideoSourceIndex", IsAttributeActive);
            base.AddPropertyRegInfo("VideoSourceType", IsAttributeActive);
            base.AddPropertyRegInfo("AssociatedMetadata", IsAttributeActive);

            // Attributes must all be added before this call so the service manager registers the
            // complete set.
            m_SvcMgr.RegisterComponentAttributes(this);

            // Subscribe to events
            base.AddEventSubscriber("System/OnServicesRegistered", OnServicesRegistered);
            // Drives continuous recording: it starts when this board's device connects and stops
            // when the connection drops.
            base.AddEventSubscriber("Device/ConnectionStateChanged", OnDeviceConnectionChanged);
            base.AddEventSubscriber("System/ForcePreRecordingPermissionEvaluation", OnSystemForcePreRecordingPermissionEvaluation);
            // Subscribers are added first; registration with the event manager is the last step.
            EventManager.GetInstance().Register(this);
        }
        #endregion

        #region IRecorderInput accessors
        /// <summary>
        /// Stored by the sources collaborator, not in the configuration, so it is not persisted
        /// here.
        /// </summary>
        public string FriendlyName
        {
            get { return m_Sources.FriendlyName; }
            set { m_Sources.FriendlyName = value; }
        }

        /// <summary>
        /// Delegates to the recording collaborator, which tracks elapsed recording time.
        /// </summary>
        public TimeSpan RecordingTime
        {
            get { return m_Recording.RecordingTime; }
        }

        /// <summary>
        /// Read back from the configuration, where the constructor stored it on first creation.
        /// </summary>
        public int BoardInput
        {
            get { return Convert.ToInt32(m_Configuration["BoardInput"]); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.encoderrecorded", PossibleValues = "EncoderRecordedPossibleValues",
            IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, HttpServiceName = "media",
            ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public string EncoderRecorded
        {
            // Composed on each read from the current source type and index, e.g. a source of type
            // T with index 2 reads "T_2".
            get { return VideoSourceType + "_" + VideoSourceIndex; }
            set
            {
                // The validation key is this object's component name plus ".encoderrecorded", e.g.
                // "videoinput_3:2.recording.encoderrecorded".
                AttributeValidation.Validate(this, ToString() + ".encoderrecorded", value);
                // Only the part after the first underscore is used. For "T_3" the index becomes 3
                // and the type prefix is ignored, because the type comes from whichever source has
                // that index.
                string[] tokens = value.Split('_');
                // Goes through the VideoSourceIndex setter, so the source is re-registered under
                // the lock and event states are resynchronized.
                VideoSourceIndex = Convert.ToUInt32(tokens[1], 10);        // assign index first
            }
        }

        /// <summary>
        /// Lists every source of the current video input as "type_index", separated by commas with
        /// no trailing comma. With no video input it returns an empty string.
        /// </summary>
        public string EncoderRecordedPossibleValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                bool first = true;
                IVideoInput videoInput = m_Sources.VideoInput;
                if (videoInput != null)
                {
                    foreach (IVideoSource videoSource in videoInput.VideoSourceList)
                    {
                        // The first entry is written without a leading comma; every later entry is
                        // prefixed with one.
                        if (first)
                        {
                            sb.Append(videoSource.VideoSourceType + "_" + videoSource.VideoSourceIndex);
                            first = false;
                        }
                        else
                            sb.Append("," + videoSource.VideoSourceType + "_" + videoSource.VideoSourceIndex);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Stored as the enum name and parsed case-insensitively. RecordMode is combined bitwise
        /// with &amp;, so the getter and setter can carry several modes at once.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordmode", IsPossibleValuesDynamic = true, PossibleValues = "InputRecordModePossibleValues",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public RecordMode InputRecordMode
        {
            get { return (RecordMode) Enum.Parse(typeof (RecordMode), m_Configuration["InputRecordMode"] as String, true); }
            set
            {
                // Taken on the service-wide input list lock so the stop, store and restart
                // sequence cannot interleave with other inputs or with event handlers that use the
                // same lock.
                lock(m_Recorder.RecorderInputListLock)
                {
                    //turn off any recording in progress to apply the setting change
                    m_Recording.StopRecording(m_Recording.CurrentlyRecorded, m_Recording.CurrentlyRecorded);

                    // apply new settings
                    m_Configuration["InputRecordMode"] = value.ToString();
                    // The sources collaborator gets the new mode before any recording restarts, so
                    // a restart uses the new mode.
                    m_Sources.InputRecordMode = value;

                    //handle recordContinuous
                    if ((value & RecordMode.RecordContinuous) == RecordMode.RecordContinuous)
                    {
                        // Any value that includes the continuous bit starts recording at once.
                        // This branch does not update alarm subscriptions.
                        m_Recording.StartRecording(value, value);
                    }
                    //handle recordOnDemand
                    else if (value == RecordMode.RecordOnDemand)
                    {
                        // unsubscribe to all alarms
                        m_Alarms.UpdateRecordOnAlarm(RecordMode.RecordOnDemand);
                    }
                    else
                    {
                        //handle normal events
                        m_Alarms.UpdateRecordOnAlarm(value);
                        // Alarm subscriptions now match the new mode, so event states are
                        // resynchronized to pick up alarms that are already active.
                        m_Recorder.SynchronizeEventStates();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the allowed record modes as a comma-separated list. Example: a board that is not
        /// an IP camera, with the holster feature supported, gives
        /// "RecordOnDemand,RecordOnConnLost,RecordOnCustomAlarm,RecordContinuous,RecordOnIOEvent,RecordOnMotion,RecordOnWeaponDrawn,NotRecorded".
        /// </summary>
        private string InputRecordModePossibleValues
        {
            get
            {
                // We remove certain recording modes on an e500 IpCamera RecorderInput
                string recModes = "RecordOnDemand,RecordOnConnLost,RecordOnCustomAlarm";

                // Continuous, IO-event and motion recording are offered only when the board type
                // is not an IP camera.
                if (m_BoardType != BoardInfoBoardType.BoardIpCamera)
                {
                    recModes += ",RecordContinuous,RecordOnIOEvent,RecordOnMotion";
                }

                // The weapon-drawn mode depends on a product feature rather than on the board
                // type.
                if (ProductManager.GetInstance().IsFeatureSupported("bluetooth.central.holster") == true)
                {
                    recModes += ",RecordOnWeaponDrawn";
                }

                // NotRecorded is always appended last.
                recModes += ",NotRecorded";
                return recModes;
            }
        }

        /// <summary>
        /// True while any mode is active, i.e. whenever the current flags differ from NotRecorded.
        /// </summary>
        public bool InputRecording
        {
            get { return m_Recording.CurrentlyRecorded != RecordMode.NotRecorded; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.recordingstarted", ReadAccess = IonRole.User, HttpServiceName = "media",
            ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool InputRecordingStarted
        {
            // Reads and writes pass straight through to the recording collaborator; nothing is
            // stored in the configuration.
            get { return m_Recording.RecordingStarted; }
            set { m_Recording.RecordingStarted = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.recordingmode", ReadOnly = true,
            ReadAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public RecordMode InputRecordingMode
        {
            // Can hold several mode flags at once, e.g. continuous plus an alarm mode.
            get { return m_Recording.CurrentlyRecorded; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.isready", IsPublic = false, ReadOnly = true,
            ReadAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool IsReady
        {
            // Readiness is decided by the sources collaborator from its bound video source.
            get { return m_Sources.IsReady; }
        }

        /// <summary>
        /// Not exposed as an attribute; the sources collaborator reports readiness for
        /// pre-recording separately from the main source.
        /// </summary>
        public bool IsPreRecordingReady
        {
            get { return m_Sources.IsPreRecordingReady; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ioinputsource", IsPossibleValuesDynamic = true, PossibleValues = "IOInputSourceValues",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public string IOInputSource
        {
            // Returns null if the stored value is not a string.
            get { return m_Configuration["IOInputSource"] as String; }
            set
            {
                // A null value throws before the configuration changes, so the stored source and
                // the alarm subscription stay consistent.
                m_Configuration["IOInputSource"] = value ?? throw new ArgumentNullException(nameof(value));
                m_Alarms.UpdateIOInputSource(value);
                // Only events on the InputPin/StateChange topic are resynchronized, because only
                // IO alarms depend on the input source.
                m_Recorder.SynchronizeEventStates("InputPin/StateChange");
            }
        }

        /// <summary>
        /// Offers the input pins that belong to this board or end in ":0". For BoardId 2,
        /// "inputpin_1:2" and "inputpin_1:0" are both listed.
        /// </summary>
        public string IOInputSourceValues
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                List<string> allInputs = m_SvcMgr.GetPropertyInstanceNames("inputpin_", true);
                string trimmedBoardId = BoardId.ToString();
                // Matching is done by suffix on the instance name against the board id as text.
                foreach (string inputSource in allInputs.Where(input => input.EndsWith(trimmedBoardId) || input.EndsWith(":0")))
                {
                    sb.AppendFormat("{0},", inputSource);
                }

                // Trims the trailing comma left by AppendFormat; an empty list stays an empty
                // string.
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }

                return sb.ToString();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ioinputstate", PossibleValues = "On,Off",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public RecorderService.InputPinState IOInputState
        {
            // Parsed case-insensitively from the stored enum name; the attribute offers only "On"
            // and "Off".
            get { return (RecorderService.InputPinState)Enum.Parse(typeof(RecorderService.InputPinState), m_Configuration["IOInputState"] as String, true); }
            set
            {
                // Stored before the alarms are updated, so a config-updated handler that reads
                // this value sees the new state.
                m_Configuration["IOInputState"] = value.ToString();
                m_Alarms.UpdateIOInputState(value);
                // Only the InputPin/StateChange topic is resynchronized, so an already active pin
                // state is evaluated against the new trigger state.
                m_Recorder.SynchronizeEventStates("InputPin/StateChange");
            }
        }

        /// <summary>
        /// The attribute declares 1 to 365 days. The setter itself does no range check and forwards
        /// the value to the alarms collaborator.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.retentiontime", MinValue = 1, MaxValue = 365, MeasuringUnit = "days",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public uint RetentionTime
        {
            get { return Convert.ToUInt32(m_Configuration["RetentionTime"]); }
            set
            {
                m_Configuration["RetentionTime"] = value;
                m_Alarms.RetentionTime = value;
                // NotifyRecorder fires System/RecorderInputConfigUpdated so that listeners re-read
                // this input's settings.
                NotifyRecorder();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.strictretentiontime",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool StrictRetentionTime
        {
            get { return Convert.ToBoolean(m_Configuration["StrictRetentionTime"]); }
            set
            {
                m_Configuration["StrictRetentionTime"] = value;
                // Only stored and announced; no collaborator here holds this value.
                NotifyRecorder();
            }
        }


        [PropertyAttribute(ComponentAttributeName = "#.muteaudio",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool MuteAudio
        {
            get { return Convert.ToBoolean(m_Configuration["MuteAudio"]); }
            set
            {
                // Unchanged values are ignored, so setting the same mute state does not reach the
                // sources or fire a config-updated event.
                if (MuteAudio != value)
                {
                    m_Configuration["MuteAudio"] = value;
                    m_Sources.UpdateMuteAudio(value);
                    NotifyRecorder();
                }
            }
        }

        
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpostdurationenabled",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool EventRecordingPostDurationEnabled
        {
            get { return Convert.ToBoolean(m_Configuration["EventRecordingPostDurationEnabled"]); }
            set
            {
                // Compared against the stored value, so an unchanged write does nothing. A change
                // is stored and announced but not pushed into any collaborator.
                if (Convert.ToBoolean(m_Configuration["EventRecordingPostDurationEnabled"]) != value)
                {
                    // set new config value
                    m_Configuration["EventRecordingPostDurationEnabled"] = value;

                    NotifyRecorder();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpostduration", PossibleValues = "EventRecordingPostDurationPossibleValues",
            IsPossibleValuesDynamic = true, MeasuringUnit = "sec", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public uint EventRecordingPostDuration
        {
            // Value in seconds. The allowed range is given by
            // EventRecordingPostDurationPossibleValues.
            get { return Convert.ToUInt32(m_Configuration["EventRecordingPostDuration"]); }
            set
            {
                m_Configuration["EventRecordingPostDuration"] = value;
                NotifyRecorder();
            }
        }

        /// <summary>
        /// Returns a range string for the attribute system: "30 - 300" on IP camera boards,
        /// otherwise "0 - 1200", in seconds.
        /// </summary>
        public string EventRecordingPostDurationPossibleValues
        {
            get
            {
                // the IpCamera / Gig (e500) has a reduced fixed post-duration range
                if (m_BoardType == BoardInfoBoardType.BoardIpCamera)
                {
                    return "30 - 300";
                }

                return "0 - 1200";
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpredurationenabled",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool EventRecordingPreDurationEnabled
        {
            // Enables buffering before an event; the buffer length comes from
            // EventRecordingPreDuration.
            get { return Convert.ToBoolean(m_Configuration["EventRecordingPreDurationEnabled"]); }
            set
            {
                // Acts only on a real change, so registration and permission evaluation do not
                // repeat for an unchanged value.
                if (Convert.ToBoolean(m_Configuration["EventRecordingPreDurationEnabled"]) != value)
                {

                    m_Configuration["EventRecordingPreDurationEnabled"] = value;
                    // The sources flag is set before the lock, so registration inside the lock
                    // sees the new state.
                    m_Sources.PreRecordingEnabled = value;
                    lock (m_Recorder.RecorderInputListLock)
                    {
                        if (value)
                        {
                            // Enabling binds the pre-recorder source for this board and input;
                            // disabling releases it.
                            m_Sources.RegisterPreRecorderVideoSource(BoardId, BoardInput);
                        }
                        else
                        {
                            m_Sources.UnregisterPreRecorderVideoSource();
                        }

                        // manage pre-recording permission
                        m_Recording.ManagePreRecordingPermission(value);
                    }
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpreactive", ReadOnly = true,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool IsEventRecordingPreActive
        {
            // Reflects whether the recording collaborator currently runs pre-recording, which also
            // depends on permission and not only on this setting.
            get { return m_Recording.PreRecordingActive; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpreduration", MinValue = 10, MaxValue = 180,
            MeasuringUnit = "sec", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public uint EventRecordingPreDuration
        {
            // Value in seconds; the attribute declares 10 to 180.
            get { return Convert.ToUInt32(m_Configuration["EventRecordingPreDuration"]); }
            set
            {
                m_Configuration["EventRecordingPreDuration"] = value;
                // Pushed to the sources collaborator, which sizes the pre-event buffer.
                m_Sources.PreRecordingDuration = value;
                NotifyRecorder();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.useglobalretentiontime",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool UseGlobalRetentionTime
        {
            // When true, the alarms collaborator uses the service-wide retention instead of
            // RetentionTime.
            get { return Convert.ToBoolean(m_Configuration["UseGlobalRetentionTime"]); }
            set
            {
                m_Configuration["UseGlobalRetentionTime"] = value;
                m_Alarms.UseGlobalRetentionTime = value;
                NotifyRecorder();
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.recordalarmmodeoncontinuousrecording",
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public RecordMode RecordAlarmModeOnContinuousRecording
        {
            // Chooses which alarm-driven mode applies while continuous recording runs; parsed
            // case-insensitively from the stored name.
            get { return (RecordMode)Enum.Parse(typeof(RecordMode), m_Configuration["RecordAlarmModeOnContinuousRecording"] as String, true); }
            set
            {
                m_Configuration["RecordAlarmModeOnContinuousRecording"] = value.ToString();

                //if continuous record active, 
                // then unsubscribe for motion, IO, cellular, and pos watchdog
                if ((m_Recording.CurrentlyRecorded & RecordMode.RecordContinuous) == RecordMode.RecordContinuous)
                {
                    //RecordOnAlarm must go through ManageRecordingStop to perfrom post alarm recording completion process
                    m_Alarms.UpdateRecordOnAlarm(value);
                    // RecordOnDemand only unsubscribes alarms, so there is nothing to
                    // resynchronize in that case.
                    if (value != RecordMode.RecordOnDemand)
                    {
                        m_Recorder.SynchronizeEventStates();
                    }
                }
                // Always announced, even when the change was only stored because continuous
                // recording was not active.
                NotifyRecorder();
            }
        }

        /// <summary>
        /// The attribute declares indexes 1 to 4. The value is stored as text; the getter converts
        /// it back with Convert.ToUInt32.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourceindex", MinValue = 1, MaxValue = 4,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public uint VideoSourceIndex
        {
            get { return Convert.ToUInt32(m_Configuration["VideoSourceIndex"]); }
            set
            {
                // The video input is captured before the lock and before unregistering, so the
                // same input can be re-registered under the new index.
                IVideoInput videoInput = m_Sources.VideoInput;

                lock(m_Recorder.RecorderInputListLock)
                {
                    // Unregisters only if the sources collaborator has a registered id, i.e.
                    // anything other than -1.
                    if (m_Sources.RecorderInputId != -1)
                        m_Sources.UnregisterVideoSource();

                    m_Configuration["VideoSourceIndex"] = value.ToString();
                    m_Sources.VideoSourceIndex = value;

                    // Without a video input the new index is only stored; registration happens
                    // later through RegisterVideoSource.
                    if (videoInput != null)
                        m_Sources.RegisterVideoSource(videoInput, BoardId, BoardInput);
                }

                // Called outside the lock, after the new source is bound.
                m_Recorder.SynchronizeEventStates();
            }
        }

        /// <summary>
        /// Reads like EncoderRecorded, but for the source used before an event. It offers the same
        /// list of possible values.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpreencoderrecorded", PossibleValues = "EncoderRecordedPossibleValues", IsPossibleValuesDynamic = true,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public string EventRecordingPreEncoderRecorded
        {
            get
            {
                IVideoInput videoInput = m_Sources.VideoInput;

                // Looks up the source at the pre-recording index to get its type, e.g. type T at
                // index 1 gives "T_1". Without a video input it returns an empty string.
                if (videoInput != null)
                    return videoInput.Base.GetVideoSource(EventRecordingPreVideoSourceIndex).VideoSourceType + "_" + EventRecordingPreVideoSourceIndex;
                else
                    return string.Empty;
            }
            set
            {
                // Validated under this object's name plus ".eventrecordingpreencoderrecorded"
                // before the text is split.
                AttributeValidation.Validate(this, ToString() + ".eventrecordingpreencoderrecorded", value);
                string[] tokens = value.Split('_');
                // Only the index after the underscore is used; the setter below re-registers the
                // pre-recorder source.
                EventRecordingPreVideoSourceIndex = Convert.ToUInt32(tokens[1], 10);        // assign index first
            }
        }

        /// <summary>
        /// The attribute is not public. It declares indexes 1 to 4, and the value is stored as
        /// text.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingprevideoSourceindex", MinValue = 1, MaxValue = 4, IsPublic = false,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public uint EventRecordingPreVideoSourceIndex
        {
            get { return Convert.ToUInt32(m_Configuration["EventRecordingPreVideoSourceIndex"]); }
            set
            {
                // Unchanged values are ignored, so the pre-recorder source is not torn down and
                // rebuilt without need.
                if (EventRecordingPreVideoSourceIndex != value)
                {
                    m_Configuration["EventRecordingPreVideoSourceIndex"] = value.ToString();
                    m_Sources.PreVideoSourceIndex = value;
                    lock (m_Recorder.RecorderInputListLock)
                    {
                        // Always unregisters first, then re-registers with the new index only
                        // while pre-recording is enabled.
                        m_Sources.UnregisterPreRecorderVideoSource();
                        if (EventRecordingPreDurationEnabled)
                        {
                            m_Sources.RegisterPreRecorderVideoSource(BoardId, BoardInput);
                        }
                    }
                    // Event states are resynchronized outside the lock once the source binding is
                    // final.
                    m_Recorder.SynchronizeEventStates();
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype", ReadOnly = true,
            ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public VideoSourceType VideoSourceType
        {
            // Read-only; the type comes from the source currently bound in the sources
            // collaborator.
            get { return m_Sources.VideoSourceType; }
        }

        /// <summary>
        /// Unlike the other attributes, this one names VideoInputManagerService and caps the value
        /// at 4000 characters. RegisterDataObject still gates it with IsAttributeActive.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.associatedmetadata", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", MaxSize = 4000)]
        public string AssociatedMetadata
        {
            get { return Convert.ToString(m_Configuration["AssociatedMetadata"]); }
            set
            {
                AttributeValidation.Validate(this, ToString() + ".associatedmetadata", value);
                m_Configuration["AssociatedMetadata"] = value;
                m_Sources.AssociatedMetadata = value;
                // After the new metadata is stored and assigned, the sources collaborator is told
                // to apply it.
                m_Sources.UpdateMetadata();
            }
        }
        #endregion

        #region IRecorderInput accessors not exposed to the rest of the system
        /// <summary>
        /// These accessors are not registered as attributes; they give RecorderService direct
        /// access to collaborator state.
        /// </summary>
        public string VideoInputId
        {
            get { return m_Sources.VideoInputId;}
        }

        public uint MinRetentionTime
        {
            // The retention bounds are owned by the alarms collaborator.
            get { return m_Alarms.MinRetentionTime; }
        }

        public uint MaxRetentionTime
        {
            get { return m_Alarms.MaxRetentionTime; }
        }

        public IVideoInput VideoInput
        {
            get { return m_Sources.VideoInput;}
        }

        public IVideoSource VideoSource
        {
            get { return m_Sources.VideoSource; }
        }
        #endregion

        #region IRecorderInput methods
        public void SetAssociatedWearerId(string wearerId)
        {
            // Forwarded as is to the sources collaborator.
            m_Sources.SetAssociatedWearerId(wearerId);
        }

        public bool IsRecordingOnAlarmConfigured(string topic)
        {
            // Lets the service ask whether an alarm topic drives recording on this input before it
            // analyses the event.
            return m_Alarms.IsRecordingOnAlarmConfigured(topic);
        }

        /// <summary>
        /// The alarms collaborator fills in the outputs first. A requested stop then stands only if
        /// the recording collaborator can remove the mode.
        /// </summary>
        public bool AnalyseRecordingStateFromAlarm(EventManagerArgs args, ref bool shouldStart, ref bool shouldStop,  ref RecordMode recMode, ref RecorderInputAlarm recInputAlarm, ref bool alarmOn)
        {
            bool ret = m_Alarms.AnalyseRecordingStateFromAlarm(args, ref shouldStart, ref shouldStop, ref recMode, ref recInputAlarm, ref alarmOn);
            if (ret && shouldStop)
            {
                //check if recording can be stopped from the alarm triggered
                if (!m_Recording.RemoveRecordingMode(recMode))
                {
                    shouldStop = false;
                }
            }

            // The return value is the alarms collaborator's result and is not changed by the stop
            // check.
            return ret;
        }

        public RecorderInputAlarm FindAlarmByRecordMode(RecordMode recordMode)
        {
            return m_Alarms.FindAlarmByRecordMode(recordMode);
        }

        /// <summary>
        /// Retention is computed by the alarms collaborator from the given argument.
        /// </summary>
        public uint ComputeRetentionTime(object arg)
        {
            return m_Alarms.ComputeRetentionTime(arg);
        }

        /// <summary>
        /// Public, but the constructor calls it. Calling it again would re-register the
        /// pre-recorder source and restart an active pre-recording.
        /// </summary>
        public void SetupPreRecording()
        {
            // We should do this only once at initialization, otherwise the comment that follows is no longer valid (it causes the pre record to be restarted since we unregister it)
            if (EventRecordingPreDurationEnabled)
            {
                // Registers the pre-recorder source only if pre-recording is enabled.
                m_Sources.RegisterPreRecorderVideoSource(BoardId, BoardInput);
            }
            
            // manage pre-recording permission at startup (will start pre-recording if another recording is already active )
            m_Recording.ManagePreRecordingPermission();
        }

        #region updating other logic
        /// <summary>
        /// Rebinds to a new encoder; event states are then resynchronized so alarms apply to the
        /// new source.
        /// </summary>
        public void UpdateEncoder(IVideoInput videoInput, IVideoSource videoSource)
        {
            m_Sources.UpdateEncoder(videoInput, videoSource, BoardId, BoardInput);
            m_Recorder.SynchronizeEventStates();
        }

        /// <summary>
        /// Passes the mode through without storing it in the configuration, unlike the
        /// InputRecordMode setter.
        /// </summary>
        public void UpdateRecordOnAlarm(RecordMode recMode)
        {
            m_Alarms.UpdateRecordOnAlarm(recMode);
        }

        public string GetStatistics()
        {
            return m_Alarms.GetStatistics();
        }
        #endregion

        #region video/audio sources
        /// <summary>
        /// Only the continuous bit is started here. For Continuous|OnMotion, continuous recording
        /// starts right away while motion waits for its alarm; the full mode is passed as context.
        /// </summary>
        public void RegisterVideoSource(IVideoInput videoInput)
        {
            m_Sources.RegisterVideoSource(videoInput, BoardId, BoardInput);
            m_Recording.StartRecording(InputRecordMode & RecordMode.RecordContinuous, InputRecordMode);
            m_Recorder.SynchronizeEventStates();
        }

        /// <summary>
        /// Recording stops before the source is detached, so no video is submitted to an unbound
        /// source.
        /// </summary>
        public void UnregisterVideoSource()
        {
            // stop submitting video data
            m_Recording.StopRecording(InputRecordMode, InputRecordMode);

            // disassociate from VideoInput
            m_Sources.UnregisterVideoSource();
        }

        /// <summary>
        /// Pre-recording is denied before its source is unregistered, the reverse of the enabling
        /// order in the setter.
        /// </summary>
        public void UnregisterPreRecorderVideoSource()
        {
            // manage pre-recording permission
            m_Recording.ManagePreRecordingPermission(false);

            // Unregister pre-record
            m_Sources.UnregisterPreRecorderVideoSource();
        }

        // Called by RecorderService.RegisterAudioSource
        public void UpdateMediaAssociation(IAudioInput audioInput)
        {
            // Stream churn happens only when the audio input actually changes. When it is the same
            // input, only the association is refreshed.
            if (audioInput != m_Sources.AudioInput)
            {
                // stop submitting audio data on current input
                if (m_Recording.AudioStreamActive)
                    m_Recording.ReleaseAudioStream();

                // The association is updated before requesting a stream, so the request targets
                // the new input.
                m_Sources.UpdateMediaAssociation(audioInput);

                // request to re-put audio-sub on logic on the new AudioInput
                if (audioInput != null)
                    m_Recording.RequestAudioStream();
            }
            else
            {
                // Same input: the association is refreshed but the active audio stream stays
                // untouched.
                m_Sources.UpdateMediaAssociation(audioInput);
            }
        }

        /// <summary>
        /// Starts the requested mode within the input's configured modes, then starts any modes
        /// that cascade from the ones that actually started.
        /// </summary>
        public void StartRecording(RecordMode recordMode)
        {
            // Update the input to start recording with the input recording mode.
            RecordMode startedModes = m_Recording.StartRecording(recordMode, InputRecordMode);

            // Start cascading
            StartAssociatedCascadingModes(startedModes, InputRecordMode);
        }

        /// <summary>
        /// Starts recording for each mode that the alarm of the started modes lists as cascading.
        /// If none started, or no cascade is configured, it returns at once.
        /// </summary>
        private void StartAssociatedCascadingModes(RecordMode startedModes, RecordMode inputRecordMode)
        {
            if (startedModes == RecordMode.NotRecorded)
            {
                return;
            }

            // Only start cascading record once, because starting or stopping adds it to the flags
            RecordMode startedCascadingModes = m_Alarms.FindAlarmByRecordMode(startedModes)?.CascadingRecordModes ?? RecordMode.NotRecorded;
            // A missing alarm and an alarm with no cascade both end up here as NotRecorded.
            if (startedCascadingModes == RecordMode.NotRecorded)
            {
                return;
            }

            // Loop over each cascading record modes
            foreach (RecordMode cascadingMode in GetIndividualFlags(startedCascadingModes))
            {
                RecorderInputAlarm alarm = m_Alarms.FindAlarmByRecordMode(cascadingMode);
                // Only modes that have an alarm object can be cascaded, because the alarm is fired
                // below to track the mode.
                if (alarm?.Alarm != null)
                {
                    // Start cascading mode recording
                    if ((m_Recording.StartRecording(cascadingMode, inputRecordMode) & cascadingMode) == cascadingMode)
                    {
                        // Fire alarm triggered to add the recording mode to the flags to stop the recording.
                        m_Alarms.AlarmTriggered(alarm.Alarm, m_Sources.VideoInputId, true, DateTime.UtcNow);
                    }
                }
            }
        }

        /// <summary>
        /// Pre-recording permission is granted explicitly; the recording collaborator decides
        /// whether pre-recording actually runs.
        /// </summary>
        public void StartPreRecording()
        {
            // manage pre-recording permission
            m_Recording.ManagePreRecordingPermission(true);
        }

        /// <summary>
        /// The configured input mode goes with the request so the recording collaborator can tell
        /// which modes remain.
        /// </summary>
        public void StopRecording(RecordMode recordMode)
        {
            // Update the input to stop recording with the input recording mode.
            m_Recording.StopRecording(recordMode, InputRecordMode);
        }

        /// <summary>
        /// Explicitly withdraws pre-recording permission.
        /// </summary>
        public void StopPreRecording()
        {
            // manage pre-recording permission
            m_Recording.ManagePreRecordingPermission(false);
        }

        public void AlarmTriggered(IAlarm alarm, string source, bool on, DateTime timestamp)
        {
            m_Alarms.AlarmTriggered(alarm, source, on, timestamp);
        }

        /// <summary>
        /// Forwarded so the recording collaborator closes the current file.
        /// </summary>
        public void TriggerFileClose()
        {
            m_Recording.TriggerFileClose();
        }
        #endregion

        #region DataObject/IConfigurable methods
        /// <summary>
        /// Uses the non-short-circuit &amp; so the alarms are removed even when the base removal
        /// fails; the result is true only if both succeed.
        /// </summary>
        public override bool Remove()
        {
            return base.Remove() & m_Alarms.Remove();
        }

        /// <summary>
        /// Base properties are persisted first, then the alarms. The returned list covers only the
        /// base properties.
        /// </summary>
        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            List<PropertyDescription> list = base.Persist(propertyNames);
            m_Alarms.Persist();
            return list;
        }
        #endregion

        #endregion

        #region event handling
        public void OnServicesRegistered(object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Handles connection changes only for this board's device, whose source reads
        /// "device:{BoardId}", e.g. "device:2".
        /// </summary>
        public void OnDeviceConnectionChanged(object sender, String topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            string deviceSource = String.Format("device:{0}", BoardId);

            // Held for the whole handler so starting or stopping cannot interleave with setting
            // changes on any input.
            lock(m_Recorder.RecorderInputListLock)
            {
                if (args.Source == deviceSource)
                {
                    // on connection established
                    ConnectionStatus connStatus = (ConnectionStatus) Enum.Parse(typeof(ConnectionStatus), (string)args["connectionState"], true);
                    // On connect only the continuous bit is started, and event states are
                    // resynchronized to catch alarms that are already active.
                    if (connStatus == ConnectionStatus.Connected)
                    {
                        m_Recording.StartRecording(InputRecordMode & RecordMode.RecordContinuous, InputRecordMode);
                        m_Recorder.SynchronizeEventStates();
                    }
                        // on connection lost
                    else if (connStatus != ConnectionStatus.Starting)
                    {
                        // Any state other than Connected or Starting counts as lost. All
                        // configured modes are stopped, while Starting leaves recording untouched.
                        m_Recording.StopRecording(InputRecordMode, InputRecordMode);
                    }
                }
            }
        }

        public void OnSystemForcePreRecordingPermissionEvaluation(object sender, String topicName, EventArgs e)
        {
            // Re-evaluates pre-recording permission when the system asks every input to do so.
            ManagePreRecordingPermissionOnSystemEvent();
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Re-evaluates permission under the shared lock. Failures are logged to the device trace
        /// and rethrown to the event caller.
        /// </summary>
        private void ManagePreRecordingPermissionOnSystemEvent()
        {
            try
            {
                lock (m_Recorder.RecorderInputListLock)
                {
                    // manage pre-recording permission
                    m_Recording.ManagePreRecordingPermission();
                }
            }
            catch (Exception x)
            {
                m_Logger.Log(TraceModule.DEVICETRACE, x);
                throw;
            }
        }

        /// <summary>
        /// Fires System/RecorderInputConfigUpdated with this instance under the "recorderinput"
        /// key.
        /// </summary>
        private void NotifyRecorder()
        {
            EventManagerArgs args = new EventManagerArgs(typeof (RecorderInput).Name);
            args.Args.Add("recorderinput", this);
            EventManager.GetInstance().Fire(this, "System/RecorderInputConfigUpdated", args);
        }
        #endregion

        #region const helper methods

        /// <summary>
        /// Static gate for every attribute: active if the product supports any of the IP camera or
        /// standard video or audio recorder features.
        /// </summary>
        private static bool IsAttributeActive()
        {
            IProductManager pm = ProductManager.GetInstance();
            return pm.IsFeatureSupported("ip.camera.video.recorder") == true 
                || pm.IsFeatureSupported("ip.camera.audio.recorder") == true
                || pm.IsFeatureSupported("video.recorder") == true 
                || pm.IsFeatureSupported("audio.recorder") == true;
        }

        /// <summary>
        /// Splits a flags value into its single-bit values from lowest to highest; a zero value
        /// yields nothing.
        /// </summary>
        private static IEnumerable<RecordMode> GetIndividualFlags(RecordMode flags)
        {
            for (uint v = (uint)flags; v > 0;)
            {
                // v & (~v + 1) keeps only the lowest set bit. For v = 10 (binary 1010) this is 2.
                // Clearing it with XOR leaves 8, the next pass yields 8, and v becomes 0.
                uint bit = v & (~v + 1);
                yield return (RecordMode)bit;
                v ^= bit;
            }
        }

        /// <summary>
        /// Produces the component name and the validation prefix, e.g. BoardInput 3 on BoardId 2
        /// gives "videoinput_3:2.recording".
        /// </summary>
        public override string ToString()
        {
            return String.Format("videoinput_{0}:{1}.recording", BoardInput, BoardId);
        }
        #endregion
    }
    #endregion
}
