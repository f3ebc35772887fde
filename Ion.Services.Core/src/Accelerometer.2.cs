/*
 * Implements a three-axis vector sensor that reports a null measuring unit and turns any
 * calibration string into an empty list of calibration values.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Device.Linux;

namespace Ion.Services.Core
{
    internal class Accelerometer : Base3AxisVector
    {
        #region Public

        public override string MeasuringUnit
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Protected

        protected override List<int> ParseCalibration(string CalibrationString)
        {
            return new List<int>();
        }

        #endregion
    }
}
