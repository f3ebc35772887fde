/*
 * Defines the preview image command: the payload names a video source and carries a SasUri string,
 * the command passes it to its subscriber, and the response payload returns an image path.
 */
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region command

public sealed class GetVideoPreviewImageV1Command : ICommand<GetVideoPreviewImageV1CommandPayload, GetVideoPreviewImageV1Response>
{
    public string CommandName { get; } = "system.media.video.getVideoPreviewImage.v1";

    public event CommandCalledHandler<GetVideoPreviewImageV1CommandPayload, GetVideoPreviewImageV1Response> OnCommandCalled;

    [CloudFunc(Name = "system.media.video.getVideoPreviewImage.v1")]
    internal GetVideoPreviewImageV1Response CommandCalled(GetVideoPreviewImageV1CommandPayload payload)
    {
        try
        {
            // A throwing or absent subscriber yields null rather than an exception.
            return OnCommandCalled?.Invoke(payload);
        }
        catch { }

        return null;
    }
}

public sealed class GetVideoPreviewImageV1CommandPayload : ICommandPayload
{
    public string VideoSourceId { get; set; }
    /// <summary>
    /// Defaults to empty rather than null; ToString leaves it out and prints only the video source
    /// id.
    /// </summary>
    public string SasUri { get; set; } = string.Empty;

    public override string ToString()
    {
        return "Payload: ( " +
            "VideoSourceId: " + this.VideoSourceId + " )";
    }
}


public sealed class GetVideoPreviewImageV1Response : BaseCommandResponse<GetVideoPreviewImageV1ResponsePayload>
{
}

public sealed class GetVideoPreviewImageV1ResponsePayload : ICommandResponsePayload
{
    /// <summary>
    /// Empty, not null, until the handler sets it.
    /// </summary>
    public string ImagePath { get; set; } = string.Empty;
    public override string ToString()
    {
        return "Response Payload: ( " +
            "ImagePath: " + this.ImagePath + " )";
    }
}
#endregion
