/*
 * Describes zero-configuration addressing on one interface: the interface token, an enabled flag
 * and its addresses, which repeat as Addresses elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfiguration
    {
        public string InterfaceToken { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Addresses are kept as plain strings, with no parsing.
        /// </summary>
        [XmlElement("Addresses")]
        public string[] Addresses { get; set; }

        public NetworkZeroConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Additional holds further NetworkZeroConfiguration objects, so the type nests: each
        /// nested entry can carry its own Extension with more Additional entries.
        /// </summary>
        [XmlElement("Additional")]
        public NetworkZeroConfiguration[] Additional { get; set; }

        public NetworkZeroConfigurationExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfigurationExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
