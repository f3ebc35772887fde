/*
 * Binds the ONVIF service configuration to its XML file and passes two boolean entries, each with
 * a default of false, to the base guard helper.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Web.Data
{
    [XmlDataProvider("OnVifServiceConfiguration.xml", "configuration.xsd")]
    public sealed class OnVifServiceConfiguration : Configuration
    {
        public OnVifServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // Exceptions from either guard call are swallowed, so a failure in the first one skips
            // the second.
            try
            {
                base.GenericConfigurationGuard<bool>("InvertOnVifH264ProfileEncoders", false);
                base.GenericConfigurationGuard<bool>("EnableUnauthenticatedSnapshot", false);
            }
            catch { }
        }
    }
}
