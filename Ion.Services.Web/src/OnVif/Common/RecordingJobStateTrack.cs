/*
 * Reports one track's state within a recording job: its source tag, destination, error text and
 * state, all as plain strings, plus unmatched XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobStateTrack
    {
        public string SourceTag { get; set; }

        public string Destination { get; set; }

        public string Error { get; set; }

        public string State { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
