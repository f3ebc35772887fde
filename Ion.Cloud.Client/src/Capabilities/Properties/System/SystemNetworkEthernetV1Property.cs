using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkEthernetV1;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemNetworkEthernetV1Property
    : BaseProperty<SystemNetworkEthernetV1Desired, SystemNetworkEthernetV1Reported>
{
    public override string PropertyName { get; } = "system.network.ethernet.v1";
    public override string PropertySectionName { get; } = "SystemNetworkEthernetV1";
}

/// <summary>
/// Interfaces has a private setter, so callers fill the existing list instead of replacing it.
/// </summary>
public sealed class SystemNetworkEthernetV1Reported
    : BaseReportedProperty<SystemNetworkEthernetV1Reported>
{
    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// Gets or sets the Network interfaces
    /// </summary>
    public List<SystemNetworkEthernetV1Device> Interfaces { get; private set; } = new();
}

public sealed class SystemNetworkEthernetV1Desired
    : BaseDesiredProperty<SystemNetworkEthernetV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
