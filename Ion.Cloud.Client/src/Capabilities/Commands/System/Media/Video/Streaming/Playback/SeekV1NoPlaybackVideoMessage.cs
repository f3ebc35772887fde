/*
 * Represents the no-playback-video error for seek: UTC creation time, fixed message code and empty
 * parameters, rendered together by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1NoPlaybackVideoMessage : IContextMessage
    {
        /// <summary>
        /// Captured once from the clock, at construction.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.seek.v1.messages.noPlaybackVideo";
        public IContextMessageParameters MessageParameters { get; set; } = new SeekV1NoPlaybackVideoMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
