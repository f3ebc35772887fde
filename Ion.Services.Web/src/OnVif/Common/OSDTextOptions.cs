/*
 * Lists the choices a device offers for on-screen-display text: the allowed types, the date and
 * time formats, a font size range, and the font and background colour options.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDTextOptions
    {
        /// <summary>
        /// The Type, DateFormat and TimeFormat arrays each map to repeated sibling elements of that
        /// name, with no wrapper element.
        /// </summary>
        [XmlElement("Type")]
        public string[] Type { get; set; }

        public IntRange FontSizeRange { get; set; }

        [XmlElement("DateFormat")]
        public string[] DateFormat { get; set; }

        [XmlElement("TimeFormat")]
        public string[] TimeFormat { get; set; }

        public OSDColorOptions FontColor { get; set; }

        public OSDColorOptions BackgroundColor { get; set; }

        public OSDTextOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDTextOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
