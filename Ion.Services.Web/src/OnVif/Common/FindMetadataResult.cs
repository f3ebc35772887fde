/*
 * Holds one metadata match from a recording search. Time has no Specified flag, so it is always
 * written, even as DateTime.MinValue. Any and AnyAttr keep unmapped XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindMetadataResult
    {
        public string RecordingToken { get; set; }

        public string TrackToken { get; set; }

        public System.DateTime Time { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
