/*
 * Configuration bound to GarsavikBwcServiceConfiguration.xml and configuration.xsd that defines no
 * settings and passes its create info straight to the base.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.ThirdParties.Data
{
    [XmlDataProvider("GarsavikBwcServiceConfiguration.xml", "configuration.xsd")]
    public sealed class GarsavikBwcServiceConfiguration : Configuration
    {
        public GarsavikBwcServiceConfiguration(ConfigurationCreateInfo info) : base(info)
        {
        }
    }
}
