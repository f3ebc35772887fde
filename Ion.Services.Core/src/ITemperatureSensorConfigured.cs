/*
 * Extends the sensor with hardware configuration, settable shutdown and recovery temperatures,
 * start-value update methods and validation of thermal property descriptions.
 */
using System.Collections.Generic;
using Ion.Framework.Service;

namespace Ion.Services.Core;

public interface ITemperatureSensorConfigured : ITemperatureSensor
{
    HWTemperatureSensorConfiguration Configuration { get; }

    int ShutdownTemperature { get; set; }
    int RecoveryTemperature { get; set; }

    void UpdateStartShutdownTemperature(int value);
    void UpdateStartRecoveryTemperature(int value);
    void ValidateThermalParameters(List<PropertyDescription> properties);

}
