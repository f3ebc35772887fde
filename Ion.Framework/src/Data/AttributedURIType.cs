using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// A URI value with open attributes (Address, MessageID, To, Action).
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [XmlRoot("MessageID", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class AttributedURIType
    {
        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;

        [XmlText(DataType = "anyURI")]
        public string Value;
    }
}
