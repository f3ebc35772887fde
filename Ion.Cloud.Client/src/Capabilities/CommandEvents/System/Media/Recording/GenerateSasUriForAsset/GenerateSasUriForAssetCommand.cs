using System;
using Ion.Cloud.Client.Capabilities.CommandEvent;

namespace Ion.Cloud.Client.Capabilities.CommandEvents.System.Media.Recording.GenerateSasUriForAsset;

/// <summary>
/// Generates a SAS URI for uploading an asset.
/// </summary>
public sealed class GenerateSasUriForAssetCommand : CommandEventD2C<GenerateSasUriForAssetCommandRequestParam, GenerateSasUriForAssetCommandResponseParam>
{
    /// <summary>
    /// The wire name here is "system.asset" (singular), unlike the "system.assets" command names;
    /// it has to match the cloud side exactly.
    /// </summary>
    internal override string CommandName { get; } = "system.asset.getSasUri.v1";
}

/// <summary>
/// Request param for GenerateSasUriForAsset
/// </summary>
public sealed class GenerateSasUriForAssetCommandRequestParam
{
}

/// <summary>
/// Response param for GenerateSasUriForAsset
/// </summary>
public sealed class GenerateSasUriForAssetCommandResponseParam
{
    /// <summary>
    /// SAS URI for uploading an asset.
    /// </summary>
    public Uri SasUri { get; set; }
}
