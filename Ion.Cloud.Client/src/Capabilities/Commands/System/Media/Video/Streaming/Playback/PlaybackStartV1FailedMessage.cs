/*
 * Represents the playback-start failure message: UTC creation time, fixed message code and empty
 * parameters, printed together by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlaybackStartV1FailedMessage : IContextMessage
    {
        /// <summary>
        /// UtcNow is captured once, as the object is created.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.start.v1.messages.failed";
        public IContextMessageParameters MessageParameters { get; set; } = new PlaybackStartV1FailedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
