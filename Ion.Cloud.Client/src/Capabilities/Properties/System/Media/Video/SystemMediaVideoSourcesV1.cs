/*
 * Defines the payload of the system.media.video.sources.v1 property. The property class pairs a
 * desired type, which holds only a reporting frequency, with a reported type that lists video
 * sources. Each source nests lens distortion settings and encoding profiles with resolutions. It
 * also has an optional connection block with RTSP and ONVIF camera slots and diagnostic messages.
 * The three constant classes at the end give the expected strings for lens type, orientation and
 * panomorph type, and they supply the starting values of each lens distortion object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video.SystemMediaVideoSourcesV1;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;

public sealed class SystemMediaVideoSourcesV1Property
    : BaseProperty<SystemMediaVideoSourcesV1Desired, SystemMediaVideoSourcesV1Reported>
{
    public override string PropertyName { get; } = "system.media.video.sources.v1";
    public override string PropertySectionName { get; } = "SystemMediaVideoSourcesV1";
}

public sealed class SystemMediaVideoSourcesV1Reported : BaseReportedProperty<SystemMediaVideoSourcesV1Reported>
{
    public override int Frequency { get; set; } = 900;

    /// <summary>
    /// The setter is private, so callers add sources to the existing list instead of assigning a
    /// new one.
    /// </summary>
    public List<VideoSourceV1> VideoSources { get; private set; } = new();

    /// <summary>
    /// The limit on sources defaults to 8, but nothing in this type checks it against
    /// VideoSources.Count.
    /// </summary>
    public int MaxVideoSources { get; set; } = 8;
}

public sealed class SystemMediaVideoSourcesV1Desired
    : BaseDesiredProperty<SystemMediaVideoSourcesV1Desired>
{
    /// <summary>
    /// JsonInclude lets System.Text.Json use the internal setter, so incoming desired JSON can set
    /// the frequency while outside code cannot.
    /// </summary>
    [JsonInclude] public override int Frequency { get; internal set; } = 900;
}

public sealed class VideoSourceV1
{
    /// <summary>
    /// VideoSourceId has no initializer and stays null until assigned, unlike the string fields
    /// below, which start empty.
    /// </summary>
    public string VideoSourceId { get; set; }

    public bool Enabled { get; set; }

    public string DisplayName { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public VideoSourceV1LensDistortion LensDistortion { get; set; } = new();

    public List<VideoSourceV1VideoProfile> VideoProfiles { get; set; } = new();

    public bool IsOnline { get; set; }

    /// <summary>
    /// Connection starts null and is left out of the output while it stays null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public VideoSourceV1Connection Connection { get; set; }
}

public sealed class VideoSourceV1Connection
{
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public VideoSourceV1RtspCamera RtspCamera { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public VideoSourceV1OnvifCamera OnvifCamera { get; set; }

    /// <summary>
    /// The initial empty sequence is not null, so it is still written; the member is skipped only
    /// when explicitly set to null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public IEnumerable<IContextMessage> DiagnosticsMessages { get; set; } = Enumerable.Empty<IContextMessage>();
}

public sealed class VideoSourceV1LensDistortion
{
    /// <summary>
    /// All three are plain strings, so any text is accepted; the constant classes below list the
    /// values the code names.
    /// </summary>
    public string LensType { get; set; } = SystemMediaVideoSourcesV1LensTypes.Normal;
    public string PanomorphType { get; set; } = SystemMediaVideoSourcesV1PanomorphTypes.Unknown;
    public string Orientation { get; set; } = SystemMediaVideoSourcesV1Orientations.Unknown;
}

public class SystemMediaVideoSourcesV1LensTypes
{
    public const string Normal = "normal";
    public const string Panomorph = "panomorph";
}

public class SystemMediaVideoSourcesV1Orientations
{
    public const string Unknown = "";
    public const string Ceiling = "ceiling";
    public const string Ground = "ground";
    public const string Wall = "wall";
}

public class SystemMediaVideoSourcesV1PanomorphTypes
{
    public const string Unknown = "";
    public const string A0__V = "A0**V";
    public const string A8TRT = "A8TRT";
    public const string A1UST = "A1UST";
    public const string B0QQV = "B0QQV";
    public const string B4QQV = "B4QQV";
    public const string B5SST = "B5SST";
    public const string B6SST = "B6SST";
    public const string B72YV = "B72YV";
    public const string B8QQT = "B8QQT";
    public const string B9VVT = "B9VVT";
    public const string C1ZZV = "C1ZZV";
    public const string C2TTV = "C2TTV";
    public const string C322V = "C322V";
    public const string C7SST = "C7SST";
    public const string C8WWT = "C8WWT";
    public const string C9VVT = "C9VVT";
    public const string D1SST = "D1SST";
    public const string D9SSV = "D9SSV";
    public const string E3VVV = "E3VVV";
    public const string E5VVT = "E5VVT";
}

public sealed class VideoSourceV1VideoProfile
{
    public string ProfileId { get; set; } = string.Empty;

    public string ProfileDisplayName { get; set; } = string.Empty;

    public string EncoderType { get; set; } = string.Empty;

    public VideoSourceV1Resolution Resolution { get; set; } = new();

    /// <summary>
    /// Framerate and Bitrate stay 0 until set.
    /// </summary>
    public int Framerate { get; set; }

    public int Bitrate { get; set; }
}

public sealed class VideoSourceV1Resolution
{
    public int Width { get; set; }

    public int Height { get; set; }
}
