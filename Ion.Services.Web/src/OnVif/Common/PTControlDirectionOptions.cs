/*
 * Gives the EFlip and Reverse choices that are supported for pan/tilt direction control.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptions
    {
        public EFlipOptions EFlip { get; set; }

        public ReverseOptions Reverse { get; set; }

        public PTControlDirectionOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// This extension class has no AnyAttr, so XmlSerializer has no member to store unknown
    /// attributes on its element, and they are not kept on read.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
