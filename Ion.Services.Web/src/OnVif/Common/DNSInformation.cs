/*
 * DNS settings: whether they come from DHCP, the search domains, the DHCP-supplied and manually
 * set DNS servers, and an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DNSInformation
    {
        public bool FromDHCP { get; set; }

        /// <summary>
        /// Each array is flattened into repeated sibling elements, so two search domains give two
        /// SearchDomain elements.
        /// </summary>
        [XmlElement("SearchDomain")]
        public string[] SearchDomain { get; set; }

        [XmlElement("DNSFromDHCP")]
        public IPAddress[] DNSFromDHCP { get; set; }

        [XmlElement("DNSManual")]
        public IPAddress[] DNSManual { get; set; }

        public DNSInformationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DNSInformationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
