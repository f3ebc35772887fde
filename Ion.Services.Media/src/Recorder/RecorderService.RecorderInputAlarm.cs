/*
 * Describes one recorder input alarm as a DataObject. It holds identifiers for the instance, the
 * board input and the recording input, alarm settings exposed through Ion.Framework.Property
 * attributes, and counters and timestamps for on and off triggers. The attributed properties point
 * at IsAttributeActive, and the Alarm value is read lazily through GetAlarm. A static constructor
 * sets the shared logger once for the whole type.
 */
namespace Ion.Services.Media.Recorder
{
    using System;
    using System.Text;
    using Data;
    using Ion.Data;
    using Ion.Framework;
    using Framework.Service;
    using Ion.Framework.Logging;
    using Ion.Services.Core;
    using Ion.Services.Core.Database;
    using Ion.Services.Core.Framework;
    using Ion.Services.Media.ConfigManager;

    public partial class RecorderInputAlarm : DataObject
    {
        public RecorderInputAlarm(RecorderInputAlarmConfiguration configuration)
        {
        }

        public RecorderInputAlarm(int instanceId,
                                  int boardId,
                                  int boardInput,
                                  int recordingInputId,
                                  RecorderInputAlarmConfiguration configuration)
        {
        }

        private void RegisterDataObject()
        {
        }

        public int InstanceId { get; private set; }
        public int BoardInput { get; private set; }

        /// <summary>
        /// AlarmId and RecordingInputId are marked ReadOnly in their attributes and have private
        /// setters, so only code inside the class can set them. The filter and value properties
        /// below omit ReadOnly and have public setters.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.alarmid",
            ReadOnly = true,
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public int AlarmId { get; private set; }

        [Ion.Framework.Property(ComponentAttributeName = "#.recordinginputid",
            ReadOnly = true,
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public int RecordingInputId { get; private set; }

        /// <summary>
        /// The attribute metadata caps both filter strings at a MaxSize of 1024, and AlarmOnValue
        /// at 32.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.alarmsourcefilter",
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 1024)]
        public string AlarmSourceFilter { get; set; }

        [Ion.Framework.Property(ComponentAttributeName = "#.alarmsourcefilter2",
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 1024)]
        public string AlarmSourceFilter2 { get; set; }

        [Ion.Framework.Property(ComponentAttributeName = "#.filteronalarmsource",
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
        public bool FilterOnAlarmSource { get; set; }

        [Ion.Framework.Property(ComponentAttributeName = "#.alarmonvalue",
            ReadAccess = Ion.Framework.AccessLevel.MonitoringUser, HttpServiceName = "media", ServiceName = "RecorderService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 32)]
        public string AlarmOnValue { get; set; }

        /// <summary>
        /// The field is cached only when GetAlarm returns a non-null value. Because GetAlarm
        /// returns null, the field stays null and each read calls GetAlarm again.
        /// </summary>
        public Ion.Framework.IAlarm Alarm
        {
            get
            {
                if (m_Alarm == null)
                {
                    m_Alarm = this.GetAlarm();
                }

                return m_Alarm;
            }
        }

        public string Topic { get; private set; }
        public AlarmType AlarmType { get; private set; }
        public long NbTriggerOn { get; set; }
        public long NbTriggerOff { get; set; }
        public DateTime LastTriggeredOnDateTime { get; set; }
        public DateTime LastTriggeredOffDateTime { get; set; }

        /// <summary>
        /// The IsAttributeActiveProperty setting on each Property attribute above names this
        /// method, and it returns true in every case.
        /// </summary>
        private bool IsAttributeActive()
        {
            return true;
        }

        private Ion.Framework.IAlarm GetAlarm()
        {
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            return sb.ToString();
        }

        /// <summary>
        /// The runtime runs this once, before the first instance is created or any static member is
        /// used, so m_Logger is assigned before any other code of the type can reach it.
        /// </summary>
        static RecorderInputAlarm()
        {
            m_Logger = IonLogger.GetInstance();
        }
    }
}
