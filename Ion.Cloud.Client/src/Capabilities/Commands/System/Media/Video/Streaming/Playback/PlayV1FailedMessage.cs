/*
 * Represents the play-failed error: UTC creation time, fixed message code and empty parameters,
 * printed together by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlayV1FailedMessage : IContextMessage
    {
        /// <summary>
        /// UtcNow is read once, when the instance is built.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.play.v1.messages.failed";
        public IContextMessageParameters MessageParameters { get; set; } = new PlayV1FailedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
