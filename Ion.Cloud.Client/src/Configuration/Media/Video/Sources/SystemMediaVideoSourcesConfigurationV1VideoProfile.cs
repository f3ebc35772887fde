using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the encoder properties and desired resolution of this ONVIF camera instance.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1VideoProfile
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileProfileId"
    /// and whose value is a string unique identifier representing this
    /// video profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam ProfileId { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileProfileName"
    /// and whose value is a string representing a human friendly name associated to this video profile.
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam ProfileName { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileEncoderType"
    /// and whose value is an enumerable type used to indicate the type of video encoding
    /// parameter that was set in the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam EncoderType { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileEncoderProfile"
    /// and whose value is an enumerable type used to indicate the type of profile
    /// that was set in the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam EncoderProfile { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileKeyframeInterval"
    /// and whose value is an integer value representing the keyframe interval of relative
    /// instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam KeyframeInterval { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileQuality"
    /// and whose value is an enumerable type used to indicate the quality mode and gradation
    /// in which the entity that owns this configuration has been encoded. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Quality { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileResolution"
    /// and whose value is an enumerable type used to indicate the desired resolution
    /// that was set in the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Resolution { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileFramerate"
    /// and whose value is a double number representing the framerate that was set
    /// in the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Framerate { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfileBitrate"
    /// and whose value is a 32 bit number representing the bitrate (in kilobits per second)
    /// that was set in the relative instance's ONVIF profile. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Bitrate { get; set; }
}
