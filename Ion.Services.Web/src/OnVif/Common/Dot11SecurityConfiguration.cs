/*
 * Wi-Fi security settings: mode, an optional cipher, a PSK set, a Dot1X string, and an extension
 * that keeps unmatched elements and attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11SecurityConfiguration
    {
        public Dot11SecurityMode Mode { get; set; }

        public Dot11Cipher Algorithm { get; set; }

        /// <summary>
        /// Algorithm is written only when this flag is true, and reading an Algorithm element sets
        /// it.
        /// </summary>
        [XmlIgnore]
        public bool AlgorithmSpecified { get; set; }

        public Dot11PSKSet PSK { get; set; }

        public string Dot1X { get; set; }

        public Dot11SecurityConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11SecurityConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
