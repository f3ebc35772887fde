/*
 * Lists gateway addresses as repeated IPv4Address and IPv6Address string elements with no wrapper.
 * The text is kept as is, not parsed.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkGateway
    {
        [XmlElement("IPv4Address")]
        public string[] IPv4Address { get; set; }

        [XmlElement("IPv6Address")]
        public string[] IPv6Address { get; set; }
    }
}
