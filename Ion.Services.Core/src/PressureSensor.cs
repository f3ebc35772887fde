/*
 * Barometric pressure sensor that holds its latest reading in hectopascals. UpdateSensoryData
 * stores the value from a SensorDataPressure under the shared lock after the base records
 * timestamps. GetSample reports that value with the sampling rate and the unit.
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

    public class PressureSensor : BaseSensoryDevice
    {
        #region In members

        // Sensor value 
        private double m_Pressure = 0.0;

        #endregion

        #region [Constructor / Destructor]

        public PressureSensor() : 
            base("system.pressuresensor","PressureSensor",SensoryDeviceManager.SensorType.PRESSURE)
        {
            base.AddPropertyRegInfo("Pressure");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        #endregion


        #region [Ampp Properties]
        #endregion

        #region BaseSensoryDevice

        /// <summary>
        /// Data that is not SensorDataPressure updates only the timestamps and leaves the last
        /// pressure value in place.
        /// </summary>
        public override void UpdateSensoryData(ISensorData data)
        {
            lock (m_LockObject)
            {
                base.UpdateSensoryData(data);
                SensorDataPressure pressureData = data as SensorDataPressure;
                if (pressureData != null)
                {
                    m_Pressure = pressureData.Pressure;
                }
            }
        }

        /// <summary>
        /// This is a const rather than a property because the attribute on Pressure uses it as an
        /// argument, and attribute arguments must be compile-time constants.
        /// </summary>
        public const string MeasuringUnit = "hPa";

        public override string GetSample()
        {
            // The pressure is written with default formatting, not rounded, for example
            // "pressure;12.50;1013.25;hPa". GetSampleBase also resets the sampling-rate window.
            return String.Format("{0};{1};{2}", GetSampleBase(), Pressure, MeasuringUnit);
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.pressure"
            , MeasuringUnit = MeasuringUnit
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , ReadOnly = true
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Pressure
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_Pressure;
                }
            }
        }

        #endregion

        #region [Event Handlers]
        #endregion
        /// <summary>
        /// Returning null makes every CalibrationData write throw InvalidRangeException.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
    #endregion
}
