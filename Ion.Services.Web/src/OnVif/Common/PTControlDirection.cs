/*
 * Holds the pan/tilt direction settings, an EFlip and a Reverse value, with extension and
 * catch-all members that keep XML elements and attributes this model does not map.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTControlDirection
    {
        public EFlip EFlip { get; set; }

        public Reverse Reverse { get; set; }

        public PTControlDirectionExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
