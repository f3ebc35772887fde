/*
 * The flip modes a device supports, plus an extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EFlipOptions
    {
        /// <summary>
        /// Each supported mode is its own Mode element, so two modes give two sibling Mode
        /// elements.
        /// </summary>
        [XmlElement("Mode")]
        public EFlipMode[] Mode { get; set; }

        public EFlipOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EFlipOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
