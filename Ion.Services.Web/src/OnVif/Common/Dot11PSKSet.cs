/*
 * Pre-shared key material as raw key bytes and a passphrase, plus an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11PSKSet
    {
        /// <summary>
        /// The key bytes are written as hex text, so a 32-byte key becomes 64 hex digits.
        /// </summary>
        [XmlElement(DataType = "hexBinary")]
        public byte[] Key { get; set; }

        public string Passphrase { get; set; }

        public Dot11PSKSetExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11PSKSetExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
