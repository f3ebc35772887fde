/*
 * Binds the cloud command "system.network.wifi.getAvailableNetworks.v1" to a subscribed handler
 * and defines its request and response shapes. CommandCalled, tagged with the same name that
 * CommandName holds, passes each incoming payload to the OnCommandCalled subscriber and returns
 * that subscriber's response. The response wraps a payload listing network entries, each with
 * name, signal, bands, security and two flags.
 */
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Network.Wifi
{
    public sealed class GetAvailableNetworksV1Command : ICommand<GetAvailableNetworksV1CommandPayload, GetAvailableNetworksV1Response>
    {
        [CloudFunc(Name = "system.network.wifi.getAvailableNetworks.v1")]
        internal GetAvailableNetworksV1Response CommandCalled(GetAvailableNetworksV1CommandPayload payload)
        {
            // Any exception from the handler is swallowed here, so a failing handler and a missing
            // subscriber both end in a null response.
            try
            {
                // With several subscribers, invoking the multicast event runs each one and returns
                // only the last handler's response.
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }
            
            return null;
        }

        public event CommandCalledHandler<GetAvailableNetworksV1CommandPayload, GetAvailableNetworksV1Response> OnCommandCalled;

        public string CommandName { get; } = "system.network.wifi.getAvailableNetworks.v1";
    }

    public sealed class GetAvailableNetworksV1CommandPayload : ICommandPayload
    {
        public string InterfaceId { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"Payload: ( no params )";
        }
    }

    public sealed class GetAvailableNetworksV1Response : BaseCommandResponse<GetAvailableNetworksV1ResponsePayload>
    { }

    public sealed class GetAvailableNetworksV1ResponsePayload : ICommandResponsePayload
    {
        public List<GetAvailableNetworksV1Network> AvailableNetworks { get; set; } = new List<GetAvailableNetworksV1Network>();

        public override string ToString()
        {
            // The null-conditional Count prints blank if the list was set to null; three entries
            // give "Response Payload: ( AvailableNetworks: 3 )".
            return $"Response Payload: ( AvailableNetworks: {AvailableNetworks?.Count} )";
        }
    }

    public sealed class GetAvailableNetworksV1Network
    {
        public string Ssid { get; set; } = string.Empty;
        public int SignalStrength { get; set; }
        public string SignalQuality { get; set; } = string.Empty;
        public string Bands { get; set; } = string.Empty;
        public string Security { get; set; } = string.Empty;
        /// <summary>
        /// Both flags start as false, so a network the scanner never checked is not reported as safe or
        /// connectable.
        /// </summary>
        public bool IsSafe { get; set; } = false;
        public bool CanConnect { get; set; } = false;
    }
}
