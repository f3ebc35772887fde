/*
 * Reported side of the configuration templates property, listing each template as an id plus an
 * etag with no URI.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ion.Cloud.Client.Interfaces;

namespace Ion.Cloud.Client.Capabilities.Properties.Device
{
    public sealed class DeviceConfigurationTemplatesV1Reported : BaseReportedProperty<DeviceConfigurationTemplatesV1Reported>
    {
        /// <summary>
        /// Ignored by JSON in both directions, so it keeps its int.MaxValue default.
        /// </summary>
        [JsonIgnore]
        public override int Frequency { get; set; } = int.MaxValue;

        public List<DeviceConfigurationTemplatesV1ReportedItem> Items { get; private set; } = new List<DeviceConfigurationTemplatesV1ReportedItem>();
    }
}
