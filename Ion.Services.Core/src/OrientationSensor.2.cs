/*
 * Device type reporting orientation as three doubles (Pan, Tilt and Roll) plus an AngleType value,
 * all exposed read-only to SystemService. It extends BaseSensoryDevice directly rather than
 * Base3AxisVector, so it has no XData, YData, ZData or MeasuringUnit. Readings arrive through the
 * UpdateSensoryData override, and calibration text goes through ParseCalibration.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class OrientationSensor : BaseSensoryDevice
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

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.angletype", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual AngleType AngleType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(AngleType);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.pan", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Pan
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.tilt", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Tilt
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.roll", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Roll
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }
    }
}
