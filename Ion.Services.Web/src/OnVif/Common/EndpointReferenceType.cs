/*
 * Maps a WS-Addressing endpoint reference for XmlSerializer. It binds to the addressing namespace
 * rather than the ONVIF schema one. Any and AnyAttr keep unmapped child elements and attributes
 * across a read and write.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class EndpointReferenceType
    {
        public AttributedURIType Address { get; set; }

        public ReferenceParametersType ReferenceParameters { get; set; }

        public MetadataType Metadata { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
