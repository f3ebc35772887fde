/*
 * Binds the pause cloud function to the OnCommandCalled event, handing each payload to the
 * subscribed handler and returning that handler's response.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    public sealed class PauseV1Command : ICommand<PauseV1CommandPayload, PauseV1Response>
    {
        public event CommandCalledHandler<PauseV1CommandPayload, PauseV1Response> OnCommandCalled;

        [CloudFunc(Name = "system.media.video.streaming.playback.pause.v1")]
        internal PauseV1Response CommandCalled(PauseV1CommandPayload payload)
        {
            // Null comes back when nothing is subscribed or the handler throws.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch 
            {
                return null;
            }
        }

        public string CommandName { get; } = "system.media.video.streaming.playback.pause.v1";
    }
}
