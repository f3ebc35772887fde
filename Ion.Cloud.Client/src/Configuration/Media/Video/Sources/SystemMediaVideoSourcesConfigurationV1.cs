using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the existing and possible video sources.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1 : IConfiguration
{
    /// <summary>
    /// Gets the category id associated with this configuration type.
    /// </summary>
    [JsonIgnore]
    public string CategoryId { get; } = "system.media.video.sources.v1";

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1MaxVideoSources"
    /// and whose value is a 16 bit read only value representing the maximum number of sources the device can handle. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam MaxVideoSources { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourceV1List" and
    /// whose value is an list of structures (of type SystemMediaVideoSourcesConfigurationV1VideoSource) describing the video
    /// source resources. This property could be empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public List<SystemMediaVideoSourcesConfigurationV1VideoSource> VideoSources { get; set; }

    /// <summary>
    /// Gets a list of additional parameters, if any are present.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public List<ConfigurationParam> Custom { get; internal set; }

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    public override string ToString()
    {
        // Only the category id is printed, so two instances with different sources or parameters
        // produce the same text.
        return $"( {CategoryId} )";
    }
}
