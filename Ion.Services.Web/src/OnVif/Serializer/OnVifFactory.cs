/*
 * Returns an XmlSerializer for a message type by testing the type against a long chain of
 * exact-type comparisons, grouped by camera service: Media, Imaging, DeviceIO, Device, Ptz, Event
 * with some Common types, Analytics, Media2, Recording and Search. Control leaves the method at
 * the first match, which constructs a prebuilt serializer class from a namespace that mirrors the
 * tested type. When no test matches, or a prebuilt constructor throws, control leaves the try
 * block. It then writes a console line and returns a serializer built by reflection from the type
 * itself. Callers need no setup and no particular order of calls.
 */
namespace Ion.Services.Web.OnVif.Serializer
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Maps each camera-standard message type to a prebuilt XmlSerializer subclass so that the
    /// common types do not need serialization code generated at runtime. The class holds no state,
    /// and every call returns a new serializer instance.
    /// </summary>
    public class OnVifFactory
    {
        /// <summary>
        /// Matching uses exact type identity, so a subclass of a listed type does not match its
        /// base entry and gets the generic fallback instead. A null type returns null, not a
        /// serializer. Any type with no entry is logged to the console and gets a reflection-built
        /// XmlSerializer.
        /// </summary>
        public static XmlSerializer GetSerializer(Type t)
        {
            DateTime now = DateTime.Now;
            // The try covers both the type tests and the serializer constructors. If a prebuilt
            // serializer throws while it is being constructed, the empty catch below swallows the
            // exception, and the call falls through to the log line and the generic serializer.
            try
            {
                // This check returns before the fallback, so the later t.ToString() is never
                // reached with a null type.
                if (t == null)
                    return null;

                string qName = t.Namespace + "." + t.Name;

                //---------- Media
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetServiceCapabilitiesResponse))
                {
                    // Several services declare a type named GetServiceCapabilitiesResponse,
                    // including Media, Imaging, DeviceIO, Device, Ptz, Event, Analytics, Media2,
                    // Recording, Search and Replay. Each is a distinct Type, so each entry must
                    // point at the serializer from its own service's namespace. Adding a new
                    // service means adding its own entry rather than reusing one of these.
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                // Each entry has the same shape. The message type in a service namespace maps to a
                // class in that service's Serializers namespace, in a sub-namespace named after
                // the type, with Serializer appended to the class name. For example,
                // Media.GetVideoSourcesResponse maps to
                // Media.Serializers.GetVideoSourcesResponse.GetVideoSourcesResponseSerializer. A
                // new entry can be checked against this pattern before it is added.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse))
                {
                    // The method is declared to return XmlSerializer, so this return compiles only
                    // because the constructed class can be converted to XmlSerializer. A
                    // serializer class that could not be converted would break the build here, not
                    // at run time.
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourcesResponse.GetVideoSourcesResponseSerializer();
                }
                // The comparison is between Type objects, not names. Two types with the same
                // simple name in different service namespaces never compare equal, which is what
                // lets several services each keep their own GetServiceCapabilitiesResponse entry.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourcesResponse.GetAudioSourcesResponseSerializer();
                }
                // The tests run top to bottom, one comparison per entry, until one returns. A type
                // near the end of the chain, such as Search.GetMediaAttributesResponse, is
                // compared with every earlier entry first. A type with no entry is compared with
                // all of them before it reaches the fallback.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputsResponse.GetAudioOutputsResponseSerializer();
                }
                // Media maps some request types as well as responses, such as GetProfiles here and
                // the Set... types further down. Only the directions that have an entry skip
                // runtime generation.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetProfiles))
                {
                    // This serializer is built for Media.GetProfiles only. A type with a similar
                    // name, such as Media2.GetProfilesResponse further down, has its own entry,
                    // and that entry uses a serializer from another namespace.
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetProfiles.GetProfilesSerializer();
                }
                // The plural Get...ConfigurationsResponse types in this run and the singular
                // Get...ConfigurationResponse types further down are listed separately. They are
                // different types, so a serializer built for one cannot stand in for the other.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationsResponse.GetVideoEncoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationsResponse.GetVideoSourceConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationsResponse.GetAudioEncoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationsResponse.GetAudioSourceConfigurationsResponseSerializer();
                }
                // Video analytics configurations requested through the Media service use this
                // Media serializer. The Analytics and Media2 sections below test their own types
                // and return their own serializers, so this entry does not cover them.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoAnalyticsConfigurationsResponse.GetVideoAnalyticsConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse.GetMetadataConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationsResponse.GetAudioOutputConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationsResponse.GetAudioDecoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationResponse.GetVideoSourceConfigurationResponseSerializer();
                }
                // Both GetVideoEncoderConfiguration and GetVideoEncoderConfigurationResponse are
                // listed, so both sides of that exchange get a prebuilt serializer. For the other
                // singular Get...Configuration entries around it, only the Response type appears
                // in the chain.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfiguration.GetVideoEncoderConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse.GetVideoEncoderConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationResponse.GetAudioSourceConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationResponse.GetAudioEncoderConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationResponse.GetMetadataConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationResponse.GetAudioOutputConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationResponse.GetAudioDecoderConfigurationResponseSerializer();
                }
                // The GetCompatible...Response types are matched separately from the plain
                // Get...ConfigurationsResponse types above. Each is its own Type, so each needs
                // its own entry, even where the elements they carry look alike.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoSourceConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoSourceConfigurationsResponse.GetCompatibleVideoSourceConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioEncoderConfigurationsResponse.GetCompatibleAudioEncoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse.GetCompatibleAudioSourceConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse.GetCompatibleVideoAnalyticsConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleMetadataConfigurationsResponse.GetCompatibleMetadataConfigurationsResponseSerializer();
                }
                // Only the request types are listed for the Set... configuration entries. A
                // ...Response type paired with one of these, if serialized, has no entry here and
                // reaches the fallback with its console message.
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration.SetVideoEncoderConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetAudioEncoderConfiguration.SetAudioEncoderConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetAudioSourceConfiguration.SetAudioSourceConfigurationSerializer();
                }                
                // SetMetadataConfiguration follows the same shape as the other Set... entries. Its
                // serializer lives under Media.Serializers.SetMetadataConfiguration, so a renamed
                // or moved serializer class must be updated here to keep the build working.
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetMetadataConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetMetadataConfiguration.SetMetadataConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetAudioOutputConfiguration.SetAudioOutputConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.SetAudioDecoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration.SetAudioDecoderConfigurationSerializer();
                }
                // The Get...ConfigurationOptionsResponse entries are kept apart from the
                // configuration entries above. A request that asks for options gets a serializer
                // for the options type, not for the configuration type.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationOptionsResponse.GetVideoEncoderConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationOptionsResponse.GetAudioSourceConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationOptionsResponse.GetAudioEncoderConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationOptionsResponse.GetMetadataConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationOptionsResponse.GetAudioOutputConfigurationOptionsResponseSerializer();
                }
                // Media's GetGuaranteedNumberOfVideoEncoderInstancesResponse and Media2's
                // GetVideoEncoderInstancesResponse further down are separate types with separate
                // serializers. A caller working with one service gets nothing from the other's
                // entry.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetGuaranteedNumberOfVideoEncoderInstancesResponse.GetGuaranteedNumberOfVideoEncoderInstancesResponseSerializer();
                }
                // GetOSDOptionsResponse is the only OSD type tested in the Media section. The OSD
                // list and set types that are tested, GetOSDsResponse and SetOSD, belong to the
                // Media2 section below.
                if (t == typeof(Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media.Serializers.GetOSDOptionsResponse.GetOSDOptionsResponseSerializer();
                }
                //---------- Imaging
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.GetServiceCapabilitiesResponse))
                {
                    // Because the tests compare exact types, the order of entries does not change
                    // which serializer a type receives. New entries can go in any section.
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                // The Imaging section lists SetImagingSettings as a request type. An Imaging type
                // for reading settings back has no entry in this chain, so such a type, if passed
                // in, is built by reflection.
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.SetImagingSettings))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings.SetImagingSettingsSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.GetOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.GetOptionsResponse.GetOptionsResponseSerializer();
                }
                // These entries match only the Imaging namespace's Move and Stop types. Types with
                // the same names in any other namespace are different Type objects and do not
                // match here.
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.Move))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.Move.MoveSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.GetMoveOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.GetMoveOptionsResponse.GetMoveOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.Stop))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.Stop.StopSerializer();
                }
                // GetStatus and GetStatusResponse are both listed. A status request and its reply
                // each skip runtime serializer generation.
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.GetStatus))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.GetStatus.GetStatusSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Imaging.GetStatusResponse))
                {
                    return new Ion.Services.Web.OnVif.Imaging.Serializers.GetStatusResponse.GetStatusResponseSerializer();
                }
                //---------- DeviceIO
                if (t == typeof(Ion.Services.Web.OnVif.DeviceIO.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                // DeviceIO.SetRelayOutputSettings and Device.SetRelayOutputSettings are separate
                // types with separate serializers, and both must stay listed.
                if (t == typeof(Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings))
                {
                    return new Ion.Services.Web.OnVif.DeviceIO.Serializers.SetRelayOutputSettings.SetRelayOutputSettingsSerializer();
                }
                // DeviceIO lists GetSerialPortsResponse and SetSerialPortConfiguration. Reading
                // ports and writing a port's configuration each use a prebuilt serializer, while
                // any other serial port type falls back.
                if (t == typeof(Ion.Services.Web.OnVif.DeviceIO.GetSerialPortsResponse))
                {
                    return new Ion.Services.Web.OnVif.DeviceIO.Serializers.GetSerialPortsResponse.GetSerialPortsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.DeviceIO.SetSerialPortConfiguration))
                {
                    return new Ion.Services.Web.OnVif.DeviceIO.Serializers.SetSerialPortConfiguration.SetSerialPortConfigurationSerializer();
                }
                //---------- Device
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetServicesResponse))
                {
                    // The Device section is the longest group. Its entries mix request types such
                    // as SetSystemDateAndTime with response types such as
                    // GetSystemDateAndTimeResponse, and only the side that appears here avoids the
                    // fallback.
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetServicesResponse.GetServicesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                // SetSystemDateAndTime and GetSystemDateAndTimeResponse are listed as a request
                // and a reply, in that order. Because the chain compares exact types, their order
                // has no effect on the result.
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetSystemDateAndTime))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetSystemDateAndTime.SetSystemDateAndTimeSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetSystemDateAndTimeResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetSystemDateAndTimeResponse.GetSystemDateAndTimeResponseSerializer();
                }
                // SetSystemFactoryDefault is listed as a request only. Any reply type for it, if
                // one is serialized, would fall back to the reflection-built serializer.
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetSystemFactoryDefault.SetSystemFactoryDefaultSerializer();
                }
                // GetSystemLog and GetSystemLogResponse form a full pair, so both the request and
                // the reply have prebuilt serializers.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetSystemLog))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetSystemLog.GetSystemLogSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetSystemLogResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetSystemLogResponse.GetSystemLogResponseSerializer();
                }
                // Four scope entries follow GetScopesResponse: SetScopes and RemoveScopes, each
                // with its Response type. GetScopes itself appears only as its Response.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetScopesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetScopesResponse.GetScopesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetScopes))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetScopes.SetScopesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetScopesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetScopesResponse.SetScopesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.RemoveScopes))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopes.RemoveScopesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.RemoveScopesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopesResponse.RemoveScopesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetDiscoveryMode))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetDiscoveryMode.SetDiscoveryModeSerializer();
                }
                // GetUsersResponse and DeleteUsers are the two user entries in this chain. A user
                // type not listed, for example one for creating users, gets the reflection-built
                // serializer and a console line.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetUsersResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse.GetUsersResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.DeleteUsers))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.DeleteUsers.DeleteUsersSerializer();
                }
                // GetCapabilities and GetCapabilitiesResponse are both listed for Device. These
                // are distinct from the GetServiceCapabilitiesResponse types of the services and
                // from Analytics.GetServiceCapabilities.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetCapabilities))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetCapabilities.GetCapabilitiesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetCapabilitiesResponse.GetCapabilitiesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetHostnameResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetHostnameResponse.GetHostnameResponseSerializer();
                }
                // SetHostnameFromDHCP and its Response are listed together, while the hostname is
                // read through GetHostnameResponse just above.
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCP.SetHostnameFromDHCPSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetHostnameFromDHCPResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCPResponse.SetHostnameFromDHCPResponseSerializer();
                }
                // SetDNS is listed as a request type only. A type that reads DNS settings back is
                // absent from this chain and would take the fallback path.
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetDNS))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetDNS.SetDNSSerializer();
                }
                // The NTP entries follow the same read-and-write shape as several other Device
                // settings: the Get... type appears as its Response and the Set... type as its
                // request.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetNTPResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetNTPResponse.GetNTPResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetNTP))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetNTP.SetNTPSerializer();
                }
                // SetNetworkInterfaces and SetNetworkInterfacesResponse below are both listed,
                // together with GetNetworkInterfacesResponse, so all three network interface types
                // in this chain avoid runtime generation.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse.GetNetworkInterfacesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetNetworkInterfaces))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfaces.SetNetworkInterfacesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfacesResponse.SetNetworkInterfacesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetNetworkProtocolsResponse.GetNetworkProtocolsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetNetworkProtocols))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetNetworkProtocols.SetNetworkProtocolsSerializer();
                }
                // The default gateway entries pair GetNetworkDefaultGatewayResponse with the
                // SetNetworkDefaultGateway request. GetZeroConfigurationResponse follows as a
                // read-only entry.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetNetworkDefaultGatewayResponse.GetNetworkDefaultGatewayResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetNetworkDefaultGateway.SetNetworkDefaultGatewaySerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse.GetZeroConfigurationResponseSerializer();
                }
                // The relay entries list GetRelayOutputsResponse, SetRelayOutputSettings and
                // SetRelayOutputState. All three are Device types and match only the Device
                // namespace.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetRelayOutputsResponse.GetRelayOutputsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetRelayOutputSettings))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetRelayOutputSettings.SetRelayOutputSettingsSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.SetRelayOutputState))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.SetRelayOutputState.SetRelayOutputStateSerializer();
                }
                // GetDot11StatusResponse and ScanAvailableDot11NetworksResponse are the wireless
                // entries. Both are response types, so any request type for them would fall back.
                if (t == typeof(Ion.Services.Web.OnVif.Device.GetDot11StatusResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.GetDot11StatusResponse.GetDot11StatusResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Device.ScanAvailableDot11NetworksResponse))
                {
                    return new Ion.Services.Web.OnVif.Device.Serializers.ScanAvailableDot11NetworksResponse.ScanAvailableDot11NetworksResponseSerializer();
                }
                //---------- Ptz
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetNodesResponse))
                {
                    // Ptz lists both GetNodesResponse and GetNodeResponse, and the same plural and
                    // singular pattern for configurations below. Each name is a separate Type with
                    // its own serializer.
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetNodesResponse.GetNodesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetNodeResponse))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse.GetNodeResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationsResponse.GetConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationResponse.GetConfigurationResponseSerializer();
                }
                // SetConfiguration here is the Ptz type. It compares unequal to any other
                // service's type with the same name.
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.SetConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.SetConfiguration.SetConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetsResponse))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetsResponse.GetPresetsResponseSerializer();
                }
                // GotoHomePosition is the only movement request in the Ptz section. The preset
                // listings, GetPresetsResponse and GetPresetToursResponse, are response types.
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GotoHomePosition))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GotoHomePosition.GotoHomePositionSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse))
                {
                    return new Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse.GetPresetToursResponseSerializer();
                }
                //---------- Event
                if (t == typeof(Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                // The pull point entries cover creating a subscription, pulling messages and the
                // replies to both. A caller that creates a subscription and then pulls from it
                // gets prebuilt serializers at each step, and the fault reply is covered as well.
                if (t == typeof(Ion.Services.Web.OnVif.Event.CreatePullPointSubscription))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.CreatePullPointSubscription.CreatePullPointSubscriptionSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.CreatePullPointSubscriptionResponse))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.CreatePullPointSubscriptionResponse.CreatePullPointSubscriptionResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.PullMessages))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.PullMessages.PullMessagesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.PullMessagesResponse))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse.PullMessagesResponseSerializer();
                }
                // The fault reply to PullMessages has its own type, so it needs its own entry.
                // Without it, that reply would fall back to the generic serializer.
                if (t == typeof(Ion.Services.Web.OnVif.Event.PullMessagesFaultResponse))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.PullMessagesFaultResponse.PullMessagesFaultResponseSerializer();
                }
                // GetEventPropertiesResponse still uses a serializer from Event.Serializers. It is
                // the last Event entry before the group that uses the shared namespace.
                if (t == typeof(Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Event.Serializers.GetEventPropertiesResponse.GetEventPropertiesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPoint))
                {
                    // From here on, the Event types use serializers in the shared
                    // Ion.Services.Web.OnVif.Serializers namespace rather than in
                    // Event.Serializers. A new entry in this group should follow the namespace of
                    // its neighbours.
                    return new Ion.Services.Web.OnVif.Serializers.DestroyPullPoint.DestroyPullPointSerializer();
                }
                // The subscription entries from DestroyPullPoint on come in request and response
                // pairs: DestroyPullPoint, Renew, Unsubscribe, Subscribe, PauseSubscription and
                // ResumeSubscription, each listed with its Response.
                if (t == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPointResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.DestroyPullPointResponse.DestroyPullPointResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.Renew))
                {
                    return new Ion.Services.Web.OnVif.Serializers.Renew.RenewSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.RenewResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.RenewResponse.RenewResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.Unsubscribe))
                {
                    return new Ion.Services.Web.OnVif.Serializers.Unsubscribe.UnsubscribeSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.UnsubscribeResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.UnsubscribeResponse.UnsubscribeResponseSerializer();
                }
                // SubscribeResponse is listed before Subscribe, the reverse of the other pairs.
                // This has no effect on which serializer each type gets.
                if (t == typeof(Ion.Services.Web.OnVif.Event.SubscribeResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.SubscribeResponse.SubscribeResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.Subscribe))
                {
                    return new Ion.Services.Web.OnVif.Serializers.Subscribe.SubscribeSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.PauseSubscription))
                {
                    return new Ion.Services.Web.OnVif.Serializers.PauseSubscription.PauseSubscriptionSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.PauseSubscriptionResponse.PauseSubscriptionResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.ResumeSubscription))
                {
                    return new Ion.Services.Web.OnVif.Serializers.ResumeSubscription.ResumeSubscriptionSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse))
                {
                    return new Ion.Services.Web.OnVif.Serializers.ResumeSubscriptionResponse.ResumeSubscriptionResponseSerializer();
                }
                // These Common message types are listed so that they can be serialized on their
                // own, not only as parts of an event response.
                if (t == typeof(Ion.Services.Web.OnVif.Common.MessageDescription))
                {
                    return new Ion.Services.Web.OnVif.Serializers.MessageDescription.MessageDescriptionSerializer();
                }
                // These entries test types from the Common namespace rather than Event. Their
                // serializers still come from the shared Serializers namespace, as for the
                // subscription types above.
                if (t == typeof(Ion.Services.Web.OnVif.Common.Message))
                {
                    return new Ion.Services.Web.OnVif.Serializers.Message.MessageSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Common.MessageDescriptionExtension))
                {
                    return new Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension.MessageDescriptionExtensionSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Common.MessageExtension))
                {
                    return new Ion.Services.Web.OnVif.Serializers.MessageExtension.MessageExtensionSerializer();
                }
                //---------- Analytics
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetServiceCapabilities))
                {
                    // Analytics lists the GetServiceCapabilities request as well as its Response.
                    // Elsewhere in this chain, only the Response side of a service capabilities
                    // exchange is tested.
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilities.GetServiceCapabilitiesSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }

                // The Analytics rule entries come in request and reply pairs: GetSupportedRules,
                // CreateRules, GetRules and GetRuleOptions, each with its Response.
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRules.GetSupportedRulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRulesResponse.GetSupportedRulesResponseSerializer();
                }

                if (t == typeof(Ion.Services.Web.OnVif.Analytics.CreateRules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.CreateRules.CreateRulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.CreateRulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.CreateRulesResponse.CreateRulesResponseSerializer();
                }

                // DeleteRules is listed without a DeleteRulesResponse entry, unlike the module
                // deletion pair below. A response type for rule deletion, if passed in, is built
                // by reflection.
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.DeleteRules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.DeleteRules.DeleteRulesSerializer();
                }
                

                

                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetRules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetRules.GetRulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetRulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetRulesResponse.GetRulesResponseSerializer();
                }

                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptions))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptions.GetRuleOptionsSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptionsResponse.GetRuleOptionsResponseSerializer();
                }

                

                // The analytics module entries mirror the rule entries: create, delete and get are
                // each listed with their Response types.
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.CreateAnalyticsModules.CreateAnalyticsModulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.CreateAnalyticsModulesResponse.CreateAnalyticsModulesResponseSerializer();
                }

                if (t == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.DeleteAnalyticsModules.DeleteAnalyticsModulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.DeleteAnalyticsModulesResponse.DeleteAnalyticsModulesResponseSerializer();
                }

                

                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModules))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModules.GetAnalyticsModulesSerializer();
                }
                
                if (t == typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse))
                {
                    return new Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModulesResponse.GetAnalyticsModulesResponseSerializer();
                }

                
                
                // The entries from here map Media2 types to serializers in Media2.Serializers.
                // They are distinct from the Media entries near the top even where the type names
                // match.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAnalyticsConfigurationsResponse.GetAnalyticsConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAnalyticsConfigurationsResponse.GetAnalyticsConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetProfilesResponse))
                {
                    // The Media2 profiles response uses a serializer from
                    // Media2.Common.Serializers, unlike the other Media2 entries.
                    return new Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse.GetProfilesResponseSerializer();
                }
                // Media2.GetVideoEncoderConfigurationsResponse and
                // Media.GetVideoEncoderConfigurationsResponse are different types. Each service's
                // entry returns its own serializer class.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse.GetVideoEncoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse.GetVideoEncoderConfigurationOptionsResponseSerializer();
                }
                // Media2.SetVideoEncoderConfiguration matches only the Media2 type. A Media
                // request of the same name stops at its own entry near the top of the chain.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.SetVideoEncoderConfiguration.SetVideoEncoderConfigurationSerializer();
                }
                // GetVideoSourceModesResponse and GetVideoEncoderInstancesResponse are Media2-only
                // entries, with no same-named entry in the Media section.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetVideoSourceModesResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoSourceModesResponse.GetVideoSourceModesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderInstancesResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse.GetVideoEncoderInstancesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetMetadataConfigurationsResponse.GetMetadataConfigurationsResponseSerializer();
                }
                // The Media2 audio entries list the configurations and options responses along
                // with Set... requests for the source and the encoder. Each of these three steps
                // has a prebuilt serializer.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationsResponse.GetAudioSourceConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationOptionsResponse.GetAudioSourceConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioSourceConfiguration.SetAudioSourceConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationsResponse.GetAudioEncoderConfigurationsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationOptionsResponse.GetAudioEncoderConfigurationOptionsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioEncoderConfiguration.SetAudioEncoderConfigurationSerializer();
                }
                // GetOSDsResponse and SetOSD cover reading and writing OSDs through Media2.
                // Media's GetOSDOptionsResponse, listed earlier, is a separate entry.
                if (t == typeof(Ion.Services.Web.OnVif.Media2.GetOSDsResponse))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse.GetOSDsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Media2.SetOSD))
                {
                    return new Ion.Services.Web.OnVif.Media2.Serializers.SetOSD.SetOSDSerializer();
                }
                // The Recording and Search entries are interleaved from here: Search's service
                // capabilities entry sits between Recording entries. Because matching is by exact
                // type, this placement does not change which serializer either type gets.
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Search.GetServiceCapabilitiesResponse))
                {
                    // The Search entry maps to the serializer named
                    // GetServiceCapabilitiesResponse1. That name is distinct from the serializers
                    // of the other services' same-named response types.
                    return new Ion.Services.Web.OnVif.Search.Serializers.GetServiceCapabilitiesResponse1.GetServiceCapabilitiesResponse1Serializer();
                }
                // The Recording read entries list recordings, recording configuration, jobs, job
                // configuration, job state and options. All of these are Response types.
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingsResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingsResponse.GetRecordingsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingConfigurationResponse.GetRecordingConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse.GetRecordingJobsResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobConfigurationResponse.GetRecordingJobConfigurationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingJobStateResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobStateResponse.GetRecordingJobStateResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingOptionsResponse.GetRecordingOptionsResponseSerializer();
                }
                // CreateRecordingJob and SetTrackConfiguration are request types.
                // SetRecordingJobConfiguration below is listed together with its Response.
                if (t == typeof(Ion.Services.Web.OnVif.Recording.CreateRecordingJob))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.CreateRecordingJob.CreateRecordingJobSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.SetTrackConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.SetTrackConfiguration.SetTrackConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfiguration.SetRecordingJobConfigurationSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse))
                {
                    return new Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse.SetRecordingJobConfigurationResponseSerializer();
                }
                // The Search entries pair FindRecordings and FindMetadata requests with their
                // result responses. GetRecordingInformationResponse and GetMediaAttributesResponse
                // are listed as responses only.
                if (t == typeof(Ion.Services.Web.OnVif.Search.GetRecordingInformationResponse))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.GetRecordingInformationResponse.GetRecordingInformationResponseSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Search.FindRecordings))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.FindRecordings.FindRecordingsSerializer();
                }
                if (t == typeof(Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.GetRecordingSearchResultsResponse.GetRecordingSearchResultsResponseSerializer();
                }
                // RecordingInformation is a Common type with a serializer in Common.Serializers.
                // It is mapped here as well as through the Search responses that carry it.
                
                
                if (t == typeof(Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.GetMetadataSearchResultsResponse.GetMetadataSearchResultsResponseSerializer();
                }
                // FindMetadata is the request whose results are read through
                // GetMetadataSearchResultsResponse just above. Both have entries, so a metadata
                // search and its result each use a prebuilt serializer.
                if (t == typeof(Ion.Services.Web.OnVif.Search.FindMetadata))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.FindMetadata.FindMetadataSerializer();
                }
                // This is the last entry in the chain. When it does not match either, control
                // leaves the try block and reaches the console line and the reflection-built
                // serializer.
                if (t == typeof(Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse))
                {
                    return new Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse.GetMediaAttributesResponseSerializer();
                }
            }
            catch
            { }

            // A message is written here on every call for an unmapped type and on every
            // constructor failure swallowed above. A type that is requested often and has no entry
            // repeats this line each time.
            Console.WriteLine("!!!! Cannot find serialize: " + t.ToString());

            // The XmlSerializer(Type) constructor builds the serializer for t by reflection at
            // runtime, which is slower than the prebuilt serializers above. It also throws if t
            // cannot be serialized as XML, and that exception is not caught here.
            return new XmlSerializer(t);
        }
    }
}
