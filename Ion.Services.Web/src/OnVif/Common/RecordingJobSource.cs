/*
 * Describes one source of a recording job: a source reference, an optional auto-create flag and
 * its tracks. Extension elements go to a nested holder.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobSource
    {
        public SourceReference SourceToken { get; set; }

        public bool AutoCreateReceiver { get; set; }

        /// <summary>
        /// When this is false, AutoCreateReceiver is not serialized. It is set on reading when the
        /// element appears.
        /// </summary>
        [XmlIgnore]
        public bool AutoCreateReceiverSpecified { get; set; }

        /// <summary>
        /// Repeated Tracks elements map onto this array directly. A null array emits nothing.
        /// </summary>
        [XmlElement("Tracks")]
        public RecordingJobTrack[] Tracks { get; set; }

        public RecordingJobSourceExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobSourceExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
