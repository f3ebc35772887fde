/*
 * Carries the session to play and a speed defaulting to 1.0.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PlayV1CommandPayload : ICommandPayload
    {
        public string SessionId { get; set; } = string.Empty;
        public double Speed { get; set; } = 1.0;

        public override string ToString()
        {
            // Speed prints with two decimals: 0.5 shows as 0.50.
            return $"Payload: ( SessionId: {SessionId}, Speed: {Speed:0.00} )";
        }
    }
}
