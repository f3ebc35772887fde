/*
 * Three more outcome messages for the add-or-update video source command: a video source conflict,
 * too many video sources, and success. They share the layout of the other message classes, with a
 * UTC timestamp, a fixed code and an empty parameters object. They differ only in the code, and
 * the success code begins with Info rather than Error.
 */
using System;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region ErrorMessages
public class AddOrUpdateVideoSourceV1VideoSourceConflictMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.videoSourceConflict";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1VideoSourceConflictMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1VideoSourceConflictMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// Marks the too-many-video-sources outcome; the class holds no count or limit, so none can be
/// reported through it.
/// </summary>
public class AddOrUpdateVideoSourceV1TooManyVideoSourcesMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.tooManyVideoSources";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1TooManyVideoSourcesMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1TooManyVideoSourcesMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// The only message in this file whose code starts with Info; it carries no parameters, so it
/// reports no video source id.
/// </summary>
public class AddOrUpdateVideoSourceV1SuccessMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Info.system.media.video.addOrUpdateVideoSource.v1.messages.success";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1SuccessMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class AddOrUpdateVideoSourceV1SuccessMessageParams : EmptyMessageParameters
{
}
#endregion
