/*
 * Declares the system.positioning.static.v1 property, a fixed location given as coordinates plus a
 * postal address. The desired and reported sides both carry these two objects, and both default to
 * a frequency of 86400. The desired side's Position and Address can be set only by the serializer,
 * through JsonInclude, or by Update.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemPositioningStaticV1Property
    : BaseProperty<SystemPositioningStaticV1Desired, SystemPositioningStaticV1Reported>
{
    public override string PropertyName { get; } = "system.positioning.static.v1";
    public override string PropertySectionName { get; } = "SystemPositioningStaticV1";
}

public sealed class SystemPositioningStaticV1Desired
    : BaseDesiredProperty<SystemPositioningStaticV1Desired>
{
    [JsonInclude] public override int Frequency { get; internal set; } = 86400;
    [JsonInclude] public SystemPositioningStaticV1Position Position { get; internal set; } = new();
    [JsonInclude] public SystemPositioningStaticV1Address Address { get; internal set; } = new();

    /// <summary>
    /// Update copies the incoming position and address and then runs the base update. The objects
    /// are assigned by reference, so afterwards this instance shares them with src, and later
    /// changes to either are seen by both.
    /// </summary>
    internal override void Update(SystemPositioningStaticV1Desired src)
    {
        Position = src.Position;
        Address = src.Address;
        base.Update(src);
    }
}

public sealed class SystemPositioningStaticV1Reported
    : BaseReportedProperty<SystemPositioningStaticV1Reported>
{
    public override int Frequency { get; set; } = 86400;
    public SystemPositioningStaticV1Position Position { get; set; } = new();
    public SystemPositioningStaticV1Address Address { get; set; } = new();
}

/// <summary>
/// Every address field starts as an empty string rather than null.
/// </summary>
public sealed class SystemPositioningStaticV1Address
{
    public string StreetNumber { get; set; } = string.Empty;
    public string StreetName { get; set; } = string.Empty;
    public string Address2 { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string State { get; set; } = string.Empty;
    public string ZipCode { get; set; } = string.Empty;
    public string CountryCode { get; set; } = string.Empty;
}

public sealed class SystemPositioningStaticV1Position
{
    /// <summary>
    /// Both coordinates default to 0, so an unset position reads as 0, 0.
    /// </summary>
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
