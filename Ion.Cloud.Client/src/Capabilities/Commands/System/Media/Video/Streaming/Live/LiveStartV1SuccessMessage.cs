using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    /// <summary>
    /// Info-level code for a live start that succeeded. The code is fixed, and Timestamp defaults
    /// to the UTC construction time.
    /// </summary>
    public class LiveStartV1SuccessMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Info.system.media.video.streaming.live.start.v1.messages.success";

        public IContextMessageParameters? MessageParameters { set; get; } = new LiveStartV1SuccessMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
