/*
 * Declares the system.battery.v1 property: the reported side carries level, charging state and
 * temperature, and the desired side only a frequency the serializer can set through JsonInclude.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemBatteryV1Property
    : BaseProperty<SystemBatteryV1Desired, SystemBatteryV1Reported>
{
    public override string PropertyName { get; } = "system.battery.v1";
    public override string PropertySectionName { get; } = "SystemBatteryV1";
}

public sealed class SystemBatteryV1Reported
    : BaseReportedProperty<SystemBatteryV1Reported>
{
    public override int Frequency { get; set; } = 900;

    public int BatteryLevel { get; set; }

    public string BatteryChargingState { get; set; } = "Unknown";

    /// <summary>
    /// The temperature starts at -1024 rather than 0 until a reading is assigned.
    /// </summary>
    public double BatteryTemperature { get; set; } = -1024;
}

public sealed class SystemBatteryV1Desired
    : BaseDesiredProperty<SystemBatteryV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
