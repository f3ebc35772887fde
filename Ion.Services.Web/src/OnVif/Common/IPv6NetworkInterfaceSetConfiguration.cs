/*
 * Holds partial IPv6 settings. Enabled and AcceptRouterAdvert are written only while their
 * Specified flags are true, and Manual is omitted while null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6NetworkInterfaceSetConfiguration
    {
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        public bool AcceptRouterAdvert { get; set; }

        [XmlIgnore]
        public bool AcceptRouterAdvertSpecified { get; set; }

        [XmlElement("Manual")]
        public PrefixedIPv6Address[] Manual { get; set; }

        /// <summary>
        /// DHCP is written only while DHCPSpecified is true, whatever value it holds.
        /// </summary>
        public IPv6DHCPConfiguration DHCP { get; set; }

        [XmlIgnore]
        public bool DHCPSpecified { get; set; }
    }
}
