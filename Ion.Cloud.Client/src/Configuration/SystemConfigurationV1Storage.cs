/*
 * A storage entry of the system category: id, name and total size as ConfigurationParam leaves,
 * each omitted from JSON when null.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration
{
    public sealed class SystemConfigurationV1Storage
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam StorageId { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam Name { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ConfigurationParam TotalSize { get; set; }
        /// <summary>
        /// Interpolation uses each ConfigurationParam's own ToString, and a null member becomes
        /// empty text, giving "( StorageId: , Name: , TotalSize: )" when all three are null.
        /// </summary>
        public override string ToString()
        {
            return $"( StorageId: {StorageId}, Name: {Name}, TotalSize: {TotalSize} )";
        }
    }
}
