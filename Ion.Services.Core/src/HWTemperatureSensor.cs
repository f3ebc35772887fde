/*
 * Exposes a hardware sensor's reading as component attributes; the reading is fetched from the
 * TemperatureManager by hardware id on each read. Constructing a sensor registers it with the
 * TemperatureManagerService. A later RegisterDataObject call assigns the API id, which names the
 * component, and then publishes the attributes. Static helpers export an XML configuration element
 * that carries the current temperature, and subclasses reuse them.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Ion.Services.Core
{
public class HWTemperatureSensor
    : ApiObject, ITemperatureSensor
{
    private readonly TemperatureManager m_TemperatureManager;

    protected string ApiName
    {
        // Before RegisterDataObject sets ApiId this gives temperaturesensor_-1; with id 3 it gives
        // temperaturesensor_3.
        get { return $"temperaturesensor_{ApiId}"; }
    }

    private int m_ApiId = -1;

    public HWTemperatureSensor(TemperatureManager temperatureManager, string hwSensorId, bool isUsed)
    {
        m_TemperatureManager = temperatureManager;
        IsUsed = isUsed;
        HWSensorId = hwSensorId;
        ((ITemperatureManagerService)ServiceManager.GetInstance().GetService("TemperatureManagerService")).RegisterSensor(this);
    }

    public virtual List<PropertyDescription> Refresh(PropertyNameList propertyNames)
    {
        return new List<PropertyDescription>();
    }

    public virtual List<PropertyDescription> Persist(PropertyNameList propertyNames)
    {
        return new List<PropertyDescription>();
    }

    public virtual void Export(StreamWriter writer, bool memory)
    {
        Export(this, writer, memory);
    }

    public static void Export(ITemperatureSensor sensor, StreamWriter writer, bool memory)
    {
        var element = new XElement("configuration");

        // Builds a configuration element with uniqueId and serviceType attributes that holds one
        // Temperature entry.
        element.Add(new XAttribute("uniqueId", sensor.ApiId));
        element.Add(new XAttribute("serviceType", "HWTemperatureSensor"));

        AddTemperatureToExport(sensor, element);

        writer.Write(element.ToString());
    }

    protected static void AddTemperatureToExport(ITemperatureSensor sensor, XElement elem)
    {
        // The entry's text is the live reading, so each export takes a fresh sample.
        elem.Add(new XElement("configurationentry",
            new XAttribute("uniqueId", sensor.ApiId),
            new XAttribute("name", "Temperature"),
            new XAttribute("type", "Double"),
            sensor.Temperature
            ));
    }

    public virtual bool Remove()
    {
        return true;
    }

    public int ApiId {
        get { return m_ApiId; }
        private set { m_ApiId = value; }
    }

    public virtual bool HasConfiguration { get { return false; } }

    public bool IsUsed { get; }

    public string HWSensorId { get; }

    [Property(ComponentAttributeName = "#.temperaturesensorid",
              ReadAccess = IonRole.User,
              HttpServiceName = "system",
              ServiceName = "TemperatureManagerService",
              PublicValueDynamic = "IsUsedFct")]
    public string TemperatureSensorId { get { return HWSensorId; } }

    [Property(ComponentAttributeName = "#.temperature",
              MeasuringUnit = "°C",
              ReadAccess = IonRole.User,
              HttpServiceName = "system",
              ServiceName = "TemperatureManagerService",
              PublicValueDynamic = "IsUsedFct")]
    public double Temperature { get { return GetTemperature(); } }

    public double GetTemperature()
    {
        return m_TemperatureManager.GetTemperature(HWSensorId);
    }

    public virtual void RegisterDataObject(int apiId, ITemperatureSensorConfiguration temperatureSensorConfiguration = null)
    {
        // ApiId is set before ComponentName is read from ApiName; otherwise the component would be
        // named with -1.
        ApiId = apiId;

        AddPropertyRegInfo("Temperature", null, null, IsUsedFct);
        AddPropertyRegInfo("TemperatureSensorId", null, null, IsUsedFct);

        ComponentName = ApiName;
        IncludeBoardId = false;

        ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    /// <summary>
    /// Seeds a configuration with this sensor's id and with -273 for both thresholds, the unset
    /// marker that ConfigurableHWTemperatureSensor checks, then persists it.
    /// </summary>
    public void UpdateDefaultValues(IConfiguration configuration)
    {
        configuration["TemperatureSensorId"] = TemperatureSensorId;
        configuration["ShutdownTemperature"] = -273;
        configuration["RecoveryTemperature"] = -273;

        configuration.Persist();
    }

    /// <summary>
    /// Passed as the dynamic public-value function of each registered attribute, so visibility
    /// follows the IsUsed flag fixed at construction.
    /// </summary>
    public bool IsUsedFct()
    {
        return IsUsed;
    }

    public override string ToString()
    {
        return TemperatureSensorId;
    }
}
}
