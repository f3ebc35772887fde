/*
 * Internal three-axis type that overrides only ParseCalibration. It keeps the base MeasuringUnit
 * and UpdateSensoryData.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework;

namespace Ion.Services.Core
{
    internal class RawAccelerometer : Base3AxisVector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override System.Collections.Generic.List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
}
