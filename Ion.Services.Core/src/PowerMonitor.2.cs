/*
 * Device type reporting voltage, power and current, each as a string rather than a number,
 * published to SystemService under #.voltage, #.power and #.current. It extends BaseSensoryDevice
 * with its own UpdateSensoryData and ParseCalibration overrides.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class PowerMonitor : BaseSensoryDevice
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

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.voltage", IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual string Voltage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.power", IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual string Power
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.current", IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual string Current
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }
    }
}
