/*
 * Represents the invalid-session error for seek, with UTC creation time, a fixed message code and
 * empty parameters joined by ToString.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1InvalidSessionMessage : IContextMessage
    {
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// The private setter keeps this code fixed from outside the class.
        /// </summary>
        public string MessageCode { get; private set; } = "Error.system.media.video.streaming.playback.seek.v1.messages.invalidSession";
        public IContextMessageParameters MessageParameters { get; set; } = new SeekV1InvalidSessionMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
