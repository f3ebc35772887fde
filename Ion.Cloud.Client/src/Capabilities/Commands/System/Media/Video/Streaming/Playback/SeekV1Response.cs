/*
 * Wraps a seek result in BaseCommandResponse; its payload has no fields and prints fixed text.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class SeekV1Response : BaseCommandResponse<SeekV1ResponsePayload>
    {

    }

    public sealed class SeekV1ResponsePayload : ICommandResponsePayload
    {
        public override string ToString()
        {
            return "Response Payload: ( no params )";
        }
    }
}
