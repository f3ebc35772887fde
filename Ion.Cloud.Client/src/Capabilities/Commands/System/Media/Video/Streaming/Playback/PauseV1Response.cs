/*
 * Wraps a pause result in BaseCommandResponse; the payload has no fields and prints a fixed text.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PauseV1Response : BaseCommandResponse<PauseV1ResponsePayload>
    {
    }

    public sealed class PauseV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString()
        {
            return "Response Payload: ( no params )";
        }
    }
}
