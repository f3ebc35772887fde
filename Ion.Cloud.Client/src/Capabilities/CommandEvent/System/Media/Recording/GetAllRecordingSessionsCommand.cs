/*
 * A cloud-to-device command, identified by its versioned name, whose request can narrow the
 * sessions by optional start and end times.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.CommandEvent.System.Media.Recording
{
    public sealed class GetAllRecordingSessionsCommand : CommandEventC2D<GetAllRecordingSessionsRequestParam, GetAllRecordingSessionsResponseParam>
    {
        internal override string CommandName { get; } = "system.media.recording.getAllRecordingSessions.v1";
    }

    public sealed class GetAllRecordingSessionsRequestParam
    {
        public DateTime? StartedAt { get; set; }
        public DateTime? EndedAt { get; set; }
    }
}
