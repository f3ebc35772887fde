/*
 * Holds the newer rate control settings: a float frame rate limit, an int bitrate limit and a
 * constant bitrate attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoRateControl2
    {
        public float FrameRateLimit { get; set; }

        public int BitrateLimit { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// The attribute appears only when ConstantBitRateSpecified is true; on read, the
        /// serializer sets that flag when the attribute is present.
        /// </summary>
        [XmlAttribute]
        public bool ConstantBitRate { get; set; }

        [XmlIgnore]
        public bool ConstantBitRateSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
