/*
 * Result messages for the delete video source command: an invalid video source, a generic failure,
 * and success. Each records a UTC timestamp at construction, holds a code that can't be changed
 * from outside the class, and carries an empty parameters object derived from
 * EmptyMessageParameters, so only the code tells the outcomes apart. The first dotted segment of
 * the code is Error for the two failures and Info for success.
 */
using System;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;


namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region ErrorMessages

public class DeleteVideoSourceV1InvalidVideoSourceMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.deleteVideoSource.v1.messages.invalidVideoSource";
    public IContextMessageParameters MessageParameters { get; set; } = new DeleteVideoSourceV1InvalidVideoSourceMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class DeleteVideoSourceV1InvalidVideoSourceMessageParams : EmptyMessageParameters
{
}


/// <summary>
/// Carries no reason or exception detail; the code alone says that the delete failed.
/// </summary>
public class DeleteVideoSourceV1FailedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.deleteVideoSource.v1.messages.failed";
    public IContextMessageParameters MessageParameters { get; set; } = new DeleteVideoSourceV1FailedMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class DeleteVideoSourceV1FailedMessageParams : EmptyMessageParameters
{
}


public class DeleteVideoSourceV1SuccessMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Info.system.media.video.deleteVideoSource.v1.messages.success";
    public IContextMessageParameters MessageParameters { get; set; } = new DeleteVideoSourceV1SuccessMessageParams();

    public override string ToString()
    {
        // Prints code, timestamp and parameters in that order, on one line.
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}


public class DeleteVideoSourceV1SuccessMessageParams : EmptyMessageParameters
{
}
#endregion
