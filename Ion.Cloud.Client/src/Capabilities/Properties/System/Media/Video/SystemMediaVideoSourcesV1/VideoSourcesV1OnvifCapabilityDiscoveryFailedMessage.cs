using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;

/// <summary>
/// The code is Error. plus the video sources property name, system.media.video.sources.v1, plus a
/// message name.
/// </summary>
public class VideoSourcesV1OnvifCapabilityDiscoveryFailedMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.onvifCapabilityDiscoveryFailed";

    /// <summary>
    /// Get-only and set only by this initializer, so the message never has parameters.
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
