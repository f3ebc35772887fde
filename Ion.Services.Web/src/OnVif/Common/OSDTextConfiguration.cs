/*
 * Describes one on-screen-display text item: its kind, date and time formats, font size, colours
 * and literal text, plus a persistence flag written as an XML attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDTextConfiguration
    {
        public string Type { get; set; }

        public string DateFormat { get; set; }

        public string TimeFormat { get; set; }

        /// <summary>
        /// FontSize is written only when FontSizeSpecified is true, and XmlSerializer sets that
        /// flag when it reads a FontSize element, so a size of 0 can be told apart from a missing
        /// one.
        /// </summary>
        public int FontSize { get; set; }

        [XmlIgnore]
        public bool FontSizeSpecified { get; set; }

        public OSDColor FontColor { get; set; }

        public OSDColor BackgroundColor { get; set; }

        public string PlainText { get; set; }

        public OSDTextConfigurationExtension Extension { get; set; }

        [XmlAttribute]
        public bool IsPersistentText { get; set; }

        [XmlIgnore]
        public bool IsPersistentTextSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDTextConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
