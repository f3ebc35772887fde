/*
 * Declares how a gateway video input is set up from its cloud configuration, exposes a token, and
 * moves settings to and from the cloud.
 */
using Ion.Framework;
using Ion.BranoZo.Client;

namespace Ion.BranoZo.Protocol
{
    public interface IGatewayVideoInput
    {
        void Initialize(CloudVideoSource videoConfiguration, GatewayDevice gatewayDevice);
        string Token { get; }

        void UpdateConfigurationFromDestination();
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }
}
