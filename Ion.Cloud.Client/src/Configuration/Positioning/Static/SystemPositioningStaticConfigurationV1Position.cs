/*
 * Latitude and longitude of the static position, each a ConfigurationParam that is left out of
 * JSON when null.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Positioning.Static
{
    public sealed class SystemPositioningStaticConfigurationV1Position
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Latitude { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Longitude { get; set; }
    }
}
