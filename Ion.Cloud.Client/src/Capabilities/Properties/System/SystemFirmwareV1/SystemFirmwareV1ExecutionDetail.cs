using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;

/// <summary>
/// Code and Params start empty, not null, so parameters can be added directly.
/// </summary>
public class SystemFirmwareV1ExecutionDetail
{
    /// <summary>
    /// Gets/Sets a value with the execution detail code.
    /// </summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// Gets/Sets a value with the execution detail parameters.
    /// </summary>
    public Dictionary<string, string> Params { get; set; } = new();
}
