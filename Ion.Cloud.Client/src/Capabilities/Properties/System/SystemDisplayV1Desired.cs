/*
 * Desired display settings hold only Frequency, which defaults to 900 seconds.
 */
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System
{
    public sealed class SystemDisplayV1Desired : BaseDesiredProperty<SystemDisplayV1Desired>
    {
        /// <summary>
        /// JsonInclude lets deserialization fill the internal setter.
        /// </summary>
        [JsonInclude]
        public override int Frequency { get; internal set; } = 900;
    }
}
