/*
 * General system settings under the system.v1 category, implementing IConfiguration. Identity
 * fields (ONVIF GUID, model, OEM company, serial number, firmware version) sit beside the name,
 * time zone and NTP server, all as ConfigurationParam leaves, together with a list of storage
 * entries. Null members are omitted from JSON, and CategoryId is never written, so the category is
 * not part of the serialized body.
 */
using System.Collections.Generic;
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration
{
    public sealed class SystemConfigurationV1
        : IConfiguration
    {
        [JsonIgnore]
        public string CategoryId => ConfigurationParamCategories.SystemV1;
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam OnvifGuid { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Model { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam OemCompany { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam SerialNum { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam FwVer { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Name { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam TimeZone { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam NtpServer { get; set; }
        /// <summary>
        /// One entry per storage; a null list is omitted from JSON, while an empty one is written
        /// as [].
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<SystemConfigurationV1Storage> Storage { get; set; }
        /// <summary>
        /// The internal setter plus JsonInclude means the list is filled when reading JSON but
        /// cannot be replaced by callers outside the assembly.
        /// </summary>
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public List<ConfigurationParam> Custom { get; internal set; }
        /// <summary>
        /// Gives "( system.v1 )".
        /// </summary>
        public override string ToString()
        {
            return "( " + CategoryId + " )";
        }
    }
}
