/*
 * Holds the IPv4 state of one interface. It has any number of Manual addresses as repeated
 * elements, plus single LinkLocal and FromDHCP addresses that are omitted while null. DHCP is
 * always written as true or false.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv4Configuration
    {
        [XmlElement("Manual")]
        public PrefixedIPv4Address[] Manual { get; set; }

        public PrefixedIPv4Address LinkLocal { get; set; }

        public PrefixedIPv4Address FromDHCP { get; set; }

        public bool DHCP { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
