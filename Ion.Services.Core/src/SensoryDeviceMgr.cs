/*
 * Keeps one device object per sensor type and feeds it the readings that the SensoryDeviceMonitor
 * singleton delivers. Devices are built on demand from a factory table and cached in a dictionary.
 * The static lock guards that dictionary and singleton creation. Initialize registers this object
 * as a global monitor client, creates a device for every reported type, pulls the first readings
 * and only then starts the monitor thread. Shutdown undoes this. Calibration runs through
 * SensoryDeviceManager, is persisted inside a transaction, and is applied to the device only after
 * it is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Core;
using static Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core
{
    public class SensoryDeviceMgr : ISensoryDeviceMgr
    {
        private static SensoryDeviceMgr s_Singleton = null;
        /// <summary>
        /// One lock serves both lazy singleton creation and every access to m_SensoryDevices.
        /// </summary>
        private static readonly Object s_LockObject = new object();
        /// <summary>
        /// A sensor type with no entry here never gets a device, and CreateSensor logs it as
        /// unknown.
        /// </summary>
        private readonly Dictionary<SensorType, Func<BaseSensoryDevice>> m_SensorFactories;
        private readonly ILogger m_Logger = IonLogger.GetInstance();
        private readonly Dictionary<SensorType, BaseSensoryDevice> m_SensoryDevices = new Dictionary<SensorType, BaseSensoryDevice>();
        /// <summary>
        /// Sensor types that are not event driven, computed in Initialize. It stays empty until
        /// then, so UpdatePullSensorDevices polls nothing before Initialize.
        /// </summary>
        private List<SensorType> m_PullSensor = new List<SensorType>();
        private readonly ISensoryDeviceMonitor m_SensorDeviceMonitor = SensoryDeviceMonitor.GetInstance();

        private SensoryDeviceMgr()
        {
            // ORIENTATION_QUATERNION maps to an IgnoredSensor, so its data finds a device and is
            // not logged as unknown, but GetSamplings leaves it out.
            m_SensorFactories = new Dictionary<SensorType, Func<BaseSensoryDevice>>
                {
                    { SensorType.GPS, () => new GpsSensor() },
                    { SensorType.ACCELEROMETER, () => new Accelerometer() },
                    { SensorType.RAW_ACCELEROMETER, () => new RawAccelerometer() },
                    { SensorType.RAW_MAGNETOMETER, () => new RawMagnetometer() },
                    { SensorType.GYROSCOPE, () => new Gyroscope() },
                    { SensorType.ORIENTATION, () => new OrientationSensor() },
                    { SensorType.POWER_MONITOR, () => new PowerMonitor() },
                    { SensorType.PRESSURE, () => new PressureSensor() },
                    { SensorType.TIME_OF_FLIGHT, () => new TimeOfFlightQuadSensor() },
                    { SensorType.RADAR, () => new RadarSensor() },
                    { SensorType.ORIENTATION_QUATERNION, () => new IgnoredSensor(SensorType.ORIENTATION_QUATERNION) }
                };


            // The magnetometer implementation depends on the board family: MQ boards get the
            // auto-calibrating variant, all others the plain one.
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD) == BoardInfoBoardFamily.MQ)
            {
                m_SensorFactories.Add(SensorType.MAGNETOMETER, () => new AutoCalibrationMagnetometer());
            }
            else
            {
                m_SensorFactories.Add(SensorType.MAGNETOMETER, () => new Magnetometer());
            }
        }

        public static ISensoryDeviceMgr GetInstance()
        {
            lock (s_LockObject)
            {
                if (null == s_Singleton)
                {
                    s_Singleton = new SensoryDeviceMgr();
                }
                return s_Singleton;
            }
        }

        #region ISensoryDeviceMgr Interface
        public void Initialize()
        {
            List<SensorType> list = GetSensorTypes();
            // remove event sensor
            m_PullSensor = list.Except(GetEventSensorTypes()).ToList();
            // A null type registers this callback as a global client, which receives every sensor
            // type. Registering before devices exist is harmless because NewSensoryDeviceData
            // creates missing devices.
            m_SensorDeviceMonitor.RegisterClient(null, this.NewSensoryDeviceData);
            foreach (var item in list)
            {
                CreateSensor(item);
            }
            // Pulls current data for every type synchronously on this thread through the callback
            // just registered, before the monitor thread starts below.
            m_SensorDeviceMonitor.UpdateSensorDevices(list);
            m_SensorDeviceMonitor.Initialize();
        }

        public void Shutdown()
        {
            // Shutdown needs a prior Initialize: UnregisterClient throws InvalidOperationException
            // when this callback is not registered.
            m_SensorDeviceMonitor.UnregisterClient(null, this.NewSensoryDeviceData);
            m_SensorDeviceMonitor.Shutdown();
            lock (s_LockObject)
            {
                foreach (var item in m_SensoryDevices.Values)
                {
                    item.Dispose();
                }
                m_SensoryDevices.Clear();
            }
        }

        public bool CalibrateSensor(string Sensor)
        {
            bool result = true;
            // The name match ignores case, so "gps" parses to GPS. An unknown name makes
            // Enum.Parse throw ArgumentException, and nothing catches it here.
            var sensor = (SensorType)Enum.Parse(typeof(SensorType), Sensor, ignoreCase: true);

            lock (s_LockObject)
            {
                if (m_SensoryDevices.ContainsKey(sensor))
                {
                    VariantList vaList = new VariantList();
                    // The native call fills vaList with calibration values. A false return, like a
                    // type with no device, makes the method return false.
                    if (SensoryDeviceManager.CalibrateSensor(sensor, vaList))
                    {
                        bool calibrationCompleted = false;
                        // ApplyCalibration runs only when Persist succeeded and the scope
                        // completed. A persist failure is only logged, and the method still
                        // returns true.
                        using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope())
                        {
                            try
                            {
                                m_SensoryDevices[sensor].CalibrationData = BaseSensoryDevice.PrintCalibrationString(vaList);
                                m_SensoryDevices[sensor].Persist(new PropertyNameList("CalibrationData"));
                                scope.Complete();
                                calibrationCompleted = true;
                            }
                            catch (Exception ex)
                            {
                                m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR,
                                            string.Format("CalibrateSensor - Unable to calibrate sensor : {0}; \n {1}", sensor, ex.ToString()));
                            }
                        }
                        if (calibrationCompleted)
                        {
                            m_SensoryDevices[sensor].ApplyCalibration();
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Re-polls only the pull sensors. Event sensors arrive through the monitor thread instead.
        /// </summary>
        public void UpdatePullSensorDevices()
        {
            m_SensorDeviceMonitor.UpdateSensorDevices(m_PullSensor);
        }

        /// <summary>
        /// True as soon as any device exists, including an IgnoredSensor.
        /// </summary>
        public bool StatisticAvailable()
        {
            bool result;
            lock (s_LockObject)
            {
                result = m_SensoryDevices.Count > 0;
            }
            return result;
        }

        /// <summary>
        /// Joins each device's sample with "|" in dictionary enumeration order and skips
        /// IgnoredSensor. With no devices the result is an empty string.
        /// </summary>
        public string GetSamplings()
        {
            lock (s_LockObject)
            {
                return string.Join("|",
                                    from sd in this.m_SensoryDevices
                                        where !(sd.Value is IgnoredSensor)
                                    select sd.Value.GetSample());
            }
        }
        #endregion



        /// <summary>
        /// Returns the cached device, or builds one with the factory and caches it. The lock is
        /// re-entrant, so NewSensoryDeviceData can call this while holding it. For example, the
        /// first GPS call creates a GpsSensor and later calls return that object.
        /// TEMPERATURE_DEPRECATED has no factory, so it is logged and null is returned. A factory
        /// returning null yields null without a log entry.
        /// </summary>
        private BaseSensoryDevice CreateSensor(SensorType st)
        {
            lock (s_LockObject)
            {

                if (!m_SensoryDevices.TryGetValue(st, out BaseSensoryDevice bsd) && m_SensorFactories.TryGetValue(st, out Func<BaseSensoryDevice> factoryFunction))
                {
                    bsd = factoryFunction();
                    if (null != bsd)
                    {
                        m_SensoryDevices.Add(st, bsd);
                    }
                }
                else if (null == bsd)
                {
                    m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR,
                                            string.Format("SensorMonitorThread - Unknown Sensor : {0}", st));
                }

                return bsd;
            }
        }

        /// <summary>
        /// Called by the monitor for every decoded record: on its thread, and on the caller's
        /// thread during Initialize and UpdatePullSensorDevices. Data for a type with no factory is
        /// dropped.
        /// </summary>
        public void NewSensoryDeviceData(ISensorData data)
        {
            BaseSensoryDevice bsd = null;

            lock (s_LockObject)
            {
                if (!m_SensoryDevices.TryGetValue(data.SensorType, out bsd))
                {
                    // The sensor will not exist if the data is received before registering with secondary nodes.
                    bsd = CreateSensor(data.SensorType);
                }
            }

            if (bsd != null)
            {
                // update data out of the main lock to avoid dead lock between bsd
                bsd.UpdateSensoryData(data);
            }
        }
    }
}
