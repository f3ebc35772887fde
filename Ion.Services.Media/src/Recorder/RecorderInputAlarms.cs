using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using static Ion.Services.Media.Recorder.RecorderService;

namespace Ion.Services.Media.Recorder
{
    /// <summary>
    /// Represents alarms for a recording input
    /// </summary>
    public class RecorderInputAlarms
    {
        #region Constants
        /// <summary>
        /// ASF epoc time base
        /// </summary>
        private static readonly DateTime s_ASF_Epoc = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        #endregion

        #region Members
        private readonly RecorderService m_Recorder;
        private readonly List<RecorderInputAlarm> m_RecorderInputAlarms = new List<RecorderInputAlarm>();
        /// <summary>
        /// Guards m_RecorderInputAlarms and the per-alarm state changed through it. Helpers that
        /// take no lock rely on their caller holding it.
        /// </summary>
        private readonly object m_LockObject;
        private readonly BoardInfoBoardType m_BoardType;
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly IAlarmManagerService m_AlarmMgr;
        private readonly RecorderInputSources m_Sources;

        private readonly int m_Id;
        private readonly int m_BoardId;
        private readonly int m_BoardInput;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the RecorderInputAlarms class
        /// </summary>
        /// <param name="sources">Sources object</param>
        /// <param name="recorder">Recorder Service</param>
        /// <param name="id">Recording Input Id</param>
        /// <param name="boardId">Board Id</param>
        /// <param name="boardInput">Board Input</param>
        public RecorderInputAlarms(RecorderInputSources sources, RecorderService recorder, int id, int boardId, int boardInput)
        {
            m_Sources = sources ?? throw new ArgumentNullException(nameof(sources));
            m_Recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            m_Id = id;
            m_BoardId = boardId;
            m_BoardInput = boardInput;

            m_AlarmMgr =
                ServiceManager.GetInstance().GetService("AlarmManagerService") as IAlarmManagerService;
            // The board type is read once, for the live board. It decides whether default alarms
            // get in-memory or stored configuration.
            m_BoardType = BoardInfoWrapper.GetBoardType(
                BoardInfoBoard.BOARD_LIVE);
            m_LockObject = new object();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the list of recorder input alarms
        /// </summary>
        public IReadOnlyList<RecorderInputAlarm> Alarms
        {
            get
            {
                // Returns the underlying list, not a copy. GetActiveAlarms gives a snapshot taken
                // under the lock.
                return m_RecorderInputAlarms;
            }
        }

        /// <summary>
        /// Returns a list of active alarms
        /// </summary>
        public List<RecorderInputAlarm> GetActiveAlarms()
        {
            lock (m_LockObject)
            {
                // ToList copies under the lock, so callers can iterate after it is released.
                return m_RecorderInputAlarms
                    .Where(a => a.IsActive)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns true if any active alarm matches a record mode
        /// </summary>
        bool HasActiveAlarmsForMode(RecordMode mode)
        {
            // Takes no lock of its own; its caller in this class holds m_LockObject.
            return m_RecorderInputAlarms.Any(a => a.IsActive && a.RecordMode == mode);
        }

        /// <summary>
        /// Creates the alarm for this recording input
        /// </summary>
        public void CreateRecorderInputAlarm()
        {
            try
            {
                // Loading and default creation share one ambient transaction, which commits only
                // if Complete is reached.
                using (var txnScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    LoadConfiguredAlarms();

                    // Create defaults if no alarms configured
                    if (m_RecorderInputAlarms.Count == 0)
                    {
                        CreateDefaultAlarms();
                    }

                    txnScope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, not thrown. Alarms already added to the in-memory list stay
                // there, because the list is not part of the transaction.
                m_Logger.Log(TraceModule.TRC_RECORDER_INPUT_MGR, TraceLevel.IonError,
                    "Failed to create recorder input alarm for InputId {0}: {1}",
                    m_Id, ex.Message);
            }
        }

        /// <summary>
        /// Loads the configured alarms for the current recording input so long
        /// that they aren't the default "-1" settings
        /// </summary>
        void LoadConfiguredAlarms()
        {
            // Entries whose UniqueId is "-1" are skipped; the rest are matched to this input by
            // RecordingInputId.
            var configs = Configuration.RetrieveList<RecorderInputAlarmConfiguration>("RecorderInputAlarm").Where(c => c.UniqueId != "-1");
            foreach (var cfg in configs)
            {
                if (Convert.ToInt32(cfg["RecordingInputId"]) == m_Id)
                {
                    m_RecorderInputAlarms.Add(new RecorderInputAlarm(cfg));
                }
            }
        }

        /// <summary>
        /// Creates default alarm configurations for 8 alarms
        /// </summary>
        private void CreateDefaultAlarms()
        {
            // Numbers 1 to 8 serve both as instance ids and as alarm manager ids.
            for (int i = 1; i <= 8; i++)
            {
                var cfg = CreateAlarmConfiguration(i);
                var alarm = new RecorderInputAlarm(i, m_BoardId, m_BoardInput, m_Id, cfg);
                ConfigureAlarmFromManager(alarm, i);
                m_RecorderInputAlarms.Add(alarm);
            }
        }

        /// <summary>
        /// Creates a configuration for an alarm based on board type
        /// </summary>
        private IConfiguration CreateAlarmConfiguration(int alarmNumber)
        {
            // Virtual channels get in-memory configuration keyed by the alarm number; other boards
            // get a template from the configuration store.
            if (m_BoardType == BoardInfoBoardType.BOARD_TYPE_VIRTUAL_CHANNEL)
            {
                return MemoryConfiguration.CreateNewFromTemplate(
                    alarmNumber.ToString(), "-1", "RecorderInputAlarm",
                    typeof(RecorderInputAlarmConfiguration)) as MemoryConfiguration;
            }

            return Configuration.CreateNewFromTemplate(
                "-1", "RecorderInputAlarm",
                typeof(RecorderInputAlarmConfiguration)) as RecorderInputAlarmConfiguration;
        }

        /// <summary>
        /// Configures an alarm based on the alarm manager settings
        /// </summary>
        private void ConfigureAlarmFromManager(RecorderInputAlarm alarm, int alarmNumber)
        {
            var mgrAlarm = m_AlarmMgr.GetAlarm(alarmNumber);
            // Only fixed manager alarms are linked; any other number gets -1. Such an alarm has no
            // topic and never matches an event. AlarmOnValue becomes null when the manager has no
            // alarm with that number.
            alarm.AlarmId = mgrAlarm != null && mgrAlarm.IsFixed ? alarmNumber : -1;
            alarm.AlarmOnValue = mgrAlarm?.DefaultTriggerOnArgValue;
        }

        /// <summary>
        /// Analyses if an alarm has been activated that will start/stop recording
        /// </summary>
        /// <param name="args">Event arguments</param>
        /// <param name="shouldStart">If true, start recording</param>
        /// <param name="shouldStop">If true, stop recording</param>
        /// <param name="recMode">The recording mode</param>
        /// <param name="recInputAlarm">The recording input alarm that's matching</param>
        /// <param name="alarmOn">Whether the matching alarm is active</param>
        public bool AnalyseRecordingStateFromAlarm(EventManagerArgs args,
            ref bool shouldStart, ref bool shouldStop, ref RecordMode recMode,
            ref RecorderInputAlarm recInputAlarm, ref bool alarmOn)
        {
            // Only the start and stop flags are reset. recMode, recInputAlarm and alarmOn keep the
            // caller's values when nothing matches.
            shouldStart = false;
            shouldStop = false;

            bool alarmMatched = false;
            lock (m_LockObject)
            {
                foreach (var alarm in m_RecorderInputAlarms)
                {
                    // The first matching alarm wins, so list order decides which alarm processes
                    // the event.
                    if (!alarm.MatchesEvent(args))
                        continue;

                    alarm.ProcessTrigger(args);
                    alarmOn = alarm.IsActive;
                    shouldStart = alarmOn;
                    shouldStop = !alarmOn;
                    alarmMatched = true;

                    recMode = alarm.RecordMode;
                    recInputAlarm = alarm;
                    break;
                }

                // Consider recording trigger balancing. Check if there is still any
                // not expired alarm that keeps recording
                if (alarmMatched && shouldStop && HasActiveAlarmsForMode(recMode))
                {
                    shouldStop = false;
                }
            }

            return alarmMatched;
        }

        /// <summary>
        /// Triggers an alarm
        /// </summary>
        /// <param name="alarm">The alarm</param>
        /// <param name="source">The alarm source (video input instance)</param>
        /// <param name="on">If true, the alarm is on, otherwise it's off</param>
        /// <param name="timestamp">Timestamp to use (UTC)</param>
        public void AlarmTriggered(IAlarm alarm, string source, bool on, DateTime timestamp)
        {
            if (alarm != null)
            {
                // Milliseconds since 1601-01-01 UTC. The subtraction ignores DateTimeKind, so
                // timestamp must already be UTC. For example, 1601-01-02 00:00 UTC gives
                // 86,400,000.
                UInt64 msTime = (UInt64)((timestamp - s_ASF_Epoc)).TotalMilliseconds;

                // Apply specific source code processing
                var preprocessedAlarmSource = PreprocessAlarmSource(source);
                // The recording filter gets at most 15 characters; the prefix shortening runs
                // first so more of the id survives.
                preprocessedAlarmSource = preprocessedAlarmSource.Substring(0, Math.Min(15, preprocessedAlarmSource.Length));

                int recId = m_Sources.RecorderInputId;
                int preRecId = m_Sources.PreRecorderInputId;
                // -1 means that input is absent. When both the recorder and pre-recorder inputs
                // are present, each gets the same alarm and time.
                if (recId != -1)
                {
                    m_Logger.Log(TraceModule.TRC_RECORDER_INPUT_MGR, TraceLevel.IonDebug,
                        "Trigger Alarm: RecId: {0}, AlarmId: {1}, On: {2}", recId, alarm.Id, on);

                    LibWrap.IonRecorderTriggerAlarm(
                        m_Recorder.UnmanagedRecorder, recId, alarm.Id,
                        on ? 1 : 0, preprocessedAlarmSource, msTime);
                }

                if (preRecId != -1)
                {
                    m_Logger.Log(TraceModule.TRC_RECORDER_INPUT_MGR, TraceLevel.IonDebug,
                        "Trigger Alarm: RecId: {0}, AlarmId: {1}, On: {2}", preRecId, alarm.Id, on);

                    LibWrap.IonRecorderTriggerAlarm(
                        m_Recorder.UnmanagedRecorder, preRecId, alarm.Id,
                        on ? 1 : 0, preprocessedAlarmSource, msTime);
                }
            }
        }

        /// <summary>
        /// Preprocesses the alarm source before passing it to the recording filter.
        /// </summary>
        /// <param name="source">The source alarm</param>
        /// <returns>The processed alarm source</returns>
        private static string PreprocessAlarmSource(string source)
        {
            string processedAlarmSource = source;

            // Only sources longer than 15 characters are shortened. For example,
            // "videoinput_12:34" (16 characters) becomes "vi_12:34"; shorter ids pass through
            // unchanged.
            if (source.Length > 15)
            {
                const string originalPrefix = "videoinput_";
                const string replacementPrefix = "vi_";
                if (source.StartsWith(originalPrefix))
                {
                    processedAlarmSource = source.Replace(originalPrefix, replacementPrefix);
                }
            }

            return processedAlarmSource;
        }

        /// <summary>
        /// Updates the recording configuration to align with the configured alarms
        /// </summary>
        public void UpdateRecordOnAlarm(RecordMode recMode)
        {
            // The video input id is read before the lock is taken.
            string videoInputId = m_Sources.VideoInputId;
            lock (m_LockObject)
            {
                // Update in-memory filtering to adjust with configured record modes
                foreach (var recInputAlarm in m_RecorderInputAlarms)
                {
                    recInputAlarm.ConfigureForRecordMode(videoInputId, recMode);
                }
            }
        }

        /// <summary>
        /// Queries if the alarm is configured for recording to start
        /// </summary>
        /// <param name="topic">The alarm topic to look for</param>
        public bool IsRecordingOnAlarmConfigured(string topic)
        {
            lock (m_LockObject)
            {
                foreach (var alarm in m_RecorderInputAlarms)
                {
                    // The first alarm with this topic decides, even if it is disabled. Later
                    // alarms with the same topic are not consulted.
                    if (alarm.MatchesTopic(topic))
                    {
                        return alarm.Enabled;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds an alarm based on record mode
        /// </summary>
        /// <param name="recordMode">The record mode to look for</param>
        /// <returns>The found alarm or null if not found</returns>
        public RecorderInputAlarm FindAlarmByRecordMode(RecordMode recordMode)
        {
            lock (m_LockObject)
            {
                return FindAlarmByRecordModeCore(recordMode);
            }
        }

        /// <summary>
        /// Finds an alarm based on record mode (core implementation)
        /// </summary>
        private RecorderInputAlarm FindAlarmByRecordModeCore(RecordMode recordMode)
        {
            // Takes no lock; callers hold m_LockObject. Only enabled alarms are returned.
            return m_RecorderInputAlarms.FirstOrDefault(ria => ria.Enabled && ria.RecordMode == recordMode);
        }

        /// <summary>
        /// Updates io input source
        /// </summary>
        /// <param name="ioInputSource">io input source</param>
        public void UpdateIOInputSource(string ioInputSource)
        {
            lock(m_LockObject)
            {
                var ioRecordingAlarm = FindAlarmByRecordModeCore(RecordMode.RecordContinuous);
                if (ioRecordingAlarm != null)
                {
                    ioRecordingAlarm.AlarmSourceFilter = ioInputSource;
                    // Forces source filtering on, so only events from this IO source match.
                    ioRecordingAlarm.FilterOnAlarmSource = true;
                }
            }
        }

        /// <summary>
        /// Updates io input state configuration
        /// </summary>
        /// <param name="ioInputState">io input state</param>
        public void UpdateIOInputState(InputPinState ioInputState)
        {
            lock(m_LockObject)
            {
                var ioRecordingAlarm = FindAlarmByRecordModeCore(RecordMode.RecordContinuous);
                if (ioRecordingAlarm != null)
                {
                    // The enum name is lowercased; ProcessTrigger compares without regard to case
                    // anyway.
                    ioRecordingAlarm.AlarmOnValue = Convert.ToString(ioInputState).ToLower();
                }
            }
        }

        /// <summary>
        /// Gets alarm statistics for debugging
        /// </summary>
        public string GetStatistics()
        {
            var stats = new System.Text.StringBuilder();

            stats.AppendLine("<recorder.input.alarms>");

            System.Action printStats = () =>
            {
                foreach (var alarm in m_RecorderInputAlarms)
                {
                    // The Alarm getter may resolve through the alarm manager here. Alarms still
                    // unresolved are left out.
                    if (alarm.Alarm == null)
                        continue;

                    stats.AppendLine("<alarm>");
                    stats.AppendLine(string.Format("<name>{0}</name>", alarm.Alarm.Name));
                    // A never-triggered alarm prints DateTime.MinValue as 0001.01.01T00:00:00.
                    stats.AppendLine(string.Format("<lasttriggeredon>{0}</lasttriggeredon>", alarm.LastTriggeredOnDateTime.ToString("yyyy.MM.ddTHH:mm:ss")));
                    stats.AppendLine(string.Format("<lasttriggeredoff>{0}</lasttriggeredoff>", alarm.LastTriggeredOffDateTime.ToString("yyyy.MM.ddTHH:mm:ss")));
                    stats.AppendLine(string.Format("<nbtriggeron>{0}</nbtriggeron>", alarm.NbTriggerOn));
                    stats.AppendLine(string.Format("<nbtriggeroff>{0}</nbtriggeroff>", alarm.NbTriggerOff));
                    stats.AppendLine("</alarm>");
                }
            };

            // Exceptions are swallowed and the closing tag is still appended, so the output may
            // end inside a partial alarm entry.
            try
            {
                lock (m_LockObject)
                {
                    printStats();
                }
            }
            catch
            {
                // silent
            }

            stats.AppendLine("</recorder.input.alarms>");

            return stats.ToString();
        }

        /// <summary>
        /// Gets or sets the retention time set for Alarm.
        /// </summary>
        /// <value>
        /// The retention time.
        /// </value>
        public uint RetentionTime { get; set; }

        /// <summary>
        /// Gets or sets if alarm is using global retention time.
        /// </summary>
        public bool UseGlobalRetentionTime { get; set; }

        /// <summary>
        /// Gets the minimum retention time of the alarms or continuous recording, whichever is the smallest.
        /// </summary>
        public uint MinRetentionTime
        {
            get
            {
                // Outside global mode, the input's own RetentionTime is returned unchanged.
                uint retentionTime = this.RetentionTime;
                if (this.UseGlobalRetentionTime)
                {
                    // Starting at MaxValue lets any enabled alarm or the continuous time lower it.
                    // With no enabled, resolved alarm, the continuous time is the result. For
                    // example, alarms at 7 and 30 with continuous 14 give 7 here and 30 in
                    // MaxRetentionTime.
                    retentionTime = uint.MaxValue;
                    lock (m_LockObject)
                    {
                        foreach (var alarm in m_RecorderInputAlarms)
                        {
                            if (alarm.Alarm != null && alarm.Enabled && alarm.Alarm.RecordingRetentionTime < retentionTime)
                            {
                                retentionTime = alarm.Alarm.RecordingRetentionTime;
                            }
                        }
                        if (m_Recorder.ContinuousRecordingRetentionTime < retentionTime)
                            retentionTime = m_Recorder.ContinuousRecordingRetentionTime;
                    }
                }
                return retentionTime;
            }
        }

        /// <summary>
        /// Gets the maximum retention time of the alarms or continuous recording, whichever is biggest.
        /// </summary>
        public uint MaxRetentionTime
        {
            get
            {
                uint retentionTime = this.RetentionTime;

                if (this.UseGlobalRetentionTime)
                {
                    // Starts at 0 so the largest of the enabled alarms and continuous recording
                    // wins.
                    retentionTime = 0;
                    lock (m_LockObject)
                    {
                        foreach (var alarm in m_RecorderInputAlarms)
                        {
                            if (alarm.Alarm != null && alarm.Enabled && alarm.Alarm.RecordingRetentionTime > retentionTime)
                            {
                                retentionTime = alarm.Alarm.RecordingRetentionTime;
                            }
                        }
                        if (m_Recorder.ContinuousRecordingRetentionTime > retentionTime)
                            retentionTime = m_Recorder.ContinuousRecordingRetentionTime;
                    }
                }
                return retentionTime;
            }
        }

        /// <summary>
        /// Compute retention time for alarms during recording - used for retention walking purposes.
        /// </summary>
        /// <remarks>
        /// The Time range object passed in argument has a RecordMode set so we can filter the time range that overlap the current alarm test.
        /// </remarks>
        /// <param name="arg">VideoTimeRange structure.</param>
        /// <returns>Retention time.</returns>
        public uint ComputeRetentionTime(object arg)
        {
            // Cast
            VideoTimeRange timeRange = arg as VideoTimeRange;
            // arg must be a VideoTimeRange. The as cast yields null otherwise, and the global path
            // reads timeRange.Alarms.
            uint retentionTime = this.RetentionTime;

            if (this.UseGlobalRetentionTime)
            {
                retentionTime = 0;

                // Check if alarms are defined.  When the time range has no alarms, there is no
                // period around which we could find overlapping alarms, so the continuous
                // recording retention time is to be applied
                if (timeRange.Alarms != null)
                {
                    // Only enabled, resolved alarms whose AlarmId equals an event's alarm instance
                    // id count. If none match, the result stays 0, and the continuous time is not
                    // consulted on this path.
                    lock (m_LockObject)
                    {
                        // Determine instance Id list we are looking for during the current time range
                        for (int i = 0; i < timeRange.Alarms.Events.Count; i++)
                        {
                            // Null event entries are skipped.
                            if (timeRange.Alarms.Events[i] != null)
                            {
                                foreach (var alarm in m_RecorderInputAlarms)
                                {
                                    if (alarm.AlarmId == timeRange.Alarms.Events[i].Alarm.InstanceId && alarm.Enabled && alarm.Alarm != null)
                                    {
                                        if (alarm.Alarm.RecordingRetentionTime > retentionTime)
                                        {
                                            retentionTime = alarm.Alarm.RecordingRetentionTime;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    retentionTime = m_Recorder.ContinuousRecordingRetentionTime;
                }
            }
            return retentionTime;
        }

        /// <summary>
        /// Remove the recorder alarms
        /// </summary>
        public bool Remove()
        {
            bool result = true;

            lock(m_LockObject)
            {
                // Every alarm is removed even after one fails, and the list is cleared regardless.
                // The result is false if any removal failed.
                foreach (var alarm in m_RecorderInputAlarms)
                {
                    if (!alarm.Remove())
                    {
                        result = false;
                    }
                }
                m_RecorderInputAlarms.Clear();
            }
            return result;
        }

        /// <summary>
        /// Persists the recorder input alarms to the configuration store
        /// </summary>
        public void Persist()
        {
            lock (m_LockObject)
            {
                foreach (var alarm in m_RecorderInputAlarms)
                {
                    alarm.Persist(null);
                }
            }
        }
        #endregion
    }
}
