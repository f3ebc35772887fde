/*
 * Defines the version 2 add-or-update video source command. It holds an ONVIF camera class
 * addressed by host with an optional secured flag, and a command that hands an incoming payload to
 * its subscriber. The payload combines source details with camera and lens settings, and the
 * response payload returns a video source id. The command method is exposed under the cloud
 * function name that matches CommandName.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region structs
public sealed class AddOrUpdateVideoSourceV2OnvifCamera
{
    public string Host { get; set; }
    public ushort? Port { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    /// <summary>
    /// Nullable, so an unset value stays distinct from false.
    /// </summary>
    public bool? Secured { get; set; }
    public AddOrUpdateVideoSourceV1OnvifProfile CameraProfile { get; set; } = new AddOrUpdateVideoSourceV1OnvifProfile();
}


#endregion

#region command

public sealed class AddOrUpdateVideoSourceV2Command : ICommand<AddOrUpdateVideoSourceV2CommandPayload, AddOrUpdateVideoSourceV2Response>
{
    public string CommandName { get; } = "system.media.video.addOrUpdateVideoSource.v2";

    public event CommandCalledHandler<AddOrUpdateVideoSourceV2CommandPayload, AddOrUpdateVideoSourceV2Response> OnCommandCalled;

    [CloudFunc(Name = "system.media.video.addOrUpdateVideoSource.v2")]
    internal AddOrUpdateVideoSourceV2Response CommandCalled(AddOrUpdateVideoSourceV2CommandPayload payload)
    {
        try
        {
            return OnCommandCalled?.Invoke(payload);
        }
        catch { }

        return null;
    }
}

public sealed class AddOrUpdateVideoSourceV2CommandPayload : ICommandPayload
{
    public AddOrUpdateVideoSourceV1VideoSource VideoSource { get; set; } = new AddOrUpdateVideoSourceV1VideoSource();
    public AddOrUpdateVideoSourceV2OnvifCamera OnvifCamera { get; set; }
    public AddOrUpdateVideoSourceV1RtspCamera RtspCamera { get; set; }
    public AddOrUpdateVideoSourceV1LensDistortion LensDistortion { get; set; }

    public override string ToString()
    {
        return "Payload: ( " +
            "VideoSource: " + this.VideoSource.VideoSourceId + ", " +
            "Name: " + this.VideoSource.DisplayName + ", " +
            "(Camera Type: " + (this.OnvifCamera != null ? "Onvif" : (this.RtspCamera != null ? "RTSP" : "None")) + "), " +
            "(LensType: " + (this.LensDistortion != null ? this.LensDistortion.LensType : "") + ") )";
    }
}


public sealed class AddOrUpdateVideoSourceV2Response : BaseCommandResponse<AddOrUpdateVideoSourceV2ResponsePayload>
{
}

public sealed class AddOrUpdateVideoSourceV2ResponsePayload : ICommandResponsePayload
{
    public string VideoSourceId { get; set; }
    public override string ToString()
    {
        return "Response Payload: ( " +
            "VideoSourceId: " + this.VideoSourceId + " )";
    }
}
#endregion
