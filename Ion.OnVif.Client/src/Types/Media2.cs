/*
 * XmlSerializer request and response messages for the media 2 service, together with the nested
 * types those messages carry. MediaProfile holds a ConfigurationSet with the video source, video
 * encoder and PTZ configurations. Its token attribute is the value that GetStreamUri,
 * GetSnapshotUri and GetVideoEncoderConfigurations take as ProfileToken.
 */
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Media2
{
    // Messages of the media 2 service (tr2).

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetProfiles
    {
        /// <summary>
        /// XmlSerializer leaves out a null string element, so an unset Token sends no filter.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Each array item is written as its own Type element, and a null array writes none.
        /// </summary>
        [XmlElement("Type")]
        public string[] Type { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetProfilesResponse
    {
        [XmlElement("Profiles")]
        public MediaProfile[] Profiles { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetStreamUri
    {
        public string Protocol { get; set; }
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetStreamUriResponse
    {
        [XmlElement(DataType = "anyURI")]
        public string Uri { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetSnapshotUri
    {
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetSnapshotUriResponse
    {
        [XmlElement(DataType = "anyURI")]
        public string Uri { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetVideoEncoderConfigurations
    {
        /// <summary>
        /// Both tokens are optional strings; each one that is null is left out of the request.
        /// </summary>
        public string ConfigurationToken { get; set; }
        public string ProfileToken { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetVideoEncoderConfigurationsResponse
    {
        [XmlElement("Configurations")]
        public VideoEncoder2Configuration[] Configurations { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetServiceCapabilities
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Media2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Media2)]
    public class GetServiceCapabilitiesResponse
    {
        public Capabilities2 Capabilities { get; set; }
    }

    /// <summary>
    /// A named type with no XmlRoot, so it is read only inside MediaProfile.
    /// </summary>
    [XmlType(Namespace = Namespaces.wsdl_Media2)]
    public class ConfigurationSet
    {
        public VideoSourceConfiguration VideoSource { get; set; }
        public VideoEncoder2Configuration VideoEncoder { get; set; }
        public PTZConfiguration PTZ { get; set; }
    }

    [XmlType(Namespace = Namespaces.wsdl_Media2)]
    public class MediaProfile
    {
        public string Name { get; set; }
        public ConfigurationSet Configurations { get; set; }
        /// <summary>
        /// Serialized as an XML attribute named token on the Profiles element, not as a child
        /// element.
        /// </summary>
        [XmlAttribute]
        public string token { get; set; }
    }

    [XmlType(Namespace = Namespaces.wsdl_Media2)]
    public class Capabilities2
    {
        public StreamingCapabilities StreamingCapabilities { get; set; }
    }
}
