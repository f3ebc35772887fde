/*
 * Holds a width and height pair like VideoResolution, but also keeps unknown child elements and
 * attributes as raw XML, so they pass through a read and a write.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoResolution2
    {
        public int Width { get; set; }

        public int Height { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
