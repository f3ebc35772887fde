using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemResourcesV1Property
    : BaseProperty<SystemResourcesV1Desired, SystemResourcesV1Reported>
{
    public override string PropertyName { get; } = "system.resources.v1";
    public override string PropertySectionName { get; } = "SystemResourcesV1";
}

/// <summary>
/// Resources has a private setter, so readings are added to the existing list rather than assigned.
/// </summary>
public sealed class SystemResourcesV1Reported
    : BaseReportedProperty<SystemResourcesV1Reported>
{
    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;
    /// <summary>
    /// List of resources being measured.
    /// </summary>
    public List<SystemResourcesV1DataPoint> Resources { get; private set; } = new();
}

public sealed class SystemResourcesV1DataPoint
{
    /// <summary>
    /// The name of the resource allocator being reported.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The percentage of the resource that is currently in use.
    /// </summary>
    public int Value { get; set; }

    /// <summary>
    /// With no parameterless constructor, System.Text.Json deserializes through this one, matching
    /// name and value to Name and Value; renaming a parameter breaks that.
    /// </summary>
    public SystemResourcesV1DataPoint(string name, int value)
    {
        Name = name;
        Value = value;
    }
}

public sealed class SystemResourcesV1Desired
    : BaseDesiredProperty<SystemResourcesV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
