using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// One element with open attributes (fault ProblemHeader).
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [XmlRoot("ProblemHeader", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class AttributedAnyType
    {
        [XmlAnyElement]
        public XmlElement Any;

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }
}
