/*
 * Static position settings of a device under the system.positioning.static.v1 category,
 * implementing IConfiguration. Coordinates and a postal address are held as nested groups, and
 * null groups are left out of JSON.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration.Positioning.Static
{
    public sealed class SystemPositioningStaticConfigurationV1
        : IConfiguration
    {
        [JsonIgnore]
        public string CategoryId => ConfigurationParamCategories.SystemPositioningStaticV1;
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemPositioningStaticConfigurationV1Position Position { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public SystemPositioningStaticConfigurationV1Address Address { get; set; }
        /// <summary>
        /// Settable only inside the assembly, or by System.Text.Json through JsonInclude.
        /// </summary>
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<ConfigurationParam> Custom { get; internal set; }
        /// <summary>
        /// Gives "( system.positioning.static.v1 )".
        /// </summary>
        public override string ToString()
        {
            return "( " + CategoryId + " )";
        }
    }
}
