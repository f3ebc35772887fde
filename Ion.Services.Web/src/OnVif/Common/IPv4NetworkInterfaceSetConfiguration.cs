/*
 * Holds partial IPv4 settings. Enabled and DHCP are written only while their Specified flags are
 * true, so unset fields stay out, and Manual is omitted while null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv4NetworkInterfaceSetConfiguration
    {
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlElement("Manual")]
        public PrefixedIPv4Address[] Manual { get; set; }

        public bool DHCP { get; set; }

        [XmlIgnore]
        public bool DHCPSpecified { get; set; }
    }
}
