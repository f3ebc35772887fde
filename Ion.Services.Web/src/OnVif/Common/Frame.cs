/*
 * Maps PTZStatus as a child element, and UtcTime, Colorspace and Source as attributes on the frame
 * element itself. UtcTime is always written, while the two strings are left off when null. Any and
 * AnyAttr keep everything else.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    /// <summary>
    /// One frame of scene description in a metadata stream.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Frame
    {
        public PTZStatus PTZStatus { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public System.DateTime UtcTime { get; set; }

        [XmlAttribute]
        public string Colorspace { get; set; }

        [XmlAttribute]
        public string Source { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
