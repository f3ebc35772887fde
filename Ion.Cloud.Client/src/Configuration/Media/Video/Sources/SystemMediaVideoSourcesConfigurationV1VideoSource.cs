using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Describes the video source according to the source type.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1VideoSource
{
    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Id"
    /// and whose value is a string containing the identifier of relative instance's source. This identifier
    /// must be unique among all the defined sources and it must be exactly 32 hex
    /// character where the last byte (2 hex characters) is an incremental number
    /// used to distinguish the final capture device (in multisensor camera
    /// will appear a final capture device per imager). This property must be set by the configuration recognizer
    /// otherwise the source will be automatically assigned zero index.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Id { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Name"
    /// and whose value is a string containing a human readable friendly name to be used in UIs. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Name { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Enabled"
    /// and whose value is a boolean which indicates whether or not the source
    /// should be considered for reading media. This property could be empty or null. Note, this property is read+write. The default does not imply true or false.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Enabled { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1IsOnline"
    /// and whose value is a boolean which indicates whether or not the source is online. This property could be empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam IsOnline { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Framerate"
    /// and whose value is a double number representing the framerate used to consume
    /// the final capture device stream. If the number has specified as a negative number
    /// the framerate is ignored. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Framerate { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Resolution"
    /// and whose value is an enumerable value representing the resolution of video
    /// stream the reader should consume. If the resolution is not supported by
    /// the reader, the configuration will be ignored. Note: instance's list of values must be sorted by the resolution value in descending order.
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public ConfigurationParam Resolution { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1Connection"
    /// and whose value is an object (of type SystemMediaVideoSourcesConfigurationV1Connection) representing the connection
    /// parameters needed to open the source. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public SystemMediaVideoSourcesConfigurationV1Connection Connection { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1LensDistortion"
    /// and whose value is an object (of type SystemMediaVideoSourcesConfigurationV1LensDistortion) representing
    /// the lens distortion properties of its camera. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public SystemMediaVideoSourcesConfigurationV1LensDistortion LensDistortion { get; set; }

    /// <summary>
    /// Gets or sets the configuration parameter with key "SystemMediaVideoSourcesV1VideoProfiles"
    /// and whose value is an list of structures (of type SystemMediaVideoSourcesConfigurationV1VideoProfile) representing video encoding capabilities. This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public List<SystemMediaVideoSourcesConfigurationV1VideoProfile> VideoProfiles { get; set; }
}
