/*
 * Represents the seek-failed error: UTC creation time, fixed message code and empty parameters,
 * printed together by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1FailedMessage : IContextMessage
    {
        /// <summary>
        /// Read from the clock once, when the instance is built.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.seek.v1.messages.failed";
        public IContextMessageParameters MessageParameters { get; set; } = new SeekV1FailedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
