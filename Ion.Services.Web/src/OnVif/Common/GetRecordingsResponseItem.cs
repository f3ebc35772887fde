/*
 * Holds one recording entry that combines its token, its configuration and a GetTracksResponseList
 * of its tracks, so reading it fills the nested track items too. Any and AnyAttr keep unmapped
 * XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class GetRecordingsResponseItem
    {
        public string RecordingToken { get; set; }

        public RecordingConfiguration Configuration { get; set; }

        public GetTracksResponseList Tracks { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
