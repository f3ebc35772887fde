/*
 * Binds the cloud command "system.onvif.discoverCameraProfiles.v2" to a subscribed handler and
 * defines its request and response shapes. The request carries a camera's device id, host, port, a
 * secured flag and credentials. CommandCalled forwards the payload to the OnCommandCalled
 * subscriber and returns its response, or null when none is subscribed or the handler throws. The
 * response payload holds a device id and a list of profiles that reuse the v1 profile type.
 */
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Onvif
{
    public sealed class DiscoverCameraProfilesV2Command : ICommand<DiscoverCameraProfilesV2CommandPayload, DiscoverCameraProfilesV2Response>
    {
        [CloudFunc(Name = "system.onvif.discoverCameraProfiles.v2")]
        internal DiscoverCameraProfilesV2Response CommandCalled(DiscoverCameraProfilesV2CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            return null;
        }

        public event CommandCalledHandler<DiscoverCameraProfilesV2CommandPayload, DiscoverCameraProfilesV2Response> OnCommandCalled;

        public string CommandName { get; } = "system.onvif.discoverCameraProfiles.v2";
    }

    public sealed class DiscoverCameraProfilesV2CommandPayload : ICommandPayload
    {
        public string DeviceId { get; set; }
        public string Host { get; set; } = string.Empty;
        /// <summary>
        /// As a ushort, the port only holds 0 to 65535, and it stays 0 when unset.
        /// </summary>
        public ushort Port { get; set; }
        public bool Secured { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;

        public override string ToString()
        {
            // The text ends with "..." instead of listing Username and Password.
            return $"Payload: ( DeviceId: {DeviceId}, Host: {Host}, Port: {Port}, Secured: {Secured}, ... )";
        }
    }

    public sealed class DiscoverCameraProfilesV2Response : BaseCommandResponse<DiscoverCameraProfilesV2ResponsePayload>
    { }

    public sealed class DiscoverCameraProfilesV2ResponsePayload : ICommandResponsePayload
    {
        public string DeviceId { get; set; }
        /// <summary>
        /// The list starts empty, so a response with no profiles found still has a non-null list
        /// unless a handler assigns null.
        /// </summary>
        public List<DiscoverCameraProfilesV1Profile> DiscoveredProfiles { get; set; } = new List<DiscoverCameraProfilesV1Profile>();

        public override string ToString()
        {
            return $"Response Payload: ( DiscoveredProfiles: {DiscoveredProfiles?.Count} )";
        }
    }
}
