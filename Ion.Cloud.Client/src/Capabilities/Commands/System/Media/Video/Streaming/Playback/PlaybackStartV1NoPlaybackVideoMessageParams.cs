/*
 * Empty parameter set that PlaybackStartV1NoPlaybackVideoMessage creates as its default
 * MessageParameters.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlaybackStartV1NoPlaybackVideoMessageParams : EmptyMessageParameters
    {
    }
}
