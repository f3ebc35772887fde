using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Message which defines error.system.health.condition.v1
/// </summary>
public class SystemHealthV1ConditionErrorMessage : IContextMessage
{
    /// <summary>
    /// Error level counterpart of the critical condition message.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.health.condition.v1";
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1ConditionErrorMessageParams();

    /// <summary>
    /// Defines a string representation of the message.
    /// </summary>
    public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
}
