using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    /// <summary>
    /// Error code for a live start with an unusable video source. The code is fixed per class, and
    /// Timestamp defaults to the UTC construction time.
    /// </summary>
    public class LiveStartV1InvalidVideoSourceMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.media.video.streaming.live.start.v1.messages.invalidVideoSource";

        public IContextMessageParameters? MessageParameters { set; get; } = new LiveStartV1InvalidVideoSourceMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
