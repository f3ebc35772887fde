/*
 * Defines the error message for the available-networks command, which pairs a fixed code with a
 * UTC timestamp taken when the object is created and an empty parameter set.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi
{
    public class GetAvailableNetworksV1ErrorMessage : IContextMessage
    {
        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
        // Standard message fields

        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// With a private setter that nothing in the class calls, the code cannot be changed after
        /// construction.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.network.wifi.getAvailableNetworks.v1.messages.error";
        public IContextMessageParameters MessageParameters { get; set; } = new GetAvailableNetworksV1ErrorMessageParams();
    }

    public class GetAvailableNetworksV1ErrorMessageParams : EmptyMessageParameters
    {
        // No additional fields
    }
}
