/*
 * Keeps the latest voltage, power and current readings for the power-monitor sensor and exposes
 * them as read-only framework properties and as a sample string. UpdateSensoryData takes the
 * shared base lock, lets the base record timestamps and count the sample, then copies the three
 * values when the data is a SensorDataPowerMonitor. The getters take the same lock. GetSample
 * starts with the base type and sampling-rate prefix. Calibration is refused, because
 * ParseCalibration returns null.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System;
using System.Collections.Generic;
using System.Transactions;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// This object keeps track of power monitor reading
    /// </summary>
    public class PowerMonitor : BaseSensoryDevice
    {
        #region In members
        // Sensor value 
        private double m_Voltage = 0.0;
        private double m_Power = 0.0;
        private double m_Current = 0.0;
        #endregion

        #region [Constructor / Destructor]
        public PowerMonitor() : 
            base("system.powermonitor","PowerMonitor",SensoryDeviceManager.SensorType.POWER_MONITOR)
        {
            base.AddPropertyRegInfo("Voltage");
            base.AddPropertyRegInfo("Power");
            base.AddPropertyRegInfo("Current");
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
        #endregion

        #region BaseSensoryDevice
        public override void UpdateSensoryData(ISensorData data)
        {

            lock (m_LockObject)
            {
                // The base update runs first, so timestamps and the sample count move forward even
                // when the data is not power-monitor data.
                base.UpdateSensoryData(data);
                SensorDataPowerMonitor powerData = data as SensorDataPowerMonitor;
                // Any other ISensorData type leaves the previous three readings in place.
                if (powerData != null)
                {
                    m_Voltage = powerData.Voltage;
                    m_Power = powerData.Power;
                    m_Current = powerData.Current;
                }
            }
        }

        /// <summary>
        /// Each call resets the base rate counters through GetSampleBase, for example 2,000,000
        /// timestamp ticks over a count of 4 gives 10,000,000 / 500,000 = 20.00, and the next call
        /// measures from that point.
        /// </summary>
        public override string GetSample()
        {
            // Unformatted doubles in the sample string, so the decimal separator follows the
            // current culture.
            return String.Format("{0};{1};{2};{3}", GetSampleBase(), Voltage, Power, Current);
        }

        /// <summary>
        /// ReadOnly is not set here, unlike the other sensors, but the property has only a getter.
        /// </summary>
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.voltage"
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Voltage
        {
            get
            {
                // Same lock as UpdateSensoryData, so a reader never sees a value from a
                // half-finished update.
                lock (m_LockObject)
                {
                    return m_Voltage;
                }
            }
        }

        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.power"
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Power
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_Power;
                }
            }
        }
        [Ion.Framework.PropertyAttribute(
                ComponentAttributeName = "#.current"
            , IsPublic = true
            , IsExportable = false
            , ReadAccess = IonRole.User
            , HttpServiceName = "system"
            , ServiceName = "SystemService"
            )]
        public virtual double Current
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_Current;
                }
            }
        }
        #endregion

        protected override List<int> ParseCalibration(string CalibrationString)
        {
            // Null makes every CalibrationData write throw, even an empty one, and makes
            // ApplyCalibration return false for any stored value.
            return null;
        }
    }
}
