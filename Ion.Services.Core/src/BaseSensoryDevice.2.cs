/*
 * Abstract base for the sensor classes in this namespace (Base3AxisVector, GpsSensor,
 * OrientationSensor, PowerMonitor and TemperatureSensor). It is built from an instance name, a
 * configuration id and a SensoryDeviceManager.SensorType. It exposes shared state (sensor type,
 * timestamp and calibration flag) plus a writable calibration string, all tagged with
 * PropertyAttribute metadata routed to SystemService. Subclasses override UpdateSensoryData to
 * take new readings from a VariantList. Initialize and ApplyCalibration each report their outcome
 * as a bool.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework;

namespace Ion.Services.Core
{
    public abstract class BaseSensoryDevice : DataObject
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BaseSensoryDevice(string InstanceName, string CfgId, SensoryDeviceManager.SensorType Sensor)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateSensoryData(ref Ion.Framework.Helpers.VariantList vaList)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool Initialize()
        {
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool ApplyCalibration()
        {
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Ion.Framework.IConfiguration GetConfiguration(string CfgId, SensoryDeviceManager.SensorType Sensor)
        {
            return default(Ion.Framework.IConfiguration);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string PrintCalibrationString(Ion.Framework.Helpers.VariantList vaList)
        {
            return default(string);
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.sensortype", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual Ion.Framework.Core.SensoryDeviceManager.SensorType SensorType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(Ion.Framework.Core.SensoryDeviceManager.SensorType);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.timestamp", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual ulong Timestamp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(ulong);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.iscalibrated", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual bool IsCalibrated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
        }

        /// <summary>
        /// The only property here with a setter. It is not ReadOnly, declares a WriteAccess level
        /// different from its ReadAccess level, and sets MaxSize 64.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.calibrationdata", IsPublic = true, IsExportable = false, ReadAccess = 4, WriteAccess = 16, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, MaxSize = 64)]
        public string CalibrationData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal double GetSamplingRate()
        {
            return default(double);
        }
    }
}
