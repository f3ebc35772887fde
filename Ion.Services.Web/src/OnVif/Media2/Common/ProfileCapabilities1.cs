/*
 * Maps the ver20 ProfileCapabilities schema type, whose XML name differs from the class name
 * through TypeName. Supported configuration names repeat as ConfigurationsSupported elements.
 * MaximumNumberOfProfiles is written only when its Specified flag is true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(TypeName = "ProfileCapabilities", Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class ProfileCapabilities1
    {
        [XmlElement("ConfigurationsSupported")]
        public string[] ConfigurationsSupported { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
