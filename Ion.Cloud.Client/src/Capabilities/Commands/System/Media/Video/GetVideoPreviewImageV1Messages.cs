/*
 * Result messages for the preview image command: preview not available, failed, and success. They
 * share the common layout of a UTC construction timestamp, a code fixed inside the class and an
 * empty parameters object, so each outcome is identified by its code alone. The codes use three
 * different leading segments: Warn for the unavailable preview, Error for failure and Info for
 * success.
 */
using System;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;


namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region ErrorMessages

/// <summary>
/// Its Warn prefix sets it apart from the failure message below; it carries no detail on why there
/// is no preview.
/// </summary>
public class GetVideoPreviewImageV1PreviewImageNotAvailableMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Warn.system.media.video.getVideoPreviewImage.v1.messages.previewImageNotAvailable";
    public IContextMessageParameters MessageParameters { get; set; } = new GetVideoPreviewImageV1PreviewImageNotAvailableMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class GetVideoPreviewImageV1PreviewImageNotAvailableMessageParams : EmptyMessageParameters
{
}


public class GetVideoPreviewImageV1FailedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.getVideoPreviewImage.v1.messages.failed";
    public IContextMessageParameters MessageParameters { get; set; } = new GetVideoPreviewImageV1FailedMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class GetVideoPreviewImageV1FailedMessageParams : EmptyMessageParameters
{
}


/// <summary>
/// Holds no image path; only the response payload has that field.
/// </summary>
public class GetVideoPreviewImageV1SuccessMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Info.system.media.video.getVideoPreviewImage.v1.messages.success";
    public IContextMessageParameters MessageParameters { get; set; } = new GetVideoPreviewImageV1SuccessMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class GetVideoPreviewImageV1SuccessMessageParams : EmptyMessageParameters
{
}
#endregion
