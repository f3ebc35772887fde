using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Configuration.Media.Video.Sources;

/// <summary>
/// Defines all the supported video souce types and possible set of connection.
/// </summary>
public sealed class SystemMediaVideoSourcesConfigurationV1Connection
{
    /// <summary>
    /// Gets or sets a structure that describes the properties of a video
    /// source resource connected to a device at network ONVIF level. For this connection,
    /// there is no need for a resource aggregation, because such resource
    /// can only exist after the device has been onboarded.
    /// Typically physical captures devices are represented
    /// by sources of [type=ONVIF] because they are connected to physical device at network
    /// level by ONVIF protocol.
    /// <br/>
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public SystemMediaVideoSourcesConfigurationV1OnvifCamera OnvifCamera { get; set; }

    /// <summary>
    /// Gets or sets a structure that describes the properties of a video
    /// source resource connected to a device at network RTSP level. For this connection,
    /// there is no need for a resource aggregation, because such resource
    /// can only exist after the device has been onboarded.
    /// Typically network captures devices we can find backend uris
    /// represented by sources of [type=RTSP] because they are exposed by a network
    /// capture devices at network level with a RTSP protocol.
    /// <br/>
    /// This property is possibly empty or null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Always)]
    public SystemMediaVideoSourcesConfigurationV1RtspCamera RtspCamera { get; set; }
}
