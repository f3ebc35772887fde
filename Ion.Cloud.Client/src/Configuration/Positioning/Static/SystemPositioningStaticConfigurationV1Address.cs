/*
 * Postal address of the static position: street number and name, a second address line, city, zip
 * code and country code, each a ConfigurationParam omitted from JSON when null. Because each part
 * is separate, an object with only the city set writes just that field and none of the others.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Positioning.Static
{
    public sealed class SystemPositioningStaticConfigurationV1Address
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam StreetNumber { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam StreetName { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Address2 { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam City { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam ZipCode { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam CountryCode { get; set; }
    }
}
