/*
 * Desired firmware settings hold only Frequency, which defaults to 900 seconds.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemFirmwareV1Desired : BaseDesiredProperty<SystemFirmwareV1Desired>
    {
        /// <summary>
        /// JsonInclude lets deserialization fill the internal setter.
        /// </summary>
        [JsonInclude]
        public override int Frequency { get; internal set; } = 900;
    }
}
