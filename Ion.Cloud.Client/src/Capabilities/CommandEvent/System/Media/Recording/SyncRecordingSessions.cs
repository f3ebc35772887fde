using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Cloud.Client.Capabilities.CommandEvent;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording;

/// <summary>
/// Synchronizes all recording sessions from device to Control Center.
/// </summary>
public sealed class SyncRecordingSessionsCommand : CommandEventD2C<SyncRecordingSessionsRequestParam, IEnumerable<SyncRecordingSessionsResponseParam>>
{
    /// <summary>
    /// The response is a sequence of sessions rather than a single param, so consumers must handle
    /// both an empty and a multi-item result.
    /// </summary>
    internal override string CommandName { get; } = "system.media.recording.syncRecordingSessions.v1";
}

/// <summary>
/// Request param for SyncRecordingSessions.
/// </summary>
public sealed class SyncRecordingSessionsRequestParam
{
}

/// <summary>
/// Response param to sync Recording Sessions
/// </summary>
public sealed class SyncRecordingSessionsResponseParam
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
