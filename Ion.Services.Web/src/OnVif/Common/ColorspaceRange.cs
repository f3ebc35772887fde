/*
 * The range of each colour coordinate within a named colourspace. Unlike Color, every member here
 * is a child element, not an attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ColorspaceRange
    {
        public FloatRange X { get; set; }

        public FloatRange Y { get; set; }

        public FloatRange Z { get; set; }

        public string Colorspace { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
