/*
 * Three-axis gyroscope reporting in rad/s. Data handling and the sample format come from
 * Base3AxisVector, and it accepts no calibration strings.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    #region ApiObject

    public class Gyroscope : Base3AxisVector
    {
        #region [Constructor / Destructor]

        public Gyroscope() : 
            base("system.gyroscope","Gyroscope",SensoryDeviceManager.SensorType.GYROSCOPE)
        {
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion
        #region BaseSensoryDevice
        public override string MeasuringUnit
        {
            get
            {
                return "rad/s";
            }
        }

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
