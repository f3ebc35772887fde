/*
 * Holds ONVIF operation keys as strings made of an operation name, a comma and a service namespace
 * URI. The namespace part tells apart operations that share a name: seven fields carry
 * GetServiceCapabilities, one each for device, deviceIO, imaging, media, PTZ, events and Media2.
 * The fields are static readonly rather than const, so callers read their values at run time
 * instead of having them copied into their own assemblies.
 */
using System;

namespace Ion.Services.Web
{
    public sealed class OnVifCommands
    {
        /// <summary>
        /// The public constructor creates an instance with no state, since every member is static.
        /// </summary>
        public OnVifCommands()
        { }

        /// <summary>
        /// Get Device services
        /// </summary>
        public static readonly String GetNetworkInterfaces = "GetNetworkInterfaces,http://www.onvif.org/ver10/device/wsdl";
        /// <summary>
        /// Uses the same operation name as the other GetServiceCapabilities fields; only the
        /// namespace after the comma differs, so only the full string tells them apart.
        /// </summary>
        public static readonly String GetServiceCapabilitiesDevice = "GetServiceCapabilities,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetDeviceInformation = "GetDeviceInformation,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String SetSystemFactoryDefault = "SetSystemFactoryDefault,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String SystemReboot = "SystemReboot,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetScopes = "GetScopes,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetDiscoveryMode = "GetDiscoveryMode,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetUsers = "GetUsers,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetWsdlUrl = "GetWsdlUrl,http://www.onvif.org/ver10/device/wsdl";
        /// <summary>
        /// The field is named DeviceCapabilities, but the operation part of its key is
        /// GetCapabilities in the device namespace.
        /// </summary>
        public static readonly String GetDeviceCapabilities = "GetCapabilities,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetHostname = "GetHostname,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetDNS = "GetDNS,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetNTP = "GetNTP,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetNetworkProtocols = "GetNetworkProtocols,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetNetworkDefaultGateway = "GetNetworkDefaultGateway,http://www.onvif.org/ver10/device/wsdl";
        public static readonly String GetZeroConfiguration = "GetZeroConfiguration,http://www.onvif.org/ver10/device/wsdl";
        /// <summary>
        /// Relay outputs are keyed under the device namespace, while digital inputs and serial
        /// ports below use deviceIO.
        /// </summary>
        public static readonly String GetRelayOutputs = "GetRelayOutputs,http://www.onvif.org/ver10/device/wsdl";

        /// <summary>
        /// These three keys use the deviceIO namespace rather than the device one.
        /// </summary>
        public static readonly String GetServiceCapabilitiesDeviceIO = "GetServiceCapabilities,http://www.onvif.org/ver10/deviceIO/wsdl";
        public static readonly String GetDigitalInputs = "GetDigitalInputs,http://www.onvif.org/ver10/deviceIO/wsdl";
        public static readonly String GetSerialPorts = "GetSerialPorts,http://www.onvif.org/ver10/deviceIO/wsdl";

        /// <summary>
        /// Imaging uses a ver20 namespace, while the device and deviceIO keys above use ver10.
        /// </summary>
        public static readonly String GetServiceCapabilitiesImaging = "GetServiceCapabilities,http://www.onvif.org/ver20/imaging/wsdl";

        /// <summary>
        /// Get Media services
        /// </summary>
        public static readonly String GetServiceCapabilitiesMedia = "GetServiceCapabilities,http://www.onvif.org/ver10/media/wsdl";
        /// <summary>
        /// The media keys share the ver10 media namespace; Media2 below uses the ver20 media
        /// namespace with the same capabilities operation name.
        /// </summary>
        public static readonly String GetVideoSources = "GetVideoSources,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioSources = "GetAudioSources,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioOutputs = "GetAudioOutputs,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetProfiles = "GetProfiles,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetProfile = "GetProfile,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetVideoEncoderConfigurations = "GetVideoEncoderConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetVideoSourceConfigurations = "GetVideoSourceConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioEncoderConfigurations = "GetAudioEncoderConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioSourceConfigurations = "GetAudioSourceConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetMetadataConfigurations = "GetMetadataConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioOutputConfigurations = "GetAudioOutputConfigurations,http://www.onvif.org/ver10/media/wsdl";
        public static readonly String GetAudioDecoderConfigurations = "GetAudioDecoderConfigurations,http://www.onvif.org/ver10/media/wsdl";

        /// <summary>
        /// Get PTZ services
        /// </summary>
        public static readonly String GetServiceCapabilitiesPtz = "GetServiceCapabilities,http://www.onvif.org/ver20/ptz/wsdl";
        /// <summary>
        /// PTZ operations use the ver20 namespace, as imaging does.
        /// </summary>
        public static readonly String GetNodes = "GetNodes,http://www.onvif.org/ver20/ptz/wsdl";
        public static readonly String GetNode = "GetNode,http://www.onvif.org/ver20/ptz/wsdl";
        public static readonly String GetConfigurations = "GetConfigurations,http://www.onvif.org/ver20/ptz/wsdl";

        /// <summary>
        /// Get Event Services
        /// </summary>
        public static readonly String GetServiceCapabilitiesEvent = "GetServiceCapabilities,http://www.onvif.org/ver10/events/wsdl";

        // ONVIF 2.0 - Media2
        public static readonly String GetServiceCapabilitiesMedia2 = "GetServiceCapabilities,http://www.onvif.org/ver20/media/wsdl";        
        /// <summary>
        /// GetGeoLocation is listed under the ver10 device namespace.
        /// </summary>
        public static readonly String GetGeoLocation = "GetGeoLocation,http://www.onvif.org/ver10/device/wsdl";
    }
}
