using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// The reference parameters of an endpoint reference.
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [XmlRoot("ReferenceParameters", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class ReferenceParametersType
    {
        /// <summary>Extension elements.</summary>
        [XmlAnyElement]
        public XmlElement[] Any;

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }
}
