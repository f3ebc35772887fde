/*
 * Wi-Fi station configuration: the SSID as hexBinary, station mode, alias, priority text, and a
 * security configuration.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11Configuration
    {
        [XmlElement(DataType = "hexBinary")]
        public byte[] SSID { get; set; }

        public Dot11StationMode Mode { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// Priority is a string, so it is stored without any numeric check.
        /// </summary>
        public string Priority { get; set; }

        public Dot11SecurityConfiguration Security { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
