/*
 * Tree of device capability groups (analytics, device, events, imaging, media, PTZ) with a chain
 * of extensions. CapabilitiesExtension adds further service groups plus its own Extensions member,
 * and the CapabilitiesExtension2 at the end holds only unmatched elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities
    {
        public AnalyticsCapabilities Analytics { get; set; }

        public DeviceCapabilities Device { get; set; }

        public EventCapabilities Events { get; set; }

        public ImagingCapabilities Imaging { get; set; }

        public MediaCapabilities Media { get; set; }

        public PTZCapabilities PTZ { get; set; }

        public CapabilitiesExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CapabilitiesExtension
    {
        /// <summary>
        /// Although Any is declared first, it collects only the elements that match none of the
        /// named properties, such as DeviceIO or Recording.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        public DeviceIOCapabilities DeviceIO { get; set; }

        public DisplayCapabilities Display { get; set; }

        public RecordingCapabilities Recording { get; set; }

        public SearchCapabilities Search { get; set; }

        public ReplayCapabilities Replay { get; set; }

        public ReceiverCapabilities Receiver { get; set; }

        public AnalyticsDeviceCapabilities AnalyticsDevice { get; set; }

        /// <summary>
        /// The property is named Extensions, so it maps to an Extensions element, not Extension.
        /// </summary>
        public CapabilitiesExtension2 Extensions { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CapabilitiesExtension2
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
