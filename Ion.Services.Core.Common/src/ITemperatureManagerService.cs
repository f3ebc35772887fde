using System.Collections.Generic;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Super basic temperature manager service interface.
    /// </summary>
    public interface ITemperatureManagerService
    {
        /// <summary>
        /// Gets a temperature sensor by identifier.
        /// </summary>
        /// <param name="temperatureSensorId">Temperature sensor identifier.</param>
        /// <returns>Temperature sensor.</returns>
        ITemperatureSensor GetTemperatureSensor(string temperatureSensorId);

        /// <summary>
        /// Gets a list of temperature sensors.  
        /// </summary>
        /// <returns>List of temperature sensors.</returns>
        IList<ITemperatureSensor> GetTemperatureSensors();

        /// <summary>
        /// Registers a temperature sensor with the temperature manager.
        /// </summary>
        /// <param name="temperatureSensor">Temperature sensor.</param>
        /// <returns>True if registration was successful, otherwise false.</returns>
        bool RegisterSensor(ITemperatureSensor temperatureSensor);

        /// <summary>
        /// Updates the sensor shutdown temperature.
        /// </summary>
        /// <param name="shutdownTemperature">The threshold that causes the same to shutdown.</param>
        /// <param name="isStart">If this invocation is as a result of the startup.</param>
        void UpdateShutdownTemperature(int shutdownTemperature, bool isStart = false);

        /// <summary>
        /// Gets the sensor shutdown temperature.
        /// </summary>
        /// <returns>Sensor shutdown temperature.</returns>
        int GetShutdownTemperature();

        /// <summary>
        /// Updates the sensor recovery temperature.
        /// </summary>
        /// <param name="shutdownTemperature">The recovery threshold.</param>
        /// <param name="isStart">If this invocation is as a result of the startup.</param>
        void UpdateRecoveryTemperature(int shutdownTemperature, bool isStart = false);

        /// <summary>
        /// Gets the sensor recovery temperature.
        /// </summary>
        /// <returns>Sensor recovery temperature.</returns>
        int GetRecoveryTemperature();

        /// <summary>
        /// Gets the default sensor temperature.
        /// </summary>
        /// <returns>Default sensor temperature.</returns>
        double GetDefaultSensorTemperature();
    }
}
