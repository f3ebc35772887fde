/*
 * Carries the id of the playback session to pause, empty until set, and prints it for display.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PauseV1CommandPayload : ICommandPayload
    {
        public string SessionId { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"Payload: ( SessionId: {SessionId} )";
        }
    }
}
