/*
 * One Wi-Fi network seen in a scan: SSID, BSSID, the authentication suites and pair and group
 * ciphers it offers, an optional signal strength, and an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11AvailableNetworks
    {
        /// <summary>
        /// hexBinary writes the bytes as hex digits, so {0x41, 0x42} becomes "4142".
        /// </summary>
        [XmlElement(DataType = "hexBinary")]
        public byte[] SSID { get; set; }

        public string BSSID { get; set; }

        /// <summary>
        /// The suite and cipher arrays are written as repeated sibling elements with no wrapper.
        /// </summary>
        [XmlElement("AuthAndMangementSuite")]
        public Dot11AuthAndMangementSuite[] AuthAndMangementSuite { get; set; }

        [XmlElement("PairCipher")]
        public Dot11Cipher[] PairCipher { get; set; }

        [XmlElement("GroupCipher")]
        public Dot11Cipher[] GroupCipher { get; set; }

        public Dot11SignalStrength SignalStrength { get; set; }

        /// <summary>
        /// SignalStrength is written only when this flag is true.
        /// </summary>
        [XmlIgnore]
        public bool SignalStrengthSpecified { get; set; }

        public Dot11AvailableNetworksExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11AvailableNetworksExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
