/*
 * Defines the success message for the available-networks command, which has a fixed code, a UTC
 * timestamp set at construction and still open to change, and an empty parameter type.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi
{
    public class GetAvailableNetworksV1SuccessMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// This is the only code among the three available-networks messages that starts with
        /// "Info" instead of "Error".
        /// </summary>
        public string MessageCode { get; private set; } = "Info.system.network.wifi.getAvailableNetworks.v1.messages.success";
        public IContextMessageParameters MessageParameters { get; set; } = new GetAvailableNetworksV1SuccessMessageParams();
    }

    public class GetAvailableNetworksV1SuccessMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }
}
