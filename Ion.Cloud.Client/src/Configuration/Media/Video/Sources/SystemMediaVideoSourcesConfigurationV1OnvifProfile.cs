using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the properties of an ONVIF profile of a video souce that connects to an ONVIF camera.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1OnvifProfile
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1OnvifProfileProfileId"
    /// and whose value is a string containing the profile identifier of the relative
    /// instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam ProfileId { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1OnvifProfileTransport"
    /// and whose value is an enumerable type used to indicate the transport that the reader
    /// must use to consume media stream from the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Transport { get; set; }
}
