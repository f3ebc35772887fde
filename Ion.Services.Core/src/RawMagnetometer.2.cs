/*
 * Internal Base3AxisVector subclass, visible only within its assembly. Apart from
 * ParseCalibration, it uses the base members unchanged.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    internal class RawMagnetometer : Base3AxisVector
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override System.Collections.Generic.List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }
    }
}
