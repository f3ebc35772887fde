/*
 * Lists the allowed OSD colors and a transparency range. Here Transparent is an IntRange giving
 * Min and Max, whereas OSDColor carries a single int Transparent. Unknown content is kept in Any
 * and AnyAttr at both levels.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDColorOptions
    {
        public ColorOptions Color { get; set; }

        public IntRange Transparent { get; set; }

        public OSDColorOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDColorOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
