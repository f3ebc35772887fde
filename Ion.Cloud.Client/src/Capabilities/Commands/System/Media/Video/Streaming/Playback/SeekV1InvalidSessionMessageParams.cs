/*
 * Parameter type for the seek invalid-session message; it adds nothing to EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class SeekV1InvalidSessionMessageParams : EmptyMessageParameters
    {
    }
}
