/*
 * XML shape of the recording service capabilities. Boolean and numeric attributes are written only
 * when their Specified flag is set, so false or 0 can be told apart from an absent attribute.
 * Encoding and SupportedExportFileFormats are string arrays, written as space-separated list
 * attributes and omitted when null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/recording/wsdl")]
    public class Capabilities
    {
        /// <summary>
        /// Keeps child elements that match no member; AnyAttr does the same for attributes.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool DynamicRecordings { get; set; }

        [XmlIgnore]
        public bool DynamicRecordingsSpecified { get; set; }

        [XmlAttribute]
        public bool DynamicTracks { get; set; }

        [XmlIgnore]
        public bool DynamicTracksSpecified { get; set; }

        [XmlAttribute]
        public string[] Encoding { get; set; }

        [XmlAttribute]
        public float MaxRate { get; set; }

        [XmlIgnore]
        public bool MaxRateSpecified { get; set; }

        [XmlAttribute]
        public float MaxTotalRate { get; set; }

        [XmlIgnore]
        public bool MaxTotalRateSpecified { get; set; }

        /// <summary>
        /// Held as a float, unlike the int MaxRecordingJobs, so it is written in float form.
        /// </summary>
        [XmlAttribute]
        public float MaxRecordings { get; set; }

        [XmlIgnore]
        public bool MaxRecordingsSpecified { get; set; }

        [XmlAttribute]
        public int MaxRecordingJobs { get; set; }

        [XmlIgnore]
        public bool MaxRecordingJobsSpecified { get; set; }

        [XmlAttribute]
        public bool Options { get; set; }

        [XmlIgnore]
        public bool OptionsSpecified { get; set; }

        [XmlAttribute]
        public bool MetadataRecording { get; set; }

        [XmlIgnore]
        public bool MetadataRecordingSpecified { get; set; }

        [XmlAttribute]
        public string[] SupportedExportFileFormats { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
