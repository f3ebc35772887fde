/*
 * Classes and enums here give the tt elements the client exchanges with a device: profiles and
 * their source, encoder and PTZ configurations, encoder options, capabilities with service
 * addresses, stream setup, PTZ vectors and a few device details. Classes derived from
 * ConfigurationEntity inherit Name, UseCount and the token attribute, and XmlSerializer writes
 * those inherited members before the derived ones. Enum names double as wire text, except for
 * StreamType and TransportProtocol, which go through the string properties StreamValue and
 * ProtocolValue so that several C# spellings map onto one schema name. OnvifProperty and
 * OnvifConnectionStatus carry no XML attributes and hold values for callers rather than message
 * content.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client
{
    // Data types of the ONVIF schema (tt) that the client reads from and sends to a device.
    // Members are declared in schema order, since a device may check the sequence of what it
    // receives; optional value members carry the XmlSerializer ...Specified flag.

    /// <summary>
    /// Name and value of one device detail, as read by Initialize and GetDeviceCapabilities.
    /// </summary>
    public class OnvifProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The helper sets the first five; data sources also name the others.
    /// </summary>
    public enum OnvifConnectionStatus
    {
        /// <summary>
        /// Members are numbered from 0 in order, Unknown being 0; inserting one shifts every later
        /// value wherever the number rather than the name is kept.
        /// </summary>
        Unknown,
        Connected,
        ConnectionError,
        ServerError,
        Unauthorized,
        None,
        Connecting,
        Failed,
        FailedToConnect,
        Timeout,
        WrongPassword,
        NotAnOnvifDevice,
        RestrictedAccount,
        NoProfiles
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class ConfigurationEntity
    {
        public string Name { get; set; }
        /// <summary>
        /// UseCount is a plain int with no flag, so it is always written and reads as 0 when
        /// absent.
        /// </summary>
        public int UseCount { get; set; }
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Profile
    {
        public string Name { get; set; }
        /// <summary>
        /// Null configuration members are left out when a profile is written and stay null when a
        /// reply lacks them.
        /// </summary>
        public VideoSourceConfiguration VideoSourceConfiguration { get; set; }
        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
        public PTZConfiguration PTZConfiguration { get; set; }
        /// <summary>
        /// The profile token is an attribute; it is the value the media requests pass as
        /// ProfileToken.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoSourceConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// SourceToken links this configuration to a VideoSource through that source's token
        /// attribute.
        /// </summary>
        public string SourceToken { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoSource
    {
        public float Framerate { get; set; }
        public VideoResolution Resolution { get; set; }
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum VideoEncoding
    {
        /// <summary>
        /// Names are matched exactly on read; text outside these four makes XmlSerializer throw,
        /// and the whole reply fails to load.
        /// </summary>
        JPEG,
        MPEG4,
        H264,
        H265
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoRateControl
    {
        /// <summary>
        /// All three limits are ints without flags and are always written; an unset one goes out as
        /// 0.
        /// </summary>
        public int FrameRateLimit { get; set; }
        public int EncodingInterval { get; set; }
        public int BitrateLimit { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum Mpeg4Profile
    {
        SP,
        ASP
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Mpeg4Configuration
    {
        public int GovLength { get; set; }
        public Mpeg4Profile Mpeg4Profile { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum H264Profile
    {
        Baseline,
        Main,
        Extended,
        High
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class H264Configuration
    {
        public int GovLength { get; set; }
        public H264Profile H264Profile { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum IPType
    {
        IPv4,
        IPv6
    }

    /// <summary>
    /// The schema's IPAddress; named apart from System.Net.IPAddress, which callers also import.
    /// </summary>
    [XmlType("IPAddress", Namespace = Namespaces.Schema)]
    public class MulticastIPAddress
    {
        /// <summary>
        /// Type says which of the two address strings is meant; the other can stay null and is then
        /// left out.
        /// </summary>
        public IPType Type { get; set; }
        public string IPv4Address { get; set; }
        public string IPv6Address { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class MulticastConfiguration
    {
        public MulticastIPAddress Address { get; set; }
        public int Port { get; set; }
        public int TTL { get; set; }
        public bool AutoStart { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoEncoderConfiguration : ConfigurationEntity
    {
        public VideoEncoding Encoding { get; set; }
        public VideoResolution Resolution { get; set; }
        /// <summary>
        /// Quality is a float, while resolution and rate sit in their own nested elements; null
        /// MPEG4, H264 or Multicast parts are left out.
        /// </summary>
        public float Quality { get; set; }
        public VideoRateControl RateControl { get; set; }
        public Mpeg4Configuration MPEG4 { get; set; }
        public H264Configuration H264 { get; set; }
        public MulticastConfiguration Multicast { get; set; }
        /// <summary>
        /// SessionTimeout is kept as the raw duration text, such as PT60S, and written back as is,
        /// with no conversion to a TimeSpan.
        /// </summary>
        [XmlElement(DataType = "duration")]
        public string SessionTimeout { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoResolution2
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoRateControl2
    {
        /// <summary>
        /// FrameRateLimit is a float here, unlike the int in VideoRateControl, so fractional rates
        /// survive a read.
        /// </summary>
        public float FrameRateLimit { get; set; }
        public int BitrateLimit { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>
        /// Encoding is a string rather than VideoEncoding, so any codec name a device reports is
        /// kept instead of failing the read.
        /// </summary>
        public string Encoding { get; set; }
        public VideoResolution2 Resolution { get; set; }
        public VideoRateControl2 RateControl { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class IntRange
    {
        public int Min { get; set; }
        public int Max { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class JpegOptions
    {
        /// <summary>
        /// Each supported resolution is its own ResolutionsAvailable element, and the array order
        /// follows the reply.
        /// </summary>
        [XmlElement("ResolutionsAvailable")]
        public VideoResolution[] ResolutionsAvailable { get; set; }
        public IntRange FrameRateRange { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class H264Options
    {
        [XmlElement("ResolutionsAvailable")]
        public VideoResolution[] ResolutionsAvailable { get; set; }
        public IntRange FrameRateRange { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class JpegOptions2 : JpegOptions
    {
        /// <summary>
        /// The derived types add BitrateRange after the inherited resolution and frame rate
        /// members, matching its place in the reply.
        /// </summary>
        public IntRange BitrateRange { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class H264Options2 : H264Options
    {
        public IntRange BitrateRange { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoEncoderOptionsExtension
    {
        /// <summary>
        /// The extension repeats JPEG and H264 as the richer types, so bitrate ranges are read from
        /// here and not from the top-level JPEG and H264.
        /// </summary>
        public JpegOptions2 JPEG { get; set; }
        public H264Options2 H264 { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class VideoEncoderConfigurationOptions
    {
        public JpegOptions JPEG { get; set; }
        public H264Options H264 { get; set; }
        public VideoEncoderOptionsExtension Extension { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class PTZConfiguration : ConfigurationEntity
    {
        public string NodeToken { get; set; }
        /// <summary>
        /// Each default space is an anyURI string, and a null one is left out.
        /// </summary>
        [XmlElement(DataType = "anyURI")]
        public string DefaultAbsolutePantTiltPositionSpace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string DefaultAbsoluteZoomPositionSpace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string DefaultRelativePanTiltTranslationSpace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string DefaultRelativeZoomTranslationSpace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string DefaultContinuousPanTiltVelocitySpace { get; set; }
        [XmlElement(DataType = "anyURI")]
        public string DefaultContinuousZoomVelocitySpace { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Scope
    {
        [XmlElement(DataType = "anyURI")]
        public string ScopeItem { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class OnvifVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum CapabilityCategory
    {
        All,
        Analytics,
        Device,
        Events,
        Imaging,
        Media,
        PTZ
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class SystemCapabilities
    {
        /// <summary>
        /// Repeated SupportedVersions elements fill this array, one Major and Minor pair each.
        /// </summary>
        [XmlElement("SupportedVersions")]
        public OnvifVersion[] SupportedVersions { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class DeviceCapabilities
    {
        [XmlElement(DataType = "anyURI")]
        public string XAddr { get; set; }
        public SystemCapabilities System { get; set; }
    }

    /// <summary>
    /// The service address part shared by the media, imaging, PTZ, events and device IO entries.
    /// </summary>
    [XmlType(Namespace = Namespaces.Schema)]
    public class ServiceCapabilities
    {
        /// <summary>
        /// XAddr is the address to send that service's requests to; it and its parent are null when
        /// the device leaves the service out.
        /// </summary>
        [XmlElement(DataType = "anyURI")]
        public string XAddr { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class CapabilitiesExtension
    {
        /// <summary>
        /// DeviceIO sits under Extension, so reaching its address needs both Extension and DeviceIO
        /// to be non-null.
        /// </summary>
        public ServiceCapabilities DeviceIO { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Capabilities
    {
        public DeviceCapabilities Device { get; set; }
        public ServiceCapabilities Events { get; set; }
        public ServiceCapabilities Imaging { get; set; }
        public ServiceCapabilities Media { get; set; }
        public ServiceCapabilities PTZ { get; set; }
        public CapabilitiesExtension Extension { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class NetworkInterfaceInfo
    {
        public string HwAddress { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class NetworkInterface
    {
        public NetworkInterfaceInfo Info { get; set; }
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Date
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Time
    {
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public enum SetDateTimeType
    {
        Manual,
        NTP
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class SystemDateTime
    {
        /// <summary>
        /// The qualified name Device.DateTime keeps this from binding to System.DateTime.
        /// </summary>
        public Device.DateTime UTCDateTime { get; set; }
    }

    /// <summary>
    /// Callers spell the members three ways; StreamSetup writes any of them as the schema's
    /// "RTP-Unicast" or "RTP-Multicast".
    /// </summary>
    public enum StreamType
    {
        RTPUnicast,
        RTPMulticast,
        /// <summary>
        /// The aliases share the value of the first spelling, so comparisons by value treat them
        /// alike, while ToString on such a value may give any of the names and is not fit as wire
        /// text.
        /// </summary>
        RTP_Unicast = RTPUnicast,
        RTP_Multicast = RTPMulticast,
        RtpUnicast = RTPUnicast,
        RtpMulticast = RTPMulticast
    }

    /// <summary>
    /// Callers spell UDP and TCP two ways; Transport writes the schema's upper-case names.
    /// </summary>
    public enum TransportProtocol
    {
        UDP,
        TCP,
        RTSP,
        HTTP,
        /// <summary>
        /// Udp and Tcp share the values of UDP and TCP, so the switch in ProtocolValue needs no
        /// cases for them.
        /// </summary>
        Udp = UDP,
        Tcp = TCP
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Transport
    {
        [XmlIgnore]
        public TransportProtocol Protocol { get; set; }

        /// <summary>
        /// ProtocolValue is what XmlSerializer writes and reads in place of Protocol. When writing,
        /// the getter maps TCP, RTSP and HTTP to their names, and everything else, including any
        /// undefined number, to UDP. When reading, the setter uses Enum.Parse, which matches the
        /// text case-sensitively, so "TCP" gives TCP, while text that names no member throws and
        /// fails the read.
        /// </summary>
        [XmlElement("Protocol")]
        public string ProtocolValue
        {
            get
            {
                switch (Protocol)
                {
                    case TransportProtocol.TCP:
                        return "TCP";
                    case TransportProtocol.RTSP:
                        return "RTSP";
                    case TransportProtocol.HTTP:
                        return "HTTP";
                    default:
                        return "UDP";
                }
            }
            set { Protocol = (TransportProtocol)System.Enum.Parse(typeof(TransportProtocol), value); }
        }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class StreamSetup
    {
        [XmlIgnore]
        public StreamType Stream { get; set; }

        [XmlElement("Stream")]
        public string StreamValue
        {
            // Only the multicast value, under any of its three spellings, writes RTP-Multicast,
            // and every other value writes RTP-Unicast. On read, the exact text RTP-Multicast
            // gives RTPMulticast, and any other text, such as rtp-multicast, gives RTPUnicast
            // without error.
            get { return Stream == StreamType.RTPMulticast ? "RTP-Multicast" : "RTP-Unicast"; }
            set { Stream = value == "RTP-Multicast" ? StreamType.RTPMulticast : StreamType.RTPUnicast; }
        }

        /// <summary>
        /// Transport follows Stream as in the schema, and a null Transport is left out.
        /// </summary>
        public Transport Transport { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class MediaUri
    {
        /// <summary>
        /// Uri is the stream or snapshot address as the device sent it, with no parsing or checks.
        /// </summary>
        [XmlElement(DataType = "anyURI")]
        public string Uri { get; set; }
    }

    /// <summary>
    /// Streaming flags of the media service capabilities; Capabilities2 of media 2 uses it too.
    /// </summary>
    [XmlType(Namespace = Namespaces.wsdl_Media)]
    public class StreamingCapabilities
    {
        /// <summary>
        /// These are attributes, not elements. RTPMulticast is written only when
        /// RTPMulticastSpecified is true. RTP_RTSP_TCP has no flag and is always written, so an
        /// unset value goes out as false and a missing one reads as false.
        /// </summary>
        [XmlAttribute]
        public bool RTPMulticast { get; set; }
        [XmlIgnore]
        public bool RTPMulticastSpecified { get; set; }
        [XmlAttribute]
        public bool RTP_RTSP_TCP { get; set; }
    }

    /// <summary>
    /// The media service's own Capabilities element, as GetServiceCapabilities returns it.
    /// </summary>
    [XmlType("Capabilities", Namespace = Namespaces.wsdl_Media)]
    public class Capabilities1
    {
        public StreamingCapabilities StreamingCapabilities { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Vector2D
    {
        /// <summary>
        /// x and y are always written as attributes, 0 when unset, while space is omitted when
        /// null.
        /// </summary>
        [XmlAttribute]
        public float x { get; set; }
        [XmlAttribute]
        public float y { get; set; }
        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class Vector1D
    {
        [XmlAttribute]
        public float x { get; set; }
        [XmlAttribute(DataType = "anyURI")]
        public string space { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class PTZSpeed
    {
        /// <summary>
        /// Either axis may be null and is then left out, so a speed can move pan-tilt only or zoom
        /// only.
        /// </summary>
        public Vector2D PanTilt { get; set; }
        public Vector1D Zoom { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class PTZPreset
    {
        public string Name { get; set; }
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class PTZNode
    {
        public int MaximumNumberOfPresets { get; set; }
        public bool HomeSupported { get; set; }
        /// <summary>
        /// Each auxiliary command is a separate AuxiliaryCommands element holding its text.
        /// </summary>
        [XmlElement("AuxiliaryCommands")]
        public string[] AuxiliaryCommands { get; set; }
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.Schema)]
    public class DigitalInput
    {
        [XmlAttribute]
        public string token { get; set; }
    }
}
