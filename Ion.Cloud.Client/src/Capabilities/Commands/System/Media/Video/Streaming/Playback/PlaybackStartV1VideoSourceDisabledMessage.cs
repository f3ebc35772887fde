/*
 * Represents the video-source-disabled error for playback start, with UTC creation time, a fixed
 * message code and empty parameters joined by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlaybackStartV1VideoSourceDisabledMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// The private setter keeps this code fixed for callers.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.start.v1.messages.videoSourceDisabled";
        public IContextMessageParameters MessageParameters { get; set; } = new PlaybackStartV1VideoSourceDisabledMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }

}
