using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Message which defines error.configurationCorrupted.v1
/// </summary>
public class SystemHealthV1ConfigurationCorruptedMessage : IContextMessage
{
    /// <summary>
    /// The error level prefix is part of the code string.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.health.configurationCorrupted.v1";
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    /// <summary>
    /// The parameter object carries the name of the corrupted section, which defaults to empty.
    /// </summary>
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1ConfigurationCorruptedMessageParams();

    /// <summary>
    /// Defines a string representation of the message.
    /// </summary>
    public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
}
