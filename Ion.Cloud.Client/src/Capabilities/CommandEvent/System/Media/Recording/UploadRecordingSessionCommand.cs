using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Capabilities.CommandEvent;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;

/// <summary>
/// Attempts to initiate upload of a recording session.
/// </summary>
public sealed class UploadRecordingSessionCommand : CommandEventD2C<UploadRecordingSessionCommandRequestParam, UploadRecordingSessionCommandResponseParam>
{
    /// <summary>
    /// The request carries the session's file list, and the response reports MissingFiles, which
    /// names those files from the request that were not accepted.
    /// </summary>
    internal override string CommandName { get; } = "system.media.recording.uploadRecordingSession.v1";
}

/// <summary>
/// Request param for AttemptRecordingSessionUpload.
/// </summary>
public sealed class UploadRecordingSessionCommandRequestParam
{
    /// <summary>
    /// Recording session ID to sync.
    /// </summary>
    public string UniqueId { get; set; } = String.Empty;

    /// <summary>
    /// Source of recording.
    /// </summary>
    public string SourceId { get; set; } = String.Empty;

    /// <summary>
    /// Start time of recording.
    /// </summary>
    public DateTime StartedAt { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Ended at timestamp.
    /// </summary>
    public DateTime EndedAt { get; set; } = DateTime.MaxValue;

    /// <summary>
    /// Files.
    /// </summary>
    public IEnumerable<RecordingSessionFile> Files { get; set; } = Enumerable.Empty<RecordingSessionFile>();
}

/// <summary>
/// A file comprising a recording session.
/// </summary>
public sealed class RecordingSessionFile
{
    /// <summary>
    /// Name of file.
    /// </summary>
    public string Name { get; set; } = String.Empty;

    /// <summary>
    /// Type of file.
    /// </summary>
    public string Type { get; set; } = String.Empty;

    /// <summary>
    /// Start timestamp.
    /// </summary>
    public DateTime StartedAt { get; set; } = DateTime.MinValue;

    /// <summary>
    /// End timestamp.
    /// </summary>
    public DateTime EndedAt { get; set; } = DateTime.MaxValue;
}

/// <summary>
/// File types in RecordingSessionFile.Type field.
/// </summary>
public sealed class RecordingSessionFileTypes
{
    /// <summary>
    /// Type is Video
    /// </summary>
    public const string Video = "Video";

    /// <summary>
    /// Type is Audio
    /// </summary>
    public const string Audio = "Audio";

    /// <summary>
    /// Type is Image
    /// </summary>
    public const string Image = "Image";

    /// <summary>
    /// Type is Gps
    /// </summary>
    public const string Gps = "Gps";

    /// <summary>
    /// Type is Metadata
    /// </summary>
    public const string Metadata = "Metadata";
}

/// <summary>
/// Response param for UploadRecordingSession.
/// </summary>
public sealed class UploadRecordingSessionCommandResponseParam
{
    /// <summary>
    /// Recording session ID.
    /// </summary>
    public string UniqueId { get; set; } = String.Empty;

    /// <summary>
    /// Source of recording.
    /// </summary>
    public string SourceId { get; set; } = String.Empty;

    /// <summary>
    /// Start time of recording.
    /// </summary>
    public DateTime StartedAt { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Ended at timestamp.
    /// </summary>
    public DateTime EndedAt { get; set; } = DateTime.MaxValue;

    /// <summary>
    /// SAS uri for uploading the recording session.
    /// </summary>
    public string SasUri { get; set; } = String.Empty;

    /// <summary>
    /// Missing file names from the request payload.
    /// </summary>
    public IEnumerable<string> MissingFiles { get; set; } = Enumerable.Empty<string>();
}
