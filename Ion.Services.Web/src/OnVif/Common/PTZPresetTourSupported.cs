/*
 * Tells how many preset tours a PTZ node can hold and which tour operations it supports, with an
 * extension for unmapped elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourSupported
    {
        public int MaximumNumberOfPresetTours { get; set; }

        /// <summary>
        /// Each supported operation is a separate repeated PTZPresetTourOperation element, with no
        /// wrapper element.
        /// </summary>
        [XmlElement("PTZPresetTourOperation")]
        public PTZPresetTourOperation[] PTZPresetTourOperation { get; set; }

        public PTZPresetTourSupportedExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourSupportedExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
