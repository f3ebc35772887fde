using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// Message which defines error.storageFull.v1
/// </summary>
public class SystemHealthV1StorageFullMessage : IContextMessage
{
    /// <summary>
    /// The code string identifies the alert to the cloud; the private setter keeps it fixed per
    /// message type.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.health.storageFull.v1";
    /// <summary>
    /// The timestamp is taken in UTC when the instance is created, not when it is sent.
    /// </summary>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public IContextMessageParameters MessageParameters { get; set; } = new SystemHealthV1StorageFullMessageParams();

    /// <summary>
    /// Defines a string representation of the message.
    /// </summary>
    public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
}
