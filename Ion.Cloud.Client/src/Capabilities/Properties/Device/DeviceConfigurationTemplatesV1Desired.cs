/*
 * Holds the desired list of configuration template items. JsonInclude lets deserialization fill
 * the internal setters, and Frequency defaults to int.MaxValue when the JSON omits it.
 */
using Ion.Cloud.Client.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.Device
{
    public sealed class DeviceConfigurationTemplatesV1Desired : BaseDesiredProperty<DeviceConfigurationTemplatesV1Desired>
    {
        [JsonInclude]
        public override int Frequency { get; internal set; } = int.MaxValue;

        [JsonInclude]
        public IEnumerable<DeviceConfigurationTemplatesV1DesiredItem> Items { get; internal set; }
            = Enumerable.Empty<DeviceConfigurationTemplatesV1DesiredItem>();

        /// <summary>
        /// Takes src's Items reference as is rather than a copy, then runs the base update.
        /// </summary>
        internal override void Update(DeviceConfigurationTemplatesV1Desired src)
        {
            this.Items = src.Items;
            base.Update(src);
        }
    }
}
