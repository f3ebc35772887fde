/*
 * Describes a recording job: the recording it feeds, its mode and priority, and its sources.
 * Extension content goes into a separate holder whose Any catches arbitrary elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobConfiguration
    {
        public string RecordingToken { get; set; }

        public string Mode { get; set; }

        /// <summary>
        /// Non-nullable, so a missing element reads as 0.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Every source is written as a repeated Source element, with no wrapper around them.
        /// </summary>
        [XmlElement("Source")]
        public RecordingJobSource[] Source { get; set; }

        public RecordingJobConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
