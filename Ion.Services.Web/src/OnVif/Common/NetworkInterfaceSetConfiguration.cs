/*
 * Carries a requested interface change in which every part is optional. Enabled and MTU are
 * written only when their Specified flags are set. Link, IPv4, IPv6 and Extension are left out
 * when they are null, so a sender can fill in only the parts it wants changed. Dot3 and Dot11
 * settings sit in the extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfiguration
    {
        public bool Enabled { get; set; }

        /// <summary>
        /// Leaving this false means Enabled is not sent at all, which differs from sending Enabled
        /// as false.
        /// </summary>
        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        public NetworkInterfaceConnectionSetting Link { get; set; }

        public int MTU { get; set; }

        /// <summary>
        /// The same rule applies to MTU: with MTUSpecified false, even a nonzero MTU is omitted.
        /// </summary>
        [XmlIgnore]
        public bool MTUSpecified { get; set; }

        public IPv4NetworkInterfaceSetConfiguration IPv4 { get; set; }

        public IPv6NetworkInterfaceSetConfiguration IPv6 { get; set; }

        public NetworkInterfaceSetConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Dot3 and Dot11 entries repeat directly under the extension element with no wrapper.
        /// </summary>
        [XmlElement("Dot3")]
        public Dot3Configuration[] Dot3 { get; set; }

        [XmlElement("Dot11")]
        public Dot11Configuration[] Dot11 { get; set; }

        public NetworkInterfaceSetConfigurationExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfigurationExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
