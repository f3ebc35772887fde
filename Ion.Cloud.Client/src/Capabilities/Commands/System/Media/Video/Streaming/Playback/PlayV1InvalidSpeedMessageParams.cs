/*
 * Parameter type for the play invalid-speed message; nothing beyond EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class PlayV1InvalidSpeedMessageParams : EmptyMessageParameters
    {
    }
}
