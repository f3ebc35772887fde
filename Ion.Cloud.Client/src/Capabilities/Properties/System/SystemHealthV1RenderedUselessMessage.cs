using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Message which defines critical.renderedUseless.v1
/// </summary>
public class SystemHealthV1RenderedUselessMessage : IContextMessage
{
    /// <summary>
    /// Critical level, unlike the storage and configuration errors.
    /// </summary>
    public string MessageCode { get; private set; } = "Critical.system.health.renderedUseless.v1";
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1RenderedUselessMessageParams();

    /// <summary>
    /// Defines a string representation of the message.
    /// </summary>
    public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
}
