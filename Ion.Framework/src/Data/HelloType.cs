using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// The Hello a target service announces when it joins the network.
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
    [XmlRoot("Hello", Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsNullable = false)]
    public class HelloType
    {
        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
        public EndpointReferenceType EndpointReference;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        public string Types;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        public ScopesType Scopes;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        public string XAddrs;

        [XmlElement(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        public uint MetadataVersion;

        /// <summary>Extension elements.</summary>
        [XmlAnyElement]
        public XmlElement[] Any;

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }
}
