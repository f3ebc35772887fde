/*
 * Reports a media endpoint's address and its streaming capabilities. ProfileCapabilities is
 * reachable only through Extension, and unknown elements and attributes are kept at each level in
 * Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaCapabilities
    {
        public string XAddr { get; set; }

        public RealTimeStreamingCapabilities StreamingCapabilities { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// XmlAnyElement only takes children that no other member matches, so an Extension element
        /// still binds here even though Any is declared first.
        /// </summary>
        public MediaCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaCapabilitiesExtension
    {
        public ProfileCapabilities ProfileCapabilities { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
