using System;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;

/// <summary>
/// The code puts an Error. prefix before the video sources property name,
/// system.media.video.sources.v1.
/// </summary>
public class VideoSourcesV1DestinationHostNotReachableMessage : IContextMessage
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// MessageCode property.
    /// </summary>
    public string MessageCode { get; private set; } = "Error.system.media.video.sources.v1.messages.destinationHostNotReachable";

    /// <summary>
    /// Get-only with no constructor, so this message never carries parameters.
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
