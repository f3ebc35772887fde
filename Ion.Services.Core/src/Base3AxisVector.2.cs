/*
 * Base for sensors that report one integer reading per axis (X, Y and Z) as read-only properties
 * published to SystemService under #.xdata, #.ydata and #.zdata. It builds on BaseSensoryDevice by
 * overriding UpdateSensoryData and IsCalibrated. It adds a virtual MeasuringUnit that Gyroscope,
 * Magnetometer and NoCalMagnetometer override to supply their own label. Every member carries
 * NoInlining, so the JIT keeps each one as a separate call.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework;

namespace Ion.Services.Core
{
    public abstract class Base3AxisVector : BaseSensoryDevice
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void UpdateSensoryData(ref Ion.Framework.Helpers.VariantList vaList)
        {
        }

        /// <summary>
        /// Unlike the axis values, it carries no PropertyAttribute. The getter here yields null.
        /// </summary>
        public virtual string MeasuringUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.iscalibrated", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public override bool IsCalibrated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.xdata", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual int XData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.ydata", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual int YData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.zdata", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public virtual int ZData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }
    }
}
