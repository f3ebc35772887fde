/*
 * Holds recording capability flags and a string-length limit as XML-serializable properties.
 * Elements and attributes that match no named property are collected in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingCapabilities
    {
        public string XAddr { get; set; }

        public bool ReceiverSource { get; set; }

        public bool MediaProfileSource { get; set; }

        public bool DynamicRecordings { get; set; }

        public bool DynamicTracks { get; set; }

        /// <summary>
        /// A missing element leaves this at 0, which cannot be told apart from an explicit 0.
        /// </summary>
        public int MaxStringLength { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
