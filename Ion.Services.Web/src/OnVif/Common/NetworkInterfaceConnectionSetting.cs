/*
 * Holds one link setting: auto-negotiation, speed and duplex, all always written.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceConnectionSetting
    {
        public bool AutoNegotiation { get; set; }

        public int Speed { get; set; }

        public Duplex Duplex { get; set; }
    }
}
