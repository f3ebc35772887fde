/*
 * Groups the network, security, system and miscellaneous capabilities of the device service in the
 * device WSDL namespace; each part is written only when it is not null.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class DeviceServiceCapabilities
    {
        public NetworkCapabilities1 Network { get; set; }

        public SecurityCapabilities1 Security { get; set; }

        public SystemCapabilities1 System { get; set; }

        public MiscCapabilities Misc { get; set; }
    }
}
