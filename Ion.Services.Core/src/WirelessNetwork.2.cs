/*
 * Data object for one wireless network entry, constructed from an integer id. It exposes an
 * identifier, an enabled switch, an SSID and a pass key through PropertyAttribute metadata on
 * SystemService. Id is read-only, while Enabled, SSID and PassKey have setters and can change
 * after construction. Unlike the sensor types, it derives straight from DataObject and has no
 * update or calibration hooks.
 */
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework;

namespace Ion.Services.Core
{
    public class WirelessNetwork : DataObject
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WirelessNetwork(int id)
        {
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.id", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsCodeDefined = true, IsExportable = false)]
        public override int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false)]
        public override bool Enabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.ssid", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 32)]
        public string SSID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.passkey", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = false, MaxSize = 32, IsPassword = true)]
        public string PassKey
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterDataObject()
        {
        }
    }
}
