/*
 * Guards the GPS recorder's settings, deriving the RecordMode default from the older Enabled flag
 * when it exists.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    [XmlDataProvider("GpsRecorderConfiguration.xml", "configuration.xsd")]
    public sealed class GpsRecorderConfiguration : Configuration
    {
        public GpsRecorderConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            GenericConfigurationGuard<bool>("StrictRetentionTime", false);
            // Enabled true gives RecordContinuous, false gives NotRecorded, and a missing Enabled
            // gives RecordContinuous; a present Enabled must hold a bool or the cast throws.
            var originStr = this["Enabled"] != null ? (((bool)this["Enabled"]) ? Media.Common.RecordMode.RecordContinuous : Media.Common.RecordMode.NotRecorded).ToString() :
                     Media.Common.RecordMode.RecordContinuous.ToString();
            GenericConfigurationGuard<string>("RecordMode", originStr);
            GenericConfigurationGuard<int>("Sampling", 120);
        }
    }
}
