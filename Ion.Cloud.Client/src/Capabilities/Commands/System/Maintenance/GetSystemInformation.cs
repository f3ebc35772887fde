/*
 * Defines the get-system-information command. CommandCalled forwards a payload holding a SasUri
 * string to the OnCommandCalled handler and returns its reply, whose payload carries a single
 * FilePath. A thrown handler exception and the absence of a handler both give null.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Maintenance
{
    public sealed class GetSystemInformationV1Command : Interfaces.ICommand<GetSystemInformationV1CommandPayload, GetSystemInformationV1Response>
    {
        public event Interfaces.CommandCalledHandler<GetSystemInformationV1CommandPayload, GetSystemInformationV1Response>? OnCommandCalled;
        [CloudFuncAttribute(Name = "system.maintenance.getSystemInformation.v1")]
        internal GetSystemInformationV1Response? CommandCalled(GetSystemInformationV1CommandPayload payload)
        {
            try
            {
                // With several subscribers, the reply is the last handler's return value.
                return this.OnCommandCalled?.Invoke(payload);
            }
            catch
            {
            }

            return null;
        }
        public string CommandName { get; } = "system.maintenance.getSystemInformation.v1";
    }
    public sealed class GetSystemInformationV1CommandPayload : Interfaces.ICommandPayload
    {
        public string SasUri { get; set; } = string.Empty;

        public override string ToString()
        {
            // The full SasUri text appears in the string, so anything that logs the payload
            // through ToString records it.
            return $"Payload: ( SasUri: {SasUri} )";
        }
    }
    public sealed class GetSystemInformationV1Response : BaseCommandResponse<GetSystemInformationV1ResponsePayload>
    {
    }
    public sealed class GetSystemInformationV1ResponsePayload : Interfaces.ICommandResponsePayload
    {
        /// <summary>
        /// FilePath is empty until the handler sets it.
        /// </summary>
        public string FilePath { get; set; } = "";

        public override string ToString()
        {
            return $"Response Payload: ( FilePath: {FilePath} )";
        }
    }
}
