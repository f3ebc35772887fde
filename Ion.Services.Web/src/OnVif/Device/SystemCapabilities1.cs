/*
 * Describes the system capability flags as XML attributes, serialized under the type name
 * SystemCapabilities. Each value is paired with an XmlIgnore'd Specified flag. XmlSerializer
 * writes an attribute only when its flag is true and sets the flag when it reads that attribute,
 * so a value left at false or 0 is omitted unless its flag is also set.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(TypeName = "SystemCapabilities", Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SystemCapabilities1
    {
        [XmlAttribute]
        public bool DiscoveryResolve { get; set; }

        [XmlIgnore]
        public bool DiscoveryResolveSpecified { get; set; }

        [XmlAttribute]
        public bool DiscoveryBye { get; set; }

        [XmlIgnore]
        public bool DiscoveryByeSpecified { get; set; }

        [XmlAttribute]
        public bool RemoteDiscovery { get; set; }

        [XmlIgnore]
        public bool RemoteDiscoverySpecified { get; set; }

        [XmlAttribute]
        public bool SystemBackup { get; set; }

        [XmlIgnore]
        public bool SystemBackupSpecified { get; set; }

        [XmlAttribute]
        public bool SystemLogging { get; set; }

        [XmlIgnore]
        public bool SystemLoggingSpecified { get; set; }

        [XmlAttribute]
        public bool FirmwareUpgrade { get; set; }

        [XmlIgnore]
        public bool FirmwareUpgradeSpecified { get; set; }

        [XmlAttribute]
        public bool HttpFirmwareUpgrade { get; set; }

        [XmlIgnore]
        public bool HttpFirmwareUpgradeSpecified { get; set; }

        [XmlAttribute]
        public bool HttpSystemBackup { get; set; }

        [XmlIgnore]
        public bool HttpSystemBackupSpecified { get; set; }

        [XmlAttribute]
        public bool HttpSystemLogging { get; set; }

        [XmlIgnore]
        public bool HttpSystemLoggingSpecified { get; set; }

        [XmlAttribute]
        public bool HttpSupportInformation { get; set; }

        [XmlIgnore]
        public bool HttpSupportInformationSpecified { get; set; }

        /// <summary>
        /// GeoLocationEntries is the only integer attribute. Like the booleans, it is dropped on
        /// output unless GeoLocationEntriesSpecified is true.
        /// </summary>
        [XmlAttribute]
        public int GeoLocationEntries { get; set; }

        [XmlIgnore]
        public bool GeoLocationEntriesSpecified { get; set; }

        [XmlAttribute]
        public string AutoGeo { get; set; }

        [XmlIgnore]
        public bool AutoGeoSpecified { get; set; }

        /// <summary>
        /// Attributes with no matching property are kept here on read and written back on output.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
