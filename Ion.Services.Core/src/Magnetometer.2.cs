/*
 * Three-axis sensor built on Base3AxisVector. Like Gyroscope, it supplies its own MeasuringUnit
 * and ParseCalibration and inherits XData, YData, ZData and IsCalibrated.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class Magnetometer : Base3AxisVector
    {
        public override string MeasuringUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override System.Collections.Generic.List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
}
