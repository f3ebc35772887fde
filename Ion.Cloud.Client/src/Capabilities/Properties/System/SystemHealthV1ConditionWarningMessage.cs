using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public class SystemHealthV1ConditionWarningMessage : IContextMessage
{
    /// <summary>
    /// Set in UTC when the message is constructed; callers may overwrite it.
    /// </summary>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Warning.system.health.condition.v1";

    /// <summary>
    /// Gets the message parameters.
    /// </summary>
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1ConditionWarningMessageParams();

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // Timestamp is formatted with the current culture, and a null MessageParameters prints as
        // nothing.
        return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
