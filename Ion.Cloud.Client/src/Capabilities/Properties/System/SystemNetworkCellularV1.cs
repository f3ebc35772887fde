using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemNetworkCellularV2Property
    : BaseProperty<SystemNetworkCellularV2Desired, SystemNetworkCellularV2Reported>
{
    public override string PropertyName { get; } = "system.network.cellular.v2";
    public override string PropertySectionName { get; } = "SystemNetworkCellularV2";
}

/// <summary>
/// Interfaces has a private setter, so callers fill the existing list instead of replacing it.
/// </summary>
public sealed class SystemNetworkCellularV2Reported
    : BaseReportedProperty<SystemNetworkCellularV2Reported>
{

    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// Gets or sets the Network interfaces
    /// </summary>
    public List<SystemNetworkCellularV2Device> Interfaces { get; private set; } = new();
}

public sealed class SystemNetworkCellularV2Desired
    : BaseDesiredProperty<SystemNetworkCellularV2Desired>
{
    /// <summary>
    /// JsonInclude is needed for System.Text.Json to set Frequency through the internal setter when
    /// desired JSON arrives.
    /// </summary>
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}

/// <summary>
/// State and DataState are plain strings, so values outside the listed ones are not rejected; a new
/// instance reads Absent and Unknown, with data and roaming disabled.
/// </summary>
public class SystemNetworkCellularV1Sim
{
    /// <summary>
    /// The SIMs IMEI
    /// </summary>
    public string Imei { get; set; } = string.Empty;

    /// <summary>
    /// The SIMs ICCID
    /// </summary>
    public string Iccid { get; set; } = string.Empty;

    /// <summary>
    /// The state, one of: Absent, Ready, Failed
    /// </summary>
    public string State { get; set; } = "Absent";

    /// <summary>
    /// The data state for this interface as received from the active UICC. Can be one of: "Unknown", "Unregistered", "Searching", "Registered", "Denied", "Overrode".
    /// </summary>
    public string DataState { get; set; } = "Unknown";

    /// <summary>
    /// Indicates whether data is enabled on this interface.
    /// </summary>
    public bool DataEnabled { get; set; }

    /// <summary>
    /// Indicates whether roaming is enabled on this interface.
    /// </summary>
    public bool RoamingEnabled { get; set; }

    /// <summary>
    /// Gets or sets the carrier.
    /// </summary>
    public string Carrier { get; set; } = string.Empty;
}
