/*
 * Pairs the always-written Enabled flag with an IPv6Configuration that is omitted while null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6NetworkInterface
    {
        public bool Enabled { get; set; }

        public IPv6Configuration Config { get; set; }
    }
}
