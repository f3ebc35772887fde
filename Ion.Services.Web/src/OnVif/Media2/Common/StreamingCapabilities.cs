/*
 * Maps ver20 streaming capability flags, all as attributes, with unknown elements and attributes
 * kept in Any and AnyAttr. Each boolean has a Specified partner that gates writing and records
 * presence on read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media2.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class StreamingCapabilities
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool RTSPStreaming { get; set; }

        [XmlIgnore]
        public bool RTSPStreamingSpecified { get; set; }

        [XmlAttribute]
        public bool RTPMulticast { get; set; }

        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }

        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        [XmlAttribute]
        public bool NonAggregateControl { get; set; }

        [XmlIgnore]
        public bool NonAggregateControlSpecified { get; set; }

        /// <summary>
        /// A string needs no Specified partner: a null value leaves the attribute out, while an
        /// empty string writes it with no value.
        /// </summary>
        [XmlAttribute]
        public string RTSPWebSocketUri { get; set; }

        [XmlAttribute]
        public bool AutoStartMulticast { get; set; }

        [XmlIgnore]
        public bool AutoStartMulticastSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
