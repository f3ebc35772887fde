/*
 * Pairs the always-written Enabled flag with an IPv4Configuration that is omitted while null.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv4NetworkInterface
    {
        public bool Enabled { get; set; }

        public IPv4Configuration Config { get; set; }
    }
}
