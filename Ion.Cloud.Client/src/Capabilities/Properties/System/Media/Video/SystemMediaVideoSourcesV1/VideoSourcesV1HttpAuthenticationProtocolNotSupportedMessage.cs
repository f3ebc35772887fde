using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;

/// <summary>
/// The code embeds the video sources property name, system.media.video.sources.v1, after an Error.
/// prefix.
/// </summary>
public class VideoSourcesV1HttpAuthenticationProtocolNotSupportedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.httpAuthenticationProtocolNotSupported";

    /// <summary>
    /// Get-only with no constructor to change it, so this message never carries any parameters.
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
