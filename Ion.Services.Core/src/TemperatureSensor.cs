/*
 * Device type for a single temperature reading, exposed as a read-only int named #.temperature on
 * SystemService. It has its own update and calibration-parsing overrides of BaseSensoryDevice.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class TemperatureSensor : BaseSensoryDevice
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void UpdateSensoryData(ref Ion.Framework.Helpers.VariantList vaList)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override System.Collections.Generic.List<int> ParseCalibration(string CalibrationString)
        {
            return null;
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.temperature", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual int Temperature
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }
    }
}
