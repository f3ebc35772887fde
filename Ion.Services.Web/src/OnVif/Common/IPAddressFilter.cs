/*
 * Describes an address filter. Type is always written. The IPv4Address and IPv6Address arrays
 * become repeated elements of those names with no wrapper, so one filter can hold entries of both
 * kinds. Unmapped children pass through the Extension object's Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPAddressFilter
    {
        public IPAddressFilterType Type { get; set; }

        [XmlElement("IPv4Address")]
        public PrefixedIPv4Address[] IPv4Address { get; set; }

        [XmlElement("IPv6Address")]
        public PrefixedIPv6Address[] IPv6Address { get; set; }

        public IPAddressFilterExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPAddressFilterExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
