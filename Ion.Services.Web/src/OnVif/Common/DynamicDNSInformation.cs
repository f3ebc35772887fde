/*
 * Dynamic DNS settings: update type, host name, time to live, and an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DynamicDNSInformation
    {
        public DynamicDNSType Type { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The TTL is typed as an XML Schema duration but stored as a string, such as "PT1H" for
        /// one hour.
        /// </summary>
        [XmlElement(DataType = "duration")]
        public string TTL { get; set; }

        public DynamicDNSInformationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DynamicDNSInformationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
