/*
 * Maps an XOP Include element in its own namespace. The href attribute is kept as text, and any
 * child elements and extra attributes are held raw in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.w3.org/2004/08/xop/include")]
    public class Include
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string href { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
