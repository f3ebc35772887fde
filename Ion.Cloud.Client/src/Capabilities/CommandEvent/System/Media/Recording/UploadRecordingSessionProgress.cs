using System;
using Ion.Cloud.Client.Capabilities.CommandEvent;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;

/// <summary>
/// Progress of asset upload
/// </summary>
public sealed class UploadRecordingSessionProgressCommand : CommandEventD2C<UploadRecordingSessionProgressRequestParam, UploadRecordingSessionProgressResponseParam>
{
    /// <summary>
    /// Each request reports progress for one file: UploadedBytes out of TotalBytes, for example 512
    /// of 2048 is a quarter done. Both default to 0, so an unset total is 0.
    /// </summary>
    internal override string CommandName { get; } = "system.media.recording.uploadRecordingSessionProgress.v1";
}

/// <summary>
/// Request param for UploadRecordingSessionFileUploadProgress.
/// </summary>
public class UploadRecordingSessionProgressRequestParam
{
    /// <summary>
    /// Unique id of recording.
    /// </summary>
    public string UniqueId { get; set; } = String.Empty;

    /// <summary>
    /// File name of recording.
    /// </summary>
    public string FileName { get; set; } = String.Empty;

    /// <summary>
    /// How much of the file has been uploaded in bytes.
    /// </summary>
    public long UploadedBytes { get; set; } = 0;

    /// <summary>
    /// Total size of file in bytes.
    /// </summary>
    public long TotalBytes { get; set; } = 0;
}

/// <summary>
/// Response param
/// </summary>
public class UploadRecordingSessionProgressResponseParam
{
}
