/*
 * Parameter type for the play success message; it adds nothing to EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlayV1SuccessMessageParams : EmptyMessageParameters
    {
    }
}
