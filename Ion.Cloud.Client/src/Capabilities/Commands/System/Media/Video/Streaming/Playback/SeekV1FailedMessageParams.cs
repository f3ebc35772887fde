/*
 * Parameter type for the seek-failed message, empty beyond EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1FailedMessageParams : EmptyMessageParameters
    {
    }
}
