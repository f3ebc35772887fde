/*
 * Represents the pause-failed error: a UTC creation time, a fixed message code and empty
 * parameters, printed together by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PauseV1FailedMessage : IContextMessage
    {
        /// <summary>
        /// UtcNow is taken once, as the instance is created.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.pause.v1.messages.failed";
        public IContextMessageParameters MessageParameters { get; set; } = new PauseV1FailedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
