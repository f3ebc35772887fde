/*
 * Wraps a play result in BaseCommandResponse; the payload carries no fields and prints fixed text.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PlayV1Response : BaseCommandResponse<PlayV1ResponsePayload>
    {
    }

    public sealed class PlayV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString()
        {
            return "Response Payload: ( no params )";
        }
    }
}
