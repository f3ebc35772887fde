using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

/// <summary>
/// One cellular interface as reported to the cloud, with its SIMs keyed by sub-component name.
/// </summary>
public sealed class SystemNetworkCellularV2Device
{
    public string Id { get; set; } = string.Empty;

    public bool Enabled { get; set; }

    public string Operator { get; set; } = string.Empty;

    /// <summary>
    /// One of the SystemNetworkConnStatusV1 values.
    /// </summary>
    public string ConnStatus { get; set; } = SystemNetworkConnStatusV1.Disconnected;

    public int SignalStrength { get; set; }

    public string Type { get; set; } = string.Empty;

    public Dictionary<string, SystemNetworkCellularV1Sim> Sims { get; private set; } = new();
}
