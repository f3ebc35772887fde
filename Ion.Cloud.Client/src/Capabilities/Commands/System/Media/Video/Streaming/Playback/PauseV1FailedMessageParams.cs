/*
 * Parameter type for the pause-failed message; it adds nothing to EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PauseV1FailedMessageParams : EmptyMessageParameters
    {
    }
}
