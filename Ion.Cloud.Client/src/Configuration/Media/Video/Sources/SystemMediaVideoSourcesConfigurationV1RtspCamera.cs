using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the connection parameters in RTSP mode of a video source that connects to a RTSP camera.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1RtspCamera
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1RtspCameraUsername"
    /// and whose value is a string containing the username used in conjunction
    /// with the Url to connect to the RTSP device. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Username { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1RtspCameraUrl"
    /// and whose value is a string containing the uri that the reader must use to consume the video stream from
    /// the network camera. This uri will replace the literal tokens of the RTSP
    /// standard url, such as username as an example. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Url { get; set; }
}
