/*
 * Binds the getRecordedTimeline cloud function name to a C# event, so each incoming payload
 * reaches the handler subscribed to OnCommandCalled and that handler's response goes back.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class GetRecordedTimelineV1Command : ICommand<GetRecordedTimelineV1CommandPayload, GetRecordedTimelineV1Response>
    {
        public event CommandCalledHandler<GetRecordedTimelineV1CommandPayload, GetRecordedTimelineV1Response> OnCommandCalled;

        [CloudFunc(Name = "system.media.video.streaming.playback.getRecordedTimeline.v1")]
        internal GetRecordedTimelineV1Response CommandCalled(GetRecordedTimelineV1CommandPayload payload)
        {
            // Returns null when no handler is attached, and also when the handler throws, since
            // the exception is caught and dropped.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch 
            {
                return null;
            }
        }

        public string CommandName { get; } = "system.media.video.streaming.playback.getRecordedTimeline.v1";
    }
}
