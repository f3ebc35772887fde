/*
 * XmlType gives this class the XML name ProfileCapabilities in the media namespace, where the
 * profile limit is an attribute rather than an element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(TypeName = "ProfileCapabilities", Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class ProfileCapabilities1
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// This attribute is written only when MaximumNumberOfProfilesSpecified is true.
        /// </summary>
        [XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
