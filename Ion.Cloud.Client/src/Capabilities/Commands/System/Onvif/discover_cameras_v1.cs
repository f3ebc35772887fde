/*
 * Binds the cloud command "system.onvif.discoverCameras.v1" to a subscribed handler and defines
 * its shapes. The request has no parameters. CommandCalled forwards that empty payload to the
 * OnCommandCalled subscriber and returns its response, or null if nobody is subscribed or the
 * handler throws. The response lists one entry per camera with id, name, address, port,
 * manufacturer and hardware.
 */
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Onvif
{
    public sealed class DiscoverCamerasV1Command : ICommand<DiscoverCamerasV1CommandPayload, DiscoverCamerasV1Response>
    {
        [CloudFunc(Name = "system.onvif.discoverCameras.v1")]
        internal DiscoverCamerasV1Response CommandCalled(DiscoverCamerasV1CommandPayload payload)
        {
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }
            
            return null;
        }

        public event CommandCalledHandler<DiscoverCamerasV1CommandPayload, DiscoverCamerasV1Response> OnCommandCalled;

        public string CommandName { get; } = "system.onvif.discoverCameras.v1";
    }

    public sealed class DiscoverCamerasV1CommandPayload : ICommandPayload
    {
        public override string ToString()
        {
            return $"Payload: ( no params )";
        }
    }

    public sealed class DiscoverCamerasV1Response : BaseCommandResponse<DiscoverCamerasV1ResponsePayload>
    { }

    public sealed class DiscoverCamerasV1ResponsePayload : ICommandResponsePayload
    {
        /// <summary>
        /// Starts as an empty list, so a handler that finds nothing still returns a non-null list
        /// unless it replaces it with null.
        /// </summary>
        public List<DiscoverCamerasV1Camera> DiscoveredCameras { get; set; } = new List<DiscoverCamerasV1Camera>();

        public override string ToString()
        {
            return $"Response Payload: ( DiscoveredCameras: {DiscoveredCameras?.Count} )";
        }
    }

    public sealed class DiscoverCamerasV1Camera
    {
        /// <summary>
        /// Unlike the other strings here, DeviceId has no default and stays null until set.
        /// </summary>
        public string DeviceId { get; set; }
        public string DeviceName { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
        public ushort Port { get; set; }
        public string Manufacturer { get; set; } = string.Empty;
        public string Hardware { get; set; } = string.Empty;
    }
}
