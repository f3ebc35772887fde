/*
 * Request and reply bodies of the media service, each request class serializing as the operation's
 * element in the wsdl_Media namespace and the class with the same name plus Response deserializing
 * the matching reply. Requests carry tokens that name profiles or configurations, and replies
 * carry tt types such as Profile, MediaUri or VideoEncoderConfiguration. A token from one reply is
 * what a later request needs; for example, a Profile token from GetProfilesResponse feeds
 * GetStreamUri or GetSnapshotUri. Empty classes stand for operations with no parameters or no
 * reply data, and they still produce or accept the bare element.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Media
{
    // Messages of the media service (trt).

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetStreamUri
    {
        /// <summary>
        /// StreamSetup comes before ProfileToken as in the schema sequence; a null StreamSetup or
        /// ProfileToken is left out of the request rather than sent empty.
        /// </summary>
        public StreamSetup StreamSetup { get; set; }
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetStreamUriResponse
    {
        /// <summary>
        /// MediaUri stays null when the reply has no MediaUri child, so callers check it before
        /// reading Uri.
        /// </summary>
        public MediaUri MediaUri { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetSnapshotUri
    {
        /// <summary>
        /// Snapshot addresses are asked per profile and, unlike GetStreamUri, take no StreamSetup.
        /// </summary>
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetSnapshotUriResponse
    {
        public MediaUri MediaUri { get; set; }
    }

    /// <summary>
    /// With no members this writes an empty GetProfiles element, which is the whole request body.
    /// </summary>
    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetProfiles
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetProfilesResponse
    {
        /// <summary>
        /// XmlElement on the array makes each profile a repeated Profiles element directly under
        /// the reply, with no wrapping element; callers should handle a null array as well as an
        /// empty one.
        /// </summary>
        [XmlElement("Profiles")]
        public Profile[] Profiles { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetProfile
    {
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetProfileResponse
    {
        public Profile Profile { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class CreateProfile
    {
        public string Name { get; set; }
        /// <summary>
        /// Token is written only when not null, so leaving it null sends just the name.
        /// </summary>
        public string Token { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class CreateProfileResponse
    {
        public Profile Profile { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class DeleteProfile
    {
        public string ProfileToken { get; set; }
    }

    /// <summary>
    /// Success carries no data here, so reading this empty element is the whole result of the call.
    /// </summary>
    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class DeleteProfileResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class AddVideoSourceConfiguration
    {
        /// <summary>
        /// ProfileToken names the profile and ConfigurationToken the configuration joined to it;
        /// both are plain strings kept in schema order.
        /// </summary>
        public string ProfileToken { get; set; }
        public string ConfigurationToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class AddVideoSourceConfigurationResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class AddVideoEncoderConfiguration
    {
        public string ProfileToken { get; set; }
        public string ConfigurationToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class AddVideoEncoderConfigurationResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSources
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSourcesResponse
    {
        /// <summary>
        /// Same flat layout as Profiles: each video source is a sibling VideoSources element.
        /// </summary>
        [XmlElement("VideoSources")]
        public VideoSource[] VideoSources { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSourceConfiguration
    {
        public string ConfigurationToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSourceConfigurationResponse
    {
        public VideoSourceConfiguration Configuration { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSourceConfigurations
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// Configurations repeats once per entry with no wrapper, so the element name must stay
        /// Configurations for replies to fill the array.
        /// </summary>
        [XmlElement("Configurations")]
        public VideoSourceConfiguration[] Configurations { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfiguration
    {
        public string ConfigurationToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfigurationResponse
    {
        public VideoEncoderConfiguration Configuration { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfigurations
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfigurationsResponse
    {
        [XmlElement("Configurations")]
        public VideoEncoderConfiguration[] Configurations { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetCompatibleVideoSourceConfigurations
    {
        /// <summary>
        /// Compatible lists are asked per profile, and ProfileToken is the only input.
        /// </summary>
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetCompatibleVideoSourceConfigurationsResponse
    {
        [XmlElement("Configurations")]
        public VideoSourceConfiguration[] Configurations { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetCompatibleVideoEncoderConfigurations
    {
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetCompatibleVideoEncoderConfigurationsResponse
    {
        [XmlElement("Configurations")]
        public VideoEncoderConfiguration[] Configurations { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfigurationOptions
    {
        /// <summary>
        /// Both tokens are optional strings and a null one is omitted, so a caller can ask by
        /// configuration, by profile, or with neither.
        /// </summary>
        public string ConfigurationToken { get; set; }
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetVideoEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// Options holds the JPEG and H264 ranges plus the Extension with bitrate ranges; any part
        /// the device omits stays null.
        /// </summary>
        public VideoEncoderConfigurationOptions Options { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class SetVideoEncoderConfiguration
    {
        public VideoEncoderConfiguration Configuration { get; set; }
        /// <summary>
        /// ForcePersistence has no Specified flag, so it is always written, as false unless set.
        /// </summary>
        public bool ForcePersistence { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class SetVideoEncoderConfigurationResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class SetSynchronizationPoint
    {
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class SetSynchronizationPointResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetServiceCapabilities
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media)]
    public class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// Capabilities1 maps to the media service's own Capabilities element in the wsdl_Media
        /// namespace, not to the tt Capabilities class of the device service.
        /// </summary>
        public Capabilities1 Capabilities { get; set; }
    }
}
