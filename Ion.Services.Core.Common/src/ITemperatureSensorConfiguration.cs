namespace Ion.Services.Core.Common
{
    /// <summary>
    /// The stored configuration of one temperature sensor (shutdown and recovery thresholds, sensor
    /// id), handed to ITemperatureSensor.RegisterDataObject. Sensors cast it to their own type.
    /// </summary>
    public interface ITemperatureSensorConfiguration
    {
    }
}
