/*
 * Carries the UTC span of archived clips, from the oldest clip's start to the newest clip's end.
 */
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class GetRecordedTimelineV1ArchiveSummary
    {
        public DateTime OldestClipStartTimeUtc { get; set; }
        public DateTime NewestClipEndTimeUtc { get; set; }
    }
}
