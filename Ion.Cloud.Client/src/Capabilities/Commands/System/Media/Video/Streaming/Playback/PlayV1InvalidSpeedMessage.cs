/*
 * Represents the invalid-speed error for play: UTC creation time, fixed message code and empty
 * parameters, rendered on one line by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlayV1InvalidSpeedMessage : IContextMessage
    {
        /// <summary>
        /// Set from the clock once, at construction.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.play.v1.messages.invalidSpeed";
        public IContextMessageParameters MessageParameters { get; set; } = new PlayV1InvalidSpeedMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
