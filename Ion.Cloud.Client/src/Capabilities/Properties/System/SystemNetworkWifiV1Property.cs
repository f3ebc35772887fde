using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkWifiV1;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemNetworkWifiV1Property
    : BaseProperty<SystemNetworkWifiV1Desired, SystemNetworkWifiV1Reported>
{
    public override string PropertyName { get; } = "system.network.wifi.v1";
    public override string PropertySectionName { get; } = "SystemNetworkWifiV1";
}

/// <summary>
/// Interfaces has a private setter, so callers fill the existing list instead of replacing it.
/// </summary>
public sealed class SystemNetworkWifiV1Reported
    : BaseReportedProperty<SystemNetworkWifiV1Reported>
{
    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// Gets or sets the Network interfaces
    /// </summary>
    public List<SystemNetworkWifiV1Device> Interfaces { get; private set; } = new();
}

public sealed class SystemNetworkWifiV1Desired
    : BaseDesiredProperty<SystemNetworkWifiV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
