using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Data
{
    /// <summary>
    /// The ProbeMatches answer to a Probe.
    /// The generated readers and writers under UnitDiscovery/Serializers read and write every field.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
    [XmlRoot("ProbeMatches", Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery", IsNullable = false)]
    public class ProbeMatchesType
    {
        [XmlElement("ProbeMatch", Namespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery")]
        public ProbeMatchType[] ProbeMatch;

        /// <summary>Extension elements.</summary>
        [XmlAnyElement]
        public XmlElement[] Any;

        /// <summary>Attributes of other namespaces.</summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }
}
