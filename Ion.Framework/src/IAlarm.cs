/*
 * Contract for one alarm's settings: its identity and type, its topic, the argument names and
 * default values that switch it on and off, source filtering, and recording retention.
 */
using System;

namespace Ion.Framework;

public interface IAlarm
{
    /// <summary>
    /// Id and InstanceId are read-only; most other settings can be changed.
    /// </summary>
    int Id { get; }
    int InstanceId { get; }

    string Name { get; set; }
    AlarmType Type { get; set; }
    bool Enabled { get; set; }
    bool IsFixed { get; set; }

    string Topic { get; set; }

    string TriggerOnArgName { get; set; }
    string DefaultTriggerOnArgValue { get; set; }

    string TriggerOffArgName { get; set; }
    string DefaultTriggerOffArgValue { get; set; }

    string SourceArgName { get; set; }
    string SourceArgName2 { get; set; }
    bool FilterOnSourceValue { get; set; }

    bool TriggerBalancingEn { get; set; }
    string AlarmUniqueId { get; set; }
    int AlarmUniqueIdHash { get; }

    uint RecordingRetentionTime { get; set; }
}
