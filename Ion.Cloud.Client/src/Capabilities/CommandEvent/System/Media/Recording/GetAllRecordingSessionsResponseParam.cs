using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;

/// <summary>
/// Response param for GetAllRecordingSessions.
/// </summary>
public sealed class GetAllRecordingSessionsResponseParam
{
    /// <summary>
    /// Generic list for recording sessions.
    /// </summary>
    public IEnumerable<RecordingSession>? RecordingSessions { get; set; } = Enumerable.Empty<RecordingSession>();

    /// <summary>
    /// Flag indicating if more sessions are available.
    /// </summary>
    public bool HasMoreResults { get; set; }
}

/// <summary>
/// Recording session entry.
/// </summary>
public sealed class RecordingSession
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
    /// Started at timestamp.
    /// </summary>
    public DateTime StartedAt { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Ended at timestamp.
    /// </summary>
    public DateTime EndedAt { get; set; } = DateTime.MaxValue;
}
