using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Configuration;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemStorageV2Property
    : BaseProperty<SystemStorageV2Desired, SystemStorageV2Reported>
{
    public override string PropertyName { get; } = "system.storage.v2";
    public override string PropertySectionName { get; } = "SystemStorageV2";
}

/// <summary>
/// Unlike the other reported lists, Storage has a public setter, so it can be replaced wholesale,
/// including with null.
/// </summary>
public sealed class SystemStorageV2Reported
    : BaseReportedProperty<SystemStorageV2Reported>
{
    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// Gets or sets the storage devices
    /// </summary>
    public List<SystemStorageV2Storage> Storage { get; set; } = new();
}

public sealed class SystemStorageV2Desired
    : BaseDesiredProperty<SystemStorageV2Desired>
{
    /// <summary>
    /// JsonInclude lets the internal setter be filled from incoming JSON.
    /// </summary>
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
