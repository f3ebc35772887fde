/*
 * Device type for position data, extending BaseSensoryDevice with read-only doubles for latitude,
 * longitude, speed and acceleration. It also adds a bool saying whether the inherited Timestamp is
 * GPS time. New values come in through the UpdateSensoryData override, and ParseCalibration maps a
 * calibration string to a List<int>. Each property is published to SystemService under a
 * #.-prefixed component name with IsExportable set to false.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class GpsSensor : BaseSensoryDevice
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

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.latitude", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Latitude
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.longitude", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Longitude
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.speed", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Speed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.acceleration", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual double Acceleration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.timestampIsGpsTime", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual bool TimestampIsGpsTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
        }
    }
}
