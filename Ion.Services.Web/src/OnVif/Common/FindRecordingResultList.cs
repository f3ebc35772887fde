/*
 * Holds the search state plus the recordings found. Each recording is written as its own
 * RecordingInformation element directly under the list, with no wrapper.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindRecordingResultList
    {
        public SearchState SearchState { get; set; }

        [XmlElement("RecordingInformation")]
        public RecordingInformation[] RecordingInformation { get; set; }
    }
}
