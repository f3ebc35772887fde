/*
 * Holds the administrative and operational link settings as two separate objects. InterfaceType is
 * an int that is always written.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceLink
    {
        public NetworkInterfaceConnectionSetting AdminSettings { get; set; }

        public NetworkInterfaceConnectionSetting OperSettings { get; set; }

        public int InterfaceType { get; set; }
    }
}
