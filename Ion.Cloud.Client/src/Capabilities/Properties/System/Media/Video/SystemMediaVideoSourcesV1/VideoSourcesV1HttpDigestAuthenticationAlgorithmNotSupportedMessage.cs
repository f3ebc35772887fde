using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;

/// <summary>
/// Error. prefix, then the video sources property name, system.media.video.sources.v1, then the
/// message name.
/// </summary>
public class VideoSourcesV1HttpDigestAuthenticationAlgorithmNotSupportedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.httpDigestAuthenticationAlgorithmNotSupported";

    /// <summary>
    /// No setter and no constructor, so the parameters stay the EmptyMessageParameters created
    /// here.
    /// </summary>
    public IContextMessageParameters MessageParameters { get; } = new EmptyMessageParameters();

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        return $"Message: {MessageCode}, {Timestamp}, {MessageParameters}";
    }
}
