using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    /// <summary>
    /// Error code for a live start refused because of the stream count. The code is fixed, and
    /// Timestamp defaults to the UTC construction time.
    /// </summary>
    public class LiveStartV1TooManyStreamsMessage : IContextMessage
    {
        public DateTime Timestamp { set; get; } = DateTime.UtcNow; // <= TIMESTAMP THAT DETERMINES WHEN THE MESSAGE HAS BEEN SENT

        public string MessageCode { private set; get; } = "Error.system.media.video.streaming.live.start.v1.messages.tooManyStreams";

        public IContextMessageParameters? MessageParameters { set; get; } = new LiveStartV1TooManyStreamsMessageParams(); // <= PARAMETERS TO BE USED FOR CREATING A DYNAMIC MESSAGE AT THE CLIENT SIDE

        public override string ToString() => $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
