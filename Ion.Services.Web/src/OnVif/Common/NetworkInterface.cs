/*
 * Describes one network interface: its enabled state, hardware info, link settings and the IPv4
 * and IPv6 blocks. Enabled is always written. The token attribute identifies the interface.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterface
    {
        public bool Enabled { get; set; }

        public NetworkInterfaceInfo Info { get; set; }

        public NetworkInterfaceLink Link { get; set; }

        public IPv4NetworkInterface IPv4 { get; set; }

        public IPv6NetworkInterface IPv6 { get; set; }

        public NetworkInterfaceExtension Extension { get; set; }

        /// <summary>
        /// The lowercase property name becomes the attribute name, so this is written as token.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Interface type and the Dot3 and Dot11 configurations live in this extension; deeper unknown
    /// content goes to Extension2's Any array.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// InterfaceType has no Specified flag, so it is always written, 0 included.
        /// </summary>
        public int InterfaceType { get; set; }

        /// <summary>
        /// Dot3 and Dot11 entries repeat directly under the extension element with no wrapper.
        /// </summary>
        [XmlElement("Dot3")]
        public Dot3Configuration[] Dot3 { get; set; }

        [XmlElement("Dot11")]
        public Dot11Configuration[] Dot11 { get; set; }

        public NetworkInterfaceExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
