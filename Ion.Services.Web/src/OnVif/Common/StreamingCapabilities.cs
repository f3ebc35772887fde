/*
 * Holds streaming capability flags as optional XML attributes. Each one is written only when its
 * Specified partner is true. Unmatched child elements and attributes are kept in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class StreamingCapabilities
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool RTPMulticast { get; set; }

        /// <summary>
        /// When false, RTPMulticast is left out of the output even if it is true. Reading sets this
        /// flag when the attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_TCPSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        [XmlAttribute]
        public bool NonAggregateControl { get; set; }

        [XmlIgnore]
        public bool NonAggregateControlSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
