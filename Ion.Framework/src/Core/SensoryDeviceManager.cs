/*
 * Static wrappers over exports of Ion.Framework.Unmanaged.dll for listing sensors, reading and
 * writing calibration, and reading sensor and event data. Each wrapper hands a pointer to the
 * native call and checks for IonResult.Fine. On success it fills a managed VariantList from the
 * native buffer, then passes the pointer to VariantList.VariantListReleaseStream. Sensors come
 * back from native code as Int32 values and are cast to SensorType. The class keeps no state, so
 * calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

using Ion.Common;
using Ion.Framework.Helpers;

namespace Ion.Framework.Core
{
    public class SensoryDeviceManager
    {
        #region External Types

        /// <summary>
        /// Members are matched against native Int32 values by position: INVALID is -1,
        /// TEMPERATURE_DEPRECATED 0, GPS 1, up to ORIENTATION_QUATERNION 12 and LAST 13. Inserting
        /// a member shifts every later value.
        /// </summary>
        public enum SensorType
        {
            INVALID = -1,
            TEMPERATURE_DEPRECATED,
            GPS,
            ACCELEROMETER,
            MAGNETOMETER,
            RAW_ACCELEROMETER,
            RAW_MAGNETOMETER,
            GYROSCOPE,
            ORIENTATION,
            POWER_MONITOR,
            PRESSURE,
            TIME_OF_FLIGHT,
            RADAR,
            ORIENTATION_QUATERNION,
            LAST
        };

        #endregion

        #region Unmanaged Code

        /// <summary>
        /// The extern declarations share names with the public wrappers below. Overload resolution
        /// tells them apart by parameter list, for example GetSensorTypes(ref IntPtr) against
        /// GetSensorTypes().
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult GetSensorTypes(ref IntPtr ppSensorList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult GetEventSensorTypes(ref IntPtr ppSensorList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult GetSensorCalibration(SensorType Sensor, ref IntPtr ppCalibrationList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult SetSensorCalibration(SensorType Sensor, IntPtr pCalibrationList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult GetSensorData(SensorType Sensor, ref IntPtr ppDataList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]               //set the last error OnError
        [SuppressUnmanagedCodeSecurity]
        extern static IonResult GetSensorEventData(ref IntPtr ppDataList);

        #endregion

        /// <summary>
        /// Walks every enum value, including INVALID and LAST, and calls IsSensorSupported for
        /// each. It stops at the first match, so there are at most 15 native queries.
        /// </summary>
        public static bool IsSensorsPresent()
        {
            foreach (var sensor in Enum.GetValues(typeof(SensorType)))
            {
                if (IsSensorSupported((SensorType)sensor))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsSensorSupported(SensorType Sensor)
        {
            bool result = false;
            IntPtr pvarData = IntPtr.Zero;
            // If the native call does not return Fine, nothing is read and the result stays false.
            if (GetSensorTypes(ref pvarData) == IonResult.Fine)
            {
                VariantList list = new VariantList();
                list.DeserializeFromUnmanaged(pvarData);
                VariantList.VariantListReleaseStream(pvarData);

                // The loop does not stop at a match, and duplicate entries give the same true
                // result.
                for (int i = 0; i < list.Count; i++)
                {
                    if ((int)Sensor == list[i].Int32)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a list of sensor types that are supported
        /// </summary>
        public static List<SensorType> GetSensorTypes()
        {
            List<SensorType> result = new List<SensorType>();
            IntPtr pvarData = IntPtr.Zero;
            if (GetSensorTypes(ref pvarData) == IonResult.Fine)
            {
                VariantList list = new VariantList();
                list.DeserializeFromUnmanaged(pvarData);
                // The cast does no range check, so a native value such as 20 shows up as an
                // undefined SensorType.
                result.AddRange(list.Select(r => (SensorType)r.Int32).ToList());
                VariantList.VariantListReleaseStream(pvarData);
            }
            return result;
        }

        /// <summary>
        /// Returns a list of eventing sensor types that are supported
        /// </summary>
        public static List<SensorType> GetEventSensorTypes()
        {
            // Returns an empty list when the native query fails, so callers cannot tell a failure
            // from having no event sensors.
            List<SensorType> result = new List<SensorType>();
            IntPtr pvarData = IntPtr.Zero;
            if (GetEventSensorTypes(ref pvarData) == IonResult.Fine)
            {
                VariantList list = new VariantList();
                list.DeserializeFromUnmanaged(pvarData);
                result.AddRange(list.Select(r => (SensorType)r.Int32).ToList());
                VariantList.VariantListReleaseStream(pvarData);
            }
            return result;
        }

        /// <summary>
        /// Calibration must be non-null, since it is serialized into a native buffer. That buffer
        /// is released whether or not the native call succeeds.
        /// </summary>
        public static bool SetSensorCalibration(SensorType Sensor, VariantList Calibration)
        {

            bool result = true;
            IntPtr pDataList;
            Calibration.SerializeToUnmanaged(out pDataList);
            if (SetSensorCalibration(Sensor, pDataList) != IonResult.Fine)
            {
                result = false;
            }

            VariantList.VariantListReleaseStream(pDataList);

            return result;
        }

        /// <summary>
        /// Reads the sensor's current calibration into Calibration. It is cleared first, so a
        /// failure leaves the caller with an empty list.
        /// </summary>
        public static bool CalibrateSensor(SensorType Sensor, VariantList Calibration)
        {
            bool result = true;
            IntPtr pvarData = IntPtr.Zero;
            Calibration.Clear();

            //Get sensor calibration
            if (GetSensorCalibration(Sensor, ref pvarData) != IonResult.Fine)
            {
                result = false;
            }

            if (result)
            {
                Calibration.DeserializeFromUnmanaged(pvarData);
            }

            VariantList.VariantListReleaseStream(pvarData);

            return result;
        }

        /// <summary>
        /// vaList is filled in place and never reassigned. The ref only lets the caller see the
        /// same instance.
        /// </summary>
        public static bool GetSensorData(SensorType Sensor, ref VariantList vaList)
        {
            bool result = true;
            IntPtr pvarData = IntPtr.Zero;
            vaList.Clear();

            //Get sensor data
            if (GetSensorData(Sensor, ref pvarData) != IonResult.Fine)
            {
                result = false;
            }

            if (result)
            {
                vaList.DeserializeFromUnmanaged(pvarData);
            }

            VariantList.VariantListReleaseStream(pvarData);

            return result;
        }

        /// <summary>
        /// Fetches event data for all sensors at once, with no sensor parameter.
        /// </summary>
        public static bool GetSensorEventData(ref VariantList vaList)
        {
            bool result = true;
            IntPtr pvarData = IntPtr.Zero;
            vaList.Clear();

            //Get sensor data
            if (GetSensorEventData(ref pvarData) != IonResult.Fine)
            {
                result = false;
            }

            if (result)
            {
                vaList.DeserializeFromUnmanaged(pvarData);
            }

            // Release is skipped when the native call left the pointer at IntPtr.Zero.
            if (IntPtr.Zero != pvarData)
                VariantList.VariantListReleaseStream(pvarData);

            return result;
        }
    }
}
