using System;
using System.Collections.Generic;
using AsfFileParser;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Framework.Logging;
using Ion.Framework.Vars;
using Ion.Framework.Service;
using Ion.Services.Media.Metadata.Statistics;
using Ion.Common.Helper;
using System.Runtime.CompilerServices;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// This class describes state of recorder input. Other than exposing <see cref="RecorderInputConfiguration"/>,
    /// this class also supports monitoring inputs that trigger recording.
    /// </summary>
    public class RecorderInput : DataObject, IEventSubscribers
    {
        #region Fields

        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly IonLogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Start of the ASF file time (1601-01-01 UTC).
        /// </summary>
        private static readonly DateTime ASF_Epoc = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for video input.
        /// </summary>
        /// <param name="service">service to which this input belongs.</param>
        /// <param name="board">board number.</param>
        /// <param name="boardInput">the board's input number.</param>
        /// <param name="defaultInputConfig">recorder input configuration</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecorderInput(RecorderService service, int board, int boardInput, RecorderInputConfiguration defaultInputConfig)
        : base(service.TopicName + ".Inputs.value",
                                         service.ComponentAttribute + ".inputs.value",
                                         "IonMedia-Inputs")
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Register this <see cref="RecorderInput"/> with all properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDataObject()
        {
        }

        /// <summary>
        /// Update empty/invalid entries with default configuration values.
        /// All calls to PropertyChange are guarded by ensuring that each property doesn't bind data twice to the same PropertyDescription.
        /// </summary>
        /// <param name="configuration">the configuration</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateDefaultValues(IConfiguration configuration)
        {
        }

        /// <summary>
        /// Nicely formatted input identifier.
        /// </summary>
        public string FriendlyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // FriendlyName


        #region Predefined variables

        /// <summary>
        /// Board input number.
        /// </summary>
        public int BoardInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        } // BoardInput


        /// <summary>
        /// Contains the encoder over which to record.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.encoderrecorded",
                           PossibleValues = "EncoderRecordedPossibleValues",
                           IsPossibleValuesDynamic = true,
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public string EncoderRecorded
        {
            // The attribute names EncoderRecordedPossibleValues and IsAttributeActive as strings,
            // so renaming either property or method silently breaks the binding of possible values
            // and the activity check for this setting.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Value of possible encoders.
        /// </summary>
        public string EncoderRecordedPossibleValues
        {
            // Property named in EncoderRecorded's PossibleValues attribute;
            // IsPossibleValuesDynamic is set, so this list is read again rather than fixed once.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        /// <summary>
        /// Contains the mode of recording, like event or continuous.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordmode",
                           IsPossibleValuesDynamic = true,
                           PossibleValues = "InputRecordModePossibleValues",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public RecordMode InputRecordMode
        {
            // PossibleValues points to the private InputRecordModePossibleValues by name, so that
            // member must stay even though nothing else in this class references it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecordMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Possible input record modes.
        /// </summary>
        private string InputRecordModePossibleValues
        {
            // Private, but still reached by name through the PossibleValues string on
            // InputRecordMode; removing it as unused breaks that binding.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        /// <summary>
        /// Contains indication if we're recording this input.
        /// </summary>
        public bool InputRecording
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
        }

        /// <summary>
        /// Contains indication if recording is started for this input.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordingstarted",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool InputRecordingStarted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // InputRecordingStarted

        /// <summary>
        /// Contains indication if we're in a specific recording mode currently.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordingmode",
                           ReadOnly = true,
                           ReadAccess = 1,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public RecordMode InputRecordingMode
        {
            // Unlike the configurable settings, this one is marked ReadOnly and uses ReadAccess 1
            // instead of 4, so it is published with a different access level and cannot be written
            // through the property service.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecordMode);
            }
        }

        /// <summary>
        /// Contains indication if we're in a specific recording mode currently.
        /// </summary>
        private RecordMode InternalCurrentlyRecorded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecordMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Contains the external input source from which recording is triggered.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ioinputsource",
                           IsPossibleValuesDynamic = true,
                           PossibleValues = "IOInputSourceValues",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public string IOInputSource
        {
            // Bound by name to IOInputSourceValues for its dynamic list of allowed sources;
            // IOInputState applies to the source chosen here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Value of possible input sources.
        /// </summary>
        public string IOInputSourceValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        /// <summary>
        /// Configured state of external alarm input from which we are starting the recording
        /// (the one specified in IOInputSource).
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.ioinputstate",
                           PossibleValues = "On,Off",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public RecorderService.InputPinState IOInputState
        {
            // Allowed values are the fixed list "On,Off", so the InputPinState member names must
            // keep matching these strings.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecorderService.InputPinState);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Contains retention time of this input.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.retentiontime",
                           MinValue = 1,
                           MaxValue = 365,
                           MeasuringUnit = "days",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public uint RetentionTime
        {
            // Limited to 1..365 in days by the attribute; 0 is outside the range.
            // UseGlobalRetentionTime decides whether this value or the global one applies.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(uint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // RetentionTime

        /// <summary>
        /// Contains indication if file should be deleted if its too small in size.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.strictretentiontime",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool StrictRetentionTime
        {
            // The attribute key is "strictretentiontime", while the summary speaks of deleting
            // small files; the stored key must not change, or persisted settings stop mapping to
            // this property.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Contains indication if file should be muted or not.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.muteaudio",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool MuteAudio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // MuteAudio

        /// <summary>
        /// Contains indication if video is being recorded after alarm occurred.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpostdurationenabled",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool EventRecordingPostDurationEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // EventRecordingPostDurationEnabled

        /// <summary>
        /// Contains duration of recording after alarm occurred.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpostduration",
                           PossibleValues = "EventRecordingPostDurationPossibleValues",
                           IsPossibleValuesDynamic = true,
                           MeasuringUnit = "sec",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public uint EventRecordingPostDuration
        {
            // Measured in seconds; allowed values come from
            // EventRecordingPostDurationPossibleValues, bound by name, not from a Min/Max range.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(uint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // EventRecordingPostDuration

        /// <summary>
        /// Event recording post duration possible values depending on camera video source type.
        /// </summary>
        public string EventRecordingPostDurationPossibleValues
        {
            // Property named in EventRecordingPostDuration's PossibleValues attribute; it is
            // dynamic, so the list can differ between inputs with different video source types.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        } // EventRecordingPostDurationPossibleValues

        /// <summary>
        /// Contains indication if video is being recorded before alarm occurred.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpredurationenabled",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool EventRecordingPreDurationEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // EventRecordingPreDurationEnabled

        /// <summary>
        /// Contains duration of recording before alarm occurred.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.eventrecordingpreduration",
                           MinValue = 30,
                           MaxValue = 120,
                           MeasuringUnit = "sec",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public uint EventRecordingPreDuration
        {
            // Limited to 30..120 seconds by the attribute, so a pre-alarm duration below 30
            // seconds is outside the allowed range.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(uint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // EventRecordingPreDuration

        /// <summary>
        /// Contains indication if we are going to use global configured retention time, which
        /// is specified in <see cref="Ion.Services.Media.Common.RecordingSettings"/>
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.useglobalretentiontime",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public bool UseGlobalRetentionTime
        {
            // When true, ComputeRetentionTime is meant to take the retention from the global
            // recording settings instead of RetentionTime.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // UseGlobalRetentionTime

        /// <summary>
        /// Contains mode with which to record when on continuous recording.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordalarmmodeoncontinuousrecording",
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public RecordMode RecordAlarmModeOnContinuousRecording
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RecordMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // RecordAlarmModeOnContinuousRecording

        /// <summary>
        /// Contains the video source from which we are recording.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourceindex",
                           MinValue = 1,
                           MaxValue = 4,
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public uint VideoSourceIndex
        {
            // Allowed range 1..4, so the index is one-based and 0 is outside the range.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(uint);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        } // VideoSourceIndex

        /// <summary>
        /// Contains type of the input which this class holds data for.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.videosourcetype",
                           ReadOnly = true,
                           ReadAccess = 4,
                           HttpServiceName = "media",
                           ServiceName = "RecorderService",
                           IsAttributeActiveProperty = "IsAttributeActive",
                           IsCodeDefined = true)]
        public VideoSourceType VideoSourceType
        {
            // Marked ReadOnly, so it is published for reading only and is not set through the
            // property service.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(VideoSourceType);
            }
        } // VideoSourceType

        /// <summary>
        /// Contains id of the currently used video input. This is read-only property and can be
        /// used to identify a video input.
        /// </summary>
        public string VideoInputId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        #endregion Predefined variables


        /// <summary>
        /// Called when Data Object is removed from Data Server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Remove()
        {
            return default(bool);
        }


        /// <summary>
        /// Persist configuration to XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return default(List<PropertyDescription>);
        }

        /// <summary>
        /// Checks if recording from this input is configured to be done when <paramref name="topic"/> alarm triggers.
        /// </summary>
        /// <param name="topic">alarm topic name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRecordingOnAlarmConfigured(string topic)
        {
            // The topic is an alarm topic name; this check is for one topic only and does not
            // change recording state.
            return default(bool);
        }

        /// <summary>
        /// Analysis if the recorder input is configured to handle the alarm and decide if recording has to be
        /// started or stopped.
        /// </summary>
        /// <param name="args">alarm event arguments.</param>
        /// <param name="shouldStart">if recorded input instruct recording start, shouldStart has to be <c>true</c>.</param>
        /// <param name="shouldStop">if recorded input instruct recording stop, shouldStop has to be <c>true</c>.</param>
        /// <param name="recMode">recording mode.</param>
        /// <param name="recInputAlarm">alarm contains channel and camera name.</param>
        /// <param name="alarmOn">the state of alarm of type boolean. <c>true</c> for on.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AnalyseRecordingStateFromAlarm(EventManagerArgs args, ref bool shouldStart, ref bool shouldStop, ref RecordMode recMode, ref RecorderInputAlarm recInputAlarm, ref bool alarmOn)
        {
            // All state goes back through the ref parameters shouldStart, shouldStop, recMode,
            // recInputAlarm and alarmOn, so callers must pass initialised values.
            return default(bool);
        }

        /// <summary>
        /// Get minimum possible retention time.
        /// </summary>
        public uint MinRetentionTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Lower bound reported for retention; keep it consistent with MinValue = 1 on
                // RetentionTime.
                return default(uint);
            }
        }

        /// <summary>
        /// Get maximum possible retention time.
        /// </summary>
        public uint MaxRetentionTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Upper bound reported for retention; keep it consistent with MaxValue = 365 on
                // RetentionTime.
                return default(uint);
            }
        }

        /// <summary>
        /// Computes retention time depending whether global RT is used or input specific one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint ComputeRetentionTime(object arg)
        {
            // The result depends on UseGlobalRetentionTime: the global value when true, otherwise
            // RetentionTime in days.
            return default(uint);
        }

        /// <summary>
        /// Update encoder used by this input.
        /// </summary>
        /// <param name="videoInput">video input instance</param>
        /// <param name="videoSource">video source instance</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateEncoder(IVideoInput videoInput, IVideoSource videoSource)
        {
        }

        /// <summary>
        /// Get video input that is bound to this recorder input.
        /// </summary>
        public IVideoInput VideoInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(IVideoInput);
            }
        }

        /// <summary>
        /// Get video source that is bound to this recorder input.
        /// </summary>
        public IVideoSource VideoSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(IVideoSource);
            }
        }


        /// <summary>
        /// Updates the state of currently being recorded mode, if the given <paramref name="recMode"/> is still recording.
        /// </summary>
        /// <param name="recMode">the recording mode that is getting stopped.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateRecordOnAlarm(RecordMode recMode)
        {
        }

        /// <summary>
        /// Get/set currently pending stopped recording mode.
        /// </summary>
        internal RecordMode PendingStoppedRecordingMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The internal mode handed from UpdateRecordOnAlarm and StopRecording when a stop
                // is pending.
                return default(RecordMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }


        
        /// <summary>
        /// Call this method when you need textual representation of statistics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetStatistics()
        {
            return default(string);
        }


        /// <summary>
        /// Register video source that is bound to this recorder input..
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RegisterVideoSource(IVideoInput videoInput)
        {
        }


        /// <summary>
        /// Unregister video source that is bound to this recorder input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnregisterVideoSource()
        {
        }


        /// <summary>
        /// Method to call when media association needs to be updated. 
        /// </summary>
        /// <param name="audioInput">audio input instance</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateMediaAssociation(IAudioInput audioInput)
        {
        }

        /// <summary>
        /// Method to call when friendly name of camera changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateFriendlyCameraName(string friendlyCameraName)
        {
        }

        /// <summary>
        /// Starts recording for this input.
        /// </summary>
        /// <param name="recordMode">mode in which to record.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartRecording(RecordMode recordMode)
        {
        }

        /// <summary>
        /// Called when we begin to stop recording. This will update statistics with observing start/stop time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearPendingRecording()
        {
        }

        /// <summary>
        /// Called when recording is stopped. It updates <see cref="InputRecordingMode"/> and <see cref="InputRecordingStarted"/>.
        /// </summary>
        /// <param name="recordMode">the stopped recording mode.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StopRecording(RecordMode recordMode)
        {
        }

        /// <summary>
        /// Called when this input is bound to alarm service and this alarm triggers.
        /// <param name="alarm">The triggered alarm.</param>
        /// <param name="source">Source of alarm. That is a service or port instance.</param>
        /// <param name="on">Current alarm state. <c>true</c> or <c>false</c> for alarm on/off.</param>
        /// <param name="timestamp">Local time.</param>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AlarmTriggered(IAlarm alarm, string source, bool on, DateTime timestamp)
        {
        }


        /// <summary>
        /// Triggers file close. This input has to be recording for this method to work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void TriggerFileClose()
        {
        }

        /// <summary>
        /// Preprocess alarm source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PreprocessAlarmSource(string Source)
        {
            return default(string);
        }

        /// <summary>
        /// Activates recording for this input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivateRecording()
        {
        }


        /// <summary>
        /// Deactivates recording for this input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeactivateRecording()
        {
        }



        /// <summary>
        /// Notifies this <see cref="RecorderModuleManager"/> that there is a change in configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyRecorder()
        {
        }

        /// <summary>
        /// Create <see cref="RecorderInputAlarm"/> when channels and camera are present in the configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateRecorderInputAlarm()
        {
            return default(bool);
        }



        #region IEventSubscriber implementation

        /// <summary>
        /// Handler for all registered services event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnServicesRegistered(object sender, string topicName, EventArgs e)
        {
        }


        /// <summary>
        /// Called on device connection change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeviceConnectionChanged(object sender, string topicName, EventArgs e)
        {
        }

        #endregion


        /// <summary>
        /// Method that is called to determine is this property active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAttributeActive()
        {
            // Every PropertyAttribute in this class names this method through
            // IsAttributeActiveProperty, so its signature and name must stay as they are.
            return default(bool);
        }

        /// <summary>
        /// Convert object to readable string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default(string);
        }



        #region IEventSubscribers implementation

        /// <summary>
        /// Gets all registered handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Supplies the event handler attributes for OnServicesRegistered and
            // OnDeviceConnectionChanged to the event framework.
            return default(IEnumerator<EventSubscriberAttribute>);
        }
        #endregion

        #endregion
    }
}
