/*
 * Describes one stored recording: its token, source, time span, tracks and status, plus unmatched
 * XML. The Specified flags decide whether the two time bounds are written at all.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingInformation
    {
        public string RecordingToken { get; set; }

        public RecordingSourceInformation Source { get; set; }

        public System.DateTime EarliestRecording { get; set; }

        /// <summary>
        /// This follows the XmlSerializer Specified convention. When it is false, EarliestRecording
        /// is left out of the output, and reading sets it when the element is present.
        /// </summary>
        [XmlIgnore]
        public bool EarliestRecordingSpecified { get; set; }

        public System.DateTime LatestRecording { get; set; }

        [XmlIgnore]
        public bool LatestRecordingSpecified { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Each track is its own Track element, with no wrapper element. A null array writes no
        /// Track elements.
        /// </summary>
        [XmlElement("Track")]
        public TrackInformation[] Track { get; set; }

        public RecordingStatus RecordingStatus { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
