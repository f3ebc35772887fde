/*
 * Accelerometer sensor: a three-axis vector device registered as "system.accelerometer" that
 * reports in m/s² and does no calibration parsing.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System.Collections.Generic;
using static Ion.Framework.Core.SensoryDeviceManager;

namespace Ion.Services.Core
{
    class Accelerometer : Base3AxisVector
    {

        public Accelerometer() : base("system.accelerometer", "Accelerometer", SensorType.ACCELEROMETER)
        {
            // The constructor registers the component's attributes, so every instance the
            // manager's factory creates is exposed through the service.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        protected override List<int> ParseCalibration(string CalibrationString)
        {
            //Unused Functionality for Accelerometer Calibration
            return null;
        }

        public override string MeasuringUnit { get => "m/s²"; }
    }
}
