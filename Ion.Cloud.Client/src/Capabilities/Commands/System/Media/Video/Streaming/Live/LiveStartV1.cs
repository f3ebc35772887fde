using System;

using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video.Streaming.Live
{
    /// <summary>
    /// Transmits the camera feed to the media server so that it becomes available for live viewing.
    ///
    /// Version 1
    /// </summary>
    public sealed class LiveStartV1Command : ICommand<LiveStartV1CommandPayload, LiveStartV1Response>
    {
        /// <summary>
        /// Must match the CloudFunc name on the method below exactly, since both strings are kept
        /// separately.
        /// </summary>
        public string CommandName { get; } = "system.media.video.streaming.live.start.v1";

        [CloudFunc(Name = "system.media.video.streaming.live.start.v1")] // this is needed to register the 'CloudFunc' for this command
        internal LiveStartV1Response CommandCalled(LiveStartV1CommandPayload payload) // <= THIS IS THE FUNCTION YOU HAVE TO IMPLEMENT IN THE CLIENT APPLICATION (BEHAVIOUR)
        {
            // Any exception from the handler is swallowed, so the caller sees the same null as
            // when no handler is subscribed.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch { }

            // A null response means either no subscriber or a failed handler, and the two cases
            // cannot be told apart.
            return null;
        }

        /// <summary>
        /// With several subscribers, Invoke returns only the last handler's response.
        /// </summary>
        public event CommandCalledHandler<LiveStartV1CommandPayload, LiveStartV1Response>? OnCommandCalled;
    }

    /// <summary>
    /// The available payload properties.
    /// </summary>
    public sealed class LiveStartV1CommandPayload : ICommandPayload
    {
        public string VideoSourceId { set; get; } = string.Empty; // <= THIS IS THE VIDEO SOURCE FROM WHICH THE STREAMING WILL BE STARTED

        /// <summary>
        /// Empty by default; nothing here checks it before the handler runs.
        /// </summary>
        public string ProfileId { set; get; } = string.Empty; // <= THIS IS THE VIDEO PROFILE THAT WILL BE ASSIGNED TO THE NEW STREAM

        public string StreamName { set; get; } = string.Empty; // <= THIS IS THE SESSION STREAM NAME - COULD BE EITHER A UUID OR THE CLIENT ID

        public IPublishStream? PublishStream { set; get; } // <= PUBLISHING STREAM

        /// <summary>
        /// PublishStream prints as "(...)", so log lines never show the stream object.
        /// </summary>
        public override string ToString() => $"Payload: ( VideoSourceId: {VideoSourceId}, ProfileId: {ProfileId}, StreamName: {StreamName}, PublishStream: (...) )";
    }

    /// <summary>
    /// The available response.
    /// </summary>
    public sealed class LiveStartV1Response : BaseCommandResponse<LiveStartV1ResponsePayload>
    {
    }

    /// <summary>
    /// The available response payload.
    /// </summary>
    public sealed class LiveStartV1ResponsePayload : ICommandResponsePayload
    {
        /// <summary>
        /// The payload carries no fields, so success or failure travels through the response and
        /// the context messages.
        /// </summary>
        public override string ToString() => "Response Payload: ( no params )";
    }
}
