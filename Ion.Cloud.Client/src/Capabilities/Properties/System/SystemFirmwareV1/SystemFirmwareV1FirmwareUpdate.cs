using System;

namespace Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;

/// <summary>
/// A class that defines the properties of the SystemFirmwareV1 property.
/// </summary>
public class SystemFirmwareV1FirmwareUpdate
{
    /// <summary>
    /// Gets/Sets a value indicating when the last update status was set.
    /// </summary>
    public DateTime? LastUpdated { get; set; }

    /// <summary>
    /// Gets/Sets a value indicating the version of the target firmware update.
    /// </summary>
    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// Gets/Sets a value indicating the status of the target firmware update.
    /// </summary>
    public string Status { get; set; } = string.Empty;

    /// <summary>
    /// Gets/Sets detailed execution information.
    /// </summary>
    public SystemFirmwareV1ExecutionDetail ExecutionDetail { get; set; } = new();
}
