using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    /// <summary>
    /// Info-level code for a playback start that succeeded. The prefix differs from the error
    /// messages, and Timestamp defaults to the UTC construction time.
    /// </summary>
    public class PlaybackStartV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Info.system.media.video.streaming.playback.start.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new PlaybackStartV1SuccessMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
