/*
 * Defines the ONVIF discoverCameraProfiles v1 command using the same pattern. CommandCalled hands
 * the payload (device id, address, port and credentials) to the OnCommandCalled subscriber and
 * returns its response. It returns null when nothing is subscribed or the handler throws. The
 * response pairs a device id with the list of discovered profiles.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Onvif
{
    public sealed class DiscoverCameraProfilesV1Command : ICommand<DiscoverCameraProfilesV1CommandPayload, DiscoverCameraProfilesV1Response>
    {
        public event CommandCalledHandler<DiscoverCameraProfilesV1CommandPayload, DiscoverCameraProfilesV1Response>? OnCommandCalled;
        [CloudFunc(Name = "system.onvif.discoverCameraProfiles.v1")]
        internal DiscoverCameraProfilesV1Response? CommandCalled(DiscoverCameraProfilesV1CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch
            {
                // ignored
            }
            return default;
        }

        public string CommandName { get; } = "system.onvif.discoverCameraProfiles.v1";
    }

    public sealed class DiscoverCameraProfilesV1CommandPayload : ICommandPayload
    {
        public string? DeviceId { get; set; }
        /// <summary>
        /// These non-nullable strings default to empty, so a payload built without them still never
        /// holds null.
        /// </summary>
        public string IpAddress { get; set; } = string.Empty;
        public ushort Port { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        
        public override string ToString()
        {
            // Only DeviceId, IpAddress and Port are printed, so Username and Password never appear
            // in this text.
            return $"Payload: ( DeviceId: {DeviceId}, IpAddress: {IpAddress}, Port: {Port}, ... )";
        }
    }

    public sealed class DiscoverCameraProfilesV1Response : BaseCommandResponse<DiscoverCameraProfilesV1ResponsePayload>
    {
    }

    public sealed class DiscoverCameraProfilesV1ResponsePayload : ICommandResponsePayload
    {
        public string? DeviceId { get; set; }
        /// <summary>
        /// The list starts empty, so a response that found no profiles reports a count of 0.
        /// </summary>
        public List<DiscoverCameraProfilesV1Profile> DiscoveredProfiles { get; set; } = new();

        public override string ToString()
        {
            // The null-conditional keeps ToString from throwing if the list was set to null. In
            // that case the count prints as empty.
            return $"Response Payload: ( DiscoveredProfiles: {DiscoveredProfiles?.Count} )";
        }
    }
}
