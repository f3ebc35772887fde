/*
 * Describes a recording's media by its token, its per-track attributes and a From/Until span.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaAttributes
    {
        public string RecordingToken { get; set; }

        [XmlElement("TrackAttributes")]
        public TrackAttributes[] TrackAttributes { get; set; }

        /// <summary>
        /// From and Until are DateTime values written as xs:dateTime. If the element is absent on
        /// read, the value stays DateTime.MinValue, and nothing checks that From precedes Until.
        /// </summary>
        public System.DateTime From { get; set; }

        public System.DateTime Until { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
