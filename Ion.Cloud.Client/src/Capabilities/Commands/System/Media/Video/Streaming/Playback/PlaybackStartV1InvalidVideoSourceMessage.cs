using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    /// <summary>
    /// Error code for a playback start with an unusable video source. The code string is fixed per
    /// class, and Timestamp defaults to the UTC time at construction.
    /// </summary>
    public class PlaybackStartV1InvalidVideoSourceMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.media.video.streaming.playback.start.v1.messages.invalidVideoSource";

        public IContextMessageParameters? MessageParameters { set; get; } = new PlaybackStartV1InvalidVideoInputMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
