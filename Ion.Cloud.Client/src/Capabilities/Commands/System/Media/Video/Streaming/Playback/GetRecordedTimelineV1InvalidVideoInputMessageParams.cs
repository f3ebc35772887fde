/*
 * Parameter type for the invalid-video-input message; it adds nothing to EmptyMessageParameters.
 */
namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public class GetRecordedTimelineV1InvalidVideoInputMessageParams : EmptyMessageParameters
    {
    }
}
