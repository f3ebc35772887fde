using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets;

/// <summary>
/// Command to upload assets for a time range.
/// </summary>
public sealed class UploadAssetsForTimeRangeCommand : ICommand<UploadAssetsForTimeRangeCommandPayload, UploadAssetsForTimeRangeCommandResponse>
{
    /// <inheritdoc/>
    public string CommandName { get; } = "system.assets.uploadAssetsForTimeRange.v1";

    /// <inheritdoc/>
    public event CommandCalledHandler<UploadAssetsForTimeRangeCommandPayload, UploadAssetsForTimeRangeCommandResponse>? OnCommandCalled;

    /// <summary>
    /// This attribute name must match CommandName exactly, or the command will not be routed to
    /// this method.
    /// </summary>
    [CloudFunc(Name = "system.assets.uploadAssetsForTimeRange.v1")]
    internal UploadAssetsForTimeRangeCommandResponse? CommandCalled(UploadAssetsForTimeRangeCommandPayload payload)
    {
        // Subscriber exceptions are caught and turned into a null response instead of surfacing to
        // the dispatcher.
        try
        {
            // If no handler is attached, the null-conditional call yields null without raising an
            // error.
            return OnCommandCalled?.Invoke(payload);
        }
        catch
        {
            return null;
        }
    }
}

/// <summary>
/// Command payload
/// </summary>
public sealed class UploadAssetsForTimeRangeCommandPayload : ICommandPayload
{
    /// <summary>
    /// Start of time range
    /// </summary>
    public DateTime From { get; set; } = DateTime.MinValue;

    /// <summary>
    /// End of time range
    /// </summary>
    public DateTime To { get; set; } = DateTime.MaxValue;

    /// <summary>
    /// Types of assets to upload.
    /// </summary>
    public string[] AssetTypes { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Whether to include spans that may have started before the given time window. Defaults to false.
    /// </summary>
    public bool IncludeOverlappingSpans { get; set; } = false;

    ///<inheritdoc/>
    public override string ToString()
    {
        // The defaults From = MinValue and To = MaxValue mean an unset range covers all time, so a
        // payload missing these fields selects everything.
        return $"Payload: ( AssetTypes: {string.Join(", ", AssetTypes)}, From: {From}, To: {To}, IncludeOverlappingSpans: {IncludeOverlappingSpans} )";
    }
}

/// <summary>
/// Command response
/// </summary>
public sealed class UploadAssetsForTimeRangeCommandResponse : BaseCommandResponse<UploadAssetsForTimeRangeCommandResponsePayload>
{
}

/// <summary>
/// Response payload
/// </summary>
public sealed class UploadAssetsForTimeRangeCommandResponsePayload : ICommandResponsePayload
{
    /// <summary>
    /// The total assets to upload.
    /// </summary>
    public int AssetsToUploadCount { get; set; }

    /// <summary>
    /// The total size of all assets to upload in bytes.
    /// </summary>
    public long TotalUploadSizeBytes { get; set; }

    ///<inheritdoc/>
    public override string ToString()
    {
        // TotalUploadSizeBytes is a long so totals beyond 2 GiB stay representable.
        return $"Response Payload: ( AssetsToUploadCount: {AssetsToUploadCount}, TotalUploadSizeBytes: {TotalUploadSizeBytes} )";
    }
}


/// <summary>
/// An asset type is invalid.
/// </summary>
public sealed class UploadAssetsInvalidTypesMessage : IContextMessage
{
    /// <inheritdoc/>
    public string MessageCode { get; } = "Error.system.assets.upload.v1.messages.failed.invalidAssetTypes";

    /// <inheritdoc/>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <inheritdoc/>
    public IContextMessageParameters MessageParameters { get; } = new UploadAssetsInvalidTypesMessageParams();
}

/// <summary>
/// Parameters for this message.
/// </summary>
public class UploadAssetsInvalidTypesMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// Message for device not uploading to DMP.
/// </summary>
public sealed class UploadAssetsForTimeRangeDeviceNotUploadingMessage : IContextMessage
{
    /// <inheritdoc/>
    public string MessageCode { get; } = "Error.system.assets.uploadAssetsForTimeRange.v1.messages.failed.deviceNotUploading";

    /// <inheritdoc/>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <inheritdoc/>
    public IContextMessageParameters MessageParameters { get; } = new UploadAssetsForTimeRangeDeviceNotUploadingMessageParams();
}

/// <summary>
/// Parameters for this message.
/// </summary>
public class UploadAssetsForTimeRangeDeviceNotUploadingMessageParams : EmptyMessageParameters
{
}
