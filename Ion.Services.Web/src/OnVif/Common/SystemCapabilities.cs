/*
 * Holds an ONVIF device's system capability flags for XmlSerializer in the ONVIF schema namespace,
 * with nested extension types that keep the schema open. The six flags in the base type are always
 * written because none has a Specified partner. The HTTP flags in the first extension are written
 * only when their matching Specified property is true. Elements and attributes the types do not
 * name land in the Any and AnyAttr arrays, so they survive a read and a write.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemCapabilities
    {
        public bool DiscoveryResolve { get; set; }

        public bool DiscoveryBye { get; set; }

        public bool RemoteDiscovery { get; set; }

        public bool SystemBackup { get; set; }

        public bool SystemLogging { get; set; }

        public bool FirmwareUpgrade { get; set; }

        /// <summary>
        /// Each version is a repeated SupportedVersions element with no wrapping element.
        /// </summary>
        [XmlElement("SupportedVersions")]
        public OnvifVersion[] SupportedVersions { get; set; }

        public SystemCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemCapabilitiesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public bool HttpFirmwareUpgrade { get; set; }

        [XmlIgnore]
        public bool HttpFirmwareUpgradeSpecified { get; set; }

        public bool HttpSystemBackup { get; set; }

        [XmlIgnore]
        public bool HttpSystemBackupSpecified { get; set; }

        public bool HttpSystemLogging { get; set; }

        [XmlIgnore]
        public bool HttpSystemLoggingSpecified { get; set; }

        public bool HttpSupportInformation { get; set; }

        [XmlIgnore]
        public bool HttpSupportInformationSpecified { get; set; }

        public SystemCapabilitiesExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemCapabilitiesExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
