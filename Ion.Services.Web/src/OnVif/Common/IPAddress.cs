/*
 * Holds an address type with IPv4 and IPv6 text fields. Each string is left out of the XML while
 * null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPAddress
    {
        public IPType Type { get; set; }

        public string IPv4Address { get; set; }

        public string IPv6Address { get; set; }
    }
}
