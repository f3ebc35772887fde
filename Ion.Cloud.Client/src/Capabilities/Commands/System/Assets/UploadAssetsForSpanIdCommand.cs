using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Assets;

/// <summary>
/// Command to upload assets for one or more span IDs.
/// </summary>
public sealed class UploadAssetsForSpanIdCommand : ICommand<UploadAssetsForSpanIdCommandPayload, UploadAssetsForSpanIdCommandResponse>
{
    /// <inheritdoc/>
    public string CommandName { get; } = "system.assets.uploadAssetsForSpanId.v1";

    /// <inheritdoc/>
    public event CommandCalledHandler<UploadAssetsForSpanIdCommandPayload, UploadAssetsForSpanIdCommandResponse>? OnCommandCalled;

    /// <summary>
    /// The CloudFunc name repeats CommandName; both strings must change together or incoming calls
    /// will no longer reach this method.
    /// </summary>
    [CloudFunc(Name = "system.assets.uploadAssetsForSpanId.v1")]
    internal UploadAssetsForSpanIdCommandResponse? CommandCalled(UploadAssetsForSpanIdCommandPayload payload)
    {
        // Any exception thrown by a subscriber is swallowed here rather than propagated to the
        // caller.
        try
        {
            // With no subscriber attached, or when a subscriber throws, the result is null, so the
            // caller cannot tell "not handled" from "failed".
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
public sealed class UploadAssetsForSpanIdCommandPayload : ICommandPayload
{
    /// <summary>
    /// ID for the time range to upload. Can be a single ID or multiple IDs separated by commas.
    /// </summary>
    public string SpanId { get; set; } = string.Empty;

    /// <summary>
    /// Types of assets to upload.
    /// </summary>
    public string[] AssetTypes { get; set; } = Array.Empty<string>();

    ///<inheritdoc/>
    public override string ToString()
    {
        // SpanId is printed exactly as received, so a comma-separated list of IDs shows up as a
        // single string.
        return $"Payload: ( SpanId: {SpanId}, AssetTypes: {String.Join(", ", AssetTypes)} )";
    }
}

/// <summary>
/// Command response
/// </summary>
public sealed class UploadAssetsForSpanIdCommandResponse : BaseCommandResponse<UploadAssetsForSpanIdCommandResponsePayload>
{
}

/// <summary>
/// Response payload
/// </summary>
public sealed class UploadAssetsForSpanIdCommandResponsePayload : ICommandResponsePayload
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
        // A byte total above int range still fits in TotalUploadSizeBytes because it is a long;
        // only the asset count is limited to int.
        return $"Response Payload: ( AssetsToUploadCount: {AssetsToUploadCount}, TotalUploadSizeBytes: {TotalUploadSizeBytes} )";
    }
}


/// <summary>
/// Message for invalid span id
/// </summary>
public sealed class UploadAssetsForSpanIdInvalidIdMessage : IContextMessage
{
    /// <inheritdoc/>
    public string MessageCode { get; } = "Error.system.assets.uploadAssetsForSpanId.v1.messages.failed.invalidSpanId";

    /// <inheritdoc/>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <inheritdoc/>
    public IContextMessageParameters MessageParameters { get; } = new UploadAssetsForSpanIdInvalidIdMessageParams();
}

/// <summary>
/// Parameters for this message.
/// </summary>
public class UploadAssetsForSpanIdInvalidIdMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// Message for device not uploading to DMP.
/// </summary>
public sealed class UploadAssetsForSpanIdDeviceNotUploadingMessage : IContextMessage
{
    /// <inheritdoc/>
    public string MessageCode { get; } = "Error.system.assets.uploadAssetsForSpanId.v1.messages.failed.deviceNotUploading";

    /// <inheritdoc/>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <inheritdoc/>
    public IContextMessageParameters MessageParameters { get; } = new UploadAssetsForSpanIdDeviceNotUploadingMessageParams();
}

/// <summary>
/// Parameters for this message.
/// </summary>
public class UploadAssetsForSpanIdDeviceNotUploadingMessageParams : EmptyMessageParameters
{
}
