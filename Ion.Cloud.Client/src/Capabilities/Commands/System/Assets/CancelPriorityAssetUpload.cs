/*
 * Exposes the cancel-priority-asset-upload command. CommandCalled is tagged with the command name
 * and hands the empty payload to the handler attached to OnCommandCalled, then returns that
 * handler's response. The payload and the response payload carry no fields.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets
{
    public sealed class CancelPriorityAssetUploadCommand : Interfaces.ICommand<CancelPriorityAssetUploadCommandPayload, CancelPriorityAssetUploadCommandResponse>
    {
        public event Interfaces.CommandCalledHandler<CancelPriorityAssetUploadCommandPayload, CancelPriorityAssetUploadCommandResponse>? OnCommandCalled;
        /// <summary>
        /// The attribute's Name and CommandName hold the same string.
        /// </summary>
        [CloudFuncAttribute(Name = "system.assets.cancelPriorityAssetUpload.v1")]
        internal CancelPriorityAssetUploadCommandResponse? CommandCalled(CancelPriorityAssetUploadCommandPayload payload)
        {
            // A handler exception is discarded and null is returned. This is the same result as
            // when no handler is attached.
            try
            {
                return this.OnCommandCalled?.Invoke(payload);
            }
            catch
            {
            }

            return null;
        }
        public string CommandName { get; } = "system.assets.cancelPriorityAssetUpload.v1";
    }
    public sealed class CancelPriorityAssetUploadCommandPayload : Interfaces.ICommandPayload
    {
    }
    public sealed class CancelPriorityAssetUploadCommandResponse : BaseCommandResponse<CancelPriorityAssetUploadCommandResponsePayload>
    {
    }
    public sealed class CancelPriorityAssetUploadCommandResponsePayload : Interfaces.ICommandResponsePayload
    {
    }
}
