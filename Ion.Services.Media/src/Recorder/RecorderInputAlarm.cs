using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// Represents alarm configuration for recording input
    /// </summary>
    public class RecorderInputAlarm : DataObject
    {
        #region Members
        private IAlarm m_Alarm;
        private long m_NbTriggeredOn = 0;
        private long m_NbTriggeredOff = 0;
        private DateTime m_LastTriggeredOnDateTime = DateTime.MinValue;
        private DateTime m_LastTriggeredOffDateTime = DateTime.MinValue;
        private bool m_IsActive;
        private RecordMode m_CascadingRecordModes;

        /// <summary>
        /// Count number of internally triggered - awaiting trigger balancing
        /// </summary>
        private long m_TriggerBalancingCount = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Dynamic Constructor
        /// </summary>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="boardId">Board Id</param>
        /// <param name="boardInput">Board Input</param>
        /// <param name="recordingInputId">Recording Input Id</param>
        /// <param name="configuration">The configuration settings to use</param>
        public RecorderInputAlarm(int instanceId, int boardId, int boardInput, int recordingInputId, IConfiguration configuration)
        {
            this.m_Configuration = configuration;
            this.m_Configuration["InstanceId"] = instanceId;
            this.m_Configuration["RecordingInputId"] = recordingInputId;
            this.m_Configuration["BoardInput"] = boardInput;
            this.m_Configuration["BoardId"] = boardId;

            RegisterDataObject();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">The configuration settings to use</param>
        public RecorderInputAlarm(RecorderInputAlarmConfiguration configuration)
        {
            this.m_Configuration = configuration;

            RegisterDataObject();
        }

        /// <summary>
        /// Registers the properties of this class so that they can be
        /// accessed by the API
        /// </summary>
        private void RegisterDataObject()
        {
            this.DataConfiguration = m_Configuration;
            this.ComponentName = this.ToString();
            this.IncludeBoardId = false;
            this.AddPropertyRegInfo("AlarmId", new Func<bool>(IsAttributeActive));
            this.AddPropertyRegInfo("RecordingInputId", new Func<bool>(IsAttributeActive));
            this.AddPropertyRegInfo("AlarmSourceFilter", new Func<bool>(IsAttributeActive));
            this.AddPropertyRegInfo("AlarmSourceFilter2", new Func<bool>(IsAttributeActive));
            this.AddPropertyRegInfo("FilterOnAlarmSource", new Func<bool>(IsAttributeActive));
            this.AddPropertyRegInfo("AlarmOnValue", new Func<bool>(IsAttributeActive));
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        #endregion

        #region Basic Properties
        /// <summary>
        /// Gets the instance ID
        /// </summary>
        public Int32 InstanceId
        {
            get { return Convert.ToInt32(m_Configuration["InstanceId"]); }
        }

        /// <summary>
        /// Gets the board input
        /// </summary>
        public Int32 BoardInput
        {
            get { return Convert.ToInt32(m_Configuration["BoardInput"]); }
        }
        #endregion

        #region Configuration Properties
        /// <summary>
        /// Gets the alarm id to use to start/stop recording
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alarmid", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public Int32 AlarmId
        {
            get { return Convert.ToInt32(m_Configuration["AlarmId"]); }
            set
            {
                m_Configuration["AlarmId"] = value;
                if (value != -1)
                {
                    IAlarmManagerService alarmMgrService = ServiceManager.GetInstance().GetService("AlarmManagerService") as IAlarmManagerService;
                    m_Alarm = alarmMgrService.GetAlarm(value);
                }
            }
        }

        /// <summary>
        /// Gets the id of the recording input referenced by this object
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.recordinginputid", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public Int32 RecordingInputId
        {
            get { return Convert.ToInt32(m_Configuration["RecordingInputId"]); }
        }

        /// <summary>
        /// Gets/Sets the alarm source to watch for (video input)
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alarmsourcefilter", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", MaxSize = 1024)]
        public string AlarmSourceFilter
        {
            get { return Convert.ToString(m_Configuration["AlarmSourceFilter"]); }
            set { m_Configuration["AlarmSourceFilter"] = value; }
        }

        /// <summary>
        /// Gets/Sets the alarm source 2 to watch for (detection/tracking id)
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alarmsourcefilter2", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", MaxSize = 1024)]
        public string AlarmSourceFilter2
        {
            get { return Convert.ToString(m_Configuration["AlarmSourceFilter2"]); }
            set { m_Configuration["AlarmSourceFilter2"] = value; }
        }

        /// <summary>
        /// Gets/Sets whether to filter on alarm source or not
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.filteronalarmsource", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool FilterOnAlarmSource
        {
            get { return Convert.ToBoolean(m_Configuration["FilterOnAlarmSource"]); }
            set { m_Configuration["FilterOnAlarmSource"] = value; }
        }

        /// <summary>
        /// Gets/Sets the value of the alarm on
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.alarmonvalue", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", MaxSize = 32)]
        public string AlarmOnValue
        {
            get { return Convert.ToString(m_Configuration["AlarmOnValue"]); }
            set { m_Configuration["AlarmOnValue"] = value; }
        }
        #endregion

        #region Alarm Properties
        /// <summary>
        /// Get the associated alarm
        /// </summary>
        public IAlarm Alarm
        {
            get
            {
                return GetAlarm();
            }
        }

        /// <summary>
        /// Gets the alarm's topic to watch for
        /// </summary>
        public string Topic
        {
            get
            {
                return Alarm?.Topic ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the alarm type
        /// </summary>
        public AlarmType AlarmType
        {
            get
            {
                return Alarm?.Type ?? AlarmType.unknown;
            }
        }

        /// <summary>
        /// Get the record mode based on the alarm type
        /// </summary>
        public RecordMode RecordMode
        {
            get
            {
                return GetRecordModeFromAlarmType(AlarmType);
            }
        }
        #endregion

        #region State Properties
        /// <summary>
        /// Gets/Sets the number of times this alarm was triggered on
        /// </summary>
        public long NbTriggerOn
        {
            get { return m_NbTriggeredOn; }
            set
            {
                m_NbTriggeredOn = value;
                m_LastTriggeredOnDateTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Gets/Sets the number of times this alarm was triggered off
        /// </summary>
        public long NbTriggerOff
        {
            get {  return m_NbTriggeredOff; }
            set
            {
                m_NbTriggeredOff = value;
                m_LastTriggeredOffDateTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Gets the last time, in UTC date/time, when this alarm was triggered on
        /// </summary>
        public DateTime LastTriggeredOnDateTime
        {
            get {  return m_LastTriggeredOnDateTime; }
        }

        /// <summary>
        /// Gets the last time, in UTC date/time, when this alarm was triggered off
        /// </summary>
        public DateTime LastTriggeredOffDateTime
        {
            get {  return m_LastTriggeredOffDateTime; }
        }
        #endregion

        /// <summary>
        /// Returns true if one of the following conditions are true:
        ///  - Nothing has been specified
        ///  - Source values match what's been configured
        /// </summary>
        public bool IsSourceMatching(string sourceValue, string sourceValue2 = null)
        {
            if (!FilterOnAlarmSource)
                return true;
            if (sourceValue == null)
                return false;

            bool match = String.Equals(AlarmSourceFilter, sourceValue, StringComparison.OrdinalIgnoreCase);
            if (match && sourceValue2 != null)
            {
                match = String.Equals(AlarmSourceFilter2, sourceValue2, StringComparison.OrdinalIgnoreCase);
            }
            return match;
        }

        #region Computed Properties
        /// <summary>
        /// Gets the cascading record modes enabled due to recording alarms
        /// </summary>
        public RecordMode CascadingRecordModes
        {
            get
            {
                return m_CascadingRecordModes;
            }
        }

        /// <summary>
        /// Gets/Sets whether alarm is current triggered on or not
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.isactive", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive")]
        public bool IsActive
        {
            get { return m_IsActive; }
            private set { m_IsActive = value; }
        }
        #endregion

        #region Alarm Processing
        /// <summary>
        /// Attempts to fetch the managed alarm by its alarm id
        /// </summary>
        private IAlarm GetAlarm()
        {
            if (m_Alarm == null && AlarmId != -1)
            {
                IAlarmManagerService alarmMgrService = ServiceManager.GetInstance().GetService("AlarmManagerService") as IAlarmManagerService;
                m_Alarm = alarmMgrService.GetAlarm(AlarmId);
            }
            return m_Alarm;
        }

        /// <summary>
        /// Returns true if the specified topic matches the alarm
        /// </summary>
        public bool MatchesTopic(string topic)
        {
            return !string.IsNullOrEmpty(Topic)
                && string.Equals(Topic, topic, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the source values of the event to compare with the configured filters
        /// </summary>
        /// <param name="args">Event Manager Args</param>
        public (string, string) GetTriggerSourceValues(EventManagerArgs args)
        {
            string sourceValue = null;
            string sourceValue2 = null;
            if (FilterOnAlarmSource)
            {
                if (!string.IsNullOrEmpty(Alarm?.SourceArgName))
                {
                    sourceValue = Alarm.SourceArgName == "Source" ? args.Source : Convert.ToString(args[Alarm.SourceArgName]);
                }
                if (!string.IsNullOrEmpty(Alarm?.SourceArgName2))
                {
                    sourceValue2 = Alarm.SourceArgName2 == "Source" ? args.Source : Convert.ToString(args[Alarm.SourceArgName2]);
                }
            }
            return (sourceValue, sourceValue2);
        }

        /// <summary>
        /// Determines if the specified event refers to a managed alarm
        /// </summary>
        /// <param name="args">Event Manager Args</param>
        public bool MatchesEvent(EventManagerArgs args)
        {
            if (!Enabled)
                return false;
            if (!MatchesTopic(args.TopicName))
                return false;
            var triggerOnArgName = Alarm?.TriggerOnArgName;
            if (triggerOnArgName == null || args[triggerOnArgName] == null)
                return false;

            // If a source is required to be compared to, make sure it's matching
            (string sourceValue, string sourceValue2) = GetTriggerSourceValues(args);
            if (sourceValue != null && !IsSourceMatching(sourceValue, sourceValue2))
                return false;
            return true;
        }

        /// <summary>
        /// Processes the trigger state for this alarm
        /// </summary>
        /// <param name="args">Event Manager Args</param>
        /// <param name="triggerOnValue">If null, uses the alarm triggerOnValue</param>
        public void ProcessTrigger(EventManagerArgs args, string triggerOnValue = null)
        {
            var triggerOnArgName = Alarm?.TriggerOnArgName;
            var triggerOnArgValue = Convert.ToString(args[triggerOnArgName]);
            if (triggerOnValue == null)
                triggerOnValue = AlarmOnValue;

            if (string.Equals(triggerOnValue, triggerOnArgValue, StringComparison.OrdinalIgnoreCase))
            {
                NbTriggerOn++;
                m_TriggerBalancingCount++;
                IsActive = true;
            }
            else
            {
                NbTriggerOff++;
                if (m_TriggerBalancingCount > 0)
                    m_TriggerBalancingCount--;
                if (!(Alarm?.TriggerBalancingEn == true && m_TriggerBalancingCount > 0))
                    IsActive = false;
            }
        }

        /// <summary>
        /// Configures the alarm for the specified record mode and video input id
        /// </summary>
        /// <param name="videoInputId">Video input id</param>
        /// <param name="activeRecordModes">Active record modes to use</param>
        public void ConfigureForRecordMode(string videoInputId, RecordMode activeRecordModes)
        {
            bool enable = RecordMode != RecordMode.NotRecorded && activeRecordModes.HasFlag(RecordMode);
            m_CascadingRecordModes = RecordMode.NotRecorded;
            if (enable)
            {
                Enabled = true;
                switch (AlarmType)
                {
                case AlarmType.eventlogrule:
                case AlarmType.motion:
                    break;

                case AlarmType.trackingtargetdetected:
                case AlarmType.anprplateocrdetected:
                    this.AlarmSourceFilter = videoInputId;
                    this.FilterOnAlarmSource = Alarm?.FilterOnSourceValue ?? false;
                    break;

                case AlarmType.ondemand:
                    // An on-demand request names the inputs it records: the event's source.
                    this.AlarmSourceFilter = videoInputId;
                    this.FilterOnAlarmSource = true;
                    break;

                case AlarmType.recordinganalyticmetadata:
                    this.AlarmSourceFilter = videoInputId;
                    // Filter on source id (heatmap name, event id, etc.).
                    this.AlarmSourceFilter2 = Alarm?.AlarmUniqueId ?? string.Empty;
                    this.FilterOnAlarmSource = Alarm?.FilterOnSourceValue ?? false;
                    break;

                case AlarmType.io:
                    this.AlarmSourceFilter = string.Empty;
                    this.AlarmSourceFilter2 = string.Empty;
                    this.FilterOnAlarmSource = false;

                    // IO Input pin selected to enable recording.  Start recording
                    // on its state with internal balancing to allow for each on/off pairs
                    if (Alarm != null)
                        Alarm.TriggerBalancingEn = true;
                    m_CascadingRecordModes |= RecordMode.RECORD_MODE_VCA;
                    break;

                default:
                    this.AlarmSourceFilter = string.Empty;
                    this.AlarmSourceFilter2 = string.Empty;
                    this.FilterOnAlarmSource = false;
                    break;
                }
            }
            else
            {
                Enabled = false;
                this.AlarmSourceFilter = string.Empty;
                this.AlarmSourceFilter2 = string.Empty;
                this.FilterOnAlarmSource = false;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Printable string of this alarm
        /// </summary>
        public override string ToString()
        {
            return $"videoinput_{BoardInput}:{this.BoardId}.recordingalarm_{InstanceId}";
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true if a recording feature is supported by the product
        /// </summary>
        private static bool IsAttributeActive()
        {
            IProductManager productManager = ProductManager.GetInstance();
            return productManager.IsFeatureSupported("ip.camera.video.recorder").GetValueOrDefault()
                || productManager.IsFeatureSupported("ip.camera.audio.recorder").GetValueOrDefault()
                || productManager.IsFeatureSupported("video.recorder").GetValueOrDefault()
                || productManager.IsFeatureSupported("audio.recorder").GetValueOrDefault();
        }

        /// <summary>
        /// Returns Record Mode based on Alarm Type
        /// </summary>
        static RecordMode GetRecordModeFromAlarmType(AlarmType alarmType)
        {
            switch (alarmType)
            {
            case AlarmType.anprplateocrdetected:
                return RecordMode.RECORD_MODE_ANPR;

            case AlarmType.trackingtargetdetected:
                return RecordMode.RECORD_MODE_VCA;

            case AlarmType.eventlogrule:
                return RecordMode.RECORD_MODE_STRUCTURED_APPLICATION_DATA;

            case AlarmType.recordinganalyticmetadata:
                return RecordMode.RECORD_MODE_ANALYTIC_META_DATA;

            case AlarmType.motion:
                return RecordMode.RecordContinuous;

            case AlarmType.io:
                return RecordMode.RecordOnIOEvent;

            case AlarmType.ondemand:
                return RecordMode.RecordOnDemand;

            default:
                return RecordMode.NotRecorded;
            }
        }
        #endregion
    }
}
