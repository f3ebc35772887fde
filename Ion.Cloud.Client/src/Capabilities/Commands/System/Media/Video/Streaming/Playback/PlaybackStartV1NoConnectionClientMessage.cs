using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    /// <summary>
    /// Error code for a playback start that could not reach the client. The code is fixed per
    /// class, and Timestamp defaults to the UTC construction time.
    /// </summary>
    public class PlaybackStartV1NoConnectionClientMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.media.video.streaming.playback.start.v1.messages.noConnectionClient";

        public IContextMessageParameters? MessageParameters { set; get; } = new PlaybackStartV1NoConnectionClientMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
