using System.Collections.Generic;

namespace Ion.Services.Core;


/// <summary>
/// Public interface of the TemperatureManagerService class.
///
/// This service encapsulate the complete behavior of how the Shutdown and
/// Recovery Threshold are managed in terms of persistence, sensor discovery
/// and data acquisition.
///
/// </summary>
public interface ITemperatureManagerService
{
    #region TemperatureSensor Management
    /// <summary>
    /// Retrieve an Individual Temperature Sensor
    /// </summary>
    /// <param name="temperatureSensorId">Name of the temperature sensor we try to fetch</param>
    /// <returns>temperature sensor if found or null if not</returns>
    ITemperatureSensor GetTemperatureSensor(string temperatureSensorId);

    /// <summary>
    /// Retrieves a collection of all temperature sensors registered globally
    /// All other drivers must register via the Ion
    /// Framework Registration API.
    /// </summary>
    IList<ITemperatureSensor> GetTemperatureSensors();

    /// <summary>
    /// Register a new temperature and attach this service
    /// as its DataObserver.
    /// </summary>
    bool RegisterSensor(ITemperatureSensor temperatureSensor);
    #endregion

    #region Service Temperature Management

    /// <summary>
    /// isStart marks a startup value instead of a runtime change.
    /// </summary>
    void UpdateShutdownTemperature(int shutdownTemperature, bool isStart=false);

    /// <summary>
    /// A whole-number threshold; recovery is the level at which the device comes back from
    /// shutdown.
    /// </summary>
    int GetShutdownTemperature();

    /// <summary>
    /// The parameter is named shutdownTemperature but sets the recovery threshold.
    /// </summary>
    void UpdateRecoveryTemperature(int shutdownTemperature, bool isStart=false);

    int GetRecoveryTemperature();
    /// <summary>
    /// Returns a double, unlike the int thresholds.
    /// </summary>
    double GetDefaultSensorTemperature();

    #endregion
}
