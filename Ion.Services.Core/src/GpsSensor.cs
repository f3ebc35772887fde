/*
 * GPS sensor that keeps the latest fix from the device feed. UpdateSensoryData takes the shared
 * lock, lets the base record timestamps and counts, then copies latitude, longitude, speed,
 * acceleration, heading and the GPS-time flag when the data is a SensorDataGps. Each property
 * getter reads its field under the same lock. GetSample joins five of these values with the
 * sampling rate into one semicolon-separated line. Calibration is not supported, because
 * ParseCalibration rejects every string.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System;
using System.Collections.Generic;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    #region ApiObject
    public class GpsSensor : BaseSensoryDevice
    {
        /// <summary>
        /// The fix fields are written only in UpdateSensoryData under m_LockObject and read zero
        /// until the first GPS sample arrives.
        /// </summary>
        private double m_latitude = 0;
        private double m_longitude = 0;
        private double m_speed = 0;
        private double m_acceleration = 0;
        private double m_heading = 0;
        /// <summary>
        /// This flag is copied from each sample and exposed as TimestampIsGpsTime, but GetSample
        /// does not include it.
        /// </summary>
        private bool m_timestampIsGpsTime = false;

        #region [Constructor / Destructor]

        /// <summary>
        /// Before these registrations run, the base constructor loads or creates the "GpsSensor"
        /// configuration.
        /// </summary>
        public GpsSensor() 
            : base("system.gpssensor","GpsSensor",SensoryDeviceManager.SensorType.GPS)
        {
            base.AddPropertyRegInfo("Latitude");
            base.AddPropertyRegInfo("Longitude");
            base.AddPropertyRegInfo("Speed");
            base.AddPropertyRegInfo("Acceleration");
            base.AddPropertyRegInfo("Heading");
            base.AddPropertyRegInfo("TimestampIsGpsTime");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region [Plain Properties (non-Ion.Framework.Ampp Properties)]
        #endregion
        #region BaseSensoryDevice

        public override void UpdateSensoryData(ISensorData data)
        {
            lock (m_LockObject)
            {
                // The base call takes the same re-entrant lock. Data that is not SensorDataGps
                // updates only the timestamps and leaves the last fix unchanged.
                base.UpdateSensoryData(data);
                SensorDataGps gpsData = data as SensorDataGps;
                if (gpsData != null)
                {
                    m_latitude = gpsData.Latitude;
                    m_longitude = gpsData.Longitude;
                    m_speed = gpsData.Speed;
                    m_acceleration = gpsData.Acceleration;
                    m_heading = gpsData.Heading;
                    m_timestampIsGpsTime = gpsData.TimestampIsGpsTime;
                }
            }
        }

        /// <summary>
        /// Method returns the latest sample of the sensor data it represents
        /// </summary>
        public override string GetSample()
        {
            // Each value is rounded to two decimals, so latitude 47.123456 appears as "47.12",
            // about 1 km of precision in latitude. GetSampleBase also resets the sampling-rate
            // window.
            return String.Format("{0};{1:F2};{2:F2};{3:F2};{4:F2};{5:F2}", GetSampleBase(), Latitude, Longitude, Speed, Acceleration, Heading);
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.latitude"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Latitude
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_latitude;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.longitude"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Longitude
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_longitude;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.speed"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Speed
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_speed;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.acceleration"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Acceleration
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_acceleration;
                }
            }
        }

        /// <summary>
        /// Heading is the only GPS property here registered with IsPublic = false, yet it is still
        /// included in GetSample.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.heading"
            , ReadOnly = true
            , IsPublic = false
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Heading
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_heading;
                }
            }
        }

        /// <summary>
        /// The concatenation of two constants is still a compile-time constant, as an attribute
        /// argument requires. The resulting name "#.timestampIsGpsTime" keeps its capitals, unlike
        /// the lowercase names of the other properties.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#." + "timestampIsGpsTime"
            , ReadOnly = true
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual bool TimestampIsGpsTime
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_timestampIsGpsTime;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returning null makes the CalibrationData setter throw InvalidRangeException for every
        /// value, including an empty string, and makes ApplyCalibration return false for any stored
        /// string.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
    #endregion
}
