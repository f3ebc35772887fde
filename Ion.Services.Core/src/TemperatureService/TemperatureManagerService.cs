/*
 * Keeps a registry of temperature sensors, indexed both by ApiId and by TemperatureSensorId, and
 * gives access to their readings and thermal limits. RegisterSensor gives each sensor a number,
 * finds or creates its stored configuration and adds it to both dictionaries. The lookups, the
 * shutdown and recovery accessors and property validation all read from the TemperatureSensorId
 * dictionary. Thermal limits live on the first registered sensor whose Configuration flags include
 * the matching capability. The ThermalShutdownManager is used instead only when that lookup or
 * update throws. New configuration ids come from a static counter shared by all instances, which
 * is raised past the stored maximum once per instance.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;

namespace Ion.Services.Core.TemperatureService
{
    [DisplayName("Temperature Manager Service")]
    [Description("Temperature Manager Service")]

    [ServiceIdentifier("TemperatureManagerService")]
    [ServiceCategory("9d9ca6f6-e421-48ee-96f4-8785d1340881")]
    [ServiceVersion("1.0")]
    [HealthCheck("TemperatureManagerService", "Temperature Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    public class TemperatureManagerService : BaseMultipleInstanceService<ITemperatureSensor>, ITemperatureManagerService, IDisposable
    {
        /// <summary>
        /// Count of registered sensors with IsUsed set; it is also the index given to the most
        /// recent such sensor.
        /// </summary>
        private int m_PublicCount;
        /// <summary>
        /// Count of registered sensors without IsUsed; their indexes start at 100.
        /// </summary>
        private int m_PrivateCount;
        /// <summary>
        /// Next id for a newly created sensor configuration; static, so every instance of the
        /// service shares it, and it is read or written only under s_IdLock.
        /// </summary>
        private static int s_Id = 0;
        // DataObject keeps its id lock to its own subclasses; this counter is guarded by its own lock.
        private static readonly object s_IdLock = new object();
        /// <summary>
        /// Set after the first configured sensor syncs s_Id with the stored maximum, so the
        /// configuration list is scanned for its Max only once per instance.
        /// </summary>
        private bool m_UpdatedUniqueId = false;
        /// <summary>
        /// Cached result of the default-sensor lookup in GetDefaultSensorTemperature; stays null
        /// until the name resolves to a registered sensor.
        /// </summary>
        private ITemperatureSensor m_DefaultSensor = null;

        /// <summary>
        /// Exposed as the '#.count' component attribute with read access level 4.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.count", ReadAccess = 4, HttpServiceName = "system", ServiceName = "TemperatureManagerService")]
        public int PublicCount => m_PublicCount;

        /// <summary>
        /// Same as PublicCount, but under '#.privatecount' and marked not public.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.privatecount", ReadAccess = 4, HttpServiceName = "system", ServiceName = "TemperatureManagerService", IsPublic = false)]
        public int PrivateCount => m_PrivateCount;

        public TemperatureManagerService() : base("temperaturemgr", true)
        {
            // The strings name the two count properties above, so they must follow any rename.
            AddPropertyRegInfo("PublicCount");
            AddPropertyRegInfo("PrivateCount");
        }

        public override bool InitializeDatabase()
        {
            try
            {
                // Builds the store from the embedded TemperatureConfiguration resource; both
                // dictionaries are then emptied, so registration starts from an empty registry.
                CreateDatabase("TemperatureConfiguration.xml", "TemperatureConfiguration", Resource.ResourceManager);
                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                // Any failure marks the service critical with a database-creation error code and
                // reports false instead of throwing.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            return base.Initialize();
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Base shutdown runs first, then each registered sensor is disposed.
            Dispose();
        }

        public override bool Validate()
        {
            return true;
        }

        public override bool IsServiceEnabled()
        {
            return true;
        }

        public override void Dispose()
        {
            lock (m_LockService)
            {
                // Walks the ApiId dictionary while holding m_LockService, casting each sensor to
                // IDisposable and disposing it.
                foreach (var configured in m_InstanceDictionaryUID.Values)
                {
                    ((IDisposable)configured)?.Dispose();
                }
            }
        }

        public ITemperatureSensor GetTemperatureSensor(string temperatureSensorId)
        {
            ITemperatureSensor sensor;
            // TryGetValue leaves sensor null when the id is not registered, so callers get null
            // rather than an exception.
            m_InstanceDictionary.TryGetValue(temperatureSensorId, out sensor);
            return sensor;
        }

        public IList<ITemperatureSensor> GetTemperatureSensors()
        {
            // Returns a new list, so callers can hold it while the dictionary changes.
            return m_InstanceDictionary.Values.ToList();
        }

        public bool RegisterSensor(ITemperatureSensor temperatureSensor)
        {
            int index;

            // Counters advance before any configuration lookup, so a later false return still uses
            // up the index. Used sensors take the incremented public count (the first gets 1, the
            // second 2). Others take the private count plus 100 before it is incremented (the
            // first gets 100, the second 101).
            if (temperatureSensor.IsUsed)
            {
                m_PublicCount++;
                index = m_PublicCount;
            }
            else
            {
                index = m_PrivateCount + 100;
                m_PrivateCount++;
            }

            TemperatureSensorConfiguration temperatureSensorConfiguration = null;

            // Sensors without configuration skip the store and register with a null configuration.
            if (temperatureSensor.HasConfiguration)
            {
                // If the Retrieve call for id "-1" returns null, registration stops here and the
                // sensor is not added to either dictionary.
                if (Framework.Service.Configuration.Retrieve<TemperatureSensorConfiguration>("-1", "TemperatureManagerService", true) == null)
                {
                    return false;
                }

                List<TemperatureSensorConfiguration> configurations = Framework.Service.Configuration.RetrieveList<TemperatureSensorConfiguration>("TemperatureManagerService");

                if (!m_UpdatedUniqueId)
                {
                    // Raises s_Id past the highest stored unique id so new configurations do not
                    // reuse one; Max throws if the list is empty.
                    UpdateMaxUniqueId(configurations.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedUniqueId = true;
                }

                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Matches on the stored TemperatureSensorId compared as a string; the first
                    // match is reused.
                    temperatureSensorConfiguration = configurations.Where(x => x["TemperatureSensorId"].ToString() == temperatureSensor.TemperatureSensorId).FirstOrDefault();

                    if (temperatureSensorConfiguration == null)
                    {
                        int id;
                        // Takes the next id under the same lock UpdateMaxUniqueId uses, so
                        // concurrent registrations get distinct ids.
                        lock (s_IdLock)
                        {
                            id = s_Id++;
                        }
                        temperatureSensorConfiguration = Framework.Service.Configuration.CreateNew(id.ToString(), "TemperatureManagerService", typeof(TemperatureSensorConfiguration)) as TemperatureSensorConfiguration;
                        // A freshly created configuration is filled with the sensor's own default
                        // values.
                        temperatureSensor.UpdateDefaultValues(temperatureSensorConfiguration);
                    }
                    // Completing the scope commits the work; without it the transaction would roll
                    // back when the scope is disposed.
                    transactionScope.Complete();
                }
            }

            // The sensor receives its index and configuration (null when it has none) before it
            // becomes visible in either dictionary.
            temperatureSensor.RegisterDataObject(index, temperatureSensorConfiguration);

            // Indexer assignment replaces any sensor already stored under the same ApiId or
            // TemperatureSensorId.
            m_InstanceDictionaryUID[temperatureSensor.ApiId] = temperatureSensor;
            m_InstanceDictionary[temperatureSensor.TemperatureSensorId] = temperatureSensor;
            return true;
        }

        /// <summary>
        /// Configures the shutdown temperature on the first sensor which supports one
        /// </summary>
        public void UpdateShutdownTemperature(int shutdownTemperature, bool persist = false)
        {
            try
            {
                // Picks the first configured sensor flagged HasShutdown, in dictionary enumeration
                // order. When none matches, nothing changes, because the fallback below runs only
                // on an exception.
                var thermalSensor = (from x in m_InstanceDictionary.Values where x is ITemperatureSensorConfigured select (ITemperatureSensorConfigured)x
                                     into y where y.Configuration.HasFlag(HWTemperatureSensorConfiguration.HasShutdown) select y).FirstOrDefault();

                if (thermalSensor != null)
                {
                    thermalSensor.UpdateStartShutdownTemperature(shutdownTemperature);
                    if (persist && (thermalSensor != null))
                    {
                        IDatabase dataObject = thermalSensor;
                        using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            try
                            {
                                // A failed persist is logged and the scope is still completed, so
                                // the update already applied to the sensor stays in place even
                                // when it is not stored.
                                dataObject.Persist();
                            }
                            catch (Exception ex)
                            {
                                m_Logger.Log(TraceModule.Service, "Error setting the shutdown temperature", ex);
                            }
                            transactionScope.Complete();
                        }
                    }
                }
            }
            catch
            {
                // Reached only if finding or updating the sensor throws; the value then goes to
                // the thermal shutdown manager when one is available.
                IThermalShutdownManager instance = ThermalShutdownManager.GetInstance();
                if (instance != null && instance.Available)
                {
                    instance.SetShutdownTemperature(shutdownTemperature);
                }
            }
        }

        public int GetShutdownTemperature()
        {
            try
            {
                // Same HasShutdown selection as UpdateShutdownTemperature, so reads and writes
                // reach the same sensor.
                var thermalSensor = (from x in m_InstanceDictionary.Values where x is ITemperatureSensorConfigured select (ITemperatureSensorConfigured)x
                                     into y where y.Configuration.HasFlag(HWTemperatureSensorConfiguration.HasShutdown) select y).FirstOrDefault();

                if (thermalSensor != null)
                {
                    return thermalSensor.ShutdownTemperature;
                }
                // -273 is returned both when no sensor has the flag and when the query throws.
                return -273;
            }
            catch
            {
                return -273;
            }
        }

        /// <summary>
        /// Configures the recovery temperature on the first sensor which supports one
        /// </summary>
        public void UpdateRecoveryTemperature(int recoveryTemperature, bool persist = false)
        {
            try
            {
                // Selects by HasRecovery; otherwise follows the same path as
                // UpdateShutdownTemperature, including the fallback that runs only on an
                // exception.
                var thermalSensor = (from x in m_InstanceDictionary.Values where x is ITemperatureSensorConfigured select (ITemperatureSensorConfigured)x
                                     into y where y.Configuration.HasFlag(HWTemperatureSensorConfiguration.HasRecovery) select y).FirstOrDefault();

                if (thermalSensor != null)
                {
                    thermalSensor.UpdateStartRecoveryTemperature(recoveryTemperature);
                    if (persist && (thermalSensor != null))
                    {
                        IDatabase dataObject = thermalSensor;
                        using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            try
                            {
                                dataObject.Persist();
                            }
                            catch (Exception ex)
                            {
                                m_Logger.Log(TraceModule.Service, "Error setting the recovery temperature", ex);
                            }
                            transactionScope.Complete();
                        }
                    }
                }
            }
            catch
            {
                IThermalShutdownManager instance = ThermalShutdownManager.GetInstance();
                if (instance != null && instance.Available)
                {
                    instance.SetRecoveryTemperature(recoveryTemperature);
                }
            }
        }

        public int GetRecoveryTemperature()
        {
            try
            {
                var thermalSensor = (from x in m_InstanceDictionary.Values where x is ITemperatureSensorConfigured select (ITemperatureSensorConfigured)x
                                     into y where y.Configuration.HasFlag(HWTemperatureSensorConfiguration.HasRecovery) select y).FirstOrDefault();

                if (thermalSensor != null)
                {
                    return thermalSensor.RecoveryTemperature;
                }
                return -273;
            }
            catch
            {
                return -273;
            }
        }

        public double GetDefaultSensorTemperature()
        {
            // The lookup is retried on every call until it resolves; once a sensor is cached,
            // later changes to the default name are not seen.
            if (m_DefaultSensor == null)
            {
                var defaultSensor = TemperatureManager.GetInstance()?.GetDefaultTemperatureSensor();
                if (!string.IsNullOrEmpty(defaultSensor))
                {
                    m_InstanceDictionary.TryGetValue(defaultSensor, out m_DefaultSensor);
                }
            }

            if (m_DefaultSensor != null)
                return m_DefaultSensor.Temperature;

            // -1024 is returned when the manager is missing, no default sensor name is set, or the
            // name is not registered.
            return -1024d;
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Validation runs before the base applies the properties, so the sensor sees the
            // incoming list first.
            ValidateThermalParameters(properties);
            return base.SetProperties(properties);
        }

        private void ValidateThermalParameters(List<PropertyDescription> properties)
        {
            // Chooses the sensor by the HasRecovery flag; with no such sensor, no validation
            // happens here.
            var thermalSensor = (from x in m_InstanceDictionary.Values where x is ITemperatureSensorConfigured select (ITemperatureSensorConfigured)x
                                 into y where y.Configuration.HasFlag(HWTemperatureSensorConfiguration.HasRecovery) select y).FirstOrDefault();

            if (thermalSensor != null)
            {
                thermalSensor.ValidateThermalParameters(properties);
            }
        }

        /// <summary>
        /// Moves s_Id to one past the given maximum and never lowers it. With s_Id 3 and a maximum
        /// of 7 it becomes 8; with a maximum of 2 it stays 3.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_IdLock)
            {
                if (NewMaxUniqId >= s_Id)
                {
                    s_Id = NewMaxUniqId + 1;
                }
            }
        }
    }
}
