/*
 * Maps an ONVIF video source for XmlSerializer, writing its elements in declaration order and its
 * token as an attribute; each extension nests one level deeper, ending in a type that holds only
 * open content.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSource
    {
        public float Framerate { get; set; }

        public VideoResolution Resolution { get; set; }

        public ImagingSettings Imaging { get; set; }

        public VideoSourceExtension Extension { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceExtension
    {
        /// <summary>
        /// Child elements not named Imaging or Extension land here instead of being dropped.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public ImagingSettings20 Imaging { get; set; }

        public VideoSourceExtension2 Extension { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
