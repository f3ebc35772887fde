/*
 * Dual IoT sensor variant whose constructor supplies a shutdown default of 85 °C and a recovery
 * default of 80 °C; these apply only while the stored thresholds are unset.
 */
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
public class IOTDualHWTemperatureSensor : ConfigurableHWTemperatureSensor
{
    public IOTDualHWTemperatureSensor(TemperatureManager temperatureManager,
                                      string hwSensorId,
                                      bool isUsed,
                                      HWTemperatureSensorConfiguration configuration)
        : base(temperatureManager, hwSensorId, isUsed, configuration, 85, 80)
    {

    }

    protected override string ShutdownTemperaturePossibleValues { get { return "70 - 110"; } }

    protected override string RecoveryTemperaturePossibleValues { get { return "55 - 110"; } }
}
}
