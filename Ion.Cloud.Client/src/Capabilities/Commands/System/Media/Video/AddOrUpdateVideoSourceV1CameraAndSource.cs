/*
 * Plain settable data classes that describe a video source and how to reach its camera, either by
 * ONVIF address and profile or by an RTSP URL; the V2 payload reuses the RTSP, source and profile
 * classes.
 */
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;

#region structs
public sealed class AddOrUpdateVideoSourceV1OnvifCamera
{
    public string IpAddress { get; set; }
    public ushort? Port { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    /// <summary>
    /// Starts as an empty profile object, not null, so callers can set ProfileId and Transport
    /// directly.
    /// </summary>
    public AddOrUpdateVideoSourceV1OnvifProfile CameraProfile { get; set; } = new AddOrUpdateVideoSourceV1OnvifProfile();
}

public sealed class AddOrUpdateVideoSourceV1OnvifProfile
{
    public string ProfileId { get; set; }
    public string Transport { get; set; }
}

public sealed class AddOrUpdateVideoSourceV1RtspCamera
{
    public string Username { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string Url { get; set; } = string.Empty;
}

public sealed class AddOrUpdateVideoSourceV1VideoSource
{
    public string VideoSourceId { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
}

#endregion
