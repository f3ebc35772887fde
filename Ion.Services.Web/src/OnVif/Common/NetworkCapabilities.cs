/*
 * Reports optional network features. Each boolean has an XmlIgnore'd Specified flag, so an unset
 * feature is omitted rather than written as false. Further flags sit in a chain of extensions,
 * NetworkCapabilities to Extension to Extension2, and each level keeps unknown elements in its own
 * Any array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilities
    {
        public bool IPFilter { get; set; }

        /// <summary>
        /// Set this together with IPFilter; if it stays false, the element is left out whatever
        /// IPFilter holds.
        /// </summary>
        [XmlIgnore]
        public bool IPFilterSpecified { get; set; }

        public bool ZeroConfiguration { get; set; }

        [XmlIgnore]
        public bool ZeroConfigurationSpecified { get; set; }

        public bool IPVersion6 { get; set; }

        [XmlIgnore]
        public bool IPVersion6Specified { get; set; }

        public bool DynDNS { get; set; }

        [XmlIgnore]
        public bool DynDNSSpecified { get; set; }

        public NetworkCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Here Dot11Configuration is a boolean flag, not the Dot11Configuration type used by the
        /// interface extensions.
        /// </summary>
        public bool Dot11Configuration { get; set; }

        [XmlIgnore]
        public bool Dot11ConfigurationSpecified { get; set; }

        public NetworkCapabilitiesExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
