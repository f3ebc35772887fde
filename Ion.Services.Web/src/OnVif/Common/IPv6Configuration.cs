/*
 * Holds the IPv6 state of one interface. AcceptRouterAdvert is written only while its Specified
 * flag is true. The four address lists, Manual, LinkLocal, FromDHCP and FromRA, are each written
 * as repeated sibling elements under their own name with no wrapper. XmlSerializer writes members
 * in declaration order, so moving these properties changes the element order in the output.
 * Unmapped children pass through the Extension object's Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6Configuration
    {
        public bool AcceptRouterAdvert { get; set; }

        [XmlIgnore]
        public bool AcceptRouterAdvertSpecified { get; set; }

        public IPv6DHCPConfiguration DHCP { get; set; }

        [XmlElement("Manual")]
        public PrefixedIPv6Address[] Manual { get; set; }

        [XmlElement("LinkLocal")]
        public PrefixedIPv6Address[] LinkLocal { get; set; }

        [XmlElement("FromDHCP")]
        public PrefixedIPv6Address[] FromDHCP { get; set; }

        [XmlElement("FromRA")]
        public PrefixedIPv6Address[] FromRA { get; set; }

        public IPv6ConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6ConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
