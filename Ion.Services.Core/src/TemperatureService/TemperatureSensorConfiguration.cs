/*
 * Holds one temperature sensor's entry from TemperatureConfiguration.xml. When the entry has child
 * elements, its recovery and shutdown temperatures and sensor id are guarded, with -273, -273 and
 * an empty string as defaults.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.TemperatureService
{
    [XmlDataProvider("TemperatureConfiguration.xml", "configuration.xsd")]
    public class TemperatureSensorConfiguration : Configuration, ITemperatureSensorConfiguration
    {
        public TemperatureSensorConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (info.RootNode.HasElements)
            {
                this.GenericConfigurationGuard<int>("RecoveryTemperature", -273);
                this.GenericConfigurationGuard<int>("ShutdownTemperature", -273);
                this.GenericConfigurationGuard<string>("TemperatureSensorId", string.Empty);
            }
        }
    }
}
