/*
 * Reports which real-time streaming transports a device supports, each as an optional flag: RTP
 * multicast, RTP over TCP, and RTP over RTSP over TCP.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RealTimeStreamingCapabilities
    {
        /// <summary>
        /// Each bool is paired with a Specified flag, and XmlSerializer omits the element while
        /// that flag is false, so false and unknown stay distinct.
        /// </summary>
        public bool RTPMulticast { get; set; }

        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }

        public bool RTP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_TCPSpecified { get; set; }

        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        public RealTimeStreamingCapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RealTimeStreamingCapabilitiesExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
