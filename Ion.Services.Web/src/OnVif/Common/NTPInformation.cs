/*
 * Holds NTP server settings. FromDHCP is a boolean that is always written, and NTPFromDHCP and
 * NTPManual are lists of NetworkHost written as repeated elements with no wrapper. Nothing here
 * ties which list is filled to the value of FromDHCP.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NTPInformation
    {
        public bool FromDHCP { get; set; }

        [XmlElement("NTPFromDHCP")]
        public NetworkHost[] NTPFromDHCP { get; set; }

        [XmlElement("NTPManual")]
        public NetworkHost[] NTPManual { get; set; }

        public NTPInformationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NTPInformationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
