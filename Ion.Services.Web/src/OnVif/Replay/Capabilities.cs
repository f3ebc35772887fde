/*
 * Replay service capabilities and the GetServiceCapabilitiesResponse that carries them. Boolean
 * attributes are written only when their Specified flags are set, and unmapped elements and
 * attributes are kept in Any and AnyAttr.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Replay
{
    /// <summary>
    /// Capabilities of the replay service as advertised in GetServices.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/replay/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/replay/wsdl", IsNullable = false)]
    public class Capabilities
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAttribute]
        public bool ReversePlayback { get; set; }

        [XmlIgnore]
        public bool ReversePlaybackSpecified { get; set; }

        /// <summary>
        /// A float array attribute, written as one space-separated list and omitted when null.
        /// </summary>
        [XmlAttribute]
        public float[] SessionTimeoutRange { get; set; }

        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified { get; set; }

        /// <summary>
        /// Written with the anyURI schema type, though the value is held as a plain string.
        /// </summary>
        [XmlAttribute(DataType = "anyURI")]
        public string RTSPWebSocketUri { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Wraps Capabilities in the replay namespace; a null Capabilities writes no child element.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/replay/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/replay/wsdl", IsNullable = false)]
    public class GetServiceCapabilitiesResponse
    {
        public Capabilities Capabilities { get; set; }
    }
}
