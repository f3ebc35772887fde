/*
 * Binds the play cloud function to the OnCommandCalled event, passing each payload to the
 * subscribed handler and returning its response.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PlayV1Command : ICommand<PlayV1CommandPayload, PlayV1Response>
    {
        public event CommandCalledHandler<PlayV1CommandPayload, PlayV1Response> OnCommandCalled;

        [CloudFunc(Name = "system.media.video.streaming.playback.play.v1")]
        internal PlayV1Response CommandCalled(PlayV1CommandPayload payload)
        {
            // Both a missing handler and a thrown exception yield null here.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch 
            {
                return null;
            }
        }

        public string CommandName { get; } = "system.media.video.streaming.playback.play.v1";
    }
}
