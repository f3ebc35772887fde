/*
 * Declares the system.positioning.v1 property, whose reported side holds a state string, latitude
 * and longitude, elevation and precision, all starting at empty or zero.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemPositioningV1Property
    : BaseProperty<SystemPositioningV1Desired, SystemPositioningV1Reported>
{
    public override string PropertyName { get; } = "system.positioning.v1";
    public override string PropertySectionName { get; } = "SystemPositioningV1";
}

public sealed class SystemPositioningV1Reported
    : BaseReportedProperty<SystemPositioningV1Reported>
{
    public override int Frequency { get; set; } = 900;
    public string State { get; set; } = "";
    public double Latitude { get; set; } = 0.0;
    public double Longitude { get; set; } = 0.0;
    /// <summary>
    /// Elevation and Precision are whole numbers, unlike the double coordinates above.
    /// </summary>
    public int Elevation { get; set; } = 0;
    public int Precision { get; set; } = 0;
}
