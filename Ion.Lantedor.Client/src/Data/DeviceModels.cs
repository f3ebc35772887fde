using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// Device payload whose authentication info is a string array, unlike DeviceModel and
    /// DevicePatchModel, which use a key/value dictionary.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// The Device identification.
        /// </summary>
        [JsonProperty("deviceIdentification")]
        public DeviceIdentification DeviceIdentification { get; set; }

        /// <summary>
        /// The type of the Device.
        /// </summary>
        [JsonProperty("deviceType")]
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// The AuthenticationInformation
        /// </summary>
        [JsonProperty("authentificationInfo")]
        public string[] AuthenticationInfo { get; set; }
    }
    
    /// <summary>
    /// Full device update; send the concurrencyId last read from the server so conflicting writes
    /// can be detected.
    /// </summary>
    public class DeviceUpdate
    {
        /// <summary>
        /// The Device common name
        /// </summary>
        [JsonProperty("commonName")]
        public string CommonName { get; set; }

        /// <summary>
        /// The wire name is spelled "authentificationInfo" here and in Device, but
        /// "authenticationInfo" in DevicePatch and DeviceModel; the two spellings are different
        /// JSON fields and must not be unified.
        /// </summary>
        [JsonProperty("authentificationInfo")]
        public string[] AuthentificationInfo { get; set; }

        /// <summary>
        /// Opaque value echoed back from the latest read of the device; a stale value is meant to
        /// be rejected as a conflicting request.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }
    /// <summary>
    /// Partial device change with single string targets for firmware and settings; DevicePatchModel
    /// carries the same fields as structured objects.
    /// </summary>
    public class DevicePatch
    {
        /// <summary>
        /// The Device common name
        /// </summary>
        [JsonProperty("commonName")]
        public string CommonName { get; set; }

        /// <summary>
        /// The new authenticationInfo.
        /// </summary>
        [JsonProperty("authenticationInfo")]
        public string[] AuthenticationInfo { get; set; }

        /// <summary>
        /// The desired Device group.
        /// </summary>
        [JsonProperty("deviceGroupId")]
        public string DeviceGroupId { get; set; }

        /// <summary>
        /// The desired firmware version.
        /// </summary>
        [JsonProperty("targetFirmwareUpdate")]
        public string TargetFirmwareUpdate { get; set; }

        /// <summary>
        /// The desired Device settings version.
        /// </summary>
        [JsonProperty("targetDeviceSettings")]
        public string TargetDeviceSettings { get; set; }

        /// <summary>
        /// Opaque value echoed back from the latest read of the device, as for DeviceUpdate.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// One firmware target. It is sent as an array element of
    /// DevicePatchModel.TargetFirmwareUpdate, one element per firmware model and type.
    /// </summary>
    public class UpdateFirmwareSettingsModel
    {
        /// <summary>
        /// Version the device should move to; compare with
        /// FirmwareDeviceSettingsModel.CurrentVersion.
        /// </summary>
        [JsonProperty("targetVersion")]
        public string TargetVersion { get; set; }

        /// <summary>
        /// Model and FirmwareType together pick which entry in DeviceModel.FirmwareSettings this
        /// target applies to.
        /// </summary>
        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("firmwareType")]
        public string FirmwareType { get; set; }

        /// <summary>
        /// Plain string here, while Device.DeviceType uses the DeviceType enum.
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }
    }

    /// <summary>
    /// Device as read from the service. State and ConnectionStatus reflect the moment of the query
    /// and can be stale right after.
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// The Device identifier.
        /// </summary>
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// The Device identification.
        /// </summary>
        [JsonProperty("deviceIdentification")]
        public DeviceIdentification DeviceIdentification { get; set; }

        /// <summary>
        /// The state of the device at the time of the query.
        /// </summary>
        [JsonProperty("deviceState")]
        public DeviceState State { get; set; }

        /// <summary>
        /// The type of the Device.
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        /// <summary>
        /// The device connection status at the time of the query.
        /// </summary>
        [JsonProperty("connectionStatus")]
        public ConnectionStatus ConnectionStatus { get; set; }

        /// <summary>
        /// The DateTime when the connection status of the device was last changed.
        /// </summary>
        [JsonProperty("lastConnectionStatusDateTime")]
        public DateTime? LastConnectionStatusDateTime { get; set; }

        /// <summary>
        /// The AuthenticationInformation
        /// </summary>
        [JsonProperty("authenticationInfo")]
        public Dictionary<string, string> AuthenticationInfo { get; set; }

        /// <summary>
        /// The Device group id.
        /// </summary>
        [JsonProperty("deviceGroupId")]
        public string DeviceGroupId { get; set; }

        /// <summary>
        /// One entry per firmware component, which the Model and FirmwareType fields distinguish;
        /// the list can be null when the service omits it.
        /// </summary>
        [JsonProperty("firmwareSettings")]
        public List<FirmwareDeviceSettingsModel> FirmwareSettings { get; set; }

        /// <summary>
        /// Settings rollout state, tracked apart from firmware and sharing the FirmwareStatus
        /// values.
        /// </summary>
        [JsonProperty("deviceSettings")]
        public DeviceSettings DeviceSettings { get; set; }

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }
    
    /// <summary>
    /// Firmware rollout state for one component. LastUpdateUtc covers any attempt, while
    /// LastSuccessfulUpdateUtc moves only on success, so the two can differ after an Error.
    /// </summary>
    public class FirmwareDeviceSettingsModel
    {
        /// <summary>
        /// The current version of the Device.
        /// </summary>
        [JsonProperty("currentVersion")]
        public string CurrentVersion { get; set; }

        /// <summary>
        /// The Utc Date Time of the device's last successful firmware update.
        /// </summary>
        [JsonProperty("lastSuccessfulUpdateUtc")]
        public DateTime? LastSuccessfulUpdateUtc { get; set; }

        /// <summary>
        /// The status of the Device last firmware update.
        /// </summary>
        [JsonProperty("status")]
        public FirmwareStatus Status { get; set; }

        /// <summary>
        /// The Utc Date Time of the device's last firmware update.
        /// </summary>
        [JsonProperty("lastUpdateUtc")]
        public DateTime? LastUpdateUtc { get; set; }

        /// <summary>
        /// The target firmware version for the device.
        /// </summary>
        [JsonProperty("targetVersion")]
        public string TargetVersion { get; set; }

        /// <summary>
        /// The Utc Date Time of the last time the device was targeted for a firmware update.
        /// </summary>
        [JsonProperty("lastTargetFirmwareUpdateUtc")]
        public DateTime? LastTargetFirmwareUpdateUtc { get; set; }

        /// <summary>
        /// Together with FirmwareType, this identifies the component in UpdateFirmwareSettingsModel
        /// requests.
        /// </summary>
        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("firmwareType")]
        public string FirmwareType { get; set; }
    }
    
    /// <summary>
    /// Settings rollout state. It reuses FirmwareStatus, so values such as CameraNotFound can also
    /// show up here.
    /// </summary>
    public class DeviceSettings
    {
        /// <summary>
        /// The Utc Date Time of the device's last settings update
        /// </summary>
        [JsonProperty("lastUpdateUtc")]
        public DateTime? LastUpdateUtc { get; set; }

        /// <summary>
        /// The Utc Date Time of the device's last successful settings update
        /// </summary>
        [JsonProperty("lastSuccessfulUpdateUtc")]
        public DateTime? LastSuccessfulUpdateUtc { get; set; }

        /// <summary>
        /// The status of the device's last settings update
        /// </summary>
        [JsonProperty("status")]
        public FirmwareStatus Status { get; set; }

        /// <summary>
        /// The target version for the device settings
        /// </summary>
        [JsonProperty("targetVersion")]
        public string TargetVersion { get; set; }

        /// <summary>
        /// The Utc Date Time of the last time the device was targeted for a settings update
        /// </summary>
        [JsonProperty("lastTargetSettingsUpdateUtc")]
        public DateTime? LastTargetSettingsUpdateUtc { get; set; }
    }
    
    /// <summary>
    /// Structured patch; the serializer also writes fields left null unless its settings say
    /// otherwise.
    /// </summary>
    public class DevicePatchModel
    {
        /// <summary>
        /// The Device common name
        /// </summary>
        [JsonProperty("commonName")]
        public string CommonName { get; set; }
        
        /// <summary>
        /// The new authenticationInfo.
        /// </summary>
        [JsonProperty("authenticationInfo")]
        public Dictionary<string, string> AuthenticationInfo { get; set; }

        /// <summary>
        /// The desired Device group.
        /// </summary>
        [JsonProperty("deviceGroupId")]
        public string DeviceGroupId { get; set; }

        /// <summary>
        /// The desired firmware version.
        /// </summary>
        [JsonProperty("targetFirmwareUpdate")]
        public UpdateFirmwareSettingsModel[] TargetFirmwareUpdate { get; set; }

        /// <summary>
        /// The desired Device settings version.
        /// </summary>
        [JsonProperty("targetDeviceSettings")]
        public TargetDeviceSettingsModel TargetDeviceSettings { get; set; }

        /// <summary>
        /// An opaque string to guard against conflicting requests.
        /// </summary>
        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// Wrapper so the settings target is sent as an object with a targetVersion field, not as a
    /// bare string.
    /// </summary>
    public class TargetDeviceSettingsModel
    {
        /// <summary>
        /// The desired Device settings version.
        /// </summary>
        [JsonProperty("targetVersion")]
        public string TargetVersion { get; set; }
    }
}
