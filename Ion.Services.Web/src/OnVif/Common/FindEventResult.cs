/*
 * Holds one event match from a recording search, keyed by recording token and track token. Time
 * and StartStateEvent have no Specified flags, so both are always written, with Time as
 * DateTime.MinValue if unset. Any and AnyAttr keep unmapped XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindEventResult
    {
        public string RecordingToken { get; set; }

        public string TrackToken { get; set; }

        public System.DateTime Time { get; set; }

        public NotificationMessageHolderType Event { get; set; }

        public bool StartStateEvent { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
