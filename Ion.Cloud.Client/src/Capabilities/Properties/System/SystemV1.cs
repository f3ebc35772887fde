/*
 * Declares the system.v1 property, whose reported side describes the device: maker, model, board,
 * serial number, versions, boot time, time zone, a security flag and the cloud connection. The
 * desired side carries only the reporting frequency, which the serializer can set through
 * JsonInclude.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemV1Property
    : BaseProperty<SystemV1Desired, SystemV1Reported>
{
    public override string PropertyName { get; } = "system.v1";
    public override string PropertySectionName { get; } = "SystemV1";
}

public sealed class SystemV1Reported
    : BaseReportedProperty<SystemV1Reported>
{
    public override int Frequency { get; set; } = 900;
    public string OemCompany { get; set; } = "";
    public string Model { get; set; } = "";
    public string ProductLine { get; set; } = "";
    public string BoardName { get; set; } = "";
    public string SerialNum { get; set; } = "";
    public string HwVer { get; set; } = "";
    public string OsVer { get; set; } = "";
    public string FwVer { get; set; } = "";
    public string ImageVer { get; set; } = "";
    /// <summary>
    /// Boot time is kept as a string rather than a DateTime, so its format is whatever the reporter
    /// writes.
    /// </summary>
    public string BootTimeUtc { get; set; } = "";
    public string TimeZone { get; set; } = "";
    /// <summary>
    /// SecurityInitialized stays false until a report sets it.
    /// </summary>
    public bool SecurityInitialized { get; set; } = false;
    public string CloudConnectionType { get; set; } = "";
    public string CloudConnectionInterface { get; set; } = "";
    public string ProductVer { get; set; } = "";
}

public sealed class SystemV1Desired
    : BaseDesiredProperty<SystemV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
