/*
 * Groups a track's information with its video, audio and metadata attributes for XmlSerializer.
 * Any of these left null is omitted from the output, and the extension type gathers unnamed child
 * elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TrackAttributes
    {
        public TrackInformation TrackInformation { get; set; }

        public VideoAttributes VideoAttributes { get; set; }

        public AudioAttributes AudioAttributes { get; set; }

        public MetadataAttributes MetadataAttributes { get; set; }

        public TrackAttributesExtension Extension { get; set; }

        /// <summary>
        /// Unrecognized attributes on the element are gathered here on read and written back on
        /// write.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TrackAttributesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
