/*
 * Maps privacy masks and the options that limit them in the ver20 media namespace. Mask holds its
 * shape, type, color and Enabled as child elements and its token as an attribute. MaskOptions
 * holds its limits as attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    /// <summary>
    /// Privacy mask of a video source configuration.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class Mask
    {
        public string ConfigurationToken { get; set; }

        public Polygon Polygon { get; set; }

        public string Type { get; set; }

        public Color Color { get; set; }

        public bool Enabled { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The lowercase name is the attribute name as written; a null token leaves the attribute
        /// out.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class MaskOptions
    {
        [XmlElement("Types")]
        public string[] Types { get; set; }

        public ColorOptions Color { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// MaxMasks and MaxPoints have no Specified partner, so both are written even when zero,
        /// unlike RectangleOnly and SingleColorOnly.
        /// </summary>
        [XmlAttribute]
        public int MaxMasks { get; set; }

        [XmlAttribute]
        public int MaxPoints { get; set; }

        [XmlAttribute]
        public bool RectangleOnly { get; set; }

        [XmlIgnore]
        public bool RectangleOnlySpecified { get; set; }

        [XmlAttribute]
        public bool SingleColorOnly { get; set; }

        [XmlIgnore]
        public bool SingleColorOnlySpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
