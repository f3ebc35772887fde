using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System;

public sealed class SystemTemperatureV1Property
    : BaseProperty<SystemTemperatureV1Desired, SystemTemperatureV1Reported>
{
    public override string PropertyName { get; } = "system.temperature.v1";
    public override string PropertySectionName { get; } = "SystemTemperatureV1";
}

/// <summary>
/// Sensors has a private setter; callers add readings to the existing list.
/// </summary>
public sealed class SystemTemperatureV1Reported
    : BaseReportedProperty<SystemTemperatureV1Reported>
{
    /// <summary>
    /// Gets or sets the frequency in seconds at which reported to ION
    /// </summary>
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// List of temperature sensor data points
    /// </summary>
    public List<SystemTemperatureV1Sensor> Sensors { get; private set; } = new();
}

public sealed class SystemTemperatureV1Sensor
{
    /// <summary>
    /// The name of the temperature sensor being reported.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The current temperature of the sensor in Celsius.
    /// </summary>
    public double Value { get; set; }

    /// <summary>
    /// System.Text.Json must build this through the constructor since there is no parameterless
    /// one; parameter names have to keep matching Name and Value.
    /// </summary>
    public SystemTemperatureV1Sensor(string name, double value)
    {
        Name = name;
        Value = value;
    }
}

public sealed class SystemTemperatureV1Desired
    : BaseDesiredProperty<SystemTemperatureV1Desired>
{
    [JsonInclude]
    public override int Frequency { get; internal set; } = 900;
}
