/*
 * Current Wi-Fi link status: SSID, BSSID, pair and group ciphers, signal strength, and the active
 * configuration alias.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11Status
    {
        [XmlElement(DataType = "hexBinary")]
        public byte[] SSID { get; set; }

        public string BSSID { get; set; }

        public Dot11Cipher PairCipher { get; set; }

        /// <summary>
        /// Each cipher and the signal strength has its own Specified flag, so any of the three can
        /// be absent on its own. With this flag false, no PairCipher element is written.
        /// </summary>
        [XmlIgnore]
        public bool PairCipherSpecified { get; set; }

        public Dot11Cipher GroupCipher { get; set; }

        [XmlIgnore]
        public bool GroupCipherSpecified { get; set; }

        public Dot11SignalStrength SignalStrength { get; set; }

        [XmlIgnore]
        public bool SignalStrengthSpecified { get; set; }

        public string ActiveConfigAlias { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
