/*
 * Parameter type for the no-playback-video message; nothing beyond EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1NoPlaybackVideoMessageParams : EmptyMessageParameters
    {
    }
}
