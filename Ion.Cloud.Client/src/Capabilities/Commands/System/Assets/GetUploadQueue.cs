/*
 * Defines the get-upload-queue command. CommandCalled passes a payload holding a ContinuationToken
 * to the OnCommandCalled handler and returns its response. That response's payload carries a list
 * of GetUploadQueueAsset entries, a HasMoreResult flag and its own ContinuationToken.
 * GetUploadQueueAsset is a plain data holder for one queued asset. Failures in the handler are
 * discarded and come back as null.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets
{
    public sealed class GetUploadQueueAsset
    {
        public string Id { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string SpanId { get; set; } = string.Empty;
        /// <summary>
        /// Both times start as DateTime.MinValue, the value of new DateTime(), until they are set.
        /// </summary>
        public DateTime StartedAt { get; set; } = new();
        public DateTime EndAt { get; set; } = new();
        /// <summary>
        /// State has no initializer, so it holds the enum's zero value until assigned.
        /// </summary>
        public AssetUploadState State { get; set; }
        public bool IsPrioritized { get; set; } = false;
    }
    public sealed class GetUploadQueueCommand : Interfaces.ICommand<GetUploadQueueCommandPayload, GetUploadQueueCommandResponse>
    {
        public event Interfaces.CommandCalledHandler<GetUploadQueueCommandPayload, GetUploadQueueCommandResponse>? OnCommandCalled;
        [CloudFuncAttribute(Name = "system.assets.getUploadQueue.v1")]
        internal GetUploadQueueCommandResponse? CommandCalled(GetUploadQueueCommandPayload payload)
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
        public string CommandName { get; } = "system.assets.getUploadQueue.v1";
    }
    public sealed class GetUploadQueueCommandPayload : Interfaces.ICommandPayload
    {
        public string ContinuationToken { get; set; } = string.Empty;
        public override string ToString()
        {
            return $"Payload: ( ContinuationToken: {ContinuationToken} )";
        }
    }
    public sealed class GetUploadQueueCommandResponse : BaseCommandResponse<GetUploadQueueCommandResponsePayload>
    {
    }
    public sealed class GetUploadQueueCommandResponsePayload : Interfaces.ICommandResponsePayload
    {
        /// <summary>
        /// The list starts empty, so Assets.Count in ToString yields 0 when nothing was added.
        /// </summary>
        public List<GetUploadQueueAsset> Assets { get; set; } = new List<GetUploadQueueAsset>();
        public bool HasMoreResult { get; set; } = false;
        public string ContinuationToken { get; set; } = string.Empty;
        public override string ToString()
        {
            // Reports only the number of assets, not their contents.
            return $"Response Payload: ( AssetsToUploadCount: {Assets.Count}, HasMoreResult: {HasMoreResult}, ContinuationToken: {ContinuationToken} )";
        }
    }
}
