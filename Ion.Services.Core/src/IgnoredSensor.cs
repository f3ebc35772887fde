using Ion.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Ion.Services.Core
{
    /// <summary>
    /// Sensor that deliberately does not respond to sensor data for a specific sensor type
    /// </summary>
    public class IgnoredSensor : BaseSensoryDevice
    {
        #region Constructor

        /// <summary>
        /// Create a sensor that ignores any data from a specific sensor type
        /// </summary>
        /// <param name="Sensor">Type of Sensor that should be ignored</param>
        public IgnoredSensor(Ion.Framework.Core.SensoryDeviceManager.SensorType Sensor)
            : base("system.ignored", "ignored", Sensor)
        {
        }

        #endregion

        #region BaseSensoryDevice

        public override string GetSample()
        {
            // Only type and sampling rate are reported, because the sample carries no readings.
            return GetSampleBase();
        }
        #endregion
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }

    }
}
