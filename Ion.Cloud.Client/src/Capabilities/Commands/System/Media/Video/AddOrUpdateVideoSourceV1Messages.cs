/*
 * Result messages for the add-or-update video source command, one class per outcome: invalid
 * profile, invalid video source, generic failure, bad credentials, invalid URI, unsupported codec
 * and unreachable endpoint. Each implements IContextMessage with the same shape: a UTC creation
 * timestamp, a fixed message code whose first dotted segment is Error, and a parameters object.
 * Every parameters class derives from EmptyMessageParameters and adds nothing, so these messages
 * carry only their code. ToString joins code, timestamp and parameters into one line.
 */
using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region ErrorMessages

public class AddOrUpdateVideoSourceV1InvalidProfileMessage : IContextMessage
{
    /// <summary>
    /// Set in UTC when the instance is constructed; the public setter lets it be overwritten
    /// afterwards.
    /// </summary>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    /// <summary>
    /// The private setter keeps the code fixed from outside the class; changing the string changes
    /// the code that every consumer of this message sees.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.invalidProfile";
    /// <summary>
    /// Defaults to this message's own empty parameters class, so it is not null unless a caller
    /// assigns null.
    /// </summary>
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1InvalidProfileMessageParams();

    public override string ToString()
    {
        // string.Format calls each argument's ToString, so the timestamp follows the current
        // culture's format and a null MessageParameters prints as an empty string.
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

/// <summary>
/// Adds no parameters of its own, but gives this message a parameters type distinct from every
/// other message's.
/// </summary>
public class AddOrUpdateVideoSourceV1InvalidProfileMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// Same layout as the invalid-profile message; only the code and the parameters type differ.
/// </summary>
public class AddOrUpdateVideoSourceV1InvalidVideoSourceMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.invalidVideoSource";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1InvalidVideoSourceMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1InvalidVideoSourceMessageParams : EmptyMessageParameters
{
}

public class AddOrUpdateVideoSourceV1FailedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.failed";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1FailedMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1FailedMessageParams : EmptyMessageParameters
{
}

public class AddOrUpdateVideoSourceV1BadCredentialsMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.badCredentials";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1BadCredentialsMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1BadCredentialsMessageParams : EmptyMessageParameters
{
}

public class AddOrUpdateVideoSourceV1InvalidUriMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.invalidUri";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1InvalidUriMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1InvalidUriMessageParams : EmptyMessageParameters
{
}

public class AddOrUpdateVideoSourceV1UnsupportedCodecMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.unsupportedCodec";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1UnsupportedCodecMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1UnsupportedCodecMessageParams : EmptyMessageParameters
{
}

/// <summary>
/// Last of the seven outcome messages; like the others it carries no parameter values, only its
/// code.
/// </summary>
public class AddOrUpdateVideoSourceV1EndpointNotReachableMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public string MessageCode { get; private set; } = "Error.system.media.video.addOrUpdateVideoSource.v1.messages.endpointNotReachable";
    public IContextMessageParameters MessageParameters { get; set; } = new AddOrUpdateVideoSourceV1EndpointNotReachableMessageParams();

    public override string ToString()
    {
        return string.Format("Message: {0}, {1}, {2}", this.MessageCode, this.Timestamp, this.MessageParameters);
    }
}

public class AddOrUpdateVideoSourceV1EndpointNotReachableMessageParams : EmptyMessageParameters
{
}
#endregion
