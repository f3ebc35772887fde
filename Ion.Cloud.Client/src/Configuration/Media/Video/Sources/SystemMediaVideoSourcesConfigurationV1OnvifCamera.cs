using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the connection parameters in ONVIF mode of a video source that connects
/// to an ONVIF camera.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1OnvifCamera
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1OnvifCameraIpAddress"
    /// and whose value is a string containing the IP or DNS (with wildcards) address of a network hosted ONVIF device.
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam IpAddress { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1OnvifCameraPort"
    /// and whose value is a 16 bit number containing the port used in conjunction with
    /// the relative instance's ONVIF IpAddress to connect to the ONVIF device. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Port { get; set; }

    /// <summary>
    /// Gets or sets the configuration param with key "SystemMediaVideoSourcesV1OnvifCameraUsername"
    /// and whose value is a string containing the username used in conjunction with
    /// the relative instance's ONVIF IpAddress to connect to the ONVIF device. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Username { get; set; }

    /// <summary>
    /// Gets or sets the configuration param with key "SystemMediaVideoSourcesV1OnvifCameraProfile"
    /// and whose value is a structure that describes the attributes of
    /// an ONVIF profile of a video souce that connects to an ONVIF camera.
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public SystemMediaVideoSourcesConfigurationV1OnvifProfile CameraProfile { get; set; }
}
