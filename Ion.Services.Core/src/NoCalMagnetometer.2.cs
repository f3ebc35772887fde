/*
 * Another Base3AxisVector subclass with the same shape as Magnetometer. It overrides MeasuringUnit
 * and ParseCalibration, and takes the axis readings and the #.iscalibrated flag from the base.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class NoCalMagnetometer : Base3AxisVector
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
