using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Represents the lens distortion properties relative to the video source camera.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1LensDistortion
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1LensDistortionType"
    /// and whose value is an enumerable type used to indicate the type of lens used
    /// in the relative instance's camera. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam LensType { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1LensDistortionPanomorphType"
    /// and whose value is an enumerable type used to indicate the panomorph type used in
    /// the relative instance's camera. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam PanomorphType { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1LensDistortionOrientation"
    /// and whose value is an enumerable type used to indicate the orientation of
    /// the relative instance's camera. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Orientation { get; set; }
}
