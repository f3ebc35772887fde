/*
 * Defines the factory-reset command. CommandCalled hands a payload with two flags,
 * IncludeNetworkConfigs and IncludeUserData, to the OnCommandCalled handler and returns its reply;
 * the response payload has no fields. Exceptions from the handler are dropped and null is
 * returned, as when no handler is attached.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public sealed class ResetToFactorySettingsV1Command : Interfaces.ICommand<ResetToFactorySettingsV1CommandPayload, ResetToFactorySettingsV1Response>
    {
        public event Interfaces.CommandCalledHandler<ResetToFactorySettingsV1CommandPayload, ResetToFactorySettingsV1Response>? OnCommandCalled;

        /// <summary>
        /// The attribute name matches CommandName below word for word.
        /// </summary>
        [CloudFuncAttribute(Name = "system.maintenance.resetToFactorySettings.v1")]
        internal ResetToFactorySettingsV1Response? CommandCalled(ResetToFactorySettingsV1CommandPayload payload)
        {
            try
            {
                return this.OnCommandCalled?.Invoke(payload);
            }
            catch
            {
            }

            return null;
        }

        public string CommandName { get; } = "system.maintenance.resetToFactorySettings.v1";
    }
    public sealed class ResetToFactorySettingsV1CommandPayload : Interfaces.ICommandPayload
    {
        /// <summary>
        /// Both flags default to false when not set, so a bare request asks for neither.
        /// </summary>
        public bool IncludeNetworkConfigs { get; set; }
        public bool IncludeUserData { get; set; }

        public override string ToString()
        {
            return $"Payload: ( IncludeNetworkConfigs: {IncludeNetworkConfigs}, IncludeUserData: {IncludeUserData} )";
        }
    }
    public sealed class ResetToFactorySettingsV1Response : BaseCommandResponse<ResetToFactorySettingsV1ResponsePayload>
    {
    }
    public sealed class ResetToFactorySettingsV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        public override string ToString()
        {
            return $"Response Payload: ( no params )";
        }
    }
}
