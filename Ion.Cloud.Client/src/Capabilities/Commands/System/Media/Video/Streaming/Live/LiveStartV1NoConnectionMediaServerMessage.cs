using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    /// <summary>
    /// Error code for a live start that could not reach the media server. The code is fixed per
    /// class, and Timestamp defaults to the UTC construction time.
    /// </summary>
    public class LiveStartV1NoConnectionMediaServerMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.media.video.streaming.live.start.v1.messages.noConnectionMediaServer";

        public IContextMessageParameters? MessageParameters { set; get; } = new LiveStartV1NoConnectionMediaServerMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
