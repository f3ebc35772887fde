/*
 * Parameter type for the video-source-disabled message; nothing beyond EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlaybackStartV1VideoSourceDisabledMessageParams : EmptyMessageParameters
    {
    }
}
