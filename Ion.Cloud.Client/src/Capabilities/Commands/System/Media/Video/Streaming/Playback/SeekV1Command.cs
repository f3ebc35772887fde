/*
 * Binds the seek cloud function to the OnCommandCalled event, handing each payload to the
 * subscribed handler and returning its response.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class SeekV1Command : ICommand<SeekV1CommandPayload, SeekV1Response>
    {
        public event CommandCalledHandler<SeekV1CommandPayload, SeekV1Response> OnCommandCalled;

        [CloudFunc(Name = "system.media.video.streaming.playback.seek.v1")]
        internal SeekV1Response CommandCalled(SeekV1CommandPayload payload)
        {
            // No subscriber, or an exception from the handler, gives null.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch 
            {
                return null;
            }
        }

        public string CommandName { get; } = "system.media.video.streaming.playback.seek.v1";
    }
}
