/*
 * Lens correction settings for a video source, defaulting to a normal lens with empty panomorph
 * type and orientation strings.
 */
using Ion.Cloud.Client;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Commands.System.Media.Video;


#region structs

public sealed class AddOrUpdateVideoSourceV1LensDistortion
{
    public string LensType { get; set; } = "normal";
    public string PanomorphType { get; set; } = "";
    public string Orientation { get; set; } = "";
}
#endregion
