/*
 * Adds configurable thermal shutdown and recovery thresholds to a hardware temperature sensor. The
 * thresholds live in an IConfiguration that RegisterDataObject attaches, so reading or writing
 * ShutdownTemperature and RecoveryTemperature needs that call first. Each accepted write is stored
 * there and then passed to the shared thermal shutdown manager. A stored value of -273 marks a
 * threshold as unset, which lets subclasses supply defaults through the constructor.
 * ValidateThermalParameters checks a batch of proposed changes so that shutdown stays above
 * recovery.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ion.Services.Core
{
public class ConfigurableHWTemperatureSensor
    : HWTemperatureSensor, IDataObject, ITemperatureSensorConfigured
{
    /// <summary>
    /// A default of -273 means none was given; a given default replaces a stored threshold only
    /// while that threshold still holds -273, so a saved value is never overwritten.
    /// </summary>
    public ConfigurableHWTemperatureSensor(TemperatureManager temperatureManager,
                                            string hwSensorId,
                                            bool isUsed,
                                            HWTemperatureSensorConfiguration configuration,
                                            int defaultShutdownTemperature = -273,
                                            int defaultRecoveryTemperature = -273)
        : base(temperatureManager, hwSensorId, isUsed)
    {
        Configuration = configuration;

        m_ThermalShutdownMgr = ThermalShutdownManager.GetInstance();

        if (defaultShutdownTemperature != -273 && Convert.ToInt32(m_Configuration["ShutdownTemperature"]) == -273)
        {
            ShutdownTemperature = defaultShutdownTemperature;
        }
        if (defaultRecoveryTemperature != -273 && Convert.ToInt32(m_Configuration["RecoveryTemperature"]) == -273)
        {
            RecoveryTemperature = defaultRecoveryTemperature;
        }
    }

    public HWTemperatureSensorConfiguration Configuration { get; }

    protected virtual string ShutdownTemperaturePossibleValues { get { return "70 - 110"; } }

    public override bool HasConfiguration { get { return true; } }

    /// <summary>
    /// Null until RegisterDataObject sets it, and null after it too unless the passed configuration
    /// is a TemperatureSensorConfiguration, because the cast there yields null otherwise.
    /// </summary>
    protected IConfiguration m_Configuration;

    private IThermalShutdownManager m_ThermalShutdownMgr;

    protected ILogger m_Logger = IonLogger.GetInstance();

    public int Id 
    {
        get
        {
            return System.Convert.ToInt32(m_Configuration.UniqueId);
        }
    }

    public bool Enabled { get; set; }
    public bool IsInternal { get; set; }

    public void CleanUpComponents()
    {
        ServiceManager.GetInstance().RemoveComponent(m_ComponentName, true);
    }

    public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
    {
        // The null-conditional returns null instead of throwing when no configuration is attached.
        return m_Configuration?.Persist(propertyNames);
    }

    public override void Export(StreamWriter writer, bool memory)
    {
        // In memory mode the configuration XML is written to a buffer, rewound, parsed and given a
        // live Temperature entry before reaching the caller's writer; otherwise the configuration
        // writes directly, without the temperature.
        if (memory)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var xmlWriter = new StreamWriter(memoryStream))
                {
                    m_Configuration.Export(xmlWriter, memory);

                    xmlWriter.BaseStream.Seek(0, SeekOrigin.Begin);

                    var element = XElement.Load(memoryStream);

                    HWTemperatureSensor.AddTemperatureToExport(this, element);

                    writer.Write(element.ToString());
                }
            }
        }
        else
        {
            m_Configuration.Export(writer, memory);
        }
    }

    [Property(ComponentAttributeName = "#.shutdowntemperature",
              MeasuringUnit = "°C",
              PossibleValues = nameof(ShutdownTemperaturePossibleValues),
              IsPossibleValuesDynamic = true,
              ReadAccess = IonRole.User,
              HttpServiceName = "system",
              ServiceName = "TemperatureManagerService",
              PublicValueDynamic = "IsUsedFct")]
    public int ShutdownTemperature
    {
        get
        {
            return Convert.ToInt32(m_Configuration["ShutdownTemperature"]);
        }
        set
        {
            AttributeValidation.Validate(this, $"{ApiName}.shutdowntemperature", value);

            // The threshold must lie strictly above the current reading: at 72.5 °C a value of 72
            // is rejected, and neither the configuration nor the manager is changed.
            if (Temperature >= value)
            {
                m_Logger.Log(TraceModule.APISERVICE, TraceLevel.ERROR, "The shutdown temperature must be higher than the current temperature.");
                throw new ConfigurationException();
            }

            m_Configuration["ShutdownTemperature"] = value;
            m_ThermalShutdownMgr.SetShutdownTemperature(value);
        }
    }

    protected virtual string RecoveryTemperaturePossibleValues { get { return "55 - 110"; } }

    [Property(ComponentAttributeName = "#.recoverytemperature",
              MeasuringUnit = "°C",
              PossibleValues = nameof(RecoveryTemperaturePossibleValues),
              IsPossibleValuesDynamic = true,
              ReadAccess = IonRole.User,
              HttpServiceName = "system",
              ServiceName = "TemperatureManagerService",
              PublicValueDynamic = "IsUsedFct")]
    public int RecoveryTemperature
    {
        get
        {
            return Convert.ToInt32(m_Configuration["RecoveryTemperature"]);
        }
        set
        {
            // Unlike the shutdown setter, this one makes no comparison with the temperature or
            // with the shutdown threshold; only ValidateThermalParameters checks that ordering.
            AttributeValidation.Validate(this, $"{ApiName}.recoverytemperature", value);

            m_Configuration["RecoveryTemperature"] = value;
            m_ThermalShutdownMgr.SetRecoveryTemperature(value);
        }
    }

    /// <summary>
    /// The configuration argument is kept here and not passed on; the base call then sets ApiId and
    /// publishes all attributes.
    /// </summary>
    public override void RegisterDataObject(int apiId, ITemperatureSensorConfiguration temperatureSensorConfiguration = null)
    {
        AddPropertyRegInfo("ShutdownTemperature", null, null, IsUsedFct);
        AddPropertyRegInfo("RecoveryTemperature", null, null, IsUsedFct);

        m_Configuration = temperatureSensorConfiguration as Ion.Services.Core.TemperatureService.TemperatureSensorConfiguration;

        base.RegisterDataObject(apiId);
    }

    /// <summary>
    /// Goes through the property setter, so validation, the temperature check and the manager
    /// update all apply.
    /// </summary>
    public void UpdateStartShutdownTemperature(int value)
    {
        ShutdownTemperature = value;
    }

    public void UpdateStartRecoveryTemperature(int value)
    {
        RecoveryTemperature = value;
    }

    /// <summary>
    /// If a name occurs more than once, only its last entry counts, and a threshold absent from the
    /// batch falls back to its stored value. Example: stored 85/80 and a batch setting recovery to
    /// 90 give 85 &lt;= 90, so the recovery entry is marked invalid.
    /// </summary>
    public void ValidateThermalParameters(List<PropertyDescription> properties)
    {
        var THERMAL_SHUTDOWN_NAME = $"{ApiName}.shutdowntemperature";
        var THERMAL_RECOVERY_NAME = $"{ApiName}.recoverytemperature";

        var thermalChanges = properties
            .Where(
                param =>
                    String.Compare(param.AlternateName, THERMAL_SHUTDOWN_NAME) == 0 ||
                    String.Compare(param.AlternateName, THERMAL_RECOVERY_NAME) == 0
                )
            .GroupBy(x => x.AlternateName)
            .Select(group => group.Last())
            .ToDictionary(x => x.AlternateName);

        if (thermalChanges.Count > 0)
        {
            var shutdownTemp = ShutdownTemperature;
            var recoveryTemp = RecoveryTemperature;

            if (thermalChanges.TryGetValue(THERMAL_SHUTDOWN_NAME, out var shutdownProperty))
            {
                try
                {
                    // An unconvertible value is ignored and the stored threshold is compared
                    // instead.
                    shutdownTemp = Convert.ToInt32(shutdownProperty.Value);
                }
                catch
                {
                }
            }

            if (thermalChanges.TryGetValue(THERMAL_RECOVERY_NAME, out var recoveryProperty))
            {
                try
                {
                    recoveryTemp = Convert.ToInt32(recoveryProperty.Value);
                }
                catch
                {
                }
            }

            // Equal values are rejected too; every threshold entry kept from the batch is marked
            // invalid.
            if (shutdownTemp <= recoveryTemp)
            {
                if (shutdownProperty != null)
                {
                    shutdownProperty.Status = AttributeStatus.invalid;
                }
                if (recoveryProperty != null)
                {
                    recoveryProperty.Status = AttributeStatus.invalid;
                }
            }
        }
    }
}
}
