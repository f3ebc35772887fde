using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Message which defines critical.system.health.condition.v1
/// </summary>
public class SystemHealthV1ConditionCriticalMessage : IContextMessage
{
    /// <summary>
    /// Same condition code as the error message, but with a Critical prefix.
    /// </summary>
    public string MessageCode { get; private set; } = "Critical.system.health.condition.v1";
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1ConditionCriticalMessageParams();

    /// <summary>
    /// Defines a string representation of the message.
    /// </summary>
    public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
}
