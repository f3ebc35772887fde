using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(TypeName = "AttributedUriType", Namespace = "http://www.w3.org/2005/08/addressing")]
    public class AttributedURIType
    {
        [XmlText]
        public string Value { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
