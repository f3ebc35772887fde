/*
 * Defines the addOrUpdateVideoSource v1 command, along with the payload and response types it
 * carries. CommandCalled passes an incoming payload to the handler subscribed to OnCommandCalled
 * and returns that handler's response. The payload always holds a VideoSource and may also hold an
 * ONVIF camera, an RTSP camera or a lens distortion block. The response payload carries a
 * VideoSourceId.
 */
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video
{
    public sealed class AddOrUpdateVideoSourceV1Command : ICommand<AddOrUpdateVideoSourceV1CommandPayload, AddOrUpdateVideoSourceV1Response>
    {
        public event CommandCalledHandler<AddOrUpdateVideoSourceV1CommandPayload, AddOrUpdateVideoSourceV1Response>? OnCommandCalled;
        [CloudFunc(Name = "system.media.video.addOrUpdateVideoSource.v1")]
        internal AddOrUpdateVideoSourceV1Response? CommandCalled(AddOrUpdateVideoSourceV1CommandPayload payload)
        {
            // If the handler throws, the exception is swallowed, so a failing handler returns the
            // same null result as having no subscriber.
            try
            {
                return OnCommandCalled?.Invoke(payload);
            }
            catch
            {
                // ignored
            }
            return default;
        }

        /// <summary>
        /// This is the same string as the CloudFunc Name on CommandCalled.
        /// </summary>
        public string CommandName { get; } = "system.media.video.addOrUpdateVideoSource.v1";
    }

    public sealed class AddOrUpdateVideoSourceV1CommandPayload : ICommandPayload
    {
        /// <summary>
        /// VideoSource starts as a new instance, so ToString can read its fields without a null
        /// check.
        /// </summary>
        public AddOrUpdateVideoSourceV1VideoSource VideoSource { get; set; } = new AddOrUpdateVideoSourceV1VideoSource();
        public AddOrUpdateVideoSourceV1OnvifCamera? OnvifCamera { get; set; }
        public AddOrUpdateVideoSourceV1RtspCamera? RtspCamera { get; set; }
        public AddOrUpdateVideoSourceV1LensDistortion? LensDistortion { get; set; }

        public override string ToString()
        {
            // OnvifCamera is checked first, so the camera type reads Onvif when both camera fields
            // are set. A missing lens block or lens type prints as empty.
            return $"Payload: ( VideoSource: {VideoSource.VideoSourceId}, Name: {VideoSource.DisplayName}, " +
                $"(Camera Type: {(OnvifCamera is not null ? "Onvif" : RtspCamera is not null ? "RTSP" : "None")}), " +
                $"(LensType: {(LensDistortion?.LensType is not null ? LensDistortion.LensType : "")}) )";
        }
    }

    public sealed class AddOrUpdateVideoSourceV1Response : BaseCommandResponse<AddOrUpdateVideoSourceV1ResponsePayload>
    {
    }

    public sealed class AddOrUpdateVideoSourceV1ResponsePayload : ICommandResponsePayload
    {
        public string? VideoSourceId { get; set; }

        public override string ToString()
        {
            return $"Response Payload: ( VideoSourceId: {VideoSourceId} )";
        }
    }
}
