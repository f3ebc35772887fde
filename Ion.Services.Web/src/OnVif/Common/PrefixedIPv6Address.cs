/*
 * Pairs an IPv6 address string with its prefix length, and makes no format or range check.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PrefixedIPv6Address
    {
        public string Address { get; set; }

        public int PrefixLength { get; set; }
    }
}
