/*
 * Network capability attributes, written under the schema type name NetworkCapabilities although
 * the class carries a different name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(TypeName = "NetworkCapabilities", Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class NetworkCapabilities1
    {
        [XmlAttribute]
        public bool IPFilter { get; set; }

        /// <summary>
        /// XmlSerializer writes IPFilter only while this flag is true and sets the flag when the
        /// attribute is read. Every other Specified pair below works the same way, so an unflagged
        /// value is omitted rather than sent as false or 0.
        /// </summary>
        [XmlIgnore]
        public bool IPFilterSpecified { get; set; }

        [XmlAttribute]
        public bool ZeroConfiguration { get; set; }

        [XmlIgnore]
        public bool ZeroConfigurationSpecified { get; set; }

        [XmlAttribute]
        public bool IPVersion6 { get; set; }

        [XmlIgnore]
        public bool IPVersion6Specified { get; set; }

        [XmlAttribute]
        public bool DynDNS { get; set; }

        [XmlIgnore]
        public bool DynDNSSpecified { get; set; }

        [XmlAttribute]
        public bool Dot11Configuration { get; set; }

        [XmlIgnore]
        public bool Dot11ConfigurationSpecified { get; set; }

        /// <summary>
        /// An integer attribute, unlike the Boolean ones around it; NTP below is an integer too.
        /// </summary>
        [XmlAttribute]
        public int Dot1XConfigurations { get; set; }

        [XmlIgnore]
        public bool Dot1XConfigurationsSpecified { get; set; }

        [XmlAttribute]
        public bool HostnameFromDHCP { get; set; }

        [XmlIgnore]
        public bool HostnameFromDHCPSpecified { get; set; }

        [XmlAttribute]
        public int NTP { get; set; }

        [XmlIgnore]
        public bool NTPSpecified { get; set; }

        [XmlAttribute]
        public bool DHCPv6 { get; set; }

        [XmlIgnore]
        public bool DHCPv6Specified { get; set; }

        /// <summary>
        /// Keeps attributes this class does not declare, so they survive a read followed by a
        /// write.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
