/*
 * Configuration class tied to its own XML file and the shared schema; it adds no settings beyond
 * the base class.
 */
using Ion.Framework;

namespace Ion.Services.Devices.Data
{
    [XmlDataProvider("OpenPlatformServiceConfiguration.xml", "configuration.xsd")]
    public sealed class OpenPlatformServiceConfiguration :
        Ion.Framework.Service.Configuration
    {
        public OpenPlatformServiceConfiguration(Ion.Framework.Service.ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
