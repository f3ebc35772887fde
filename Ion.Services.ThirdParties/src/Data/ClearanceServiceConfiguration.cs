/*
 * Configuration read from ClearanceServiceConfiguration.xml against configuration.xsd, guarding a
 * string LastTimeFetchAndUpload setting and a bool Enabled setting defaulting to false.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.ThirdParties.Data
{
    [XmlDataProvider("ClearanceServiceConfiguration.xml", "configuration.xsd")]
    public sealed class ClearanceServiceConfiguration : Configuration
    {
        public ClearanceServiceConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            this.GenericConfigurationGuard<string>("LastTimeFetchAndUpload", "");
            this.GenericConfigurationGuard<bool>("Enabled", false);
        }
    }
}
