/*
 * Describes a network host by Type plus IPv4 address, IPv6 address or DNS name. Nothing here
 * requires the filled field to match Type.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkHost
    {
        public NetworkHostType Type { get; set; }

        public string IPv4Address { get; set; }

        public string IPv6Address { get; set; }

        public string DNSname { get; set; }

        public NetworkHostExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkHostExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
