/*
 * Maps one ver20 video source mode: frame rate, resolution, encodings, reboot flag and description
 * as elements, with token and Enabled as attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class VideoSourceMode
    {
        public float MaxFramerate { get; set; }

        public VideoResolution MaxResolution { get; set; }

        public string Encodings { get; set; }

        /// <summary>
        /// Reboot has no Specified partner, so a false value is still written as an element.
        /// </summary>
        public bool Reboot { get; set; }

        public string Description { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public string token { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }

        [XmlIgnore]
        public bool EnabledSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
