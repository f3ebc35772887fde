using Newtonsoft.Json;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// What identifies a device: its maker, model, serial number and common name.
    /// </summary>
    public class DeviceIdentification
    {
        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("commonName")]
        public string CommonName { get; set; }
    }

    /// <summary>
    /// Device on which an evidence was recorded, as stored with the evidence.
    /// </summary>
    public class DeviceInfo
    {
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        [JsonProperty("externalId")]
        public string ExternalId { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }
    }

    /// <summary>
    /// The device side of a relation.
    /// </summary>
    public class OutboundDeviceModel
    {
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty("deviceIdentification")]
        public DeviceIdentification DeviceIdentification { get; set; }

        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }
    }

    /// <summary>
    /// The users assigned to one device.
    /// </summary>
    public class DeviceUsersRelationsModel
    {
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty("userRelationEntries")]
        public System.Collections.Generic.List<OutboundUserRelationModel> UserRelationEntries { get; set; }

        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }
}
