using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Maintenance;

/// <summary>
/// Its Info. code is the explicit healthy condition that the SystemHealthV1Reported Messages list
/// can carry.
/// </summary>
public class SystemHealthV1ConditionInfoMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Info.system.health.condition.v1";

    /// <summary>
    /// Gets and sets the message parameters.
    /// </summary>
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1ConditionInfoMessageParams();

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // Timestamp is formatted with the current culture.
        return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
