using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Playback
{
    /// <summary>
    /// Transmits the footage on a specific device to the media server.
    /// 
    /// Version 1
    /// </summary>
    public sealed class PlaybackStartV1Command : ICommand<PlaybackStartV1CommandPayload, PlaybackStartV1Response>
    {
        /// <summary>
        /// Must match the CloudFunc name on the method below character for character, since the two
        /// strings are kept separately.
        /// </summary>
        public string CommandName { get; } = "system.media.video.streaming.playback.start.v1";

        [CloudFunc(Name = "system.media.video.streaming.playback.start.v1")] // this is needed to register the 'CloudFunc' for this command
        internal PlaybackStartV1Response CommandCalled(PlaybackStartV1CommandPayload payload) // <= THIS IS THE FUNCTION YOU HAVE TO IMPLEMENT IN THE CLIENT APPLICATION (BEHAVIOUR)
        {
            // Any exception from the subscribed handler is swallowed here, so the caller gets the
            // same null as when nobody subscribed.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            // A null response means either no subscriber or a failed handler, and the caller
            // cannot tell which.
            return null;
        }

        /// <summary>
        /// With several subscribers, Invoke returns only the last handler's response.
        /// </summary>
        public event CommandCalledHandler<PlaybackStartV1CommandPayload, PlaybackStartV1Response>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class PlaybackStartV1CommandPayload : ICommandPayload
    {
        public string VideoSourceId { set; get; } = string.Empty; // <= THIS IS THE VIDEO SOURCE FROM WHICH THE PLAYBACK WILL BE STARTED

        /// <summary>
        /// DateTime.MinValue is the sentinel for the last recording, so a real start time must
        /// always be set explicitly.
        /// </summary>
        public DateTime StartTimeUtc { set; get; } = DateTime.MinValue; // <= THIS IS THE DESIRED UTC START TIME FROM WHICH THE PLAYBACK WILL BE STARTED - IF StartTimeUtc == DateTime.MinValue THEN START PLAYBACK FROM THE LAST RECORDING

        public string StreamName { set; get; } = string.Empty; // <= THIS IS THE SESSION STREAM NAME - COULD BE EITHER A UUID OR THE CLIENT ID

        /// <summary>
        /// The private setter fixes the transport at "webrtc_dolby" for anyone outside this class.
        /// </summary>
        public string Transport { get; private set; } = "webrtc_dolby"; // <= DEFINES THE TRANSMECHANISM FOR STREAMING VIDEO PLAYBACK

        public IPublishStream? PublishStream { set; get; } // <= PUBLISHING STREAM

        /// <summary>
        /// PublishStream prints as "(...)" and Transport is left out, so log lines never show the
        /// stream object.
        /// </summary>
        public override string ToString() => $"Payload: ( VideoSourceId: {VideoSourceId}, StartTimeUtc: {StartTimeUtc}, StreamName: {StreamName}, PublishStream: (...) )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class PlaybackStartV1Response : BaseCommandResponse<PlaybackStartV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class PlaybackStartV1ResponsePayload : ICommandResponsePayload
    {
        /// <summary>
        /// Stays empty unless the handler fills it in.
        /// </summary>
        public string SessionId { set; get; } = string.Empty;

        public override string ToString() => "Response Payload: ( SessionId: " + SessionId + " )";
    }
}
