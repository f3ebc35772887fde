/*
 * Temperature sensor contract that is also an API component and database; it registers a data
 * object under an API id, with configuration optional and defaulting to null.
 */
using Ion.Framework;
using Ion.Services.Core.TemperatureService;

namespace Ion.Services.Core;

public interface ITemperatureSensor : IApiComponent, IDatabase
{
    int ApiId { get; }

    bool HasConfiguration { get; }

    bool IsUsed { get; }

    string TemperatureSensorId { get; }

    double Temperature { get; }

    double GetTemperature();

    void RegisterDataObject(int apiId, TemperatureSensorConfiguration temperatureSensorConfiguration = null);
    void UpdateDefaultValues(IConfiguration configuration);
}
