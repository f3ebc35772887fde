/*
 * Holds the receiver capability flags and limits as plain XML-serializable properties. Elements
 * and attributes that match no named property are kept in Any and AnyAttr, so they are written
 * back out.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverCapabilities
    {
        public string XAddr { get; set; }

        /// <summary>
        /// These flags are non-nullable and have no Specified partner, so they are always written,
        /// and a missing element reads as false.
        /// </summary>
        public bool RTP_Multicast { get; set; }

        public bool RTP_TCP { get; set; }

        public bool RTP_RTSP_TCP { get; set; }

        public int SupportedReceivers { get; set; }

        public int MaximumRTSPURILength { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
