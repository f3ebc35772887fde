using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Capabilities.CommandEvent;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;

/// <summary>
/// Command to notify cloud that media recordings exist.
/// </summary>
public sealed class NewRecordingSessionCommand : CommandEventD2C<NewRecordingSessionRequestParam, NewRecordingSessionResponseParam>
{
    /// <summary>
    /// This string is the name the cloud matches on; renaming it breaks the exchange even though
    /// the class name stays the same.
    /// </summary>
    internal override string CommandName { get; } = "system.media.recording.newRecordingSession.v1";
}

/// <summary>
/// Request param
/// </summary>
public class NewRecordingSessionRequestParam
{
    /// <summary>
    /// Unique ID of recording.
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
/// Response param.
/// </summary>
public class NewRecordingSessionResponseParam
{
}
