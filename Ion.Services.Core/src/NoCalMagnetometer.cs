/*
 * Magnetometer variant without calibration support. It uses the same "Magnetometer" configuration
 * record as the calibrating variants, but its ParseCalibration returns null, so CalibrationData
 * writes throw and ApplyCalibration returns false even when a stored string exists.
 */
using Ion.Framework;
using Ion.Framework.Core;
using System.Collections.Generic;
using System.Transactions;

namespace Ion.Services.Core
{
    #region ApiObject

    public class NoCalMagnetometer : Base3AxisVector
    {
        #region [Constructor / Destructor]

        public NoCalMagnetometer() : 
            base("system.magnetometer","Magnetometer",SensoryDeviceManager.SensorType.MAGNETOMETER)
        {
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        #endregion

        #region [Plain Properties (non-Ion.Framework.Ampp Properties)]
        #endregion

        #region [Ampp Properties]

        #endregion

        #region [Methods]
        #endregion

        #region [Static Methods]
        #endregion

        #region [Event Handlers]
        #endregion

        #region Base3AxisVector
        public override string MeasuringUnit
        {
            get
            {
                return "nT";
            }
        }

        #endregion

        /// <summary>
        /// Returning null also turns the ApplyCalibration call in the base constructor into a no-op
        /// that returns false.
        /// </summary>
        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
    #endregion
}
