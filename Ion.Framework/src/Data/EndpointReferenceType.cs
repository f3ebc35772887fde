using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// A WS-Addressing endpoint reference.
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [XmlRoot("EndpointReference", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class EndpointReferenceType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
        public AttributedURIType Address;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
        public ReferenceParametersType ReferenceParameters;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
        public MetadataType Metadata;

        /// <summary>Extension elements.</summary>
        [XmlAnyElement]
        public XmlElement[] Any;

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }
}
