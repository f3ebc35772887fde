/*
 * Collects sensor records from SensoryDeviceManager in two ways: by polling given types on
 * request, and on a background thread that waits for events. Each record is decoded into a typed
 * ISensorData object and passed to registered callbacks. Callbacks are either global (null type,
 * receiving everything) or tied to one sensor type. Both lists are guarded by a static lock, which
 * also guards singleton creation. Initialize starts the thread, and Shutdown stops it and drops
 * any clients still registered, logging a warning for each list.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using static Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core
{
    public class SensoryDeviceMonitor : ISensoryDeviceMonitor
    {
        private static SensoryDeviceMonitor s_Singleton = null;
        private static readonly Object s_LockObject = new object();

        /// <summary>
        /// Variant identifier for an Int32 entry. Every record must start with such an entry
        /// holding its sensor type.
        /// </summary>
        private const uint c_Int32TypeIdentifier = 1;

        /// <summary>
        /// Loop condition of the monitor thread. Initialize sets it before the thread starts, and
        /// Shutdown clears it.
        /// </summary>
        private bool m_MonitorThreadRunning;
        private int m_MonitorThreadId;
        
        private readonly ILogger m_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Decoders per sensor type. A type missing here is decoded by SensorDataDefault rather
        /// than rejected.
        /// </summary>
        private readonly Dictionary<SensorType, Func<ISensorData>> m_DataEventFactories = new Dictionary<SensorType, Func<ISensorData>>
        {
           { SensorType.TEMPERATURE_DEPRECATED, () => new SensorDataTemperature() },
           { SensorType.GPS, () => new SensorDataGps() },
           { SensorType.ACCELEROMETER, () => new SensorDataAccelerometer() },
           { SensorType.MAGNETOMETER, () => new SensorDataMagnetometer() },
           { SensorType.RAW_ACCELEROMETER, () => new SensorDataRawAccelerometer() },
           { SensorType.RAW_MAGNETOMETER, () => new SensorDataRawMagnetometer() },
           { SensorType.GYROSCOPE, () => new SensorDataGyroscope() },
           { SensorType.ORIENTATION, () => new SensorDataOrientation() },
           { SensorType.POWER_MONITOR, () => new SensorDataPowerMonitor() },
           { SensorType.PRESSURE, () => new SensorDataPressure() },
           { SensorType.TIME_OF_FLIGHT, () => new SensorDataTimeOfFlight() },
           { SensorType.RADAR, () => new SensorDataRadar() },
           { SensorType.ORIENTATION_QUATERNION, () => new SensorDataOrientationQuaternion() },
        };

        /// <summary>
        /// Per-type callback lists, created on first registration for a type. They are not removed
        /// when they become empty.
        /// </summary>
        private readonly Dictionary<SensorType, List<NewSensoryDeviceData>> m_Clients = new Dictionary<SensorType, List<NewSensoryDeviceData>>();
        private readonly List<NewSensoryDeviceData> m_GlobalClients = new List<NewSensoryDeviceData>();

        private SensoryDeviceMonitor() { }

        public static ISensoryDeviceMonitor GetInstance()
        {
            lock (s_LockObject)
            {
                if (null == s_Singleton)
                {
                    s_Singleton = new SensoryDeviceMonitor();
                }
                return s_Singleton;
            }
        }

        #region ISensoryDeviceMonitor Interface
        
        public void Initialize()
        {
            m_MonitorThreadRunning = true;
            m_MonitorThreadId = ThreadManager.GetInstance().CreateThread("SensoryMonitorThread",
                                                                        new System.Threading.ThreadStart(SensorMonitorThread),
                                                                        true,
                                                                        null);
        }

        public void Shutdown()
        {
            // The flag is cleared before stopping so the loop exits once its current
            // GetSensorEventData call returns. 2000 is the timeout passed to StopThread.
            m_MonitorThreadRunning = false;            
            ThreadManager.GetInstance().StopThread(m_MonitorThreadId, 2000);

            lock (s_LockObject)
            {
                if (m_GlobalClients.Count > 0)
                {
                    m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.WRN,
                        string.Format("SensoryDeviceMonitor Shutdown - There are still {0} global clients registered to receive sensor data.", m_GlobalClients.Count));
                    m_GlobalClients.Clear();
                }
                foreach (var item in m_Clients)
                {
                    if (item.Value.Count > 0)
                    {
                        m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.WRN,
                        string.Format("SensoryDeviceMonitor Shutdown - There are still {0} clients registered to receive sensor data for sensor type {1}.", item.Value.Count, item.Key));
                        item.Value.Clear();
                    }
                }
                m_Clients.Clear();
            }
        }

        /// <summary>
        /// A null type selects the global list. Adding the same delegate twice to one list throws,
        /// but one delegate may be both global and per-type, and is then invoked twice for matching
        /// records.
        /// </summary>
        public void RegisterClient(SensorType? type, NewSensoryDeviceData client)
        {
            lock (s_LockObject)
            {
                List<NewSensoryDeviceData> list = m_GlobalClients;
                if (type != null && !m_Clients.TryGetValue((SensorType)type, out list))
                {
                    list = new List<NewSensoryDeviceData>();
                    m_Clients.Add((SensorType)type, list);
                }
                if (list.Contains(client))
                {
                    throw new InvalidOperationException(string.Format("Client already registered for this sensor type {0}.", type));
                }
                list.Add(client);
            }
        }

        public void UnregisterClient(SensorType? type, NewSensoryDeviceData client)
        {
            lock (s_LockObject)
            {
                List<NewSensoryDeviceData> list = null;
                // Throws when a type was never registered. After the last removal the empty list
                // stays, so a later unregister reports "not registered" instead.
                if (type != null && !m_Clients.TryGetValue((SensorType)type, out list))
                {
                    throw new InvalidOperationException(string.Format("No clients registered for this sensor type {0}.", type));
                }

                if (type == null)
                {
                    list = m_GlobalClients;
                }

                if (!list.Contains(client))
                {
                    throw new InvalidOperationException(string.Format("Client not registered for this sensor type {0}.", type));
                }
                list.Remove(client);
            }
        }

        /// <summary>
        /// Polls each type synchronously on the caller's thread. Parse failures are logged per type
        /// so later types are still read, but an exception from GetSensorData itself propagates.
        /// </summary>
        public void UpdateSensorDevices(List<SensorType> sensorList)
        {
            
            foreach (SensorType st in sensorList)
            {                
                VariantList vaList = new VariantList();
                GetSensorData(st, ref vaList);
                try
                {
                    ParseSensorDataEvents(vaList);
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR, 
                        string.Format("UpdateSensorDevices - ParseSensorDataEvents ex. {0}", ex));
                }
            }
        }
        
        #endregion

        /// <summary>
        /// The parse loop moves forward only as Deserialize takes this record's entries off the
        /// front of the shared list, which is why it is passed by ref.
        /// </summary>
        private void ProcessSensorDataEvent(ISensorData sensorData, ref VariantList vaList)
        {
            sensorData.Deserialize(ref vaList);

            var updatingClients = new List<NewSensoryDeviceData>();

            // Copy client reference into thread memory space to allow recursive "registering" and "unregistering"
            lock (s_LockObject)
            {
                updatingClients.AddRange(m_GlobalClients);
                if (m_Clients.TryGetValue(sensorData.SensorType, out var clients))
                {
                    updatingClients.AddRange(clients);
                }
            }
            // Callbacks run outside the lock. One that throws is logged and the remaining clients
            // are still called, so its exception never reaches ParseSensorDataEvents.
            updatingClients.ForEach(delegate(NewSensoryDeviceData client)
                {
                    try
                    {
                        client.Invoke(sensorData);
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR, 
                            string.Format("ProcessSensorDataEvent - Client {0} threw exception. {1}", client, ex));
                    }
                });
        }

        /// <summary>
        /// Records lie back to back in one list. For example, [Int32 GPS, GPS fields…, Int32
        /// PRESSURE, pressure fields…] yields a GPS object and then a pressure object, each
        /// dispatched in turn. A head entry that is not Int32, or an exception from a factory or
        /// Deserialize, drops one entry and abandons the rest of the batch.
        /// </summary>
        private void ParseSensorDataEvents(VariantList vaList)
        {
            while (vaList.Count > 0)
            {
                try
                {
                    if (vaList[0].Identifier == c_Int32TypeIdentifier)
                    {
                        ISensorData sensor = null;
                        var type = (SensorType)vaList[0].Int32;
                        if (m_DataEventFactories.TryGetValue(type, out Func<ISensorData> factoryFunction))
                        {
                            sensor = factoryFunction();
                        }
                        else
                        {
                            sensor = new SensorDataDefault(type);
                        }
                        
                        ProcessSensorDataEvent(sensor, ref vaList);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR,
                                "SensorMonitorThread - Invalid SensorType.");

                        vaList.RemoveRange(0, 1);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR, 
                        string.Format("SensorMonitorThread - ParseSensorDataEvents ex. {0}", ex));
                    vaList.RemoveRange(0, 1);
                    break;
                }
            }
        }

        /// <summary>
        /// Events are parsed only when GetSensorEventData returns true. An exception escaping that
        /// call ends the loop and the thread after logging, and it is not restarted here.
        /// </summary>
        private void SensorMonitorThread()
        {
            try
            {
                while (m_MonitorThreadRunning)
                {
                    VariantList vaList = new VariantList();
                    bool bLocked = GetSensorEventData(ref vaList);
                    if (bLocked)
                    {                        
                        ParseSensorDataEvents(vaList);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR,
                        string.Format("SensorMonitorThread - ex. {0}", ex));
            }
        }
    }
}
