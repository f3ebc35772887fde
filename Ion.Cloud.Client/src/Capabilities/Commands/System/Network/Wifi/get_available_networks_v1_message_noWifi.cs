/*
 * Defines the no-Wi-Fi message for the available-networks command, which carries a fixed error
 * code, a creation-time UTC timestamp and a parameter type that adds nothing to the empty base.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi
{
    public class GetAvailableNetworksV1NoWifiMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// This code starts with "Error", like the general error message, and differs only in its
        /// last segment.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.network.wifi.getAvailableNetworks.v1.messages.noWifi";
        public IContextMessageParameters MessageParameters { get; set; } = new GetAvailableNetworksV1NoWifiMessageParams();
    }

    public class GetAvailableNetworksV1NoWifiMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }
}
