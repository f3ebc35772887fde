/*
 * Describes the device hostname. FromDHCP is always written as true or false, and Name is omitted
 * while null. Unmapped children pass through the Extension object's Any array, and unmapped
 * attributes through AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class HostnameInformation
    {
        public bool FromDHCP { get; set; }

        public string Name { get; set; }

        public HostnameInformationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class HostnameInformationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
