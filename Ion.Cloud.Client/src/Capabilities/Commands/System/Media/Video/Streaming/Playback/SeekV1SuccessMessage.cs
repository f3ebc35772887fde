/*
 * Represents the seek success message: UTC creation time, fixed message code and empty parameters,
 * which ToString joins on one line.
 */
using Ion.Cloud.Client.Interfaces;
using System;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1SuccessMessage : IContextMessage
    {
        /// <summary>
        /// Set from the clock once per instance.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.UtcNow;
        public string MessageCode { get; private set; } = "Info.system.media.video.streaming.playback.seek.v1.messages.success";
        public IContextMessageParameters MessageParameters { get; set; } = new SeekV1SuccessMessageParams();

        public override string ToString()
        {
            return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
        }
    }
}
