using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// The message id a reply relates to.
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [XmlRoot("RelatesTo", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class RelatesToType
    {
        /// <summary>The relationship; a reply unless set otherwise.</summary>
        [XmlAttribute]
        [System.ComponentModel.DefaultValue("http://schemas.xmlsoap.org/ws/2004/08/addressing/reply")]
        public string RelationshipType = "http://schemas.xmlsoap.org/ws/2004/08/addressing/reply";

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;

        [XmlText(DataType = "anyURI")]
        public string Value;
    }
}
